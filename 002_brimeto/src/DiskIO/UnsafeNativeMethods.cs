using System;
using System.Text;
using System.Runtime.InteropServices;
using strings = THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl;



namespace Brimeto.DiskIO
{
    /// <summary>
    /// Win32 methods used for file handling and for creating temporary files.
    /// </summary>
    public sealed class UnsafeNativeMethods 
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="UnsafeNativeMethods"/> class from being created.
        /// </summary>
        private UnsafeNativeMethods() { }

        #region extern

        /// <summary>
        /// Used as the StringBuilder capacity for the path that GetTempFileName writes.
        /// </summary>
        public const int MAX_PATH = 260;
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Win32 error code that is turned into UnauthorizedAccessException instead of a generic
        /// IOException.
        /// </summary>
        private const int ERROR_WRITE_PROTECT = 19;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint GetTempFileName(string p0, string p1, uint p2, StringBuilder p3);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CreateFile
        (
            string lpFileName,
            [MarshalAs(UnmanagedType.U4)] AccessMode dwDesiredAccess,
            [MarshalAs(UnmanagedType.U4)] ShareMode dwShareMode,
            IntPtr lpSecurityAttributes,
            [MarshalAs(UnmanagedType.U4)] DispositionMode dwCreationDisposition,
            [MarshalAs(UnmanagedType.U4)] FileAttrubutes dwFlagsAndAttributes,
            IntPtr hTemplateFile
        );

        [DllImport("kernel32.dll", SetLastError=true, CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int CloseHandle(IntPtr hObject);

        #endregion

        #region GetTempFileName
        /// <summary>
        /// Creates a temporary file name.
        /// </summary>
        public static string GetTempFileName(string directory, string prefix, uint unique)
        {
            if (null == directory)
            {
                throw new ArgumentNullException(strings.DirectoryNull);
            }

            // Created before the native call so a missing or write-protected drive gives an error
            // code instead of a Windows dialog; the finally block restores the previous mode.
            TakeResponsibilityForWin32Errors tempErrorState = new TakeResponsibilityForWin32Errors();

            StringBuilder path = new StringBuilder(MAX_PATH);

            try
            {
                uint r = GetTempFileName(directory, prefix, unique, path);

                // A return of zero means failure; the reason must be read at once through
                // GetLastWin32Error, which SetLastError = true makes available.
                if (0 == r)
                {
                    int error = Marshal.GetLastWin32Error();

                    if (ERROR_WRITE_PROTECT == error)
                    {
                        throw new UnauthorizedAccessException(string.Format(strings.AccessDenied_Folder, directory));
                    }
                    else
                    {
                        // The message receives the Win32 code and the directory; the HResult lets
                        // callers inspect the underlying error.
                        throw new System.IO.IOException(string.Format(strings.DiskFull, error, directory), HResultFromWin32(error));
                    }
                }
            }
            finally
            {
                if (tempErrorState != null)
                {
                    tempErrorState.Dispose();
                }
            }

            // Holds the full path that GetTempFileName wrote on success.
            return path.ToString();

        }
        #endregion GetTempFileName

        internal static int HResultFromWin32(int error)
        {
            // Builds a Win32-facility HRESULT: -2147024896 is 0x80070000, so error 5 becomes
            // 0x80070005.
            return -2147024896 | error;
        }
    }


    /// <summary>
    /// Class to make setting Win32 Error with SetErrorMode and automatically resetting
    /// to previous state.
    /// </summary>
    public class TakeResponsibilityForWin32Errors : IDisposable
    {
        /// <summary>
        /// Stops the system critical-error dialog, for example for a drive that is not ready.
        /// </summary>
        private const uint NoCriticalErrorDialog = 0x0001;
        /// <summary>
        /// Stops the dialog shown when a file cannot be found during open.
        /// </summary>
        private const uint NoOpenFileErrorDialog = 0x8000;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern uint SetErrorMode(uint p0);

        /// <summary>
        /// The mode that was active before the constructor, put back by Dispose.
        /// </summary>
        private uint previousErrorMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TakeResponsibilityForWin32Errors"/> class.
        /// </summary>
        public TakeResponsibilityForWin32Errors()
        {

			//Want to make sure that Windows does not display the message box with the critical error.
			previousErrorMode = SetErrorMode(NoCriticalErrorDialog | NoOpenFileErrorDialog);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Returns the process to its earlier error mode; until this runs the dialogs stay off
            // for the whole process, not only for this call.
            SetErrorMode(previousErrorMode);
        }

    }
}
