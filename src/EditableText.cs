using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TalnovoButton subclass with no members of its own.
/// </summary>
public class EditableText : TalnovoButton
{
}
