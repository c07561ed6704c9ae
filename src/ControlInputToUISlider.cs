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
            // The slider clamps value to its own min..max range.
            targetSlider.value = value;
        }
    }
}
