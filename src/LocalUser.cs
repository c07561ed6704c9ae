/*
 * Component that keeps the current user's UserData in one public field.
 */
using UnityEngine;

public class LocalUser : MonoBehaviour
{
    public UserData currentUser;
}
