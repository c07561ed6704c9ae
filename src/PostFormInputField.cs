using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Input of a form whose text is posted.
/// </summary>
public class PostFormInputField : MonoBehaviour
{
    public InputField inputField;
}
