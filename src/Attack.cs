/*
 * Holds one attack's attacker, target, damage and duration, which Initialization sets. Subclasses
 * call Impact on a hit to knock the target back, damage it and play the attacker's sound.
 */
using UnityEngine;

public abstract class Attack : MonoBehaviour
{
    public X_Attack attack;
    public X_Asset target;
    public float damage;
    public float duration;
    public float cooldown = 2;

    public virtual void Initialization(X_Attack attack, X_Asset target, float damage, float duration)
    {
        this.attack = attack;
        this.target = target;
        this.damage = damage;
        this.duration = duration;
    }

    protected void Impact(X_Asset currentTarget)
    {
        if (currentTarget)
        {
            currentTarget._rigidbody.AddForce((currentTarget.transform.position - transform.position).normalized * 4f, ForceMode.Impulse);
            currentTarget.TakeDamage(damage, "none", null);
            attack.asset.PlaySound("Attack");
        }

        // This runs even when the target is null, so every Impact call ends the attack object.
        Destroy(gameObject);
    }
}
