/*
 * PostForm subclass with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoLogin_Backup : PostForm
{
}
