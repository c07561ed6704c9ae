/*
 * On the owning asset's death, spawns five chips from the prefab at its body center, each with a
 * random rotation, push and spin so they scatter.
 */
using System;
using UnityEngine;

public class X_DropChipsOnDead : X_Power
{
    public X_MimevoChip healthPointsPrefab;
    float blast = 50;

    public X_DropChipsOnDead ()
    {
    }


    public override void Initialization (Game game, X_Asset asset)
    {
        base.Initialization (game, asset);
    }


    void Update ()
    {
    }


    public override void OnDead()
    {
        int chipsToDrop = 5;

        for (int i = 0; i < chipsToDrop; i++) {
            X_Asset chip = game.assets.AddAsset (healthPointsPrefab, asset.anatomy.bodyCenter.position, healthPointsPrefab.slug);
            chip.gameObject.transform.Rotate (UnityEngine.Random.Range (-1 * 360f, 360f), UnityEngine.Random.Range (-1 * 360f, 360f), UnityEngine.Random.Range (-1 * 360f, 360f));

            // Each push axis is drawn from minus to plus blast (50), except the vertical one,
            // drawn from 0 to 50, so chips are never pushed downward.
            chip._rigidbody.AddForce (UnityEngine.Random.Range (-1 * blast, blast), UnityEngine.Random.Range (0 * blast, blast), UnityEngine.Random.Range (-1 * blast, blast));
            chip._rigidbody.AddTorque (UnityEngine.Random.Range (-1 * blast, blast), UnityEngine.Random.Range (-1 * blast, blast), UnityEngine.Random.Range (-1 * blast, blast));
        }
    }
}
