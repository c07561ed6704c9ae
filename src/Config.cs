/*
 * Abstract component holding single-channel and slug settings; subclasses supply RunCustomConfig.
 */
using UnityEngine;

public abstract class Config : MonoBehaviour
{
    public bool singleChannelApp;
    public string slug;

    public abstract void RunCustomConfig();
}
