/*
 * Pickup that heals whoever collects it and awards points when the picker belongs to the local
 * side. Once initialized, it wobbles its model's scale on every update.
 */
using Talnovo.Multiplayer;
using UnityEngine;

public class X_PickupAsset : X_Asset {

    [SerializeField]
    public int poinz = 10;
    [SerializeField]
    public int health;

    protected Vector3 restingScale;
    protected Vector3 modelStartPosition;
    protected float randomValue01;

    public X_PickupAsset() {
        
    }

    protected override void InitializationChild() {

        restingScale = Vector3.one;

        //Randomly offsetting the wobble
        randomValue01 = Random.Range(0f, 1f);

    }

    public override void GetPickedUp(X_FractionAsset picker)
    {
        picker.GainHealthpoints(health);

        // && binds before ||. Points go to a networked non-player on the current player's
        // fraction, or to a picker whose networking isMine. When networking is null, both tests
        // are false and no points are given.
        if (picker.networking?.IsPlayer == false && picker.Fraction == game.assets.CurrentPlayerFraction ||
                picker.networking?.isMine == true)
        {
            game.controls.gameMechanics.DoPoinzSmall(poinz, transform);
        }

        PlaySound("getpickedup");

    }

    protected override void UpdateChild() {

        Wobble();

    }

    private void Wobble() {

        if (!isInitialized) { return; }

        float speed = 10f;
        float offset = .2f;

        // Each axis swings 0.2 around 1, so from 0.8 to 1.2, at 10, 13 and 16 rad/s, shifted by
        // the random phase.
        float x = Mathf.Sin((Time.time + randomValue01) * speed) * offset;
        float y = Mathf.Sin((Time.time + randomValue01) * speed * 1.3f) * offset;
        float z = Mathf.Sin((Time.time + randomValue01) * speed * 1.6f) * offset;

        _animation.transform.localScale = restingScale + new Vector3(x, y, z);
    }


}
