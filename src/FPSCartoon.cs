/*
 * On-screen frame counter: Update counts frames and, when the countdown reaches zero, stores that
 * count as fps and restarts a one-second window, while OnGUI draws the last value in white
 * 14-point text at the top left.
 */
using UnityEngine;


public class FPSCartoon : MonoBehaviour
{
    float timeleft; // Left time for current interval
    float fps;
    int frames;

    private readonly GUIStyle guiStyleHeader = new GUIStyle();

    void Awake() {
        guiStyleHeader.fontSize = 14;
        guiStyleHeader.normal.textColor = new Color(1, 1, 1);
    }

    void OnGUI() {
        GUI.Label(new Rect(0, 0, 30, 30), "FPS: " + (int)fps, guiStyleHeader);
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        frames++;
        // timeleft starts at 0, so the first frame fires at once and shows 1 until a full second
        // has been counted.
        if( timeleft <= 0.0 )
        {
            fps = frames;
            timeleft = 1.0f;
            frames = 0;
        }
    }
}
