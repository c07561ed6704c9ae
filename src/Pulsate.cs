/*
 * Each frame scales the image uniformly around 0.9, swinging by up to 0.02 at 10 radians per
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pulsate : MonoBehaviour
{
    Image image;
    void Start()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        float pt = 0.9f + Mathf.Sin(Time.time * 10) / 50;
        image.transform.localScale = new Vector3(pt, pt, pt);
    }
}
