/*
 * Declares the concrete asset types, one class per kind of placeable object, grouped under comment
 * headings. Most derive from X_Asset and override InitializationChild and UpdateChild with empty
 * bodies, so their behaviour comes wholly from the shared base class. Others derive from
 * X_PickupAsset, X_GroundAsset, X_Chopper or X_CharacterAsset, and some of these declare nothing
 * at all. X_GoldenRing is the only type with logic of its own: it records its model's scale once
 * and pulses it every frame.
 */
using UnityEngine;

public class X_LabSampleContainerSingle : X_Asset
{
    protected override void InitializationChild()
    {
    }

    /// <summary>
    /// X_Asset.Update calls UpdateChild every frame once isInitialized is true, before CheckDestroy
    /// and Scaling. An empty override adds no per-frame work, and the same holds for every X_Asset
    /// subclass here with this pair.
    /// </summary>
    protected override void UpdateChild()
    {
    }
}


public class X_LabTable1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_LabTable2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_LabTestGlasses : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_Locker : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PowerGenerator : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_RoboticArm : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiArch1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiArch2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiContainer : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiGateSmall1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiGateSmall2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiGateSmall3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiGateSmall4 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiPlatform1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



public class X_SciFiPlatform2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiPlatform3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiPlatform4 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiPlatform5 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiPlatform6 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiPlatform7 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiRampBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



public class X_SciFiRampSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiScreenStation : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiStairs1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiStairs2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElement1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElement2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElement3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElement4 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElementCornerWindow1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElementCornerWindow2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElementCornerWindowDoor : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElementWindow1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SciFiWallElementWindow2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_Server1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_Shelf3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_Shelf4 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_Spaceship : X_Chopper
{
    /// <summary>
    /// These empty overrides do not call base, so whatever X_Chopper places in InitializationChild
    /// and UpdateChild does not run for this type.
    /// </summary>
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SpecimenContainer1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SpecimenContainer2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SpecimenContainer3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_SpecimenContainer4 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}




//******************* Pickup Assets *******************//
public class X_CubePattern1 : X_Asset
{
    /// <summary>
    /// Although listed under the pickup heading, this class and the platform and raft classes after
    /// it derive from X_Asset rather than X_PickupAsset, so no X_PickupAsset member applies to
    /// them.
    /// </summary>
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



/// <summary>
/// Pulses the transform of its animation component around a scale recorded at initialization.
/// restingScale is inherited, not declared here.
/// </summary>
public class X_GoldenRing : X_PickupAsset
{
	/// <summary>
	/// These constants describe the pulse rate and the half-range of the scale offset.
	/// </summary>
	private const float speed = 5.0f;
	private const float size = 0.1f;

	protected override void InitializationChild()
	{
		// The base is captured once. Hover writes restingScale plus an offset each frame instead
		// of adding to the current scale, so the pulse never drifts over time. _animation must
		// already be set when this hook runs.
		this.restingScale = this._animation.transform.localScale;
	}

	protected override void UpdateChild()
	{
		// Because the offset depends only on Time.time, every golden ring pulses in step no matter
		// when it was spawned, and the pulse stops while the time scale is zero.
		this.Hover();
	}

	private void Hover()
	{
		// Sin swings from -1 to 1, so each axis of the scale moves by at most 0.1 above or below
		// the captured base. For example, with a base of (1,1,1) the scale stays between 0.9 and
		// 1.1. The factor of 5 on Time.time gives a period of 2π/5, about 1.26 seconds per full
		// pulse.
		float num = Mathf.Sin(Time.time * speed) * size;
		Vector3 vector = new Vector3(num, num, num);
		// The same absolute offset goes on each axis, so non-uniform bases pulse unevenly. For
		// example, a base of (2, 1, 1) peaks at (2.1, 1.1, 1.1), a 5 percent change on x but 10
		// percent on the others.
		this._animation.transform.localScale = this.restingScale + vector;
	}
}


public class X_PlatformPattern1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PlatformPattern2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PlatformPattern3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PlatformPattern4 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PlatformPattern5 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PlatformRamp1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_PlatformRamp2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_RaftSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}




//******************* Ground Assets *******************//
public class X_FloorTile13 : X_GroundAsset
{
    /// <summary>
    /// The empty overrides, which do not call base, replace whatever X_GroundAsset defines for both
    /// hooks; the same holds for X_FloorTile14.
    /// </summary>
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_FloorTile14 : X_GroundAsset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}




//******************* misc Assets *******************//
public class X_StoneCubeBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneCubeSingle : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneCubeSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneDecoration2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneDecoration3 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneFenceCorner : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneFenceLong : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneFenceSingle : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneGate : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneGateBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneIdolBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneIdolSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneLantern2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneLanternWall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePillarBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePillarSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatform : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformBigger : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformFence : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformFenceBig : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformLong : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StonePlatformSquareSmall : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneRing : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneRingPillar : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneRingSquare : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



public class X_StoneSquareFlat1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneSquareFlat2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_StoneStairs : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}




//******************* Character Assets *******************//
public class X_TreeMonster : X_CharacterAsset
{
}



//******************* misc Assets *******************//
public class X_Acacia_Tree_1 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



public class X_Acacia_Tree_2 : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_AdBillboardMichelin : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_AdBillboardBrireRo : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_Adventure_Set : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



//******************* Character Assets *******************//
public class X_Adventurer_New : X_CharacterAsset
{
}


public class X_AdvertisingBoardAudi : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}



/// <summary>
/// X_TreeMonster and X_Adventurer_New declare nothing, so they keep X_CharacterAsset's versions of
/// both hooks. This class instead overrides them with empty bodies that do not call base, so any
/// character set-up or per-frame work X_CharacterAsset puts in those hooks is skipped. X_Alien and
/// X_AlienSoldier do the same.
/// </summary>
public class X_AgrogFrostGoblin : X_CharacterAsset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_AirBalloon : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


public class X_ALet : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
    
}



public class X_Alien : X_CharacterAsset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}


/// <summary>
/// With an empty body, this class and X_Alien_Pickup2 inherit every X_PickupAsset member unchanged,
/// including its InitializationChild and UpdateChild. X_GoldenRing replaces those two hooks.
/// </summary>
public class X_Alien_Pickup : X_PickupAsset
{
}


public class X_Alien_Pickup2 : X_PickupAsset
{
}


public class X_AlienSoldier : X_CharacterAsset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
