using System;
using Brimeto.DiskIO.StructuredStorage;
using System.Runtime.InteropServices;
using System.IO;
using STATSTG = Brimeto.DiskIO.StructuredStorage.STATSTG;

namespace Brimeto.DiskIO
{

	///<summary>Provides a managed Stream for a COM IStream object</summary>
	public class ComStream : Stream
	{
		private IStream stream;
		private IntPtr ptr;
		private int bufferSize;

		///<summary>Construct the ComStream</summary>
		/// <param name="stream">The stream to wrap</param>
		public ComStream(IStream stream)
		{
			if (stream == null)
				throw new System.ArgumentNullException();
			
			this.stream = stream;
			// The buffer is allocated lazily on the first Read or Write.
			ptr = System.IntPtr.Zero;
		}
	
		///<summary>Returns the IStream we are wrapping</summary>
		public IStream UnderlyingStream { get { return stream; } }
	
	
		///<summary>Read bytes from the stream.</summary>
		public override int Read(byte[] array, int offset, int count)
		{
			int read;

			if (stream == null)
				throw new System.ObjectDisposedException("IStream");
			if (array == null)
				throw new System.ArgumentNullException("array");
			if (offset < 0)
				throw new System.ArgumentOutOfRangeException("offset");
			if (count < 0)
				throw new System.ArgumentOutOfRangeException("count");
			// Written as a subtraction so a large offset plus count cannot overflow int.
			if (array.Length - offset < count)
				throw new System.ArgumentException();
			validateBuffer(count);
			
			try
			{
				// Read bytes from the stream
				read = stream.Read(ptr,count);
			}
			catch (COMException ex)
			{
				// ComError throws a mapped exception for known storage codes and returns for any
				// other code, so the rethrow below only runs for unrecognised errors.
				ComError(ex);
				throw;
			}
			
			// Copy bytes back to the managed buffer
			Marshal.Copy(ptr,array,offset,read);
			
			// We need to make sure that the GC doesn't collect anything
			// until after we are done marshalling the data.
			GC.KeepAlive(this);
			
			return read;
		}
		
		///<summary>Write bytes to the stream.</summary>
		public override void Write(byte[] array, int offset, int count)
		{
			if (stream == null)
				throw new System.ObjectDisposedException("IStream");
			if (array == null)
				throw new System.ArgumentNullException("array");
			if (offset < 0)
				throw new System.ArgumentOutOfRangeException("offset");
			if (count < 0)
				throw new System.ArgumentOutOfRangeException("count");
			if (array.Length - offset < count)
				throw new System.ArgumentException();
			validateBuffer(count);

			// Copy the bytes to unmanaged memory
			Marshal.Copy(array,offset,ptr,count);
			
			GC.KeepAlive(this);
			
			// Write the bytes
			try
			{
				stream.Write(ptr,count);
			}
			catch (COMException ex)
			{
				ComError(ex);
				throw;
			}
		}

		///<summary>Move the stream.</summary>
		public override long Seek(long offset, System.IO.SeekOrigin origin)  
		{
			long result;
			
			STREAM_SEEK orig;
			
			if (stream == null)
				throw new System.ObjectDisposedException("IStream");
			
			switch (origin)
			{
				case System.IO.SeekOrigin.Begin:
					orig = STREAM_SEEK.STREAM_SEEK_SET;
					break;
				case SeekOrigin.Current:
					orig = STREAM_SEEK.STREAM_SEEK_CUR;
					break;
				case SeekOrigin.End:
					orig = STREAM_SEEK.STREAM_SEEK_END;
					break;
				default:
					throw new ArgumentOutOfRangeException("origin", origin, "The stream does not recognize this origin.");
			}
			
			// The COM seek returns the new absolute position, which is what Stream.Seek must
			// return.
			result = stream.Seek(offset, orig);

			return result;
		}
		
		///<summary>Get the length of the stream.</summary>
		public override long Length
		{
			get 
			{
				STATSTG stats;
				
				if (stream == null)
					throw new System.ObjectDisposedException("IStream");
				
				// STATFLAG_NONAME skips fetching the stream name, so no name string has to be
				// freed.
				stream.Stat(out stats, STATFLAG.STATFLAG_NONAME);
				
				return (long) stats.cbSize;
			}
		}
		
