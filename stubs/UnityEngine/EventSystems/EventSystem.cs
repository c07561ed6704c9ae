// Stand-in for the engine's EventSystem (UnityEngine.EventSystems): the selected object, and the pointer
// events of the start's tap, hold, drag and type commands, delivered as the engine's input module does: to the
// handlers on the object under the pointer or its nearest parent that has one, and only to an object a
// raycast could reach (active, under an enabled canvas, not behind a canvas group that lets rays through).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // Screen pixels the pointer moves before a press becomes a drag, and the steps of a drag.
        internal const float DragThreshold = 10f;
        internal const int DragSteps = 5;

        // The frames a finger rests at the end of a drag before it lifts.
        internal const int RestFrames = 20;

        static readonly List<EventSystem> systems = new List<EventSystem>();

        // Whether the pointer is over the UI: set by the start's tap, drag and type (the pointer was on a
        // UI object); the start clears it when it puts the pointer on the scene.
        internal static bool pointerOverUI;

        GameObject selected;
        bool selecting;

        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            if (selected == this.selected)
            {
                return;
            }
            selecting = true;
            try
            {
                foreach (Selectable s in Selectables(this.selected))
                {
                    s.OnDeselected();
                }
                this.selected = selected;
                foreach (Selectable s in Selectables(selected))
                {
                    s.OnSelected();
                }
            }
            finally
            {
                selecting = false;
            }
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOverUI;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOverUI;
        }

        void OnEnable()
        {
            systems.Add(this);
        }

        void OnDisable()
        {
            systems.Remove(this);
        }

        static IEnumerable<Selectable> Selectables(GameObject go)
        {
            return go == null ? Enumerable.Empty<Selectable>() : go.GetComponents<Selectable>().Where(s => s.isActiveAndEnabled);
        }

        // The start's `tap PATH`: pointer down, up and click on the object. False (and a warning) when no
        // event system is active or the pointer could not reach the object.
        internal static bool Tap(GameObject target)
        {
            return Hold("tap", target, 0);
        }

        // The start's `hold PATH SECONDS`: as tap, with the given frames between the press and the release.
        internal static bool Hold(GameObject target, int frames)
        {
            return Hold("hold", target, frames);
        }

        static bool Hold(string command, GameObject target, int frames)
        {
            EventSystem system = Ready(command, target);
            if (system == null)
            {
                return false;
            }
            PointerEventData data = new PointerEventData(system) { position = RectTransformUtility.WorldCenter(target.transform), delta = Vector2.zero };
            Press(system, target, data);
            for (int i = 0; i < frames; i++)
            {
                NextFrame();
            }
            Release(target, data);
            return true;
        }

        // The start's `drag PATH X Y`: press on the object, move to the screen point in a few steps (a
        // frame after each when called between frames), rest there a moment, release. The drag begins once the pointer
        // has moved past the drag threshold. The finger is the first touch all the while (the input module
        // reads it), and the pointer is over the UI only while a raycast target is under it.
        internal static bool Drag(GameObject target, Vector2 screenPoint)
        {
            EventSystem system = Ready("drag", target);
            if (system == null)
            {
                return false;
            }
            Vector2 start = RectTransformUtility.WorldCenter(target.transform);
            PointerEventData data = new PointerEventData(system) { position = start, delta = Vector2.zero };
            Input.SetTouch(0, start, true);
            Press(system, target, data);
            NextFrame();
            Vector2 last = start;
            for (int i = 1; i <= DragSteps; i++)
            {
                Vector2 p = Vector2.Lerp(start, screenPoint, i / (float)DragSteps);
                data.position = p;
                data.delta = p - last;
                last = p;
                Input.SetTouch(0, p, true);
                pointerOverUI = RaycastUI(p) != null;
                Move(data);
                NextFrame();
            }
            data.delta = Vector2.zero;
            for (int i = 0; i < RestFrames; i++)
            {
                NextFrame();
            }
            Input.SetTouch(0, screenPoint, false);
            Release(RaycastUI(screenPoint), data);
            return true;
        }

        // The object under the finger, which had the pointer's enter event.
        static GameObject entered;

        // The finger over a screen point (null: lifted), as the input module follows a touch: the object it
        // left gets the pointer's exit event, the object now under it the enter event (each to its nearest
        // handler).
        internal static void Hover(Vector2? at)
        {
            GameObject over = at == null ? null : RaycastUI(at.Value);
            if (over == entered)
            {
                return;
            }
            PointerEventData data = new PointerEventData(current) { position = at ?? Vector2.zero };
            ExecuteHierarchy<IPointerExitHandler>(entered, h => h.OnPointerExit(data));
            entered = over;
            ExecuteHierarchy<IPointerEnterHandler>(over, h => h.OnPointerEnter(data));
        }

        // The start's `type PATH TEXT`: the InputField on the object (or below it) is selected, which
        // focuses it, the text is typed into it, and the edit ends (onEndEdit).
        internal static bool Type(GameObject target, string text)
        {
            InputField field = target == null ? null : target.GetComponent<InputField>() ?? target.GetComponentInChildren<InputField>();
            if (field == null)
            {
                Debug.LogWarning("type " + PathOf(target) + ": no InputField there");
                return false;
            }
            EventSystem system = Ready("type", field.gameObject);
            if (system == null)
            {
                return false;
            }
            system.SetSelectedGameObject(field.gameObject, new BaseEventData(system));
            field.Focus();
            if (!field.isFocused)
            {
                Debug.LogWarning("type " + PathOf(target) + ": the InputField is not interactable");
                return false;
            }
            field.Type(text);
            return true;
        }

        // The topmost object with a raycast target at the screen point (the last drawn: later in the
        // hierarchy), or null.
        internal static GameObject RaycastUI(Vector2 screenPoint)
        {
            Canvas.DriveRootCanvases();
            GameObject hit = null;
            foreach (GameObject go in PlayerLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy || Blocked(go) != null)
                {
                    continue;
                }
                foreach (Graphic g in go.GetComponents<Graphic>())
                {
                    if (g.isActiveAndEnabled && g.raycastTarget && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, screenPoint))
                    {
                        hit = go;
                    }
                }
            }
            return hit;
        }

        static EventSystem Ready(string command, GameObject target)
        {
            EventSystem system = current;
            if (system == null)
            {
                Debug.LogWarning(command + " " + PathOf(target) + ": no active EventSystem");
                return null;
            }
            Canvas.DriveRootCanvases();
            string why = Unreachable(target);
            if (why != null)
            {
                Debug.LogWarning(command + " " + PathOf(target) + ": " + why);
                return null;
            }
            pointerOverUI = true;
            return system;
        }

        static string Unreachable(GameObject target)
        {
            if (target == null)
            {
                return "no such object";
            }
            if (!target.activeInHierarchy)
            {
                return "the object is inactive";
            }
            string blocked = Blocked(target);
            if (blocked != null)
            {
                return blocked;
            }
            Graphic[] graphics = target.GetComponentsInChildren<Graphic>();
            if (graphics.Length > 0 && !graphics.Any(g => g.isActiveAndEnabled && g.raycastTarget))
            {
                return "nothing there is a raycast target";
            }
            return null;
        }

        // Why a raycast cannot reach the object: no canvas above it, a disabled canvas, or a canvas group
        // that does not block raycasts.
        static string Blocked(GameObject go)
        {
            bool underCanvas = false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Canvas canvas in t.GetComponents<Canvas>())
                {
                    underCanvas = true;
                    if (!canvas.enabled)
                    {
                        return "the canvas " + PathOf(t.gameObject) + " is disabled";
                    }
                }
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts)
                    {
                        return "the canvas group on " + PathOf(t.gameObject) + " does not block raycasts";
                    }
                }
            }
            return underCanvas ? null : "the object is under no canvas";
        }

        // The press: a press on something that cannot be selected clears the selection; the pointer-down
        // handler (else the click handler) takes the press, the drag handler is chosen.
        static void Press(EventSystem system, GameObject over, PointerEventData data)
        {
            data.pressPosition = data.position;
            data.eligibleForClick = true;
            if (HandlerObject<Selectable>(over) != system.selected)
            {
                system.SetSelectedGameObject(null, data);
            }
            data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(over, h => h.OnPointerDown(data))
                ?? HandlerObject<IPointerClickHandler>(over);
            data.pointerDrag = HandlerObject<IDragHandler>(over);
        }

        static void Move(PointerEventData data)
        {
            if (data.pointerDrag == null)
            {
                return;
            }
            Vector2 moved = data.position - data.pressPosition;
            if (!data.dragging && moved.magnitude >= DragThreshold)
            {
                Execute<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
                data.dragging = true;
            }
            if (data.dragging)
            {
                if (data.pointerPress != data.pointerDrag)
                {
                    Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                    data.eligibleForClick = false;
                    data.pointerPress = null;
                }
                Execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
            }
        }

        // The release over an object (null: over nothing): pointer up to the pressed object, a click when
        // the release is over the object that took the press, the end of a drag.
        static void Release(GameObject over, PointerEventData data)
        {
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            GameObject clickHandler = HandlerObject<IPointerClickHandler>(over);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
            {
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            }
            if (data.pointerDrag != null && data.dragging)
            {
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.pointerDrag = null;
            data.dragging = false;
        }

        static bool ShouldSendTo(Component c)
        {
            return !(c is Behaviour b) || b.isActiveAndEnabled;
        }

        // Calls the handler on each of the object's active components that has it; an exception in one is
        // logged and the others still run.
        static bool Execute<T>(GameObject target, Action<T> call) where T : class
        {
            if (target == null)
            {
                return false;
            }
            bool handled = false;
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c is T handler && ShouldSendTo(c))
                {
                    handled = true;
                    try
                    {
                        call(handler);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            return handled;
        }

        // Execute on the object, else on its nearest parent that has the handler; that object, or null.
        static GameObject ExecuteHierarchy<T>(GameObject root, Action<T> call) where T : class
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, call))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        // The object itself or its nearest parent with an active component that has the handler.
        static GameObject HandlerObject<T>(GameObject root) where T : class
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponents<Component>().Any(c => c is T && ShouldSendTo(c)))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static void NextFrame()
        {
            if (!PlayerLoop.inFrame)
            {
                PlayerLoop.Frame();
            }
        }

        static string PathOf(GameObject go)
        {
            if (go == null)
            {
                return "(none)";
            }
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.gameObject.name + "/" + path;
            }
            return path;
        }
    }
}
