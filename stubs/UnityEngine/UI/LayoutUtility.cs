// Stand-in for the engine's LayoutUtility (UnityEngine.UI): an object's preferred size from its layout
// components, by the engine's rule: the highest layout priority wins (a LayoutElement's is 1, Text's and a
// layout group's 0), the largest value among equals, unset (negative) values ignored.
namespace UnityEngine.UI
{
    public static class LayoutUtility
    {
        public static float GetPreferredHeight(RectTransform rect)
        {
            float result = 0f;
            int bestPriority = int.MinValue;
            foreach (Component c in rect.GetComponents<Component>())
            {
                if (!(c is Behaviour b) || !b.isActiveAndEnabled)
                {
                    continue;
                }
                int priority;
                float value;
                if (c is LayoutElement element)
                {
                    priority = 1;
                    value = Mathf.Max(element.minHeight, element.preferredHeight);
                }
                else if (c is Text text)
                {
                    priority = 0;
                    value = text.preferredHeight;
                }
                else if (c is LayoutGroup group)
                {
                    priority = 0;
                    value = group.preferredHeight;
                }
                else
                {
                    continue;
                }
                if (priority < bestPriority || value < 0f)
                {
                    continue;
                }
                if (priority > bestPriority)
                {
                    result = value;
                    bestPriority = priority;
                }
                else if (value > result)
                {
                    result = value;
                }
            }
            return result;
        }
    }
}
