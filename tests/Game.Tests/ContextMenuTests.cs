/*
 * Drives the context menu of a freshly placed character with the Player's scripted commands, then
 * reads the character's fields and the menu's UI. Most tests start from PlaceCharacter, which
 * returns the one character in the scene, and reach each control by its path under
 * Canvas/ContextMenu through Commands.Find. The last test instead opens a saved draft and selects
 * a knight already in it.
 */
using System.Linq;
using Talnovo.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start;

// The context menu of the character placed in the editor (the "Create New" template, the second inventory
// item dragged into the scene at (1100, 600)), driven with the Player's commands.
public class ContextMenuTests
{
    /// <summary>
    /// Single throws unless exactly one character exists after the drop, so a failed or doubled
    /// placement stops the test here.
    /// </summary>
    static X_CharacterAsset PlaceCharacter()
    {
        CreateNew();
        // The 20 frames let the drop finish before the scene is searched.
        Run("drag AssetInventoryItem(Clone)#2 1100 600", "frames 20");
        return Object.FindObjectsOfType<X_CharacterAsset>().Single();
    }

    [Fact]
    public void TheStatsSlidersRangeFromHalfToDoubleAndSetTheCharactersStats()
    {
        X_CharacterAsset character = PlaceCharacter();

        Run("tap Canvas/ContextMenu/menuStatsButton");
        Slider hitpoints = Commands.Find("Canvas/ContextMenu/menuStats/HealthpointsStatsItem/Slider").GetComponent<Slider>();
        // The health slider runs from 50 to 200 and starts at 100.
        Assert.Equal((50f, 200f, 100f), (hitpoints.minValue, hitpoints.maxValue, hitpoints.value));
        foreach (string stat in new[] { "Healthpoints", "JumpPower", "AttackPower", "ChargingDistance", "ShootingDistance" })
        {
            // Health is dragged to x 0 and the other four sliders to x 1900. The slider reads only
            // the pointer's x along its own rect, and Clamp01 in normalizedValue pins any point
            // past an end, so each slider lands exactly on its minimum or maximum.
            Run("drag Canvas/ContextMenu/menuStats/" + stat + "StatsItem/Slider " + (stat == "Healthpoints" ? "0" : "1900") + " 540");
        }

        // Health at its minimum gives a custom maximum of 50 hit points.
        Assert.Equal(50, (int)character.CustomMaxHitpoints);
        // The other four stats end at their sliders' maxima, and the shooting distance's Number
        // label shows that value as text.
        Assert.Equal((2f, 40f, 10f, 10f), (character.CustomJumpPower.Value, character.CustomAttackPower.Value, character.CustomChargingDistance.Value, character.CustomShootingDistance.Value));
        Assert.Equal("10", Commands.Find("Canvas/ContextMenu/menuStats/ShootingDistanceStatsItem/Number").GetComponent<Text>().text);
    }

    [Fact]
    public void ABehaviourButtonSetsTheCharactersBehaviourAndATapOnTheSetOneClearsIt()
    {
        X_CharacterAsset character = PlaceCharacter();

        // Patrolling is chosen first and StandGuard then replaces it, so the character keeps only
        // the last behaviour and the Patrolling button no longer reports itself on.
        Run("tap Canvas/ContextMenu/menuBehavioursButton", "tap Canvas/ContextMenu/menuBehaviours/Patrolling", "tap Canvas/ContextMenu/menuBehaviours/StandGuard");
        Assert.Equal(Talnovo.Ai.AiBehaviorType.StandGuard, character.CustomAiBehavior);
        Assert.False(Commands.Find("Canvas/ContextMenu/menuBehaviours/Patrolling").GetComponent<BehaviourButton>().IsOn());

        // Tapping the behaviour that is already set clears it to null instead of setting it again.
        Run("tap Canvas/ContextMenu/menuBehaviours/StandGuard");
        Assert.Null(character.CustomAiBehavior);
    }

    [Fact]
    public void TheSkinsMenuShowsAButtonForEachSkinAndAppliesTheChosenOne()
    {
        X_CharacterAsset character = PlaceCharacter();

        // The skins button must be active for this character before it can be tapped.
        Assert.True(Commands.Find("Canvas/ContextMenu/menuSkinsButton").activeSelf);
        // The second skin button clone selects assetSkins[1], since the list index is zero-based.
        Run("tap Canvas/ContextMenu/menuSkinsButton", "tap skinsButton(Clone)#2");

        Assert.Same(character.assetSkins[1], character.activeSkin);
        Assert.Equal(Color.red, character.activeSkin.color);
    }

    [Fact]
    public void TheControlsMenuMakesTheCharacterThePlayerAndTheDialogueCreatorOpensForASecondCharacter()
    {
        X_CharacterAsset player = PlaceCharacter();
        // The call command runs MenuControls.IsPlayable with True directly on the menu, making the
        // placed character the current player asset.
        Run("call Canvas/ContextMenu/menuControls MenuControls.IsPlayable True");
        Assert.Same(player, Game.game.assets.currentPlayerAsset);

        // A second character dropped at (800, 600) becomes the selection, so the dialogue creator
        // opens for it and not for the player.
        Run("drag AssetInventoryItem(Clone)#2 800 600", "frames 20", "tap Canvas/ContextMenu/menuDialogueButton", "frames 2");

        Assert.NotSame(player, Game.game.controls.selectAndDrag.GetSelectedAsset());
        Assert.True(Commands.Find("Canvas/DialogueCreator").activeSelf);
        Assert.True(Commands.Find("Canvas/DialogueCreator/dialogue/otherTemplate(Clone)").activeSelf);
        Assert.Equal("CharacterAristocrat", Commands.Find("Canvas/DialogueCreator/nameLabel").GetComponent<Text>().text);
    }

    [Fact]
    public void TheInfoButtonShowsTheSelectedAssetsInfoAndTheCloseButtonClearsTheSelection()
    {
        PlaceCharacter();

        Run("tap Canvas/ContextMenu/assetInfoButtonImage");
        Assert.Equal("CharacterAristocrat", Commands.Find("Canvas/ContextMenu/menuInfo/title").GetComponent<Text>().text);

        // The close button both clears the selection and hides the context menu.
        Run("tap Canvas/ContextMenu/Button_Close");
        Assert.Null(Game.game.controls.selectAndDrag.GetSelectedAsset());
        Assert.False(Game.game.gui.GetContextMenu().gameObject.activeSelf);
    }

    [Fact]
    public void TheControlsMenusToggleTakesAndGivesBackThePlayersPlayability()
    {
        // The knight is looked up by its id in the opened draft.
        OpenDraft("powers");
        X_FractionAsset knight = (X_FractionAsset)Game.game.assets.GetAssetById(1247235496);

        // The touch selects the knight and opens its context menu. The first tap on
        // isPlayableButton takes the knight's playability away, and the second gives it back.
        Run("touch 960 600", "tap Canvas/ContextMenu/menuControlsButton", "tap isPlayableButton");
        Assert.False(knight.isPlayable);
        Run("tap isPlayableButton");
        Assert.True(knight.isPlayable);
    }
}
