using Assets.Plugins.UnityCustomGestures.Scripts;
using UnityCustomGesture.Unity.Events;
using UnityEngine;

public class BlueprintGesture : MonoBehaviour
{
    public BlueprintGesture()
    {
    }
}
