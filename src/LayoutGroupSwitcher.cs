/*
 * A MonoBehaviour subclass with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutGroupSwitcher : MonoBehaviour {

    

}
