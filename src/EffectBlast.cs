/*
 * Destroys its own object five seconds after Remove is called, and does nothing before that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectBlast : MonoBehaviour
{
    public void Remove()
    {
        StartCoroutine("RemoveRoutine");
    }

    IEnumerator RemoveRoutine()
    {
        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }
}
