/*
 * Declares X_Style_Journey1 as an X_Style subclass that adds nothing to its base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class X_Style_Journey1 : X_Style
{
}
