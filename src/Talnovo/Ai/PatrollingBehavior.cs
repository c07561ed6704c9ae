/*
 * Patrol AI that visits waypoints in list order, wraps to the first one and pauses at each.
 * ExecCheckAttackingState sets up the route on first use, then chooses between combat, pause and
 * patrol. DoPatrollingState, dispatched by the base per-frame step, handles arrival, pause timing
 * and steering. AmTooFarFromPatrolPath measures the distance to the segment between the previous
 * and current waypoints, which decides whether the character may fight or must return to its
 * route. It also sets amNearThePatrolPath, which slows movement along the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Ai
{
    /// <summary>
    /// Specifically designed behavior to make a character patrol along defined points.
    /// If a waypoint is not reached in a configurable time, the character will go directly
    /// to the next waypoint so the patrolling does not get halted.
    /// Before the character attacks he must have gone back to a this patrolling route.
    /// Ah! and don't forget, enemies can attack the character even when he is patrolling,
    /// and in that case the character should abdon his patrolling to attack the enemy first.
    /// </summary>
    public class PatrollingBehavior : AiCharacterBehavior
    {
        /// <summary>
        /// Route in visit order; it needs at least 2 entries by the first check, or InitPatrol
        /// throws.
        /// </summary>
        public List<X_Asset> patrolWayPoints;
        
        /// <summary>
        /// A waypoint counts as reached when the distance is strictly below this value.
        /// </summary>
        public float distanceToConsiderWaypointIsReached = 1f;

        /// <summary>
        /// Seconds spent paused at each reached waypoint.
        /// </summary>
        public float waypointPauseDuration = 3f;

        /// <summary>
        /// A distance from the current segment at or above this value counts as off the path.
        /// </summary>
        public float maxPursuitDistanceFromPatrolPath = 3f;
        
        /// <summary>
        /// When false, an off-path character with enemies nearby goes back to its route instead of
        /// fighting.
        /// </summary>
        public bool allowAbandoningPatrolToPursueHostiles = false;
        
        /// <summary>
        /// Optional object that is moved to the projected point on the segment and coloured on each
        /// path check.
        /// </summary>
        public GameObject patrolPathDebugger;

        public bool patrolInitialized = false;
        public bool onPatrolWaypointPause = false;
        /// <summary>
        /// Counts down by deltaTime while paused; at or below 0 the route advances.
        /// </summary>
        public float waypointPauseRemainingTime;
        public int previousPatrolWayPointIndex;
        public int currentPatrolWayPointIndex;
        /// <summary>
        /// Set during the check step; true slows patrol movement to a 0.4 speed factor.
        /// </summary>
        public bool amNearThePatrolPath;
        /// <summary>
        /// Last distance computed by AmTooFarFromPatrolPath.
        /// </summary>
        public float distanceToPatrolPathSegment;

        public PatrollingBehavior(X_CharacterAsset asset) : base(asset)
        {}

        public override void ExecCheckAttackingState()
        {
            if (!patrolInitialized)
            {
                InitPatrol();
            }
            
            if (HasEnemiesNearby())
            {
            	// Enemies cancel any waypoint pause in progress.
            	onPatrolWaypointPause = false;

                if (AmTooFarFromPatrolPath())
                {
                    if (allowAbandoningPatrolToPursueHostiles)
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
                        // Off path and not allowed to pursue, so it heads back to the route at
                        // full speed.
                        amNearThePatrolPath = false;
                        GoPatrol(); //patrol must be reinitialized by comparing distance of attacker to current patrolWayPoint
                    }
                }
                else if (AiGetAttackingTarget() != null)
                {
                    GoAttack();
                }
                else
                {
                    GoCharge();
                }
            }
            else if (onPatrolWaypointPause)
            {
                GoPatrolPause();
            }
            else if (AmTooFarFromPatrolPath())
            {
                amNearThePatrolPath = false;
                GoPatrol();            	
            }
            else
            {
                amNearThePatrolPath = true;
                GoPatrol();                        	
            }
        }

        /// <summary>
        /// Starts on the segment from waypoint 0 to waypoint 1; a null list throws
        /// NullReferenceException at Count.
        /// </summary>
        private void InitPatrol()
        {
            if (patrolWayPoints.Count < 2)
            {
                throw new InvalidOperationException(
                    "Patrol waypoints should at least be 2 for the patrol behavior to work.");
            }

            previousPatrolWayPointIndex = 0;
            currentPatrolWayPointIndex = 1;

            patrolInitialized = true;
        }

        /// <summary>
        /// The first frame within reach starts the pause and returns; later frames count it down.
        /// Once the timer is at or below 0, the route advances and steering toward the new waypoint
        /// starts in that same frame. With duration 3 the character waits about 3 s.
        /// </summary>
        protected override void DoPatrollingState()
        {
            if (HaveReachedCurrentPatrolWayPoint())
            {
                if (onPatrolWaypointPause)
                {
                    if (waypointPauseRemainingTime <= 0)
                    {
                        onPatrolWaypointPause = false;
                        SetNextPatrolWayPoint();
                    }
                    else
                    {
                        waypointPauseRemainingTime -= Time.deltaTime;
                        return;
                    }
                }
                else
                {
                    onPatrolWaypointPause = true;
                    waypointPauseRemainingTime = waypointPauseDuration;
                    return;
                }
            }

            var steeringPoint = pathfinder.GetSteeringPointTowards(GetCurrentPatrolWayPoint(), true);
            
            if (pathfinder.IsAbyss())
            {
                _asset.FaceTarget(steeringPoint);
            }

            _asset.SetTargetRotation(steeringPoint);
            
            // Speed 5, SpeedBoost 1 and near the path gives 5 × 0.4 × 0.25 = 0.5 units/s; off the
            // path gives 1.25.
            float speed = (amNearThePatrolPath ? 0.4f : 1) * _asset.CurrentMovementSpeed;
            _asset.transform.Translate(0, 0, -speed * 0.25f * Time.deltaTime * _asset.SpeedBoost);
        }

        private void SetNextPatrolWayPoint()
        {
            previousPatrolWayPointIndex = currentPatrolWayPointIndex;
            // With 3 waypoints the current index runs 1, 2, 0, 1, and so on.
            currentPatrolWayPointIndex++;
            if (currentPatrolWayPointIndex >= patrolWayPoints.Count)
            {
                currentPatrolWayPointIndex = 0;
            }
        }

        private X_Asset GetPreviousPatrolWayPoint()
        {
            // An empty list gives null.
            if (patrolWayPoints.Count == 0)
            {
                return null;
            }

            if (currentPatrolWayPointIndex < 0 || currentPatrolWayPointIndex >= patrolWayPoints.Count)
            {
                currentPatrolWayPointIndex = 0;
            }
            
            return patrolWayPoints[previousPatrolWayPointIndex];
        }

        private X_Asset GetCurrentPatrolWayPoint()
        {
            if (patrolWayPoints.Count == 0)
            {
                return null;
            }

            // An out-of-range current index is reset to 0 before use.
            if (currentPatrolWayPointIndex < 0 || currentPatrolWayPointIndex >= patrolWayPoints.Count)
            {
                currentPatrolWayPointIndex = 0;
            }
            
            return patrolWayPoints[currentPatrolWayPointIndex];
        }

        private bool HaveReachedCurrentPatrolWayPoint()
        {
            // Uses the base strict distance check.
            return CloseEnoughTo(GetCurrentPatrolWayPoint(), distanceToConsiderWaypointIsReached);
        }

        private bool FarEnoughFromPreviousPatrolWayPoint()
        {
            return TooFarFrom(GetPreviousPatrolWayPoint(), distanceToConsiderWaypointIsReached);
        }

        //Gets the finite band line: Ax--------------Bx   versus   vector3(posX, y, posZ) - A = to something   versus   B
        private bool AmTooFarFromPatrolPath()
        {
            // Uses whichever segment end is nearer the character and projects the offset from it
            // onto the segment. If the projection falls on the segment side of that end, the
            // perpendicular distance is used, otherwise the straight distance to that end. With
            // the previous waypoint at (0,0,0) and the current at (10,0,0), a character at (2,0,1)
            // gets 1, while one at (-2,0,1) gets about 2.24.
            Vector3 lastWayPointPosition = GetPreviousPatrolWayPoint().transform.position;
            Vector3 currentWayPointPosition = GetCurrentPatrolWayPoint().transform.position;
            
            Vector3 lastToCharacter = _asset.transform.position - lastWayPointPosition; //character position relative to last waypoint
            Vector3 currentToCharacter = _asset.transform.position - currentWayPointPosition; //character position relative to current waypoint

            bool lastWayPointAhead = lastToCharacter.magnitude < currentToCharacter.magnitude; // first to character to the closest segment waypoint
            
            Vector3 patrolPathSegment = currentWayPointPosition - lastWayPointPosition;
            if (lastWayPointAhead)
            {
                var lastToPathSegment = Vector3
                    .Project(lastToCharacter, patrolPathSegment); //y1, how much first movement will the character travel through the path
                var patrolPathSegmentToCharacter = lastToCharacter - lastToPathSegment; //x

                bool characterAheadCurrentWayPoint =
                    (patrolPathSegment + lastToPathSegment).magnitude > patrolPathSegment.magnitude;

                if (patrolPathDebugger != null)
                {
                    // White marks that the perpendicular distance was used, red that the distance
                    // to an endpoint was used.
                    patrolPathDebugger.transform.position = lastWayPointPosition + lastToPathSegment;
                    patrolPathDebugger.GetComponent<Renderer>().material.color =
                        characterAheadCurrentWayPoint ? Color.white : Color.red;
                }

                distanceToPatrolPathSegment = characterAheadCurrentWayPoint
                    ? patrolPathSegmentToCharacter
                        .magnitude
                    : lastToCharacter
                        .magnitude; //asset ahead x when not passing the current waypoint, and he is not far ahead of the X_Asset
            }
            else
            {
                var currentToPathSegment =
                    Vector3.Project(currentToCharacter, patrolPathSegment); //y2 from path segment to character
                var patrolPathSegmentToCharacter = currentToCharacter - currentToPathSegment; //x

                // If both waypoints coincide, Unity's Vector3.Project returns zero, so the
                // endpoint distance is used.
                bool lastWayPointNearlyAheadOfCharacter = 
                    (patrolPathSegment + currentToPathSegment).magnitude < patrolPathSegment.magnitude;
                
                if (patrolPathDebugger != null)
                {
                    patrolPathDebugger.transform.position = currentWayPointPosition + currentToPathSegment;
                    patrolPathDebugger.GetComponent<Renderer>().material.color =
                        lastWayPointNearlyAheadOfCharacter
                            ? Color.white
                            : Color.red;
                }

                distanceToPatrolPathSegment = lastWayPointNearlyAheadOfCharacter
                    ? patrolPathSegmentToCharacter
                        .magnitude
                    : currentToCharacter
                        .magnitude; //character or last waypoint far ahead of X_Asset, so we return distance to current waypoint        
            }

            // The comparison is inclusive: a distance exactly equal to the limit counts as off the
            // path.
            return distanceToPatrolPathSegment >= maxPursuitDistanceFromPatrolPath;
        }

        public void GoPatrol()
        {
            // The Forward animator value is a fixed 0.4 near the path, otherwise
            // CurrentMovementSpeed.
            float speed = amNearThePatrolPath ? 0.4f : _asset.CurrentMovementSpeed;
            
            // When already patrolling, only the Forward value is updated, so speed changes still
            // reach the animator.
            if (actionState == ActionState.Patrol)
            {
                _asset._animation.animator.SetFloat("Forward", speed);
                return;
            }

            actionState = ActionState.Patrol;

            _asset._animation.PlayAnimation("idle");
            _asset._animation.animator.SetFloat("Forward", speed);
            _asset._animation.LockTakeDamageAnimation(false);
        }

        /// <summary>
        /// Sets Forward to 0 while DoPatrollingState counts down the pause.
        /// </summary>
        public void GoPatrolPause()
        {
            if (actionState == ActionState.PatrolPause) return;

            actionState = ActionState.PatrolPause;

            _asset._animation.PlayAnimation("idle");
            _asset._animation.animator.SetFloat("Forward", 0);
            _asset._animation.LockTakeDamageAnimation(false);
        }
    } //PatrollingBehavior
}
