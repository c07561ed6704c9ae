/*
 * Marker attribute for fields only and without data; any effect comes from code that reads it.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NotReorderableAttribute : PropertyAttribute
    {
    }
}
