using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
	/// <summary> Abstract parent class for all CtcomHeader and CtcomData classes.
	/// </summary>
	public abstract class CtcomRecord:CbyteBasher, IDisposable
	{
		/// <summary> This getter returns the data part of the CT-COM message.</summary>
        /// <returns> The CT-COM data.
        /// </returns>
        /// <summary> This setter sets the data part of the CT-COM message.</summary>
        /// <param name="value">The CT-COM data to set.
        /// </param>
		public byte[] data
		{
            [MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return m_data;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				m_data = value;
			}
		}
		/// <summary> This getter returns the CT-COM header.</summary>
        /// <returns> The current CT-COM header.
        /// </returns>
        /// <summary> This setter sets the CT-COM header.</summary>
        /// <param name="value">The CT-COM header to set.
        /// </param>
		public CtcomHeader header
		{
            [MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return m_header;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				m_header = value;
			}
		}
		/// <summary> This getter returns the CT-COM tail.</summary>
        /// <returns> The current CT-COM tail.
        /// </returns>
        /// <summary> This setter sets the CT-COM tail.</summary>
        /// <param name="value">The CT-COM tail to set.
        /// </param>
		public CtcomTail tail
		{
            [MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return m_tail;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				m_tail = value;
			}
		}
        /// <summary> Returns the byte size of the CT-COM object. At a minimum this is the sum
        /// of the buffered header, data and tail sizes.
        /// </summary>
        /// <returns> The size of the buffered CT-COM object.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]public int bufferedSize()
		{
			// Header, data and tail must all be set. This is the byte count that writeToStream
			// emits.
			return header.bufferedSize() + data.Length + tail.bufferedSize();
		}
        /// <summary> Calculates and returns the checksum value for the CT-COM object. The
        /// checksum is calculated as a running 8-bit addition of the header status,
        /// type and length plus all data byte values. This implementation will work
        /// on any similar data and header structures.
        /// </summary>
        /// <returns> A byte containing the calculated checksum.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected byte computeChecksum()
		{
			// get checksum from header (status||type||length)

			byte checkSum = (byte) (header.status + header.type + header.length);
			
			byte val;
			for (int i = 0; i < data.Length; i++)
			{
                val = data[i];

                // Each addition wraps within the byte, so the payload length cannot overflow the
                // checksum.
                checkSum += val;
			}
			
			return checkSum;
		}
        /// <summary> Converts a byte array that contains CT-COM record data into a string
        /// made of its printable ASCII characters. Bytes outside the printable
        /// range are skipped.
        /// </summary>
        /// <param name="value">A byte array that contains CT-COM data.
        /// </param>
        /// <returns> A string of the printable characters in the CT-COM data.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected System.String convert(byte[] value)
		{
			System.String temp = "";
            foreach (byte val in value)
            {
                // Only the codes 32 to 126 are kept, so control bytes and padding such as zeros
                // drop out and the string can be shorter than the array.
                if (val < 32 || val >= 127)
                    continue;
                temp += System.Convert.ToChar(val);
            }
				
			return temp;
		}
        /// <summary> Converts a string into a byte array corresponding to the byte
        /// representation of the string.
        /// </summary>
        /// <param name="value">The string to convert.
        /// </param>
        /// <param name="nBytes">The number of bytes to assign (this if the maximum size).
        /// </param>
        /// <returns> A byte array corresponding to the input string.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected byte[] convert(System.String value, uint nBytes)
		{
			byte[] ret;
			
            byte[] utf;
			
			utf = System.Text.Encoding.ASCII.GetBytes(value);
			// Input longer than nBytes is cut to nBytes. Shorter input leaves the rest of the
			// array as zero bytes.
			uint lng = (uint) (value.Length > nBytes?nBytes:(uint) value.Length);
			
			// The result always has exactly nBytes bytes, which matches a fixed-width field.
			ret = new byte[nBytes];
			ret.Initialize();
			
			for (uint ii = 0; ii < lng; ++ii)
			{
				ret[ii] = utf[ii];
			}
			
			return ret;
		}
        /// <summary> Gets a binary reader that can be used to extract data from the underlying
        /// stream at the present location.
        /// </summary>
        /// <returns> A BinaryReader object.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected BinaryReader dataIn()
		{
			return dataIn(0);
		}
        /// <summary> Offsets the underlying stream to the offset parameter and returns a
        /// binary reader that can be used to extract data from the underlying stream
        /// at the present location.
        /// </summary>
        /// <param name="offset">The offset where to get the reader.
        /// </param>
        /// <returns> A BinaryReader object.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected BinaryReader dataIn(int offset)
		{
			// Every call moves the shared position, so a reader or writer obtained earlier
			// continues from this new offset.
			m_stream.Position = offset;
			return new BinaryReader((Stream) m_stream);
		}
        /// <summary> Gets a binary writer that can be used to write data to the underlying
        /// stream at the offset after the header.
        /// </summary>
        /// <returns> A BinaryWriter object.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected BinaryWriter dataOut()
		{
			return dataOut(0);
		}
        /// <summary> Writes the offset parameter to the underlying stream and returns a
        /// binary writer that can be used to write data to the underlying stream at
        /// the new location.
        /// </summary>
        /// <param name="offset">The offset to position the stream for writing.
        /// </param>
        /// <returns> A BinaryWriter object.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]protected BinaryWriter dataOut(int offset)
		{
			// Writes go into the payload array in place and cannot extend it.
			m_stream.Position = offset;
			return new BinaryWriter((Stream) m_stream);
		}
        /// <summary> Called prior to deallocation of the object. Any owned unmanaged
        /// resources can be released by this method. The GC is instructed
        /// that the finalize method no longer needs to be called.
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]public void  Dispose()
		{
			CtcomRecord obj = this;
			
			// Call the local method that does the disposal work
			Dispose(true);
			
			// Disable being queued in the GC Finalizer Queue
			GC.SuppressFinalize(obj);
		}
        /// <summary> Disposes the object. Should only be called from Object.Dispose and to
        /// be overridden by derived classes.
        /// </summary>
        /// <param name="disposing">Ignored in implementations that do not override this method.
        /// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]protected virtual void  Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				// Header and tail are disposed only on an explicit Dispose. From the finalizer
				// they may already have been finalized themselves.
				if (disposing)
				{
					m_header.Dispose();
					m_tail.Dispose();
				}
			}
			// The flag is set on both paths, so a later call does nothing.
			m_disposed = true;
		}
		
        /// <summary> Called when the object is being deallocated by the GC. Overrides the
        /// Dispose, so the custom disposal work can be done. Any object that
        /// the GC determines is not rooted by some chain reference will fall
        /// into this category.
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]~CtcomRecord()
		{
			// The finalizer passes false, so only this object's own state is released.
			Dispose(false);
		}
        /// <summary> This method reads the entire CT-COM packet from the input stream, and
        /// parses it into the header, data and trailer components. The stream is
        /// expected to be at a position ready to read the first byte in the header
        /// element. When this method returns the stream is ready to read the next
        /// CT-COM element.
        /// 
        /// </summary>
        /// <param name="inStream">The binary input stream that contains the CT-COM element.
        /// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]public void readFromStream(BinaryReader inStream)
		{
			// The header must already have been read, because its length byte sets how many
			// payload bytes are taken here. Near the end of the stream, ReadBytes can return fewer
			// bytes than that.
			data = inStream.ReadBytes(header.length);
			tail.readFromStream(inStream);
			// The stream wraps the payload array itself, so the offsets given to dataIn and
			// dataOut count from the first payload byte. The stream cannot grow past the payload
			// length.
			m_stream = new MemoryStream(m_data);
			// The tail is consumed before unpackData runs, so the caller's stream is already at
			// the next message whatever unpackData reads.
			unpackData();
		}
        /// <summary> Gets a formatted string that contains the contents of the CT-COM object.
        /// </summary>
        /// <returns> A multi-line string that contains the contents of the object.
        /// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]public override System.String ToString()
		{
			StringWriter buf;
			int jj;
			
			buf = new StringWriter();
			
			buf.WriteLine("{0}", m_header.preamble, m_header.status, m_header.type, m_header.length);
			buf.Write(StringBase.makeFromCodeUnit((char) 27890));
			
			// The payload is printed 20 bytes per line, and a new line starts before bytes 20, 40
			// and so on.
			for (jj = 0; jj < m_header.length; jj++)
			{
				if ((jj % 20) == 0 && jj != 0)
				{
					buf.WriteLine();
					buf.Write(StringBase.makeFromCodeUnit((char) 27908));
				}
				buf.Write(StringBase.makeFromCodeUnit((char) 27926), data[jj]);
			}
			buf.WriteLine();
			buf.WriteLine(StringBase.makeFromCodeUnit((char) 27944), m_tail.checksum, m_tail.postamble);
			
			return buf.ToString();
		}
        /// <summary> writes the CT-COM element to the output stream, but does not flush the
        /// stream. The stream is assumed to be positioned ready to accept the first
        /// byte of the CT-COM element and will be positioned after the last byte of
        /// the CT-COM element. The header length and checksum are calculated and
        /// written as a result of this method.
        /// 
        /// </summary>
        /// <param name="outStream">The binary writer stream to accept the ct-com element.
        /// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]public void writeToStream(BinaryWriter outStream)
		{
			// packData has to run first, because it fills data, and both the length and the
			// checksum below are derived from data.
			packData();
			// The header length is a single byte, so Convert.ToByte throws an OverflowException
			// when the payload is longer than 255 bytes, before anything is written.
			header.length = System.Convert.ToByte(data.Length);
			// The checksum is taken only after the new length is stored, because the header length
			// is part of the sum.
			tail.checksum = computeChecksum();
			
			// Header, payload and tail are written back to back in this order, leaving the stream
			// just past the tail.
			header.writeToStream(outStream);
			outStream.Write(data);
			tail.writeToStream(outStream);
		}
		
		/// <summary> Holds the data associated with the CT-COM header object. </summary>
		private byte[] m_data;
		/// <summary>Used to ensure Dispose(Boolean) is only called once. </summary>
		private bool m_disposed;
        /// <summary>
        /// Holds the CT-COM header object.
        /// </summary>
        private CtcomHeader m_header;
        /// <summary>
        /// Holds the memory stream used to read and write data from and to the CT-COM object.
        /// </summary>
        private MemoryStream m_stream;
		/// <summary>Provides a single property that a user of this DLL can
		/// set to select a locale-based format (e.g., "12.345,67"
		/// might be chosen as the number format.) 
		/// </summary>
		protected static System.Globalization.NumberFormatInfo m_provider;
		
        /// <summary>
        /// Holds the CT-COM tail object.
        /// </summary>
		private CtcomTail m_tail = new CtcomTail();
		
		/// <summary>
		/// Derived records decode their fields from the payload stream here. It is called after
		/// each read.
		/// </summary>
		internal abstract uint unpackData();
		
		/// <summary>
		/// Derived records encode their fields into data here. It is called before the length and
		/// checksum are set.
		/// </summary>
		internal abstract uint packData();
		static CtcomRecord()
		{
            // A NumberFormatInfo created with new is culture-independent, so formatting stays the
            // same whatever the machine's locale is until a caller replaces it.
            m_provider = new System.Globalization.NumberFormatInfo();
        }
    }
}
