// Stand-in for the engine's exception types (UnityEngine) that the scripts throw and catch.
using System;

namespace UnityEngine
{
    public class UnityException : SystemException
    {
    }

    public class MissingComponentException : SystemException
    {
        public MissingComponentException(string message) : base(message)
        {
        }
    }

    public class MissingReferenceException : SystemException
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class UnassignedReferenceException : SystemException
    {
        public UnassignedReferenceException(string message) : base(message)
        {
        }
    }
}
