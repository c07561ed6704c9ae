/*
 * An empty X_Style subclass whose behaviour is wholly inherited from X_Style.
 */
using UnityEngine;

public class X_Style_Winter : X_Style
{
}
