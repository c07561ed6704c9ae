// Stand-in for the engine's PhysicMaterial (UnityEngine): a collider's friction values; the stand-in
// physics slows a body resting on a floor by its dynamic friction.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }
}
