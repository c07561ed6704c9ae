// Stand-in for the engine's BaseEventData and PointerEventData (UnityEngine.EventSystems): what a handler is
// told of the pointer: its screen position and its move since the last event.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        internal readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }
    }

    public class PointerEventData : BaseEventData
    {
        // Where the press began, and the objects that took the press and the drag.
        internal Vector2 pressPosition;
        internal GameObject pointerPress;
        internal GameObject pointerDrag;
        internal bool eligibleForClick;
        internal bool dragging;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }
    }
}
