/*
 * Makes a UI element pulse. Awake stores its starting x/y scale, and each frame the scale becomes
 * that scale times 1 + sin(time)/10, so it swings between 0.9 and 1.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackLAreaMobile : MonoBehaviour
{
    private RectTransform rect;
    private Vector2 startSize;

    public AttackLAreaMobile()
    {
    }

    void Awake()
    {
        rect = this.GetComponent<RectTransform>();
        startSize = new Vector3(rect.localScale.x, rect.localScale.y, 1);
    }

    void Update()
    {
        this.Pulsate();
    }

    private void Pulsate()
    {
        float factor = 1 + Mathf.Sin(Time.time) / 10;

        rect.localScale = new Vector3(startSize.x, startSize.y, 1) * factor;
    }
}
