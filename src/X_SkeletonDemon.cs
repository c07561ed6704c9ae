/*
 * Inherits X_Skeleton's bone-blast death handling unchanged and adds no members.
 */
using UnityEngine;

public class X_SkeletonDemon : X_Skeleton
{
}
