#pragma warning disable 1591 // disable 'missing documentation on public members' compiler warnings


//========================================================================//
//                              Namespaces                                //
//========================================================================//
using System;
using System.Runtime.InteropServices;
using System.Security;
//========================================================================//

//========================================================================//
//                              Declarations                              //
//========================================================================//
namespace Brimeto.DiskIO.StructuredStorage
{
    /// <summary>
    /// Provides native structured storage method imports.
    /// </summary>
    public sealed class UnsafeNativeMethods
    {
        /// <summary>
        /// Returns an HRESULT rather than throwing, so callers must check for a negative result
        /// themselves. ExactSpelling with Unicode binds the wide-character entry point directly.
        /// STGM and STGFMT are marshalled as 32-bit unsigned values to match the native flag
        /// parameters. The storage object comes back as a COM interface chosen by riid, and the
        /// caller owns it and must release it.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int StgCreateStorageEx(
            string pwcsName, 
            [MarshalAs(UnmanagedType.U4)] STGM grfMode, 
            [MarshalAs(UnmanagedType.U4)] STGFMT stgfmt, 
            uint grfAttrs, 
            [In] IntPtr pStgOptions, 
            IntPtr reserved2, 
            ref Guid riid, 
            [MarshalAs(UnmanagedType.Interface)] out object ppObjectOpen
            );

        /// <summary>
        /// Mirrors StgCreateStorageEx, so the same HRESULT, marshalling and ownership rules apply.
        /// It opens an existing storage file instead of creating one, and ppObjectOpen is only
        /// meaningful when the returned value indicates success. The two IntPtr parameters are
        /// passed straight through to the native call unchanged.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int StgOpenStorageEx(
            string pwcsName, 
            [MarshalAs(UnmanagedType.U4)] STGM grfMode, 
            [MarshalAs(UnmanagedType.U4)] STGFMT stgfmt, 
            uint grfAttrs, 
            [In] IntPtr pStgOptions, 
            IntPtr reserved2, 
            ref Guid riid, 
            [MarshalAs(UnmanagedType.Interface)] out object ppObjectOpen
            );
    }
}

namespace Brimeto.Geodetic.Antenna
{
    /// <summary>
    /// The exception that is thrown when a true vertical height is invalid.
    /// </summary>
    public class InvalidTrueVerticalHeightException : ApplicationException
    {
        #region Constructors/Destructor
        /// <summary>
        /// Initializes a new instance of the InvalidTrueVerticalHeightException class.
        /// </summary>
        public InvalidTrueVerticalHeightException() {}

        /// <summary>
        /// Initializes a new instance of the InvalidTrueVerticalHeightException.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        public InvalidTrueVerticalHeightException(string message) : base(message) {}

        /// <summary>
        /// Initializes a new instance of the InvalidTrueVerticalHeightException.
        /// </summary>
        /// <param name="message">The exception message text.</param>
        /// <param name="inner">The inner exception.</param>
        public InvalidTrueVerticalHeightException(string message, Exception inner) 
            : base(message, inner) {}

        /// <summary>
        /// Initializes a new instance of the InvalidTrueVerticalHeightException class with 
        /// serialized data.
        /// </summary>
        /// <param name="szInf">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected InvalidTrueVerticalHeightException(
            System.Runtime.Serialization.SerializationInfo szInf, 
            System.Runtime.Serialization.StreamingContext context)
            : base(szInf, context) {}
        #endregion
    }
}
#pragma warning restore 1591 // restore 'missing documentation on public members' compiler warnings
