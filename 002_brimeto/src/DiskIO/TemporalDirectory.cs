using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace Brimeto.DiskIO
{
	/// <summary>
	/// Singleton class to manage a temporal directory
	/// </summary>
	public class TemporalDirectory
	{

		static readonly TemporalDirectory TheSingletonInstance = new TemporalDirectory();

		readonly DirectoryInfo _TemporalDirectory;

		TemporalDirectory()
		{
			var BasePath = System.IO.Path.Combine( System.IO.Path.GetTempPath(), "TemporalFiles");
			// A random subfolder under a shared base keeps each process's files apart from other
			// instances.
			var TempPath = System.IO.Path.Combine( BasePath, System.IO.Path.GetRandomFileName());
			this._TemporalDirectory = Directory.CreateDirectory(TempPath);
		}

		/// <summary>
		/// The path string representing this temporal directory
		/// </summary>
		public static string Path 
		{
			get { return TemporalDirectory.TheSingletonInstance._TemporalDirectory.FullName; }
		}

		/// <summary>
		/// Creates a new temporal file with the specified prefix and suffix. Throws 
		/// System.ArgumentOutOfRangeException if the prefix or the suffix contains 
		/// invalid characters and System.IO.IOException if the file could not be created.
		/// </summary>
		/// <param name="prefix">the prefix string to be used in generating the file's name; may be null</param>
		/// <param name="suffix">the suffix string to be used in generating the file's name; may be null</param>
		/// <returns>the full path of the created file</returns>
		public static string GetTempFileName(string prefix, string suffix)			
		{
			const int ERROR_FILE_EXISTS = 80;

			string fileName;

			#region check file name for invalid file or path chars
			// Null prefix or suffix is allowed and adds nothing to the name.
			if (prefix != null && prefix.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
				throw new ArgumentOutOfRangeException("prefix");
			if (suffix != null && suffix.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
				throw new ArgumentOutOfRangeException("suffix");			
			if (prefix != null && prefix.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
				throw new ArgumentOutOfRangeException("prefix");
			if (suffix != null && suffix.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
				throw new ArgumentOutOfRangeException("suffix");
			#endregion

			// Generate a unique file name
			IntPtr myHandle;
			int errCode;
			while (true)
			{
				StringBuilder fileNameTemplate = new StringBuilder(prefix);			
				// Only the low 32 bits of the tick count are kept, so names can repeat; a clash
				// surfaces as ERROR_FILE_EXISTS and the loop tries again with a later tick value.
				fileNameTemplate.Append( ((int)DateTime.Now.Ticks).ToString("x") );
				fileNameTemplate.Append(suffix);

				fileName = System.IO.Path.Combine( TemporalDirectory.Path, fileNameTemplate.ToString());

				myHandle = UnsafeNativeMethods.INVALID_HANDLE_VALUE;
				TakeResponsibilityForWin32Errors response = new TakeResponsibilityForWin32Errors();
				try
				{
					// CREATE_NEW makes creation and the uniqueness check one step, so two callers
					// can never both obtain the same name.
					myHandle = UnsafeNativeMethods.CreateFile(
													fileName,
													AccessMode.GENERIC_WRITE,
													ShareMode.None,					// cannot share access with others - we need to re-open the file						
													IntPtr.Zero,						// Default security
													DispositionMode.CREATE_NEW,			// exclusively create a new file, fail if exists
													FileAttrubutes.FILE_FLAG_RANDOM_ACCESS,
													IntPtr.Zero);

					// Read straight after the call so that nothing else resets the last Win32
					// error first.
					errCode = Marshal.GetLastWin32Error();					
				}
				finally
				{
					if (response != null)
					{
						response.Dispose();
					}
				}
				// Check to see if we got a valid handle...
				if (UnsafeNativeMethods.INVALID_HANDLE_VALUE != myHandle)
				{
					// Only an empty file is meant to exist here; the handle is closed so callers
					// can open the path themselves.
					UnsafeNativeMethods.CloseHandle(myHandle);
					break;
				}

				// retry with a new name only if the file already exists
				if (ERROR_FILE_EXISTS != errCode)
				{
					throw new IOException(string.Format("Cannot create a unique temporal file after {0} retries.", errCode));
				}
			}

			return fileName;
		}
	}
}