		///<summary>Get/Set the current position in the stream.</summary>
		public override long Position
		{
			// Seeking zero bytes from the current position reads the position without moving it.
			get { return Seek(0, SeekOrigin.Current); }
			set { Seek(value, SeekOrigin.Begin); }
		}
		
		///<summary>Sets the length of the stream.</summary>
		public override void SetLength(long value)
		{
			if (stream == null)
				throw new System.ObjectDisposedException("IStream");
			
			stream.SetSize(value);	
		}
		
		///<summary>Commit changes to the stream and close it.</summary>
		public override void Close()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resources used by the Stream.
		/// </summary>
		/// <param name="disposing">
		/// If true, this method will clean up both managed and unmanaged resources.  
		/// If false, this method will only clean up unmanaged resources.</param>
		protected override void Dispose( bool disposing ) 
		{
			base.Dispose(disposing);

			// We stop marshalling the buffer if it is no longer being used.
			if (ptr != System.IntPtr.Zero)
			{
				// The unmanaged buffer is freed on both the dispose and finalizer paths; zeroing
				// it stops a second Dispose from freeing it twice.
				Marshal.FreeCoTaskMem(ptr);
				ptr = System.IntPtr.Zero;
			}
			
			if (stream != null)
			{
				try
				{
					// Closing commits pending changes, so disposing the wrapper saves data rather
					// than discarding it.
					stream.Commit(STGC.STGC_DEFAULT);
				}
				catch (System.InvalidCastException)
				{
					// A finalizer call (disposing false) swallows this cast failure so it cannot
					// escape the finalizer thread; an explicit Dispose or Close still surfaces it.
					if (disposing)
						throw;	// don't trap this when they're trying to dispose it.
				}
				catch (COMException ex)
				{
					ComError(ex);
					throw;
				}
				finally
				{
					// Runs even when Commit throws, so the COM reference is always released and
					// later calls see a null stream and report ObjectDisposedException.
					Marshal.ReleaseComObject(stream);
					stream = null;
				}
			}
		}
		
		///<summary>Flushes (commits) changes to the stream.</summary>
		public override void Flush()
		{
			try
			{
				// Flush has no disposed check; calling it after Close throws
				// NullReferenceException rather than ObjectDisposedException.
				stream.Commit(STGC.STGC_DEFAULT);
			}
			catch (COMException ex)
			{
				ComError(ex);
				throw;
			}
		}
		
		///<summary>Returns that we can read.</summary>
		public override bool CanRead
		{
			get { return true; }
		}
		
		///<summary>Returns that we can write.</summary>
		public override bool CanWrite
		{
			get { return true; }
		}
		
		///<summary>Returns that data can be seeked.</summary>
		public override bool CanSeek
		{
			get { return true; }
		}

		/// <summary>Ensure enough allocated memory exists to move data</summary>
		/// <remarks>Ensures that enough data was allocated to meet needs.</remarks>
		/// <param name="count">Number of bytes needed.</param>
		private void validateBuffer(int count)
		{	
			// Reallocate buffer if needed
			if (bufferSize < count)
			{
				// Freed before allocating so a failed allocation never leaves the old block in use
				// with a stale size.
				if (ptr != System.IntPtr.Zero)
					Marshal.FreeCoTaskMem(ptr);
				try
				{
					ptr = Marshal.AllocCoTaskMem(count);
					bufferSize = count;
				}
				catch (System.Exception)
				{
					// Reset so the next call retries allocation instead of trusting a freed
					// pointer.
					bufferSize = 0;
					ptr = System.IntPtr.Zero;
					throw;
				}
			}
		}
		
		///<summary>Interprets COM exceptions for us</summary>
		private void ComError(COMException ex)
		{
			// Map known storage errors to more specific exceptions.
			StgHResults error = (StgHResults) ex.ErrorCode;

			if (error == StgHResults.STG_E_MEDIUMFULL)
				throw new MediumFullException("Failed to write data, disk full.", ex);
			else if (error == StgHResults.STG_E_ACCESSDENIED)
				throw new System.UnauthorizedAccessException("Failed to write data, disk is read only.", ex);
			else if (error == StgHResults.STG_E_WRITEFAULT)
				throw new System.IO.IOException("Failed to write data, the disk may be damaged or corrupted.", ex);
			else if (error == StgHResults.STG_E_CANTSAVE)
				throw new System.IO.IOException("Failed to write data, the basis of this transaction can no longer be used.", ex);
			else
				return;
		}
	}
}
