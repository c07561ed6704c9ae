/*
 * Declares no members of its own, so it behaves exactly as NewUIText.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : NewUIText 
{
}
