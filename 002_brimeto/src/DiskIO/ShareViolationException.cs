using Brimeto.DiskIO;
using System;
using System.IO;

namespace Brimeto.DiskIO
{
    /// <summary>
    /// Carries no members of its own; callers tell a lock conflict apart from other I/O failures by
    /// this type alone.
    /// </summary>
    [Serializable()]
    /// <summary>
    /// This exception is thrown when the specified file is locked for an exclusive open
    /// </summary>
    public class ShareViolationException : System.IO.IOException
    {
        /// <summary>
        /// Carries the message and the storage error that caused it.
        /// </summary>
        public ShareViolationException(string message, Exception innerException) : base(message, innerException) {}
    }
}
