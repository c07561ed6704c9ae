// Stand-in for the engine's Selectable (UnityEngine.UI): the base of the UI's controls: interactable,
// colours, selection through the EventSystem (a press selects the control) and navigation downwards.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] ColorBlock m_Colors = new ColorBlock { normalColor = Color.white };

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                m_Interactable = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                {
                    EventSystem.current.SetSelectedGameObject(null, null);
                }
            }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        public virtual void Select()
        {
            EventSystem system = EventSystem.current;
            if (system == null)
            {
                return;
            }
            system.SetSelectedGameObject(gameObject, null);
        }

        // The nearest interactable control below this one on screen, as the engine's automatic navigation
        // finds it: ahead in the direction, scored by closeness and straightness.
        public Selectable FindSelectableOnDown()
        {
            Vector3 direction = transform.rotation * Vector3.down;
            // Distances are measured from this control's centre. The engine measures from the edge
            // of its rect in that direction, and explicit navigation overrides the search there.
            Vector3 from = RectTransformUtility.WorldCenter(transform);
            float best = float.NegativeInfinity;
            Selectable found = null;
            foreach (Selectable other in FindObjectsOfType<Selectable>())
            {
                if (other == this || !other.isActiveAndEnabled || !other.IsInteractable())
                {
                    continue;
                }
                Vector3 toOther = RectTransformUtility.WorldCenter(other.transform) - from;
                float ahead = Vector3.Dot(direction, toOther);
                if (ahead <= 0f)
                {
                    continue;
                }
                float score = ahead / Vector3.Dot(toOther, toOther);
                if (score > best)
                {
                    best = score;
                    found = other;
                }
            }
            return found;
        }

        internal bool IsInteractable()
        {
            // This stub checks only the control's own flag, while the engine also asks enclosing
            // CanvasGroups.
            return m_Interactable;
        }

        // The EventSystem selected or deselected this control's object.
        internal virtual void OnSelected()
        {
        }

        internal virtual void OnDeselected()
        {
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // Any button's press selects here, while the engine's selects only on the left button.
            if (IsInteractable() && eventData.eventSystem != null)
            {
                eventData.eventSystem.SetSelectedGameObject(gameObject, eventData);
            }
        }
    }

    [System.Serializable]
    public struct ColorBlock
    {
        [SerializeField] Color m_NormalColor;

        public Color normalColor
        {
            get { return m_NormalColor; }
            set { m_NormalColor = value; }
        }
    }
}
