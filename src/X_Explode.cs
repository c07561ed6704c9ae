/*
 * Blows up its asset once, when hitpoints reach zero in Update or DoPower is called: plays a
 * sound, scales and fires a prebuilt explosion, awards 50 poinz and kills the asset. Collisions
 * above relative speed 8 while the asset is not in a stack, and zero hitpoints in Loop, call Do
 * instead.
 */
using UnityEngine;

public class X_Explode : X_Power {
    public Explosion explosionPrefab;
    Explosion explosion;
    bool exploded;

    public float force = 1000;
    public float torque = 10;
    public float radius = 5;
    public float damage = 100;

    public X_Explode() {
    }

    public override void Initialization(Game game, X_Asset asset) {
        base.Initialization(game,asset);
        // Built once and kept inactive until Explode.
        explosion = UnityEngine.Object.Instantiate(explosionPrefab);
        explosion.gameObject.SetActive(false);

        explosion.Initialization(this);
    }

    public override void DoPower() {
        Explode();
    }

    void Update()
    {
        if (asset.CurrentHitpoints <= 0)
        {
            Explode();
        }
    }

    public virtual void Explode() {
        // Update and Loop both check hitpoints every frame; this flag limits the explosion to one.
        if (exploded) {
            return;
        }

        asset.PlaySound("explode", soundBundles);

        // Example: a createdScale.x of 2 over a startScale.x of 1 doubles the explosion's size.
        explosion.SetSize(asset.createdScale.x / asset.startScale.x);

        explosion.gameObject.SetActive(true);
        explosion.Explode(force, torque, radius, damage);

        game.controls.gameMechanics.DoPoinzSmall(50, asset.transform);

        asset.Kill();

        exploded = true;
    }

    public override void Loop() {
        base.Loop();

        if(asset.CurrentHitpoints <= 0)
        {
            Do();
        }
    }
    
    public override void Collide(UnityEngine.Collision hit) {
        if (hit.relativeVelocity.magnitude > 8
            && !asset.isInStack
            )
        {
            Do();
        }
    }
}
