using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    /// <summary>
    /// Shows a user's nickname and description. Text fields are optional; missing ones are
    /// skipped.
    /// </summary>
    public class UserDetails : MonoBehaviour
    {
        [SerializeField]
        private Text nickname;
        [SerializeField]
        private Text description;

        public void LoadUserData(TalnovoUser user)
        {
            if (nickname != null)
                nickname.text = user.nickname;
            if (description != null)
                description.text = user.description;
        }
    }
}
