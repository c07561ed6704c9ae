using UnityEngine;

/// <summary>
/// Simple steering helper. It returns a point one unit ahead of the character in the chosen
/// horizontal direction and only re-decides every 0.3 to 0.75 seconds.
/// </summary>
public class X_Pathfinder {

    private const float EPSILON = 0.000001f;

    private const float UPDATE_INTERVAL = 0.5f;
    /// <summary>
    /// Degrees turned per decision while going around an obstacle.
    /// </summary>
    private const float DIR_CHANGE = 30f;

    private readonly X_CharacterAsset characterAsset;

    /* steps variable for "pathfinding" behaviour */
    private Vector3 currentDirection;
    private GameObject currentObstacle;

    private readonly float detectionDistance;

    /* environment info variables */
    private readonly float abyssDistance;

    /* anatomy info */
    private bool isTurningRight;

    private bool isColliding;
    private bool isAbyss;

    private Vector3 collisionNormal;
    private GameObject collidingObj;

    private readonly Vector3[] boundPoints;

    private float updateTimer;

    public X_Pathfinder(X_CharacterAsset characterAsset) {

        this.characterAsset = characterAsset;

        // Rays reach twice the largest extent, e.g. extents of 0.5 give a 1-unit detection range.
        detectionDistance = 2 * characterAsset.anatomy.GetMaxExtents();
        abyssDistance = 5 * characterAsset.anatomy.GetHeightExtents();

        currentObstacle = null;

        isColliding = false;
        isAbyss = false;

        boundPoints = new Vector3[5];

        ReloadUpdateTimer();
    }


