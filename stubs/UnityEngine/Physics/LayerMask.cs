// Stand-in for the engine's LayerMask (UnityEngine): a bit per layer, and the layer names of the project's settings.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // The project's layer table is not in this repository. The engine's built-in layers are 0, 1, 2, 4
        // and 5; the scripts tell that Ground is 8 and X_Asset is 9; the project's other layers that the
        // scripts name get the next free numbers.
        internal static readonly string[] layerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Ground", "X_Asset", "X_Asset_Dragging", "Portrait", "Slingshot", "Projectile", "AssetGhost", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
        };

        [SerializeField] int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
