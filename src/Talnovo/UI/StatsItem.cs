/*
 * Base for slider rows that edit one numeric stat. Awake finds the Slider and a child named
 * "Number", and each enable calls the subclass's Setup, which normally calls SetupSlider. SetStat
 * is left to subclasses for applying the slider value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public abstract class StatsItem : MonoBehaviour
    {
        protected Slider slider;
        protected Text number;

        private void Awake()
        {
            slider = GetComponentInChildren<Slider>();
            // Requires a direct child named exactly "Number" with a Text component.
            number = transform.Find("Number").GetComponent<Text>();
        }

        private void OnEnable()
        {
            Setup();
        }

        protected virtual void SetupSlider(float value, float customValue)
        {
            // A base value of zero or less hides the row instead of building a range.
            if (value <= 0)
                gameObject.SetActive(false);
            else
            {
                // The range runs from half to double the base value, rounded up; for example, 5
                // gives a minimum of 3 and a maximum of 10.
                slider.minValue = Mathf.CeilToInt(value / 2);
                slider.maxValue = Mathf.CeilToInt(value * 2);
                // A custom value of zero or less falls back to the base value.
                slider.value = customValue <= 0 ? value : customValue;
                SetNumber(slider.value);
            }
        }

        public void SetNumber(float number)
        {
            // Shows the slider's current value truncated toward zero, so 7.8 appears as 7.
            this.number.text = ((int)slider.value).ToString();
        }

        public abstract void Setup();

        public abstract void SetStat();
    }
}
