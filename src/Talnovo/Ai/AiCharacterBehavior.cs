/*
 * Per-frame AI for a character. Update runs only while the character is aggressive: it decays the
 * hurt timer, picks an action state with AiCheckAttackingState, acts on that state with
 * AiDoAttackingState, then calls pathfinder.ResetCollision. AiGetChargingTarget picks the target
 * to pursue and keeps it while it is close or the character was hurt recently;
 * AiGetAttackingTarget promotes that target when it is within melee or shooting range. Go* methods
 * change actionState and set animation, Do* methods steer or face every frame, and subclasses
 * override the check and the Do* hooks. Create maps an AiBehaviorType to a subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnovo.Multiplayer;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace Talnovo.Ai
{
	public abstract class AiCharacterBehavior
	{
		public ActionState actionState { get; protected set; }
		public X_Asset ChargingTarget { get; protected set; }
		public X_Asset AttackingTarget { get; protected set; }
		public Transform ActionTarget { get; protected set; }
		public X_Asset DialogueTarget { get; set; }
		public bool IsAggressive { get; protected set; }
		public Transform Head { get; set; }

		protected X_CharacterAsset _asset;
		protected readonly X_Pathfinder pathfinder;
		/// <summary>
		/// Candidate targets: UpdateTargetsList clears this list on each full scan, and
		/// AddTargetToAttack refills it.
		/// </summary>
		private readonly List<X_Asset> targetsToAttack = new List<X_Asset>(100);
		/// <summary>
		/// Bounds distance below which a character without a projectile counts as in attack range.
		/// </summary>
		private float meleeRange = 1f;
		/// <summary>
		/// Seconds until the next full target scan; while positive, GetNearestPossibleTarget
		/// returns ChargingTarget unchanged.
		/// </summary>
		private float targetRefreshTime;
		/// <summary>
		/// Seconds left in the window after taking damage; while positive the current target is
		/// kept at any distance.
		/// </summary>
		private float hurtTime;

		protected AiCharacterBehavior(X_CharacterAsset asset)
		{
			_asset = asset;
			DialogueTarget = null;
			pathfinder = new X_Pathfinder(_asset);
			targetRefreshTime = 0;
			// NotifyDamageTaken can switch this on, and SetIdle restores the asset's own setting.
			IsAggressive = _asset.aggressive;
		}

		public void Update()
		{
			// A passive character skips everything, including the hurt timer, until damage makes
			// it aggressive.
			if (!IsAggressive) return;

			// Clamped at zero: 0.01 left with a 0.02 s frame gives 0, not -0.01.
			hurtTime = Mathf.Max(hurtTime - Time.deltaTime, 0f);
			AiCheckAttackingState();
			AiDoAttackingState();
			// Runs last, after this frame's Do* step has steered with the pathfinder.
			pathfinder.ResetCollision();
		}

		public void AiCheckAttackingState()
		{
			// A live DialogueTarget overrides combat: Talking is entered and no target checks run.
			if (DialogueTarget)
			{
				GoTalking();
				return;
			}

			ExecCheckAttackingState();
		}

		/// <summary>
		/// Polymorphic. Handle the action state of the character
		/// according to either its aggressive or passive behavior type.
		/// </summary>
		public virtual void ExecCheckAttackingState()
		{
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
				GoIdle();
			}
		}

		public void AiDoAttackingState()
		{
			// Idle has no case, so an idle character does nothing here.
			switch (actionState)
			{
				case ActionState.Charge:
					DoChargingState();
					break;
				case ActionState.Attack:
					DoAttackingState();
					break;
				case ActionState.Talking:
					DoTalkingState();
					break;
				case ActionState.Patrol:
				case ActionState.PatrolPause:
					DoPatrollingState();
					break;
				case ActionState.FaceEnemyWithoutMoving:
					DoGuardingState();
					break;
				case ActionState.Follow:
					DoFollowingState();
					break;
			}
		}

		/// <summary>
		/// GoIdle runs first, and then every target reference is cleared.
		/// </summary>
		public void ResetAggression()
		{
			GoIdle();
			AttackingTarget = null;
			ActionTarget = null;
			ChargingTarget = null;
		}

		public bool HasEnemiesNearby()
		{
			return AiGetChargingTarget() != null;
		}

		protected X_Asset AiGetAttackingTarget()
		{
			if (ChargingTarget == null) return null;
			float distBound = _asset.anatomy.GetBoundsDistance(ChargingTarget);

			// Melee needs bounds within meleeRange (1); a shooter needs bounds within
			// ShootingDistance.
			if ((_asset.projectile == null && distBound < meleeRange)
			    || (_asset.projectile != null && distBound < _asset.ShootingDistance))
			{
				// The result is cached in AttackingTarget and set back to null when out of range.
				AttackingTarget = ChargingTarget;
			}
			else
			{
				AttackingTarget = null;
			}

			return AttackingTarget;
		}

		/// <summary>
		/// Keeps the current target while it is always-charged and alive (still rescanning), or
		/// while it is active, alive, and either within twice ChargingDistance or the character is
		/// hurt. With ChargingDistance 5 the target is kept up to just under 10 units; beyond that
		/// it is dropped unless hurtTime &gt; 0.
		/// </summary>
		protected virtual X_Asset AiGetChargingTarget()
		{
			if (ChargingTarget && ChargingTarget.getAlwaysCharged && !ChargingTarget.isDead)
			{
				ChargingTarget = GetNearestPossibleTarget();
				return ChargingTarget;
			}
			else if(ChargingTarget && ChargingTarget.gameObject.activeInHierarchy && !ChargingTarget.isDead)
			{
				float _distance =
					Vector3.Distance(_asset.transform.position,
						ChargingTarget.transform.position);
				if (_distance < 2 * _asset.ChargingDistance || hurtTime > 0)
				{
					return ChargingTarget;
				}
			}

			if (ChargingTarget)
			{
				// Zeroing the cooldown makes the following GetNearestPossibleTarget run a real
				// scan instead of returning the target it just dropped.
				targetRefreshTime = 0;
				ChargingTarget = null;
			}

			ChargingTarget = GetNearestPossibleTarget();

			return ChargingTarget;
		}

		/// <summary>
		/// Priority order: a recent damage maker within twice ChargingDistance; otherwise, while
		/// the cooldown runs, the current target; otherwise a full scan of targetsToAttack.
		/// </summary>
		private X_Asset GetNearestPossibleTarget()
		{
			X_Asset nearest = null;

			//do damage-maker thingy here
			if (_asset.currentDamageMaker &&
			    Vector3.Distance(_asset.transform.position,
				    _asset.currentDamageMaker.transform.position) < _asset.ChargingDistance *2.0f)
			{
				nearest = _asset.currentDamageMaker;
				// The damage maker is consumed, so it is picked only once per time it is set.
				_asset.currentDamageMaker = null;
				return nearest;
			}

			if (targetRefreshTime > 0)
			{
				// The cooldown only counts down on calls that reach this point.
				targetRefreshTime -= Time.deltaTime;
				return ChargingTarget;
			}

			UpdateTargetsList();

			var nearestDist = float.PositiveInfinity;

			foreach (var target in targetsToAttack)
			{
				float dist = Vector3.Distance(_asset.transform.position, target.transform.position);

				// Always-charged targets win on distance alone, with no range or line-of-sight
				// check.
				if (target.getAlwaysCharged && dist < nearestDist)
				{
					nearest = target;
					nearestDist = dist;
				}
				else if (dist < nearestDist)
				{
					// The range doubles outside Idle: with ChargingDistance 5, an idle scan
					// accepts under 5 units and any other state under 10.
					if (actionState == ActionState.Idle && dist < _asset.ChargingDistance ||
					    actionState != ActionState.Idle && dist < _asset.ChargingDistance * 2)
					{
						// The linecast between body centres must hit the target's own GameObject
						// first, so anything in between blocks the pick.
						if (Physics.Linecast(_asset.anatomy.bodyCenter.position, target.anatomy.bodyCenter.position,
							out var hit, Controls.AssetLayerMask)
						    && hit.collider.gameObject == target.gameObject)
						{
							nearest = target;
							nearestDist = dist;
						}
					}
				}
			}

			// The next full scan happens 1 to 2 seconds later.
			targetRefreshTime = Random.Range(1f, 2f);
			return nearest;
		}

		private void UpdateTargetsList()
		{
			targetsToAttack.Clear();

			foreach (var power in _asset.powers.powers)
			{
				var hostilityPower = power as X_AttackTarget;
				if (hostilityPower != null)
				{
					hostilityPower.AddIndividualTargets();
				}
			}
		}

		/// <summary>
		/// Target to attack in a similar way the player attacks things 
		/// </summary> 
		public void AddTargetToAttack(X_Asset asset)
		{
			targetsToAttack.Add(asset);
		}

		private void SetIdle()
		{
			_asset._animation.LockTakeDamageAnimation(false);
			actionState = ActionState.Idle;
			_asset._animation.PlayAnimation("idle");
			_asset._animation.animator.SetFloat("Forward", 0);

			// A character made aggressive by damage returns to its configured aggression on
			// becoming idle.
			IsAggressive = _asset.aggressive;
		}

		/// <summary>
		/// Does nothing when already attacking or when mounted on another asset; only the owning
		/// networked instance forwards the attack to syncAttack.
		/// </summary>
		public void GoAttack()
		{
			if (actionState == ActionState.Attack) return;
			if (_asset.IsMountedOnOther()) return;

			if (_asset.networking?.isMine == true)
			{
				_asset.networking.syncAttack?.GoAttack();
			}

			actionState = ActionState.Attack;
			_asset._animation.PlayAttackAnimation();
			_asset._animation.LockTakeDamageAnimation(true);
		}

		public void GoCharge()
		{
			if (actionState == ActionState.Charge) return;

			// When leaving Attack, the sync component is told to go idle (if owned) and idle plays
			// before the switch.
			if (actionState == ActionState.Attack)
			{
				if (_asset.networking.isMine)
				{
					_asset.networking.syncAttack.GoIdle();
				}

				_asset._animation.PlayAnimation("idle");

			}

			actionState = ActionState.Charge;

			_asset._animation.animator.SetFloat("Forward", _asset.CurrentMovementSpeed);
			_asset._animation.LockTakeDamageAnimation(false);
		}

		public void GoFaceEnemyWithoutMoving()
		{
			if (actionState == ActionState.FaceEnemyWithoutMoving) return;

			actionState = ActionState.FaceEnemyWithoutMoving;

			_asset._animation.PlayAnimation("idle");
			_asset._animation.animator.SetFloat("Forward", 0);
			_asset._animation.LockTakeDamageAnimation(false);
		}

		public void GoTalking()
		{
			if (actionState == ActionState.Talking) return;

			actionState = ActionState.Talking;

			_asset._animation.PlayAnimation("idle");
			_asset._animation.animator.SetFloat("Forward", _asset.CurrentMovementSpeed);
			_asset._animation.LockTakeDamageAnimation(false);
		}

		/// <summary>
		/// Unlike GoAttack, there is no early return, no network sync and no attack animation.
		/// </summary>
		public void GoAttackWithoutAnimationSwitch()
		{
			actionState = ActionState.Attack;
			_asset._animation.LockTakeDamageAnimation(true);
		}

		/// <summary>
		/// Does nothing when already Idle, so the sync call and SetIdle run once per transition.
		/// </summary>
		public void GoIdle()
		{
			if (actionState == ActionState.Idle) return;
			if (_asset.networking.isMine)
			{
				_asset.networking.syncAttack.GoIdle();
			}

			SetIdle();
		}

		/// <summary>
		/// Moves along the transform's negative local Z at a quarter of CurrentMovementSpeed per
		/// second; speed 4 gives 1 unit/s. Over an abyss it also faces the steering point directly.
		/// </summary>
		private void DoChargingState()
		{
			Vector3 steeringPoint = pathfinder.GetSteeringPointTowards(ChargingTarget, true);

			if (pathfinder.IsAbyss())
			{
				_asset.FaceTarget(steeringPoint);
			}

			_asset.SetTargetRotation(steeringPoint);
			_asset.transform.Translate(0, 0, -_asset.CurrentMovementSpeed * 0.25f * Time.deltaTime);
		}

		private void DoTalkingState()
		{
			Vector3 steeringPoint = pathfinder.GetSteeringPointTowards(DialogueTarget, true);

			// Within 2 units the character stops and faces the speaker; otherwise it walks toward
			// them like charging.
			if (DistanceFrom(DialogueTarget) < 2f)
			{
				_asset.FaceTarget(steeringPoint);
				_asset._animation.animator.SetFloat("Forward", 0);
			}
			else
			{
				if (pathfinder.IsAbyss())
				{
					_asset.FaceTarget(steeringPoint);
				}

				_asset.SetTargetRotation(steeringPoint);
				_asset.transform.Translate(0, 0, -_asset.CurrentMovementSpeed * 0.25f * Time.deltaTime);
			}
		}

		/// <summary>
		/// Faces ChargingTarget, which equals AttackingTarget whenever GoAttack was chosen by the
		/// base check.
		/// </summary>
		private void DoAttackingState()
		{
			_asset.FaceTarget(ChargingTarget.transform.position);
		}

		/// <summary>
		/// Hook for FaceEnemyWithoutMoving: faces the target without translating.
		/// </summary>
		protected virtual void DoGuardingState()
		{
			_asset.FaceTarget(ChargingTarget.transform.position);
		}

		/// <summary>
		/// Empty by default; patrolling subclasses supply movement.
		/// </summary>
		protected virtual void DoPatrollingState()
		{
		}

		protected virtual void DoFollowingState()
		{
		}

		public void NotifyCollision(Collision collision)
		{
			pathfinder.NotifyCollision(collision);
		}

		/// <summary>
		/// A null damage maker keeps the current target; the 5 s hurtTime then keeps it pursued at
		/// any distance.
		/// </summary>
		public void NotifyDamageTaken(X_FractionAsset damageMaker)
		{
			IsAggressive = true;
			hurtTime = 5f; // time seconds
			ChargingTarget = damageMaker ?? ChargingTarget;
		}

		/// <summary>
		/// Any type not listed falls back to DefaultBehavior.
		/// </summary>
		public static AiCharacterBehavior Create(AiBehaviorType type, X_CharacterAsset asset)
		{
			switch (type)
			{
				case AiBehaviorType.StandGuard:
					return new StandGuardBehavior(asset);
				case AiBehaviorType.AutoDefendPlayer:
					return new DefendPlayerBehavior(asset);
				case AiBehaviorType.Patrolling:
					return new PatrollingBehavior(asset);
				default:
					return new DefaultBehavior(asset);
			}
		}

		protected float DistanceFrom(Vector3 _targetPosition)
		{
			return Vector3.Distance(_asset.transform.position, _targetPosition);
		}

		/// <summary>
		/// The comparisons are strict, so a distance exactly equal to the limit is neither too far
		/// nor close enough.
		/// </summary>
		protected bool TooFarFrom(Vector3 _targetPosition, float _minDistance) //more than
		{
			return DistanceFrom(_targetPosition) > _minDistance;
		}

		protected bool CloseEnoughTo(Vector3 _targetPosition, float _maxDistance) //less than
		{
			return DistanceFrom(_targetPosition) < _maxDistance;
		}

		protected float DistanceFrom(Transform _targetTransform)
		{
			return DistanceFrom(_targetTransform.transform.position);
		}

		protected bool TooFarFrom(Transform _targetTransform, float _minDistance) //more than
		{
			return TooFarFrom(_targetTransform.transform.position, _minDistance);
		}

		protected bool CloseEnoughTo(Transform _targetTransform, float _maxDistance) //less than
		{
			return CloseEnoughTo(_targetTransform.transform.position, _maxDistance);
		}

		protected float DistanceFrom(X_Asset _targetAsset)
		{
			return DistanceFrom(_targetAsset.transform.position);
		}

		protected bool TooFarFrom(X_Asset _targetAsset, float _minDistance) //more than
		{
			return TooFarFrom(_targetAsset.transform.position, _minDistance);
		}

		protected bool CloseEnoughTo(X_Asset _targetAsset, float _maxDistance) //less than
		{
			return CloseEnoughTo(_targetAsset.transform.position, _maxDistance);
		}
	} //AiCharacterBehavior
}
