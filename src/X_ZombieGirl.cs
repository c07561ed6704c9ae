/*
 * Declares X_ZombieGirl as an X_Asset subclass with no members of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_ZombieGirl : X_Asset
{

}
