// Stand-in for the engine's LayoutGroup and GridLayoutGroup (UnityEngine.UI): the grid's cell size, spacing
// and constraint hold their values; no layout pass moves the children. LayoutUtility reads the grid's
// preferred height from them.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : MonoBehaviour
    {
        // The children a layout places: the active ones.
        internal int layoutChildCount
        {
            get
            {
                int count = 0;
                foreach (Transform child in transform)
                {
                    if (child is RectTransform && child.gameObject.activeInHierarchy)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        // Not set (negative) unless the kind of layout says.
        internal virtual float preferredHeight
        {
            get { return -1f; }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing = Vector2.zero;
        [SerializeField] Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
            set { m_Constraint = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }

        // The rows the children need, each a cell high, with spacing between them.
        internal override float preferredHeight
        {
            get
            {
                int children = layoutChildCount;
                int rows;
                if (m_Constraint == Constraint.FixedColumnCount)
                {
                    rows = Mathf.CeilToInt(children / (float)m_ConstraintCount - 0.001f);
                }
                else if (m_Constraint == Constraint.FixedRowCount)
                {
                    rows = m_ConstraintCount;
                }
                else
                {
                    float width = ((RectTransform)transform).rect.width;
                    int columns = Mathf.Max(1, Mathf.FloorToInt((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                    rows = Mathf.CeilToInt(children / (float)columns);
                }
                return (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
            }
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }
    }
}
