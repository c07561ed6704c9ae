using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

#region ActionHook
/// <summary>This is a pair of data, used to store a method and it's name to trigger at a later point during the game loop.</summary>
public class ActionHook
{
    public string name;
    public Action action;
    public object[] parameters;

    public delegate void Action(object[] data = null, object[] parameters = null);

    public ActionHook(string name, Action action, object[] parameters = null)
    {
        this.name = name;
        this.action = action;
        this.parameters = parameters;
    }
}
#endregion
public class Core : MonoBehaviour
{

    /// <summary>Loops through all registered hooks in a List.</summary>
    public static void TriggerHooks(List<ActionHook> hooks, params object[] parameters)
    {
        // Iterates over a copy because RemoveHook changes the list during the loop.
        foreach (ActionHook hook in hooks.ToList())
        {
            // Object no longer exists
            if (hook.action.Target == null || hook.action.Target.Equals(null))
            {
                // Delegates to static methods also have a null Target, so they are removed here
                // without running.
                RemoveHook(hooks, hook.name);
                continue;
            }

            // Object == exists. go ahead with previous method
            hook.action(hook.parameters, parameters);
        }
    }


    /// <summary>Removes a hook with the given name from the List of hooks.</summary>
    /// <param name="hookToRemove">String containing the name of the hook to remove. Be weary of duplicate names.</param>
    /// <remarks>This method changes the size and index values of the passed List.</remarks>
    public static void RemoveHook(List<ActionHook> hooks, string hookToRemove)
    {
        foreach (ActionHook hook in hooks)
        {
            if (hook.name == hookToRemove)
            {
                hooks.Remove(hook);
                // Leaving the loop right after Remove is required, because a foreach cannot
                // continue over a list changed inside it. Only the first hook with the name is
                // removed.
                break;
            }
        }
    }


    /// <summary>Generates a reasonably unique integer.</summary>
    /// <returns>A positive Integer.</returns>
    public static int CreateUniqueInt()
    {
        // Convert Guid to int by taking the hashcode.
        int guidInt = Mathf.Abs(Guid.NewGuid().GetHashCode());

        return guidInt;
    }


    /// <summary>Generates a LookAt rotation for objects in a 2-D game</summary>
    public enum FacingDirection
    {
        /// <summary>
        /// These degree values are subtracted from the source-to-target angle. For example, a
        /// target straight above gives 90°, and with LEFT (180) the result is -90° about Z.
        /// </summary>
        UP = 270,
        DOWN = 90,
        LEFT = 180,
        RIGHT = 0
    }
    public static Quaternion GetLookAt2DRotation(Vector3 sourcePoint, Vector3 targetPoint, FacingDirection facing)
    {
        // Calculate from target 
        var toTarget = targetPoint - sourcePoint;

        // Angle from sourcePoint to targetPoint around Z axis
        float angleInRadians = Mathf.Atan2(toTarget.y, toTarget.x);
        // Atan2 yields -180..180 degrees before the facing offset.
        float angleInDegrees = angleInRadians * Mathf.Rad2Deg;

        // Offset by the direction the object faces by default
        angleInDegrees -= (int)facing;

        // Express exactly how we want to rotate, as is the new quaternion
        var quaternionRotation = Quaternion.AngleAxis(angleInDegrees, Vector3.forward);

        return quaternionRotation;
    }

    public static Vector2 GetScreenPosition(Camera camera, Transform targetTransform)
    {
        // Returns Vector2.zero when the camera or transform is missing. The depth component of
        // WorldToScreenPoint is dropped.
        if (targetTransform && camera)
        {
            return camera.WorldToScreenPoint(targetTransform.position);
        }

        return Vector2.zero;
    }
    public static Vector2 GetScreenPosition(Camera camera, Vector3 targetPosition)
    {
        if (camera)
        {
            return camera.WorldToScreenPoint(targetPosition);
        }

        return Vector2.zero;
    }
    public static Vector2 GetSafeScreenPosition(Camera camera, Vector3 targetPosition)
    {
        if (camera)
        {
            return ManualWorldToScreenPoint(targetPosition, camera);
        }

        return Vector2.zero;
    }

