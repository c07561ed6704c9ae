/*
 * Scales a UI element up and down every frame around the local scale it had at Awake, by at most a
 * tenth either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackAreaMobile : MonoBehaviour {

    private RectTransform rect;

    private Vector2 startSize;

	void Awake () {
        rect = GetComponent <RectTransform>();

        startSize = new Vector3(rect.localScale.x, rect.localScale.y, 1);
    }

	void Update () {
        Pulsate();
	}

    void Pulsate()
    {
        // Mathf.Sin stays within -1 to 1, so the factor stays within 0.9 to 1.1; at Time.time =
        // π/2 it reaches 1.1.
        float factor = 1.0f + Mathf.Sin(Time.time) / 10;
        rect.localScale = new Vector3(startSize.x * factor, startSize.y * factor, 1);
    }

}
