/*
 * Empty panel type that gives the scenes content its own component.
 */
using UnityEngine;

public class ScenesContent : Panel
{

}
