using System.IO;
using System.Linq;
using Talnovo.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start;

// The dialogue job, from the start, with the Player's commands: the draft Data/powers.json opened in the
// editor, its orc (at (0, 0, -3), under the finger at (960, 350)) selected and its dialogue written in the
// dialogue creator, which the context menu opens: the other's line, then the player's.
public class DialogueTests
{
    const string Bubbles = "Canvas/DialogueCreator/dialogue/";

    // The draft opened in the editor and the orc's two lines typed; returns the game's data folder.
    static string WriteDialogue()
    {
        PhotonNetwork.Reset();
        string data = OpenDraft("powers");
        Run("touch 960 350", "frames 10", "tap Canvas/ContextMenu/menuDialogueButton", "frames 10",
            "type " + Bubbles + "otherTemplate(Clone) Halt, knight", "frames 5", "type " + Bubbles + "playerTemplate(Clone) Let me pass", "frames 5");
        return data;
    }

    static (Bubble.BubbleType, string)[] Lines(DialogueData dialogue)
    {
        return dialogue.dialogueBubbleData.Select(b => (b.type, b.content)).ToArray();
    }

    static string Label(string bubble)
    {
        return Commands.Find(Bubbles + bubble + "/label").GetComponent<Text>().text;
    }

    [Fact]
    public void TheTypedDialogueIsSavedWithTheCharacterAndPlaysWhenItsNotificationIsTapped()
    {
        string data = WriteDialogue();
        Run("tap " + Bubbles + "confirmButton", "frames 5");

        (Bubble.BubbleType, string)[] expected = { (Bubble.BubbleType.Other, "Halt, knight"), (Bubble.BubbleType.Player, "Let me pass") };
        Assert.Equal(expected, Lines(Game.game.assets.GetAssetById(786406748).DialogueData));
        SaveGame saved = JsonUtility.FromJson<SaveGame>(File.ReadAllText(Path.Combine(data, "TalnovoSavegames", "powers.txt")));
        Assert.Equal(expected, Lines(saved.assetsInScene.Single(a => a.id == 786406748).dialogueData));
        Assert.False(Commands.Find("Canvas/DialogueCreator").activeSelf);

        Run("tap Canvas/GUIEditor/EditorButtons/HandlerButtons/EditorPlayButton", "frames 60", "tap Canvas/DialogueNotifications/DialogueNotification(Clone)", "frames 5");
        Assert.Equal("Halt, knight", Label("otherTemplate(Clone)"));
        Run("tap " + Bubbles + "nextBubbleButton", "frames 5");
        Assert.Equal("Let me pass", Label("playerTemplate(Clone)"));
        Run("tap " + Bubbles + "nextBubbleButton", "frames 5");
        Assert.False(Commands.Find("Canvas/DialogueCreator").activeSelf);
    }

    // Reopened, the creator shows the saved lines in their order (and a new line for the other); a line
    // edited again keeps its place and is not stored twice.
    [Fact]
    public void AReopenedDialogueShowsItsLinesInOrderAndALineEditedAgainKeepsItsPlace()
    {
        WriteDialogue();
        Run("tap " + Bubbles + "confirmButton", "frames 5", "tap Canvas/ContextMenu/menuDialogueButton", "frames 10");
        Assert.Equal(new[] { "Halt, knight", "Let me pass", "" }, Commands.Find("Canvas/DialogueCreator/dialogue").GetComponentsInChildren<Bubble>().Select(b => b.GetContent()));

        Run("tap " + Bubbles + "otherTemplate(Clone)/button", "type " + Bubbles + "otherTemplate(Clone) Who goes there", "frames 5", "tap " + Bubbles + "confirmButton", "frames 5");

        Assert.Equal(new[] { (Bubble.BubbleType.Other, "Who goes there"), (Bubble.BubbleType.Player, "Let me pass") }, Lines(Game.game.assets.GetAssetById(786406748).DialogueData));
    }
}
