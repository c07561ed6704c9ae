/*
 * Character that switches between animation and ragdoll. Initialization gathers the rigidbodies
 * and colliders under the animation object and starts in animated mode. An impact switches to
 * ragdoll, and a GUI sub-state change or Recycle switches back.
 */
using UnityEngine;

public class X_Ragdoll : X_CharacterAsset
{
    private Rigidbody[] _rigidbodies;
    private Collider[] _colliders;

    public X_Ragdoll()
    {

    }

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);
         _rigidbodies = _animation.GetComponentsInChildren<Rigidbody>();
         _colliders = _animation.GetComponentsInChildren<Collider>();
        
        ToggleRagdoll(false);
    }

    public override void OnImpact(Collision hit)
    {
        ToggleRagdoll(true);
    }

    /// <summary>
    /// On true, the main collider is disabled, the main body made kinematic and the animator
    /// stopped. The limb bodies become non-kinematic and the limb colliders are enabled. False
    /// reverses each of these.
    /// </summary>
    private void ToggleRagdoll(bool onOff)
    {
        Collider.enabled = !onOff;
        _rigidbody.isKinematic = onOff;
        _animation.animator.enabled = !onOff;
        
        ToggleRigidbodies(!onOff);
        ToggleColliders(onOff);
    }
    
    protected void ToggleRigidbodies(bool onOff)
    {
        foreach (var rigidbodyComponent in _rigidbodies)
        {
            rigidbodyComponent.isKinematic = onOff;
        }
    }

    protected void ToggleColliders(bool onOff)
    {
        foreach (var colliderComponent in _colliders)
        {
            colliderComponent.enabled = onOff;
        }
    }
    
    public override void OnSubStateChange(GuiSubState subState)
    {
        base.OnSubStateChange(subState);
        ToggleRagdoll(false);
    }

    public override void Recycle()
    {
        base.Recycle();
        ToggleRagdoll(false);
    }
}
