/*
 * A CreatorPanel with no behaviour beyond what it inherits.
 */
using UnityEngine;

public class StartScreen : CreatorPanel 
{
}
