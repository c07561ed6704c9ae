/*
 * Scatters the fence pieces under this object. Each child is flung and spun with its collider off,
 * the colliders come back after rigidbodyActivateTime, and RigidbodyResetTime seconds after that
 * all pieces turn kinematic and freeze in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FenceBlast : MonoBehaviour
{
    List<Rigidbody> fencePieces = new List<Rigidbody>();
    List<BoxCollider> fencePiecesColliders = new List<BoxCollider>();
    public float rigidbodyActivateTime;
    public float RigidbodyResetTime = 3;
    public float BlastForce = 20;

    void Start()
    {
        // Each direct child is expected to carry both a Rigidbody and a BoxCollider, and the two
        // lists stay in the same index order.
        foreach (Transform fencePiece in transform)
        {
            fencePieces.Add(fencePiece.GetComponent<Rigidbody>());
            fencePiecesColliders.Add(fencePiece.GetComponent<BoxCollider>());
        }

        foreach (Rigidbody fencePiece in fencePieces)
        {
             fencePiece.gameObject.GetComponent<BoxCollider>().enabled = false;
            // BlastForce is a float, so the float overload picks a random value from 5 up to 20 by
            // default.
            fencePiece.AddExplosionForce(Random.Range(5, BlastForce), transform.position, 0);
            fencePiece.AddTorque(new Vector3(Random.Range(5, BlastForce), Random.Range(5, BlastForce), Random.Range(5, BlastForce)));
        }

        StartCoroutine(ResetRigidbodies());
    }

    IEnumerator ResetRigidbodies()
    {
        yield return new WaitForSeconds(rigidbodyActivateTime);

        foreach (BoxCollider fencePiece in fencePiecesColliders)
        {
            fencePiece.enabled = true;
        }

        yield return new WaitForSeconds(RigidbodyResetTime);

        foreach (Rigidbody fencePiece in fencePieces)
        {
            fencePiece.isKinematic = true;
        }
    }



}
