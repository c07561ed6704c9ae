// Stand-in for the tank controller's RTC_TankGunController: the gun reloads over reloadTime and can
// fire once loaded; it holds the point it aims at. The shell itself is the game's (X_Tank.Shoot), so
// firing spawns nothing here.
using System.Linq;
using UnityEngine;

public class RTC_TankGunController : MonoBehaviour
{
    public float reloadTime = 3f;
    public float loadingTime;
    public Vector3 locatedTargetPosition;

    RTC_MainCamera mainCamera;

    // The scene's tank camera, found when first asked for.
    public RTC_MainCamera tankCamera
    {
        get
        {
            if (mainCamera == null)
            {
                mainCamera = (RTC_MainCamera)PlayerLoop.FindObjects(typeof(RTC_MainCamera), true).FirstOrDefault();
            }
            return mainCamera;
        }
    }

    public bool CanFire()
    {
        return loadingTime >= reloadTime;
    }

    public void Fire()
    {
        if (!CanFire())
        {
            return;
        }
        loadingTime = 0f;
    }

    void Update()
    {
        loadingTime = Mathf.Min(loadingTime + Time.deltaTime, reloadTime);
    }
}