    /// <summary>Manual implementation of WorldPoint to ScreenPoint</summary>
    /// <remarks>This is a workaround to the default camera, which flips the values when objects reach a certain distance
    /// from the camera. This causes Vector2 position calculations to be destroyed.</remarks>
    /// <param name="wp">World point (Vector3)].</param>
    /// <param name="cam">the camera used to render the scene. [Camera].</param>
    /// <returns>Screen point (Vector3).</returns>
    static Vector3 ManualWorldToScreenPoint(Vector3 wp, Camera cam)
    {
        // Projection times view takes the point to clip space, with w = 1 for a position.
        Matrix4x4 worldToCameraMatrix = cam.projectionMatrix * cam.worldToCameraMatrix;
        Vector4 clipSpacePoint = worldToCameraMatrix * new Vector4(wp.x, wp.y, wp.z, 1.0f);

        // A w near zero would make the division below blow up, so the zero vector is returned.
        if (Math.Abs(clipSpacePoint.w) < Mathf.Epsilon)
        {
            return Vector3.zero;
        }
        // Raising w to at least 1 stops points behind the camera, which have negative w, from
        // flipping sign. It also stops points very close to the camera from growing without bound.
        if (clipSpacePoint.w < 1)
        {
            clipSpacePoint.w = 1.0f;
        }

        // Maps -1..1 to pixels. For example, x/w = 0 on a 1920-pixel-wide camera gives 960.
        clipSpacePoint.x = (clipSpacePoint.x / clipSpacePoint.w + 1) * 0.5f * cam.pixelWidth;
        clipSpacePoint.y = (clipSpacePoint.y / clipSpacePoint.w + 1) * 0.5f * cam.pixelHeight;


        // z carries the world z, not a screen depth.
        return new Vector3(clipSpacePoint.x, clipSpacePoint.y, wp.z);
    }

    #region Url Management
    /// <summary>
    /// An enum to determine the target of urls
    /// </summary>
    public enum TalnovoUrlTarget
    {
        API,
        ACCOUNT
    }
    #endregion

    public static bool CheckLongTermToken(string token)
    {
        string tokenString = PlayerPrefs.GetString("LongTermToken");
        if (tokenString == token)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Temporary, to account for mismatch of Slug and AssetBundle name on database vs unity asset
    /// </summary>
    /// <param name="assetName"></param>
    public static string CheckAssetName(String assetName)
    {
        switch (assetName)
        {
            case "X_Slingshoot":
                return "X_Controls_Slingshoot";
            default:
                // Any name without a mapping passes through unchanged.
                return assetName;
        }
    }

    /// <summary>
    /// Temporary, to account for mismatch of Slug and AssetBundle name on database vs unity asset
    /// </summary>
    /// <param name="assetBundleSlug"></param>
    public static string CheckAssetBundleSlug(String assetBundleSlug)
    {
        switch (assetBundleSlug)
        {
            case "x_slingshoot":
                return "x_controls_slingshoot";
            case "x_platform_dark_blue":
                return "x_platformdarkblue";
            default:
                return assetBundleSlug;
        }
    }

    public static string EllipsifyOverflowString(string sourceString, int length, int startIndex = 0)
    {
        if (sourceString.Length <= length)
        {
            // TrimEnd with an empty array trims trailing whitespace.
            return sourceString.TrimEnd(new char[0]);
        }
        else
        {
            // Substring length is clamped against the trimmed length past startIndex. "Hello world"
            // with length 5 gives "Hello...", so results can be up to length + 3 characters.
            string trimmedString = sourceString.TrimEnd(new char[0]);
            string newString = trimmedString.Substring(startIndex, Mathf.Clamp(length, 0, trimmedString.Length - startIndex));
            return newString + "...";
        }
    }

    public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        // Adds seconds to a UTC epoch, so 86400 gives one day after it. The result has Kind Utc.
        dtDateTime = dtDateTime.AddSeconds(unixTimeStamp);
        return dtDateTime;
    }

    /// <summary>
    /// Returns true when an item is missing. It stops and logs at the first missing slug.
    /// </summary>
    public static bool CheckLoadedItems(PackItem[] requiredAssets, X_Item[] loadedItems)
    {
        bool missingAssets = false;
        foreach (PackItem staticItem in requiredAssets)
        {
            bool found = false;
            foreach (X_Item item in loadedItems)
            {
                // Slugs containing "x_blueprint" count as found whenever loadedItems is not empty.
                if (item.slug == staticItem.slug || staticItem.slug.Contains("x_blueprint"))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                Debug.LogError("Item not found: " + staticItem.slug);
                missingAssets = true;
                break;
            }
        }
        return missingAssets;
    }

    public static void ClearCache()
    {
    }

    public void rotateRigidBodyAroundPointBy(Rigidbody rb, Vector3 origin, Vector3 axis, float angle)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        // Rotates the offset from origin and adds origin back, so the body orbits the point.
        // MovePosition and MoveRotation take effect on the physics step.
        rb.MovePosition(q * (rb.transform.position - origin) + origin);
        rb.MoveRotation(rb.transform.rotation * q);
    }
}
