// Stand-in for PUN Classic's Photon.MonoBehaviour: a MonoBehaviour that finds the PhotonView of its
// GameObject.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        PhotonView cachedView;

        public PhotonView photonView
        {
            get
            {
                if (cachedView == null)
                {
                    cachedView = GetComponent<PhotonView>();
                }
                return cachedView;
            }
        }
    }
}
