// Stand-in for the engine's Debug (UnityEngine): the log goes to standard output (an exception's stack
// without the frames of the reflection that called the script); lines drawn for the editor's scene view
// draw nothing. This is a release build: isDebugBuild is false.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        internal static int exceptionCount;

        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            Console.WriteLine("[Log] " + message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + message);
        }

        internal static void LogException(Exception exception)
        {
            exceptionCount++;
            Console.WriteLine("[Exception] " + Shorter(exception.ToString()));
        }

        // The exception without the frames of the reflection that called the script.
        static string Shorter(string text)
        {
            return string.Join("\n", text.Split('\n').Where(line => !line.Contains(" System.Reflection.") && !line.Contains(" InvokeStub_")));
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true)
        {
        }
    }
}
