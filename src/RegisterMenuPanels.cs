/*
 * A Panel subclass that adds no members, so all its behaviour comes from Panel.
 */
using UnityEngine;

public class RegisterMenuPanels : Panel
{

}
