/*
 * Fades a tinted full-screen image after each hit flash. Awake records the image's authored colour
 * and hides it at zero alpha. Flash reactivates the object at full colour, and Update eases it
 * back toward transparent.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (RawImage))]
public class DamageVignette : MonoBehaviour
{

    RawImage image;
    Color initialColor = Color.white;
    Color targetColor = Color.white;

    void Awake()
    {
        image = GetComponent<RawImage>();
        initialColor = image.color;
        targetColor = initialColor;
        targetColor.a = 0;
        image.color = targetColor;
    }

    void Update()
    {
        // Lerping by 3*deltaTime each frame gives an exponential fade that only approaches zero.
        // The threshold below ends it by snapping to transparent and deactivating the object,
        // which stops Update until the next Flash.
        image.color = Color.Lerp( image.color, targetColor, 3 * Time.deltaTime );

        if ( image.color.a < 0.01f )
        {
            image.color = targetColor;
            gameObject.SetActive(false);
        }
    }

    public void Flash()
    {
        gameObject.SetActive( true );
        image.color = initialColor;
    }

}
