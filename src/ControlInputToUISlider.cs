using UnityEngine;
using UnityEngine.UI;

public class ControlInputToUISlider : ControlInputHelper
{
    public Slider targetSlider;

    private void Update()
    {
        var value = GetCurrentControlValueMapped();

        if (targetSlider)
        {
            // The slider clamps normalizedValue to 0..1 of its own min..max range.
            targetSlider.normalizedValue = value;
        }
    }
}
