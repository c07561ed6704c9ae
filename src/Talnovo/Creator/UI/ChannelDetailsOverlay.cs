/*
 * Overlay that presents one channel: it takes the name, description and profile picture from a
 * ChannelDetails, then refills its games list from the server.
 */
using Talnovo.Data;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Talnovo.Web;

namespace Talnovo.Creator.UI
{
    public class ChannelDetailsOverlay : MonoBehaviour
    {
        private Game game;

        [SerializeField]
        private GamesList gamesList;
        [SerializeField]
        private UserDetails userDetails;

        [SerializeField]
        private GameObject scrollviewPanel;
        [SerializeField]
        private GameObject creatorUI;

        [SerializeField]
        private Text displayName;
        [SerializeField]
        private Text description;

        [SerializeField]
        private RawImage profilePicture, coverImage;

        [SerializeField]
        private Text gamesCount;

        public void Initialization(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Does nothing if the source has no ChannelData loaded yet.
        /// </summary>
        public void Open(ChannelDetails channelDetails)
        {
            //We need a reference to know which channel we are loading data for
            ChannelData channelData = channelDetails.GetChannelData();

            if (channelData == null)
            {
                return;
            }

            //Set assets
            profilePicture.texture = channelDetails.profilePicture.texture;
            description.text = channelData.description;
            displayName.text = channelData.display_name;

            // Cleared first so that games from a previously opened channel do not stay mixed into
            // the list.
            gamesList.ClearGames();

            // Asks for featured games whose source post is this channel's ID; for example, ID 42
            // is sent as the field value "42".
            gamesList.LoadGames(new WebFormField[]
            {
                new WebFormField{fieldName = "type", fieldValue = "featured"},
                new WebFormField{fieldName = "action", fieldValue = "get_games"},
                new WebFormField{fieldName = "source_post_id", fieldValue = channelData.ID.ToString()}
            });
        }
    }
}
