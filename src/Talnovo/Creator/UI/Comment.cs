/*
 * Fills a comment row with the author, date and text, the author's profile picture and user
 * details.
 */
using Talnovo.UI;
using UnityEngine;
using UnityEngine.UI;
using Talnovo.Web;

namespace Talnovo.Creator.UI
{
    public class Comment : MonoBehaviour
    {
        [SerializeField]
        private Text content;
        [SerializeField]
        private RemoteTextureLoader textureLoader;

        [SerializeField]
        private RawImage profilePic;
        [SerializeField]
        private UserDetails userDetails;

        public void LoadCommentData(Talnovo.Data.CommentData commentData)
        {
            // Empty or whitespace-only nicknames both show as "anonymous"; the whitespace check
            // alone covers null and empty too.
            string nick = string.IsNullOrEmpty(commentData.user.nickname) || string.IsNullOrWhiteSpace(commentData.user.nickname) ? "anonymous" : commentData.user.nickname;

            // For example, nick "sam", date "d" and content "hi" produce "sam [d]:" followed by
            // "hi" on the next line.
            content.text = string.Format("{0} [{1}]:\n{2}", nick, commentData.date, commentData.content);

            // The picture loader is optional; without it, the picture is not loaded.
            textureLoader?.LoadRemoteTexture(profilePic, commentData.user.profile_picture);

            userDetails.LoadUserData(commentData.user);
        }
    }
}
