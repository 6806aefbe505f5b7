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
    }
}
