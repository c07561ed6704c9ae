/*
 * Takes every member from X_Goodie and adds none.
 */
using UnityEngine;

public class X_Goodie_Red : X_Goodie
{

}
