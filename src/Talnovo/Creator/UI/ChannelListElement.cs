/*
 * List entry for a channel, holding its image and its title, plays and likes labels.
 */
using Talnovo.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    public class ChannelListElement : MonoBehaviour
    {
        public RawImage image;

        [Header("Channel")]
        [SerializeField]
        private Text title, plays, likes;

        public void LoadChannelData()
        {
        }
    }
}
