/*
 * Destroys its own GameObject once Delay seconds have passed after Start.
 */
using System;
using UnityEngine;
using System.Collections;

namespace TouchScript.Examples
{
    public class KillMe : MonoBehaviour
    {
        public KillMe()
        {
        }

        private IEnumerator Start()
        {
            // A zero Delay skips the wait, so the object is destroyed within Start.
            if (this.Delay != 0f)
            {
                yield return new WaitForSeconds(this.Delay);
            }
            UnityEngine.Object.Destroy(base.gameObject);
            yield break;
        }

        public float Delay = 1f;
    }
}
