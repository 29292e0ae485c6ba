// Stand-in for UnityEngine.LayerMask (Unity engine): the project's layer names and their numbers.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Overlapping", 8 },
            { "Casino", 9 },
        };

        // The layer's number, or -1 when no layer has that name.
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layerName != null && s_layers.TryGetValue(layerName, out layer))
            {
                return layer;
            }
            return -1;
        }
    }
}
