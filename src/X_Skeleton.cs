/*
 * On death, spawns the bonesBlast prefab at the skeleton's position, rotation and scale, places it
 * under the scene's asset container and plays a sound. It then schedules the blast's destruction
 * after X_Die.DESPAWN_TIME and calls Kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class X_Skeleton : X_CharacterAsset
{
    public GameObject bonesBlast;
    GameObject blast;

    public override void OnDead()
    {
        base.OnDead();
        blast = Instantiate(bonesBlast, transform.position, transform.rotation) as GameObject;
        blast.transform.parent = game.scene.assetStuff.transform;
        blast.transform.localScale = transform.localScale;
        PlaySound("woodburst");
        // This coroutine runs on game rather than on this object, so the timer does not depend on
        // this object staying active after Kill.
        game.StartCoroutine(RemoveAfterSeconds(X_Die.DESPAWN_TIME));
        Kill();
    }

    IEnumerator RemoveAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(blast);
    }
}
