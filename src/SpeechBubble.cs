/*
 * A speech bubble that follows a target on screen, growing to its start size when shown and
 * shrinking to zero when hidden. Display sets text, target and arrow and snaps to position; Update
 * then eases position and size each frame and wobbles the bubble while pulsating. ClickOk runs the
 * onClickOk hooks and hides it. Initialization must run before Update or Display, which use the
 * game and text it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour
{
    private Game game;
    private Text text;
    private Transform target;

    private Vector3 targetSize;
    private Vector3 startSize;

    public bool visible { get; set; }
    private bool pulsating;

    public Image nextArrow;

    public List<ActionHook> onClickOk = new List<ActionHook>();

    // Use this for initialization
    public void Initialization(Game game)
    {
        this.game = game;
        // Takes the first Text found on this object or its children.
        text = GetComponentInChildren<Text>();

        startSize = transform.localScale;
        targetSize = Vector3.zero;
        // The bubble starts collapsed but active, so Update keeps running.
        transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        SetPosition(true);
        SizeLerp();

        Pulsate();
    }

    private void SizeLerp()
    {
        // 40 * deltaTime makes the size settle within a few frames.
        transform.localScale = Vector3.Lerp(transform.localScale, targetSize, 40f * Time.deltaTime);
    }

    private void SetPosition(bool lerp)
    {

        if (target != null)
        {
            Vector3 targetPosition = target.transform.position;

            X_Asset targetAsset = target.GetComponent<X_Asset>();
            if (targetAsset)
                targetPosition = targetAsset.anatomy.GetUpperCenterBound();
            // Converts the world point to screen space with the editor camera and lifts it 20
            // pixels so the bubble sits above.
            targetPosition = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().WorldToScreenPoint(targetPosition) + new Vector3(0, 20);
            if (lerp)
            {
                transform.position = Vector3.Lerp(transform.position, targetPosition, 15f * Time.deltaTime);
            }
            else
            {
                transform.position = targetPosition;
            }
        }
        else
        {
            // A missing or destroyed target hides the bubble on the next frame.
            Hide();
        }
    }

    public void Display(string text, bool showNextArrow, Transform target)
    {
        this.text.text = text;
        this.target = target;

        // Snapping first stops the bubble sliding in from where an earlier target left it.
        SetPosition(false);

        targetSize = startSize;
        visible = true;

        // Display arrow pointing downwards
        nextArrow.enabled = showNextArrow;
    }

    public void Hide()
    {
        target = null;
        targetSize = Vector3.zero;
        visible = false;
    }

    public void ClickOk()
    {
        StopPulsate();
        Core.TriggerHooks(onClickOk);
        Hide();
    }

    private void Pulsate()
    {
        
        if (!pulsating)
            return;

        // Shakes during one whole second out of every five, e.g. from 10.0 to 10.99; otherwise the
        // rotation is reset.
        if ((int)Time.time % 5 == 0)
            Shake();
        else
            transform.rotation = Quaternion.identity;
    }

    public void StartPulsate()
    {
        pulsating = true;
    }

    public void StopPulsate()
    {
        transform.rotation = Quaternion.identity;
        pulsating = false;
    }

    public void Shake()
    {
        // Rotate adds to the current angle each frame, up to 2 degrees either way, until the
        // rotation is reset.
        transform.Rotate(0, 0, Mathf.Sin(Time.time * 40) * 2);
    }
}
