// Stand-in for the engine's Profiler (UnityEngine.Profiling): the memory figures are this process's: the
// managed heap in use as allocated, the process's working set as reserved, and the difference as unused.
using System;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemoryLong()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalReservedMemoryLong()
        {
            return Math.Max(Environment.WorkingSet, GetTotalAllocatedMemoryLong());
        }

        public static long GetTotalUnusedReservedMemoryLong()
        {
            return Math.Max(0L, GetTotalReservedMemoryLong() - GetTotalAllocatedMemoryLong());
        }
    }
}
