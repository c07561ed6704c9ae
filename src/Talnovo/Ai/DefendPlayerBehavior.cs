using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Ai
{
    /// <summary>
    /// Specifically this Asset would take care of defending the Player!
    /// Should consider factors along the defense, like:
    /// Is the player currently running to an specific location and
    /// the enemy is so close to the player so that they will not going to be able to follow the player;
    /// so that is why we need to specify a radius where to defend the player
    /// </summary>
    public class DefendPlayerBehavior : AiCharacterBehavior
    {
	    public X_CharacterAsset defendedTarget;

	    public float defendMaxDistance = 5f;

	    public DefendPlayerBehavior(X_CharacterAsset asset) : base(asset) {}

	    public override void ExecCheckAttackingState()
	    {
		    if (HasSomethingToDefend())
		    {
			    // Hysteresis: following starts beyond 5 but stops under 4, so the character does
			    // not flip between follow and idle every frame.
			    float followDistance = defendMaxDistance - (actionState == ActionState.Follow ? 1 : 0); //finish to follow when reaches defendMaxDistance - 1, in order to prevent repeating follow->idle->follow->idle->...

			    if (TooFarFrom(defendedTarget, followDistance))
			    {
				    GoFollow();
			    }
			    else if (GetTargetOfDefendableAsset() != null) //has an enemy to charge close to player
			    {
				    // The defended character's enemy is chased even when it is out of this
				    // character's own range.
				    if (AiGetChargingTarget() != null) 
				    {
					    if (AiGetAttackingTarget() != null)
					    {
						    GoAttack();
					    }
					    else
					    {
						    GoCharge();
					    }
				    }
				    else
				    {
					    GoFollow();
				    }
			    }
			    else
			    {
				    GoIdle();
			    }
		    }
		    else
		    {
			    base.ExecCheckAttackingState();
		    }
	    }

	    private X_Asset GetTargetOfDefendableAsset()
	    {
		    if (defendedTarget == null) return null;

		    // The defended character's own charging target comes first; a dead or inactive one
		    // falls back to damageTaker.
		    X_Asset chargingTarget = defendedTarget.Behavior.ChargingTarget;

		    if (chargingTarget)
		    {
			    if (chargingTarget.isDead || !chargingTarget.gameObject.activeInHierarchy)
			    {
				    chargingTarget = null;
			    }
		    }
		    chargingTarget = chargingTarget ?? defendedTarget.damageTaker; // set by guns

		    if (chargingTarget)
		    {
			    if (chargingTarget.isDead || !chargingTarget.gameObject.activeInHierarchy)
			    {
				    chargingTarget = null;
			    }
		    }
		
		    return chargingTarget;
	    }

	    protected override void DoFollowingState()
	    {
		    var steeringPoint = pathfinder.GetSteeringPointTowards(defendedTarget, true);

		    if (pathfinder.IsAbyss())
		    {
			    _asset.FaceTarget(steeringPoint);
		    }

		    _asset.SetTargetRotation(steeringPoint);

		    float speed = _asset.CurrentMovementSpeed;
		    _asset.transform.Translate(0, 0, -speed * 0.25f * Time.deltaTime);
	    }

	    protected override X_Asset AiGetChargingTarget()
	    {
		    X_Asset attackTarget = GetTargetOfDefendableAsset();
		    // Falls back to this character's own target search when the defended one has no enemy.
		    ChargingTarget = attackTarget ?? base.AiGetChargingTarget();
		    return ChargingTarget;
	    }

	    private bool HasSomethingToDefend()
	    {
		    if (defendedTarget == null)
		    {
			    // The first defended target found is the local player, and this character takes on
			    // the player's fraction.
			    var playerCharacterAsset = Game.game.assets.currentPlayerAsset.characterAsset;
			    if (playerCharacterAsset != null)
			    {
				    defendedTarget = playerCharacterAsset;
				    _asset.CustomFraction = playerCharacterAsset.Fraction;
			    }
		    }
		    return defendedTarget != null && !defendedTarget.isDead;
	    }

	    public void GoFollow()
	    {
		    float speed = _asset.CurrentMovementSpeed;

		    if (actionState == ActionState.Follow)
		    {
			    _asset._animation.animator.SetFloat("Forward", speed);
			    return;
		    }

		    actionState = ActionState.Follow;

		    _asset._animation.PlayAnimation("idle");
		    _asset._animation.animator.SetFloat("Forward", speed);
		    _asset._animation.LockTakeDamageAnimation(false);
	    }

    }
}
