/*
 * Moves the attack along a fixed arc from the attacker's body center to the target's body center.
 * Initialization fixes the target point once and sets the flight time to the base's initial
 * distance divided by speed. Update then advances progress from 0 to 1 and tilts the object along
 * the arc.
 */
using UnityEngine;

public class ArrowAttack : ProjectileAttack
{
    private Vector3 origin;
    private float progress;

    public override void Initialization(X_Attack attack, X_Asset target, float damage, float duration)
    {
        base.Initialization(attack, target, damage, duration);
        targetPoint = target.anatomy.bodyCenter.transform.position;
        // The base Initialization has already moved this object to the attacker's body center, so
        // the arc starts there.
        origin = transform.position;
        this.duration = initialDistance / speed;
        attack.asset._animation.Attack();
    }

    private void Update()
    {
        float progressRate = 1 / this.duration;
        if (progress < 1 && projectile)
        {
            progress += progressRate * Time.deltaTime;
            //parabolic lerp
            float height = (progress - Mathf.Pow(progress, 2)) * 3;
            float nextHeight = (progress + 0.1f - Mathf.Pow(progress + 0.1f, 2)) * 3;
            transform.position = Vector3.Lerp(origin, targetPoint, progress) + new Vector3(0, height, 0);
            // Past 0.9 the look-ahead point would lie beyond the end of the arc, so the facing is
            // left as it is.
            if (progress < 0.9f)
            {
                transform.LookAt(Vector3.Lerp(origin, targetPoint, progress + 0.1f) + new Vector3(0, nextHeight, 0));
            }
        }
    }
}
