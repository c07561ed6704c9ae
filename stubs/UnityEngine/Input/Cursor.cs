// Stand-in for the engine's Cursor and CursorLockMode (UnityEngine): the pointer's lock state and visibility, held.
namespace UnityEngine
{
    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }

        public static bool visible { get; set; } = true;
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }
}
