/*
 * Keeps a static reference to the most recent network-instantiated PhotonClient so other code can
 * check it through IsInit and tear it down through DestroyInstance.
 */
using Photon;
using JetBrains.Annotations;
using UnityEngine;

namespace Talnovo.Multiplayer
{
	public class PhotonClient : Photon.MonoBehaviour
	{
        private static PhotonClient instance = null;

        public static bool IsInit
        {
            get { return instance != null; }
        }

	    [UsedImplicitly]
        private void OnPhotonInstantiate()
        {
            // Photon calls this when the object is network-instantiated, so a newer instance
            // replaces the older reference.
            instance = this;
        }

        public static void DestroyInstance()
        {
            if (instance != null && instance.gameObject)
            {
                Destroy(instance.gameObject);
                // Cleared so IsInit reports false at once, before Unity finishes the destroy.
                instance = null;
            }
        }
    }
}
