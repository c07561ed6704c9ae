/*
 * A room selection menu shown as a tab: it shows itself right after initialization, lists the
 * rooms from Photon matchmaking, and overrides Hide with an empty body, so calls to Hide leave it
 * visible.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talnovo.Multiplayer
{

    public class RoomSelectMenuTab : RoomSelectMenu {

        public RoomSelectMenuTab() : base() {
        }


        #region Unity API

        protected override void Initialization()
        {
            base.Initialization();
            Show();
        }

        #endregion


        public override List<TalnovoRoom> GetRoomsToDisplay()
        {
            return PhotonMatchmaking.GetRooms();
        }

        public override void Hide()
        {
        }

        protected override string GetHeadlineText()
        {
            return "Multiplayer";
        }
    }

}
