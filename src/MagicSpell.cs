/*
 * Serializable spell entry pairing a name with any Unity object as its target.
 */
using System;
using Object = UnityEngine.Object;

[Serializable]
public class MagicSpell
{
    public string name;
    public Object target;
}
