// Stand-in for the engine's KeyCode (UnityEngine): the keys the scripts and the default axes name, with the
// engine's numbers; the start parses these names.
namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace = 8,
        Tab = 9,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        M = 109,
        S = 115,
        V = 118,
        W = 119,
        X = 120,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        LeftShift = 304,
        LeftControl = 306,
        LeftAlt = 308,
        LeftCommand = 310,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329
    }
}
