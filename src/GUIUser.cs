/*
 * A panel that holds references to a Login and a Register component.
 */
using UnityEngine;

public class GUIUser : Panel {
    public Login login;
    public Register register;


}
