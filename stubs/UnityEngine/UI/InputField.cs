// Stand-in for the engine's InputField (UnityEngine.UI): the text, focus and events of a one-line edit
// box. Setting text invokes onValueChanged; selecting it focuses it in its next LateUpdate; a focused field
// that loses focus (or is deactivated) ends the edit and invokes onEndEdit. The start's `type` command
// types into it through EventSystem.Type.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        [SerializeField] string m_Text = "";
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        bool focused;
        bool activateNextUpdate;

        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? "";
                if (m_Text == newText)
                {
                    return;
                }
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public bool isFocused
        {
            get { return focused; }
        }

        // As the engine's: the field takes the focus in its next LateUpdate, so one deactivated in the same
        // frame never had the focus and ends no edit.
        public void ActivateInputField()
        {
            if (isActiveAndEnabled && IsInteractable())
            {
                activateNextUpdate = true;
            }
        }

        void LateUpdate()
        {
            if (activateNextUpdate && !focused)
            {
                Focus();
            }
            activateNextUpdate = false;
        }

        // The field taking the focus at once (the start's typing does so before it types).
        internal void Focus()
        {
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return;
            }
            focused = true;
            EventSystem system = EventSystem.current;
            if (system != null && system.currentSelectedGameObject != gameObject)
            {
                system.SetSelectedGameObject(gameObject, null);
            }
            activateNextUpdate = false;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            ActivateInputField();
        }

        // The engine's DeactivateInputField: the edit ends.
        internal void DeactivateInputField()
        {
            if (!focused)
            {
                return;
            }
            focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        // Typing into the focused field: focusing it selected all of its text, so the first character
        // replaces it; each character changes the value, then the edit ends.
        internal void Type(string typed)
        {
            string typedSoFar = "";
            foreach (char c in typed)
            {
                typedSoFar += c;
                text = typedSoFar;
            }
            DeactivateInputField();
        }

        internal override void OnSelected()
        {
            ActivateInputField();
        }

        internal override void OnDeselected()
        {
            DeactivateInputField();
        }

        void OnDisable()
        {
            DeactivateInputField();
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }
    }
}
