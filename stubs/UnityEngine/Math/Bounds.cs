// Stand-in for the engine's Bounds (UnityEngine): the real math, only the members the game's scripts and the stand-in engine use.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public struct Bounds
    {
        [JsonProperty("center")] private Vector3 m_Center;
        [JsonProperty("extents")] private Vector3 m_Extents;

        /// <summary>
        /// This constructor is internal, and extents and size have no setters here. In the engine
        /// the constructor is public and extents and size can be set.
        /// </summary>
        internal Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center
        {
            get => m_Center;
            set => m_Center = value;
        }

        public Vector3 extents => m_Extents;
        public Vector3 size => m_Extents * 2f;
        public Vector3 min => m_Center - m_Extents;
        public Vector3 max => m_Center + m_Extents;

        public void Encapsulate(Bounds bounds)
        {
            Vector3 lo = min, hi = max, bLo = bounds.min, bHi = bounds.max;
            Vector3 newMin = new Vector3(Math.Min(lo.x, bLo.x), Math.Min(lo.y, bLo.y), Math.Min(lo.z, bLo.z));
            Vector3 newMax = new Vector3(Math.Max(hi.x, bHi.x), Math.Max(hi.y, bHi.y), Math.Max(hi.z, bHi.z));
            m_Extents = (newMax - newMin) * 0.5f;
            m_Center = newMin + m_Extents;
        }

        public bool Intersects(Bounds bounds)
        {
            Vector3 lo = min, hi = max, bLo = bounds.min, bHi = bounds.max;
            return lo.x <= bHi.x && hi.x >= bLo.x && lo.y <= bHi.y && hi.y >= bLo.y && lo.z <= bHi.z && hi.z >= bLo.z;
        }
    }
}
