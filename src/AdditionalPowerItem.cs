/*
 * Component holding an image and a power reference hidden from the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class AdditionalPowerItem : MonoBehaviour
{
    public Image image;
    [HideInInspector]
    public X_Power power;
}
