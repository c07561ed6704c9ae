/*
 * Shows a channel's name, description and images, taking them either from ChannelData or by
 * copying another ChannelDetails.
 */
using Talnovo.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    public class ChannelDetails : MonoBehaviour
    {
        private ChannelData channelData;

        public RawImage coverImage;
        public RawImage profilePicture;

        [SerializeField]
        private Text displayName;
        [SerializeField]
        private Text description;

        /// <summary>
        /// Null until the ChannelData overload has been called.
        /// </summary>
        public ChannelData GetChannelData() => channelData;

        public void LoadChannelData(ChannelData channelData)
        {
            this.channelData = channelData;

            // Each label is optional; missing ones are skipped.
            if (displayName != null)
                displayName.text = channelData.display_name;
            if (description != null)
                description.text = channelData.description;
        }

        /// <summary>
        /// Copies only what is displayed; the stored channelData is left unchanged, so
        /// GetChannelData still returns the earlier value or null.
        /// </summary>
        public void LoadChannelData(ChannelDetails channelDetails)
        {
            if (coverImage != null && channelDetails.coverImage != null)
                coverImage.texture = channelDetails.coverImage.texture;
            if (profilePicture != null && channelDetails.profilePicture != null)
                profilePicture.texture = channelDetails.profilePicture.texture;
            if (displayName != null && channelDetails.displayName != null)
                displayName.text = channelDetails.displayName.text;
            if (description != null && channelDetails.description != null)
                description.text = channelDetails.description.text;
        }
    }
}
