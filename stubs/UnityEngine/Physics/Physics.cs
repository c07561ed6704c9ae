// Stand-in for the engine's Physics (UnityEngine): rays, lines and spheres tested against the colliders' world
// bounds, gravity, ignored pairs and layers, and the fixed step that moves the bodies and sends the
// OnCollision*/OnTrigger* messages of overlapping colliders. No solver: bodies pass through each other.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        // The engine's default masks: rays skip the Ignore Raycast layer (2), overlap tests take every layer.
        const int DefaultRaycastLayers = ~(1 << 2);
        const int AllLayers = -1;

        static bool hooked;
        static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
        static readonly bool[,] ignoredLayers = new bool[32, 32];
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        // Every collider on the ray, nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            return Linecast(start, end, out RaycastHit hitInfo, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 line = end - start;
            return Raycast(start, line, out hitInfo, line.magnitude, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Overlap(position, radius, layerMask).ToArray();
        }

        // Fills the buffer with as many of the overlapping colliders as it holds and returns their number.
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
        {
            int count = 0;
            foreach (Collider c in Overlap(position, radius, layerMask))
            {
                if (count == results.Length)
                {
                    break;
                }
                results[count++] = c;
            }
            return count;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore)
            {
                // Here the pair stays ignored even after either collider is deactivated and
                // reactivated, while the engine drops the setting when one of the two colliders is
                // deactivated.
                ignoredPairs.Add(Pair(collider1, collider2));
            }
            else
            {
                ignoredPairs.Remove(Pair(collider1, collider2));
            }
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        internal static void Hook()
        {
            if (!hooked)
            {
                hooked = true;
                PlayerLoop.fixedStep += Step;
            }
        }

        // The live colliders of the scene, in scene order.
        static List<Collider> Colliders()
        {
            return PlayerLoop.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.Live).ToList();
        }

        static bool InMask(Collider c, int layerMask)
        {
            int layer = c.gameObject.layer;
            return layer >= 0 && layer < 32 && (layerMask & (1 << layer)) != 0;
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (direction == Vector3.zero)
            {
                return hits;
            }
            Vector3 unit = direction.normalized;
            foreach (Collider c in Colliders())
            {
                RaycastHit hit = default(RaycastHit);
                if (InMask(c, layerMask) && RayBox(origin, unit, maxDistance, c, c.WorldBounds(), ref hit))
                {
                    hits.Add(hit);
                }
            }
            return hits.OrderBy(h => h.m_Distance).ToList();
        }

        // The slab test of a ray against a box. A ray that starts inside the box does not hit it, as in the engine.
        internal static bool RayBox(Vector3 origin, Vector3 direction, float maxDistance, Collider collider, Bounds box, ref RaycastHit hit)
        {
            Vector3 lo = box.min, hi = box.max;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Get(origin, axis), d = Get(direction, axis), a = Get(lo, axis), b = Get(hi, axis);
                if (d == 0f)
                {
                    if (o < a || o > b)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (a - o) / d, t2 = (b - o) / d;
                if (t1 > t2)
                {
                    (t1, t2) = (t2, t1);
                }
                if (t1 > near)
                {
                    near = t1;
                    normal = Axis(axis, d > 0f ? -1f : 1f);
                }
                far = Mathf.Min(far, t2);
            }
            if (near < 0f || near > far || near > maxDistance)
            {
                return false;
            }
            hit.m_Point = origin + direction * near;
            hit.m_Normal = normal;
            hit.m_Distance = near;
            hit.m_Collider = collider;
            return true;
        }

        static IEnumerable<Collider> Overlap(Vector3 position, float radius, int layerMask)
        {
            foreach (Collider c in Colliders())
            {
                if (InMask(c, layerMask) && (c.ClosestPointOnBounds(position) - position).magnitude <= radius)
                {
                    yield return c;
                }
            }
        }

        static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        static Vector3 Axis(int axis, float sign)
        {
            return new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
        }

        static (Collider, Collider) Pair(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        static bool Ignored(Collider a, Collider b)
        {
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            bool layers = la >= 0 && la < 32 && lb >= 0 && lb < 32 && ignoredLayers[la, lb];
            return layers || ignoredPairs.Contains(Pair(a, b));
        }

        // The highest top, no higher than maxTop, of a solid collider (not one of the mover's own) whose box
        // lies under the mover's box moved sideways by the motion; null when there is none.
        internal static float? FloorBelow(Collider mover, Bounds from, Vector3 motion, float maxTop)
        {
            float? floor = null;
            Bounds footprint = new Bounds(from.center + new Vector3(motion.x, 0f, motion.z), from.size);
            Vector3 lo = footprint.min, hi = footprint.max;
            Transform root = mover.BodyTransform;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || IsPartOf(c.transform, root) || Ignored(c, mover))
                {
                    continue;
                }
                Bounds b = c.WorldBounds();
                float top = b.max.y;
                if (b.min.x <= hi.x && b.max.x >= lo.x && b.min.z <= hi.z && b.max.z >= lo.z && top <= maxTop && (!floor.HasValue || top > floor.Value))
                {
                    floor = top;
                }
            }
            return floor;
        }

        static bool IsPartOf(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        // One fixed step: bodies move, then every pair of overlapping colliders with a body on at least one
        // side (a Rigidbody, or a CharacterController for triggers) is told Enter, Stay or Exit.
        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in PlayerLoop.FindObjects(typeof(Rigidbody), false).Cast<Rigidbody>().ToList())
            {
                if (body.Live)
                {
                    body.Step(dt);
                }
            }
            List<Collider> colliders = Colliders();
            Bounds[] boxes = colliders.Select(c => c.WorldBounds()).ToArray();
            Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            List<(Collider, Collider, bool, bool)> events = new List<(Collider, Collider, bool, bool)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                bool aMoves = bodies[i] != null || a is CharacterController;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    bool bMoves = bodies[j] != null || b is CharacterController;
                    if (!aMoves && !bMoves || bodies[i] != null && bodies[i] == bodies[j] || !boxes[i].Intersects(boxes[j]) || Ignored(a, b))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynamic = bodies[i] != null && !bodies[i].isKinematic || bodies[j] != null && !bodies[j].isKinematic;
                    if (!trigger && !dynamic)
                    {
                        continue;
                    }
                    (Collider, Collider) key = Pair(a, b);
                    now[key] = trigger;
                    bool stay = touching.TryGetValue(key, out bool wasTrigger) && wasTrigger == trigger;
                    events.Add((key.Item1, key.Item2, trigger, stay));
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> old in touching)
            {
                (Collider a, Collider b) = old.Key;
                if ((!now.TryGetValue(old.Key, out bool trigger) || trigger != old.Value) && a.Live && b.Live)
                {
                    Send(a, b, old.Value, "Exit");
                }
            }
            touching = now;
            foreach ((Collider a, Collider b, bool trigger, bool stay) in events)
            {
                Send(a, b, trigger, stay ? "Stay" : "Enter");
            }
        }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Tell(a, "OnTrigger" + phase, b);
                Tell(b, "OnTrigger" + phase, a);
                return;
            }
            Vector3 velocityA = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
            Vector3 velocityB = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
            Bounds boxA = a.WorldBounds(), boxB = b.WorldBounds();
            // Each collision carries a single contact holding only a normal, taken from the two
            // boxes' overlap, whereas the engine reports a contact for each touch of the real
            // shapes with its point and separation.
            Tell(a, "OnCollision" + phase, new Collision(b, velocityB - velocityA, Contact(boxA, boxB)));
            Tell(b, "OnCollision" + phase, new Collision(a, velocityA - velocityB, Contact(boxB, boxA)));
        }

        // The message goes to the collider's object and to its body's object, if that is another one.
        static void Tell(Collider receiver, string message, object argument)
        {
            if (!receiver.Live)
            {
                return;
            }
            GameObject own = receiver.gameObject;
            Rigidbody body = receiver.attachedRigidbody;
            PlayerLoop.SendMessage(own, message, argument);
            if (body != null && body.gameObject != own && body.Live)
            {
                PlayerLoop.SendMessage(body.gameObject, message, argument);
            }
        }

        // The contact as seen from self: its normal lies along the axis of least overlap and points from the
        // other box towards self.
        static ContactPoint Contact(Bounds self, Bounds other)
        {
            Vector3 lo = self.min, hi = self.max, otherLo = other.min, otherHi = other.max;
            Vector3 overlapLo = new Vector3(Mathf.Max(lo.x, otherLo.x), Mathf.Max(lo.y, otherLo.y), Mathf.Max(lo.z, otherLo.z));
            Vector3 overlapHi = new Vector3(Mathf.Min(hi.x, otherHi.x), Mathf.Min(hi.y, otherHi.y), Mathf.Min(hi.z, otherHi.z));
            int best = 1;
            float least = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float depth = Get(overlapHi, axis) - Get(overlapLo, axis);
                if (depth < least || depth == least && axis == 1)
                {
                    least = depth;
                    best = axis;
                }
            }
            // For self spanning y 0 to 1 and other spanning y 0.9 to 2, with wider overlaps in x
            // and z, y's depth of 0.1 is the least; self's centre (0.5) lies below other's (1.45),
            // so the normal is (0, -1, 0).
            float side = Get(self.center, best) - Get(other.center, best);
            ContactPoint contact;
            contact.m_Normal = Axis(best, side < 0f ? -1f : 1f);
            return contact;
        }
    }
}
