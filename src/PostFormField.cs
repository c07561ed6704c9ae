/*
 * Holds one name and one text value, both set by the constructor.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PostFormField
{
    public string name;
    public string text;

    public PostFormField(string name, string text)
    {
        this.name = name;
        this.text = text;
    }
}
