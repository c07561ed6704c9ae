/*
 * Empty MonoBehaviour component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuHeader : MonoBehaviour {
}
