/*
 * Requests 60 frames per second through Application.targetFrameRate when this component awakes.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
