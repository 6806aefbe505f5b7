using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Brimeto.DiskIO {
  /// <summary>
  /// FileAlreadyExistsException - streamlines this special case.
  /// </summary>
  [Serializable]
  public class FileAlreadyExistsException : IOException {

    #region Do nothing public functions from the base class

    /// <summary>
    /// Do nothing constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FileAlreadyExistsException() : base() {}

    /// <summary>
    /// Do nothing constructor.
    /// </summary>
    /// <param name="message"></param> 
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FileAlreadyExistsException(string message) : base(message) {}

    /// <summary>
    /// Do nothing constructor.
    /// </summary>
    /// <param name="message"></param> 
    /// <param name="innerException"></param> 
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FileAlreadyExistsException(string message, Exception innerException) : base(message, innerException) {}

    /// <summary>
    /// Do nothing constructor.
    /// </summary>
    /// <param name="info"></param> 
    /// <param name="context"></param> 
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected FileAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    #endregion Do nothing public functions from the base class

    /// <summary>
    /// FileAlreadyExistsException - thrown when attempting to execute an option that fails based on the pre-existence of a folder or file.
    /// </summary>
    /// <param name="isFolder">Whether attempting to create a folder, delete a folder, or copy a folder.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public FileAlreadyExistsException(Boolean isFolder) 
      : base(isFolder?"The folder already exists.":"The file already exists.") {}
  }
}
