// Stand-in for the engine's RectTransform (UnityEngine): a Transform laid out in its parent's rect by
// anchors, pivot, anchored position and size delta, with the engine's math for rect, offsets and corners.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchoredPosition;
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        // The parent and local position that the anchored position was last laid out with. A local
        // position moved since (position, localPosition, SetParent keeping the world position) gives a
        // new anchored position; a new parent with the local position untouched (SetParent(p, false),
        // Instantiate under a parent) keeps the anchored position, as in the engine. They are copied with
        // the other serialized fields, so a copy made by Instantiate knows what its values were laid for.
        [SerializeField, HideInInspector] Transform m_LaidOutParent;
        [SerializeField, HideInInspector] Vector3 m_LaidOutLocalPosition;

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { Resize(m_AnchorMin, value, v => m_AnchorMin = v); }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { Resize(m_AnchorMax, value, v => m_AnchorMax = v); }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { Resize(m_Pivot, value, v => m_Pivot = v); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { Resize(m_SizeDelta, value, v => m_SizeDelta = v); }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                SyncChain();
                return m_AnchoredPosition;
            }
            set
            {
                SyncChain();
                m_AnchoredPosition = value;
                LayOut();
            }
        }

        // The rect in this transform's own space: its origin is the pivot.
        public Rect rect
        {
            get
            {
                Canvas.DriveRootCanvases();
                return LocalRect();
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                Vector2 moved = m_AnchoredPosition + Vector2.Scale(offset, Vector2.one - m_Pivot);
                Resize(() =>
                {
                    m_SizeDelta -= offset;
                    m_AnchoredPosition = moved;
                });
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                Vector2 moved = m_AnchoredPosition + Vector2.Scale(offset, m_Pivot);
                Resize(() =>
                {
                    m_SizeDelta += offset;
                    m_AnchoredPosition = moved;
                });
            }
        }

        // Bottom left, top left, top right, bottom right, in world space (screen pixels under a
        // screen-space canvas).
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            Rect r = rect;
            SyncChain();
            fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }

        Rect LocalRect()
        {
            Vector2 size = Size(ParentRect());
            return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
        }

        // The parent's rect in the parent's space; a root, or a child of a plain Transform, has an empty
        // rect at its parent's origin.
        Rect ParentRect()
        {
            RectTransform p = parent as RectTransform;
            return p != null ? p.LocalRect() : new Rect(0f, 0f, 0f, 0f);
        }

        Vector2 Size(Rect parentRect)
        {
            return new Vector2(
                parentRect.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x,
                parentRect.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
        }

        // The point in the parent's space that the anchored position is measured from.
        Vector2 AnchorReference(Rect parentRect)
        {
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(parentRect.x + parentRect.width * ax, parentRect.y + parentRect.height * ay);
        }

        // Brings the anchored position up to date with what the plain Transform calls did since the
        // last layout.
        void Sync()
        {
            Vector3 local = localPosition;
            if (!local.Equals(m_LaidOutLocalPosition))
            {
                m_AnchoredPosition = (Vector2)local - AnchorReference(ParentRect());
                Remember();
            }
            else if (!ReferenceEquals(parent, m_LaidOutParent))
            {
                LayOut();
            }
        }

        // Sync for this transform and every RectTransform above it, from the top down.
        internal void SyncChain()
        {
            Canvas.DriveRootCanvases();
            List<RectTransform> chain = new List<RectTransform>();
            for (Transform t = this; t != null; t = t.parent)
            {
                if (t is RectTransform rt)
                {
                    chain.Insert(0, rt);
                }
            }
            foreach (RectTransform rt in chain)
            {
                rt.Sync();
            }
        }

        // Places the pivot at the anchored position in the parent's rect.
        void LayOut()
        {
            Vector2 p = AnchorReference(ParentRect()) + m_AnchoredPosition;
            localPosition = new Vector3(p.x, p.y, localPosition.z);
            Remember();
        }

        void Remember()
        {
            m_LaidOutParent = parent;
            m_LaidOutLocalPosition = localPosition;
        }

        // A new value of the size, anchors or pivot; the same value lays nothing out.
        void Resize(Vector2 current, Vector2 value, System.Action<Vector2> set)
        {
            if (!current.Equals(value))
            {
                Resize(() => set(value));
            }
        }

        // A change of this rect's size, anchors or pivot: the children keep their anchored positions
        // and sizes in the new rect, as in the engine.
        void Resize(System.Action change)
        {
            SyncChain();
            List<RectTransform> below = new List<RectTransform>();
            Collect(this, below);
            foreach (RectTransform rt in below)
            {
                rt.Sync();
            }
            change();
            LayOut();
            foreach (RectTransform rt in below)
            {
                rt.LayOut();
            }
        }

        static void Collect(Transform t, List<RectTransform> list)
        {
            foreach (Transform child in t.children)
            {
                if (child is RectTransform rt && !rt.destroyed)
                {
                    list.Add(rt);
                }
                Collect(child, list);
            }
        }

        // A screen-space root canvas covers the screen: world units are screen pixels.
        internal void DriveAsRootCanvas()
        {
            Vector2 size = new Vector2(Screen.width, Screen.height);
            Vector3 center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            bool laidOut = m_AnchorMin == Vector2.zero && m_AnchorMax == Vector2.zero && m_Pivot == new Vector2(0.5f, 0.5f)
                && m_SizeDelta == size && position == center;
            if (laidOut)
            {
                return;
            }
            Resize(() =>
            {
                m_AnchorMin = Vector2.zero;
                m_AnchorMax = Vector2.zero;
                m_Pivot = new Vector2(0.5f, 0.5f);
                m_SizeDelta = size;
            });
            if (parent == null)
            {
                localScale = Vector3.one;
                rotation = Quaternion.identity;
            }
            position = center;
            Sync();
        }
    }
}
