// Stand-in for the engine's Dropdown (UnityEngine.UI): the options and the chosen index hold their values;
// a click (the start's tap) opens the list, a child "Dropdown List" with a toggle "Item N: TEXT" for each
// option, one under another (the chosen one on); a click on an item chooses it and closes the list. A new
// choice invokes onValueChanged with its index.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler
    {
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Value == value)
                {
                    return;
                }
                m_Value = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public void AddOptions(List<OptionData> options)
        {
            m_Options.AddRange(options);
        }

        // For the start's screen: the options' texts.
        internal IEnumerable<string> optionTexts
        {
            get { return m_Options.Select(o => o.text); }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable() || transform.Find("Dropdown List") != null)
            {
                return;
            }
            GameObject list = new GameObject("Dropdown List", typeof(RectTransform));
            list.transform.SetParent(transform, false);
            for (int i = 0; i < m_Options.Count; i++)
            {
                GameObject item = new GameObject("Item " + i + ": " + m_Options[i].text, typeof(RectTransform), typeof(Image), typeof(Toggle));
                item.transform.SetParent(list.transform, false);
                ((RectTransform)item.transform).anchoredPosition = new Vector2(0f, -100f * (i + 1));
                Toggle toggle = item.GetComponent<Toggle>();
                toggle.isOn = i == m_Value;
                int index = i;
                toggle.onValueChanged.AddListener(on =>
                {
                    value = index;
                    Destroy(list);
                });
            }
        }

        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }
    }
}
