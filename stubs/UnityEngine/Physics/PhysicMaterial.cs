// Stand-in for the engine's PhysicMaterial (UnityEngine): a collider's friction values, held; the stand-in
// physics has no friction.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }
}
