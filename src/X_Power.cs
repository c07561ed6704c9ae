/*
 * Base for powers attached to an asset. It stores the owning asset, resets the power's local
 * transform, and offers empty virtual hooks for collision, trigger, health, death, equipment and
 * mount events that subclasses override. Do triggers the power only once the asset is initialized
 * and while doable is true. DoRoutine triggers it after waitingSeconds without those checks. The
 * default DoPower waits for the asset's networking to exist and, on the owning client, sends this
 * power's slug through the power sync.
 */
using Talnovo.Multiplayer;
using System.Collections;
using UnityEngine;

public class X_Power : X_Item
{
    public SoundBundle[] soundBundles;
    public int waitingSeconds = 0;
    public bool doable = true;

    public X_Asset asset { get; set; }

    public virtual void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, -1);

        this.asset = asset;
        // Unit scale, zero offset and zero rotation make the power sit exactly on its parent
        // transform.
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Routes the general notification to the specific hook, so subclasses that override only the
    /// specific one still receive it.
    /// </summary>
    public override void OnSubStateChange(GuiSubState subState)
    {
        OnSubStateChangeSpecific(subState);
    }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {

    }

    public void Do()
    {
        if (!asset.isInitialized || !doable) return;
        DoPower();
    }

    public IEnumerator DoRoutine()
    {
        // Waits whole seconds only, because waitingSeconds is an int.
        yield return new WaitForSeconds(waitingSeconds);
        DoPower();
    }

    public virtual void OnEquip() { }
    public virtual void OnUnequip() { }

    public virtual void OnMount() { }
    public virtual void OnDismount() { }

    public virtual void DoPower()
    {
        StartCoroutine(WaitForNetworkingToDoPower());
    }

    private IEnumerator WaitForNetworkingToDoPower()
    {
        // Polls each frame until the networking reference tests true through Unity's
        // object-to-bool conversion.
        yield return new WaitUntil(() => (bool)asset.networking);
        if (asset.networking.isMine)
        {
            asset.networking.syncPower.DoPower(slug);
        }
    }

    public virtual void Loop() { }

    public virtual void Collide(Collision hit) { }
    public virtual void CollideExit(Collision hit) { }

    public virtual void OnTriggerEnter(Collider hit) { }
    public virtual void OnTriggerExit(Collider hit) { }

    public virtual void OnGrounded(bool grounded) { }

    public virtual void OnRemove() { }

    public virtual void OnDead() { }

    public virtual void OnBlast() { }

    public virtual void OnGainHealthpoints(float amount) { }
    public virtual void OnTakeDamage(float damage, X_FractionAsset damageMaker) { }
}
