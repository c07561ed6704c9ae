/*
 * Marker asset that spins its _animation object at 20 degrees per second and turns its ring toward
 * the main camera every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_QuestionMark : X_Asset
{
    public Sprite popupIcon;
    public string popupTitle;
    public string popupText;
    public Transform ring;


    public override void Update()
    {
        _animation.transform.Rotate(0, 20 * Time.deltaTime, 0);
        ring.transform.LookAt(Camera.main.transform);
        ring.transform.Rotate(90, 0, 90);
    }
}
