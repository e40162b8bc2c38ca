/*
 * An exception type with the three usual constructors: none, a message, or a message plus an inner
 * exception.
 */
using System;

namespace QuataNia.Common
{
    public class ReachableException : Exception
    {
        public ReachableException()
        {
        }

        public ReachableException(string message)
            : base(message)
        {
        }

        public ReachableException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
