/*
 * A MonoBehaviour whose Start method is empty, so attaching it does nothing.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class CallAPI : MonoBehaviour
{
    void Start()
    {
    }
}
