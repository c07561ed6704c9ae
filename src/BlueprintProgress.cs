using Assets.Plugins.UnityCustomGestures.Scripts;
using TMPro;
using UnityCustomGesture.Unity.Events;
using UnityEngine;
using UnityEngine.UI;

public class BlueprintProgress : MonoBehaviour
{
    public BlueprintProgress()
    {
    }
}