    /// <summary>
    /// Fills five ray origins on the face of the bounds pointing toward dir: four corners and the
    /// centre. The face is inset by 0.1 so the rays start inside the body.
    /// </summary>
    private void ReloadBoundPoints(Vector3 dir) {

        Vector3 min = characterAsset.anatomy.GetBounds(false).min;

        Vector3 max = characterAsset.anatomy.GetBounds(false).max;

        Vector3 mid = .5f * (min + max);

        // Lifts the low points by 0.1 so the rays do not start in or graze the floor.
        min.y += 0.1f;

        // Picks the dominant horizontal axis. Ties and zero vectors fall to the z branch.
        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.z)) {

            float boundX = dir.x > 0f ? (max.x - 0.1f) : (min.x + 0.1f);

            boundPoints[0] = new Vector3( boundX,   min.y,   min.z);
            boundPoints[1] = new Vector3( boundX,   min.y,   max.z);
            boundPoints[2] = new Vector3( boundX,   max.y,   min.z);
            boundPoints[3] = new Vector3( boundX,   max.y,   max.z);
            boundPoints[4] = new Vector3( boundX, mid.y,     mid.z);

        }
        else {

            float boundZ = dir.z > 0f ? (max.z - 0.1f) : (min.z + 0.1f);

            boundPoints[0] = new Vector3(    min.x,   min.y,   boundZ);
            boundPoints[1] = new Vector3(    max.x,   min.y,   boundZ);
            boundPoints[2] = new Vector3(    min.x,   max.y,   boundZ);
            boundPoints[3] = new Vector3(    max.x,   max.y,   boundZ);
            boundPoints[4] = new Vector3(    mid.x,   mid.y,   boundZ);

        }

    }


    private void UpdateTime() {
        updateTimer -= Time.deltaTime;
    }


    private void ReloadUpdateTimer() {
        // Randomised between 0.3 and 0.75 s so that many characters do not all re-plan on the same
        // frame.
        updateTimer = UnityEngine.Random.Range(0.3f, UPDATE_INTERVAL * 1.5f);
    }

    public Vector3 GetSteeringPointTowards(X_Asset targetAsset, bool checkAbyss) {
        return GetSteeringPointTowards(targetAsset.anatomy.bodyCenter.position, targetAsset.gameObject, checkAbyss);
    }


    public Vector3 GetSteeringPointTowards(Vector3 targetPosition, GameObject targetGameObject, bool checkAbyss) {

        /* some local variables */
        Vector3 characterPos = characterAsset.transform.position;

        Vector3 characterBodyCenterPos = characterAsset.anatomy.bodyCenter.position;

        /* if current direction is 0 ==> set some value */
        if (System.Math.Abs(currentDirection.magnitude) < EPSILON) {
            currentDirection = Vector3.Normalize(new Vector3(targetPosition.x - characterPos.x, 0f, targetPosition.z - characterPos.z));
        }

        /* time update; don't think direction every frame, but every (x in [...]) seconds */
        UpdateTime();
        if (updateTimer > 0f) {
            // Between decisions the previous direction is reused without any raycasts.
            return characterPos + new Vector3(currentDirection.x, 0f, currentDirection.z);
        } else {
            ReloadUpdateTimer();
        }


        /* was this game object in contact with something */
        if (isColliding) {

            // The turn side is only chosen when the obstacle changes, so the character keeps
            // circling the same obstacle in one direction instead of flip-flopping.
            if (currentObstacle != collidingObj) {
                /* set new current obstacle */
                currentObstacle = collidingObj;

                /* calculate correct turn angle - right or left */
                Vector2 normal = Vector3.Normalize(new Vector2(collisionNormal.x, collisionNormal.z));        // 2corner: 1, 1 | -3corner: -1, -0.2 or 1,-0.2
                float cosAngle = Vector3.Dot(normal, new Vector2(currentDirection.x, currentDirection.z));   // -1.0 or 1.0 || booth depends on the direction
                float cross = normal.x * currentDirection.z - normal.y * currentDirection.x;                  // depends as well on direction
                // Signed angle between the contact normal and the heading. A negative angle means
                // turn right, i.e. rotate by -30 degrees.
                float angle = Mathf.Atan2(cross, cosAngle);
                isTurningRight = (angle < 0);
            }

            /* go in opposite direction */
            currentDirection = Vector3.Normalize(Quaternion.AngleAxis((isTurningRight) ? (-DIR_CHANGE) : (DIR_CHANGE), Vector3.up) * currentDirection);

        }
        else {


            bool isObstacleInFront = false;

            /* calculate points around asset body and "raycast" in direction of target */
            ReloadBoundPoints(targetPosition - characterPos);


            /* check abyss */
            if (checkAbyss) {

                CheckAbyss(characterBodyCenterPos);
                if (isAbyss) {
                    // Reverses the direction when there is no ground ahead, and skips the obstacle
                    // checks this decision.
                    currentDirection = -currentDirection;
                    return characterPos + new Vector3(currentDirection.x, 0f, currentDirection.z);
                } else {
                    isAbyss = false;
                }
            }



            // First pass casts from each bound point toward the target. Any hit other than the
            // target or the character itself counts as blocking.
            foreach (Vector3 boundPoint in boundPoints) {

                /* not using "characterAsset.GetMoveSpeed()" because also works with small characters */
                Vector3 dir = Vector3.Normalize(targetPosition - boundPoint);

                /* Debug */
                Debug.DrawRay(boundPoint, dir * detectionDistance, Color.green, 0.1f, false);

                RaycastHit[] hits = Physics.RaycastAll(boundPoint, dir, detectionDistance, (int)Controls.AssetLayerMask);
                foreach (RaycastHit hit in hits) {

                    GameObject hitObj = hit.collider.gameObject;

                    /* collider object == target OR collider object == asset itself ==> ignore */
                    if ((targetGameObject != null) && (hitObj == targetGameObject)
                        || (hitObj == characterAsset.gameObject)) { continue; }

                    
                    /* collider object something else that we are not trying to reach */
                    isObstacleInFront = true;

                    // Only leaves the inner hit loop, so the remaining bound points are still
                    // cast.
                    break;

                }
            }



            /* aim directly to obstacle */
            bool newObstacle = false;
            RaycastHit newObstacleHit = new RaycastHit();

            /* calculate points around asset body and "raycast" in direction of current direction */
            ReloadBoundPoints(currentDirection);


            // Second pass looks along the current heading to find which obstacle to steer around.
            if (isObstacleInFront) {

                foreach (Vector3 boundPoint in boundPoints) {

                    /* Debug */
                    Debug.DrawRay(boundPoint, currentDirection * detectionDistance, Color.red, 0.1f, false);


                    RaycastHit[] hits = Physics.RaycastAll(boundPoint, currentDirection, detectionDistance, (int)Controls.AssetLayerMask);
                    foreach (RaycastHit hit in hits) {

                        /* ignore self-collisions */
                        if (hit.collider.gameObject == characterAsset.gameObject) { continue; }

                        newObstacleHit = hit;
                        newObstacle = true;

                        break;

                    }

                }
            }


            /* no obstacle to left or right */
            if (!isObstacleInFront) {

                // Heads straight at the target again as soon as the way is clear.
                currentDirection = Vector3.Normalize(new Vector3(targetPosition.x - characterPos.x, 0f, targetPosition.z - characterPos.z));

            }
            /* new obstacle in front while still going "around" the first one */
            else if (newObstacle) {

                if (currentObstacle != newObstacleHit.collider.gameObject) {

                    /* set new current obstacle */
                    currentObstacle = newObstacleHit.collider.gameObject;

                    /* calculate correct turn angle - right or left */
                    Vector2 normal = Vector3.Normalize(new Vector2(newObstacleHit.normal.x, newObstacleHit.normal.z));        // 2corner: 1, 1 | -3corner: -1, -0.2 or 1,-0.2
                    float cosAngle = Vector3.Dot(normal, new Vector2(currentDirection.x, currentDirection.z));              // -1.0 or 1.0 || booth depends on the direction
                    float cross = normal.x * currentDirection.z - normal.y * currentDirection.x;                            // depends as well on direction
                    float angle = Mathf.Atan2(cross, cosAngle);
                    isTurningRight = (angle < 0);

                }

                /* go in opposite direction */
                currentDirection = Vector3.Normalize(Quaternion.AngleAxis((isTurningRight) ? (-DIR_CHANGE) : (DIR_CHANGE), Vector3.up) * currentDirection);

            }

        }
        

        return characterPos + new Vector3(currentDirection.x, 0f, currentDirection.z);
    }

    private void CheckAbyss(Vector3 bodyCenter) {

        /* calculate position to test ground/abyss */
        float halfStepLength = (characterAsset.CurrentMovementSpeed * 0.25f) * 0.5f;
        // Samples just behind the body centre: opposite to forward by half of a quarter-second
        // step plus the width extent. At speed 4 that is 0.5 plus the width.
        Vector3 checkAbyssPos = bodyCenter - (characterAsset.transform.forward * (halfStepLength + characterAsset.anatomy.GetMaxWidthExtents()));


        /* Debug */
        Debug.DrawRay(checkAbyssPos, Vector3.down * abyssDistance, Color.yellow, 0.1f, false);

        /* no ground hit ==> abyss */
        isAbyss = !Physics.Raycast(checkAbyssPos, Vector3.down, out _,
            abyssDistance, (int)Controls.GroundAndAssetLayerMask);

    }

    public void ResetCollision() {
        isColliding = false;
    }

    /// <summary>
    /// Keeps only the first contact's normal. Collision.contacts must contain at least one element.
    /// </summary>
    public void NotifyCollision(Collision coll) {
        isColliding = true;
        collisionNormal = coll.contacts[0].normal;
        collidingObj = coll.collider.gameObject;
    }

    public bool IsAbyss() { return isAbyss; }
}
