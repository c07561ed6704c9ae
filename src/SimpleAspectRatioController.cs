/*
 * Each frame sets the LayoutElement's minimum and preferred height from the RectTransform's
 * sizeDelta width at 16:9; for example, a width of 320 gives 180. Both components must be on the
 * same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleAspectRatioController : MonoBehaviour
{
    //The widht / height of the aspect ration. In this case, 16 : 9
    public const float aspectRatio = 1.777778f;

    private RectTransform rectTransform;

    private LayoutElement layoutElement;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();

        layoutElement = GetComponent<LayoutElement>();
    }

    void Update()
    {
        layoutElement.minHeight = rectTransform.sizeDelta.x / aspectRatio;
        layoutElement.preferredHeight = rectTransform.sizeDelta.x / aspectRatio;
    }
}
