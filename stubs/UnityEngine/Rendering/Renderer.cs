// Stand-in for the engine's Renderer, MeshRenderer and TrailRenderer (UnityEngine): they hold their
// materials and settings and draw nothing. `material`/`materials` give this renderer its own copies of
// the shared materials, as the engine does; a renderer with no material (no art here) starts with one blank one.
using System;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_ReceiveShadows = true;
        [SerializeField] ShadowCastingMode m_CastShadows = ShadowCastingMode.On;
        [SerializeField, HideInInspector] Material[] m_Materials;
        // The materials this renderer copied for itself; a copy is never copied again.
        [NonSerialized] Material[] instances = new Material[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool receiveShadows
        {
            get { return m_ReceiveShadows; }
            set { m_ReceiveShadows = value; }
        }

        public ShadowCastingMode shadowCastingMode
        {
            get { return m_CastShadows; }
            set { m_CastShadows = value; }
        }

        Material[] Shared
        {
            get
            {
                if (m_Materials == null || m_Materials.Length == 0)
                {
                    m_Materials = new[] { new Material { name = "Default-Material" } };
                }
                return m_Materials;
            }
        }

        // This renderer's own copy of its first material.
        public Material material
        {
            get
            {
                Material[] shared = Shared;
                shared[0] = Own(shared[0]);
                return shared[0];
            }
            set
            {
                Material[] shared = Shared;
                shared[0] = value;
            }
        }

        // This renderer's own copies of all its materials; the array is a copy, set it back to change the list.
        public Material[] materials
        {
            get
            {
                Material[] shared = Shared;
                for (int i = 0; i < shared.Length; i++)
                {
                    shared[i] = Own(shared[i]);
                }
                return (Material[])shared.Clone();
            }
            set { m_Materials = value == null ? null : (Material[])value.Clone(); }
        }

        Material Own(Material shared)
        {
            if (shared == null || instances.Contains(shared))
            {
                return shared;
            }
            Material copy = new Material(shared);
            copy.name = shared.name + " (Instance)";
            instances = instances.Append(copy).ToArray();
            return copy;
        }

        // The renderer's box in the world, from its transform.
        internal Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        // Visible when it is on and some enabled camera's view holds its box.
        public bool isVisible
        {
            get
            {
                if (!m_Enabled || gameObject == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                Bounds bounds = WorldBounds;
                return PlayerLoop.FindObjects(typeof(Camera), false).Cast<Camera>().Any(c => c.enabled && c.Sees(bounds));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        // Removes the trail's points; there are none to draw here.
        public void Clear()
        {
        }
    }
}
