// Stand-in for the engine's Dropdown (UnityEngine.UI): the options and the chosen index hold their values;
// no list is shown.
using System;
using System.Collections.Generic;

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

        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;

            OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }
        }
    }
}
