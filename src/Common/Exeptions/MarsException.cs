using System;

namespace Mars.Common.Exeptions
{
    /// <summary>
    /// Raised by the program's own layers when an operation can't go on, e.g. a camera that
    /// can't be opened.
    /// </summary>
    public class MarsException : Exception
    {
        public MarsException(string message) : base(message)
        {
        }

        public MarsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
