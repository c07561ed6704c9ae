/*
 * Flings each fruit piece outward from this object's position when it starts.
 */
using UnityEngine;

public class FruitSplit : MonoBehaviour
{
    public Rigidbody[] pieces;

    void Start()
    {
        foreach (Rigidbody piece in pieces)
            piece.AddExplosionForce(170, this.transform.position, 1.7f);
    }
}
