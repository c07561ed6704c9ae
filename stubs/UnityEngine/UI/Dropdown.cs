// Stand-in for the engine's Dropdown (UnityEngine.UI): the options and the chosen index hold their values;
// no list is shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;

        public int value
        {
            get { return m_Value; }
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

        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;

            public OptionData(string text)
            {
                m_Text = text;
            }

            internal string text
            {
                get { return m_Text; }
            }
        }
    }
}
