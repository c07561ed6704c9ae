/*
 * Keeps this RectTransform's height equal to its first child's on Start and every frame after, by
 * copying sizeDelta.y and leaving x unchanged. For example, own (400, 100) and child (300, 540)
 * give own (400, 540).
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TalnovoContentSizeFitter : MonoBehaviour
{
    RectTransform ownRect;
    RectTransform childRect;

    void Awake()
    {
        ownRect = GetComponent<RectTransform>();
        // Needs at least one child with a RectTransform, because GetChild(0) throws when there are
        // no children.
        childRect = transform.GetChild( 0 ).GetComponent<RectTransform>();
    }

	void Start ()
    {
        SetSizeDelta();
	}

	void Update ()
    {
        SetSizeDelta();
    }

    void SetSizeDelta()
    {
        Vector2 newSizeDelta = ownRect.sizeDelta;
        newSizeDelta.y = childRect.sizeDelta.y;

        ownRect.sizeDelta = newSizeDelta;
    }
}
