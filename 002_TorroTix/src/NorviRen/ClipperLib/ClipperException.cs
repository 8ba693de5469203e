/*
 * Exception type carrying only a message, for the clipping library's errors.
 */
using System;

namespace NorviRen.ClipperLib
{
    class ClipperException : Exception
    {
        public ClipperException(string description) : base(description) { }
    }
}
