using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Multiplayer
{
    /// <summary>
    /// Room list: one RoomSelectField per room, cloned from an inactive template and rebuilt on
    /// Show and whenever matchmaking fetches rooms while it is enabled. The base lists the rooms of the current game
    /// under its title; entering a room hides the menu.
    /// </summary>
    public class RoomSelectMenu : MonoBehaviour
    {
        [SerializeField]
        private Text headline;

        [SerializeField]
        private RoomSelectField roomFieldTemplate;

        private readonly List<RoomSelectField> roomFields = new List<RoomSelectField>();

        #region Unity API

        private void OnEnable()
        {
            Initialization();
        }

        private void OnDisable()
        {
            PhotonMatchmaking.OnFetchedRooms -= UpdateRoomFields;
        }

        #endregion

        protected virtual void Initialization()
        {
            PhotonMatchmaking.OnFetchedRooms += UpdateRoomFields;
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
            UpdateRoomFields();
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual List<TalnovoRoom> GetRoomsToDisplay()
        {
            return PhotonMatchmaking.GetRoomsWithGame(Game.game.currentGameId);
        }

        protected virtual string GetHeadlineText()
        {
            return Game.game.currentGameTitle;
        }

        private void UpdateRoomFields()
        {
            headline.text = GetHeadlineText();

            foreach (RoomSelectField roomField in roomFields)
            {
                Destroy(roomField.gameObject);
            }
            roomFields.Clear();

            // The room is set before Initialize, which reads it at once.
            foreach (TalnovoRoom room in GetRoomsToDisplay())
            {
                RoomSelectField roomField = Instantiate(roomFieldTemplate, roomFieldTemplate.transform.parent);
                roomField.room = room;
                roomField.gameObject.SetActive(true);
                roomField.Initialize(this);
                roomFields.Add(roomField);
            }
        }
    }
}
