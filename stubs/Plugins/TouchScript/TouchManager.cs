// Stand-in for TouchScript's TouchManager: the one touch manager and its ordered list of touch layers.
using System.Collections.Generic;
using TouchScript.Layers;

namespace TouchScript
{
    public sealed class TouchManager
    {
        static readonly TouchManager instance = new TouchManager();

        internal readonly List<UILayer> layers = new List<UILayer>();

        public static TouchManager Instance
        {
            get { return instance; }
        }

        // Puts the layer at index; a layer already listed is moved there only if addIfExists.
        public bool AddLayer(UILayer layer, int index, bool addIfExists = true)
        {
            if (layer == null)
            {
                return false;
            }
            if (layers.Contains(layer))
            {
                if (!addIfExists)
                {
                    return false;
                }
                layers.Remove(layer);
            }
            layers.Insert(index < 0 ? 0 : index > layers.Count ? layers.Count : index, layer);
            return true;
        }
    }
}
