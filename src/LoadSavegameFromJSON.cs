/*
 * A panel that only holds a JSON string in a public field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSavegameFromJSON : Panel {

    public string jsonString;
}
