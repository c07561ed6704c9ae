/*
 * Declares X_CharacterSecretary as an X_CharacterAsset with no additional members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_CharacterSecretary : X_CharacterAsset
{

}
