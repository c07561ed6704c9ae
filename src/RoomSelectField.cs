/*
 * One entry in the room selection list, showing a room's title, host and player count. Joinable
 * rooms get an enabled button and a visible circle, while rooms in progress are prefixed and
 * disabled. The room must be assigned before Initialize, which caches the components and the
 * details overlay that UpdateRoomField and PressedEnterRoom rely on.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Talnovo.Multiplayer;
using Talnovo.Creator.UI;

public class RoomSelectField : MonoBehaviour
{
    [SerializeField] Text playerCountText;
    [SerializeField] Text fieldText;

    Button button;
    Image circle;
    Text circleText;

    public TalnovoRoom room;
    RoomSelectMenu parentMenu;
    GameDetailsOverlay gameDetails;

    public void Initialize(RoomSelectMenu parentMenu)
    {
        gameDetails = Game.game.GetCreatorUI().GetGameDetailsOverlay();
        this.parentMenu = parentMenu;
        button = GetComponent<Button>();
        // Find with a plain name looks only among direct children.
        circle = transform.Find("ButtonCircle_Image").GetComponent<Image>();
        circleText = circle.GetComponentInChildren<Text>();
        UpdateRoomField();
    }

    public void UpdateRoomField()
    {
        SetFieldText();

        button.interactable = room.IsJoinable;
        circle.enabled = room.IsJoinable;
    }

    void SetFieldText()
    {
        if (room.IsJoinable)
        {
            fieldText.text = string.Format("{0}{1}by {2}", room.gameTitle, System.Environment.NewLine, room.hostName);
            // For example, three of eight players shows "3 / 8".
            playerCountText.text = string.Format("{0} / {1}", room.playerCount, room.maxPlayers);
        }
        else
        {
            fieldText.text = string.Format("(In progress) {0}{1}by {2}", room.gameTitle, System.Environment.NewLine, room.hostName);
            playerCountText.text = string.Format("{0} / {1}", room.playerCount, room.maxPlayers);
        }
        // The circle text is black when the room is not joinable, although the circle itself is
        // hidden then.
        circleText.color = room.IsJoinable ? Color.white : Color.black;
    }

    [UsedImplicitly]
    public void PressedEnterRoom()
    {
        // The room name is stored for matchmaking before the menu is hidden and the details open.
        PhotonMatchmaking.currentRoomName = room.roomName;
        parentMenu.Hide();
        // If the overlay is already active, Open is not called, so it keeps its current content.
        if (!gameDetails.gameObject.activeInHierarchy) {
            gameDetails.gameObject.SetActive(true);
            gameDetails.Open(room.gameID.ToString());
        }
    }
}
