namespace Brimeto.DiskIO
{
    using System;
    using System.IO;

    /// <summary>
    /// This is an IOException raised when the target storage medium has no space left.
    /// </summary>
    [Serializable]
    public class MediumFullException : IOException
    {
        /// <summary>
        /// Carries the message and the storage error that caused it.
        /// </summary>
        public MediumFullException(string message, Exception innerException) : base(message, innerException) {}
    }
}
