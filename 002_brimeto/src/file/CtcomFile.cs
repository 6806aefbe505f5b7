using System;
using System.IO;

namespace brimeto.file
{
	///<summary>A class representing a TCOM file.</summary>
	public class CtcomFile : CbrimetoFile
	{
		/// <summary>
		/// Opens the file through the base class and creates the packet header and tail that
		/// every packet is read with.
		/// </summary>
		public CtcomFile(FileInfo info, FileMode mode) : base(info, mode)
		{
			m_packetHeader = new CtcomHeader();
			m_packetTail = new CtcomTail();
		}

		#region Static constructor

		/// <summary>
		/// The .Net resource manager, set to the message resources of the brimeto.file namespace.
		/// </summary>
		public static System.Resources.ResourceManager m_LocRM
			= new System.Resources.ResourceManager("brimeto.file.resources.messages",
			                                 System.Reflection.Assembly.GetExecutingAssembly());

		#endregion
		
		#region Class properties

		/// <summary>
		/// Returns <c>firstTimeCalled</c>.
		/// </summary>
		public bool firstTimeCalled {
			get {
				return this.m_firstTimeCalled;
			}
			set {
				this.m_firstTimeCalled = value;
			}
		}

		bool endOfData
		{
			get {
				return m_endOfData;
			}
			set {
				m_endOfData = value;
			}
		}

		/// <summary>
		/// Returns <c>bufferLength</c>
		/// </summary>
		int bufferLength
		{
			get {
				return m_bufferLength;
			}
			set {
				m_bufferLength = value;
			}
		}
		
		/// <summary>
		/// Returns <c>packetHeader</c>.
		/// </summary>
		public CtcomHeader packetHeader {
			get {
				return this.m_packetHeader;
			}
			set {
				this.m_packetHeader = value;
			}
		}
		
		/// <summary>
		/// Returns <c>packetTail</c>.
		/// </summary>
		public CtcomTail packetTail {
			get {
				return this.m_packetTail;
			}
			set {
				this.m_packetTail = value;
			}
		}
		
		/// <summary>
		/// Returns the packet type of the last record read.
		/// </summary>
		/// <seealso cref="brimeto.file.tcomType"></seealso>
		tcomType packetType
		{
			get {
				return (tcomType)m_packetHeader.type;
			}
		}
		
		#endregion
		
		#region Class methods

		#region Scope local methods

		#region bool findSync()

		/// <summary>
		/// This method is responsible for ensuring that the input buffer has the sync character at the start of
		/// the buffer.
		/// 
		/// Bytes already in the buffer are left-shifted out until a sync character is in position[0]. If the
		/// buffer runs empty, single bytes are read into position[0] until a sync character is found.
		/// </summary>
		/// <returns>true if a sync character is in position[0], false if the input ran out</returns>
		private bool findSync()
		{
			bool syncFound = false;

			// Every shift removes one byte, so this loop ends either at a sync byte or with an
			// empty buffer.
			while (nBytesInBuffer > 0 && !syncFound)
			{
				if (m_buffer[0] == 2)
					syncFound = true;
				else
					leftShiftBuffer();
			}

			while (!syncFound)
			{
				// The buffer is empty here, so overwriting position 0 with each non-sync byte
				// loses no data.
				bool byteRead = haveInput = readByte(out m_buffer[0]);
				if (!byteRead)
					return false;

				syncFound = m_buffer[0] == 2;
			}

			// When the sync byte came from the single-byte reads, the count is still 0 and must be
			// set to include it.
			if (nBytesInBuffer < 1)
				nBytesInBuffer = 1;

			return true;
		}
		#endregion

		#region void readPacket()

		/// <summary>
		/// Once a sync character is at the start of the buffer, this method reads the packet header
		/// and then as many bytes as the header announces. If a complete packet with a valid checksum
		/// is in the buffer, <c>endOfData</c> is set; otherwise the buffer is left-shifted by one byte
		/// so that the search for the sync character can start again.
		/// </summary>
		private void readPacket()
		{
			// This should not occur after findSync returned true. It is only reported, and the
			// read loop keeps going.
			if (nBytesInBuffer < 1)
			{
				appendToWarningMessages(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(17398)) + fileInfo.Name + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760));
				return;
			}

			// Fewer than 4 bytes are present, so the missing bytes are read to complete the 4-byte
			// header before it is parsed.
			if (nBytesInBuffer < 4)
			{
				// now check that we have read the full header
				haveInput = readBytes(4 - nBytesInBuffer, ref m_buffer, nBytesInBuffer);

				if (!haveInput)
				{
					appendToWarningMessages(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(17460)) + fileInfo.Name + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760));
					return;
				}

				nBytesInBuffer = 4;
			}

			BinaryReader bDataStream = inBuffer();
			packetHeader.readFromStream(bDataStream);

			// header, data, checksum and end character
			m_packetLength = 4 + packetHeader.length + 2;

			if (m_packetLength > nBytesInBuffer)
			{
				// If this read fails, nBytesInBuffer is left unchanged and haveInput turns false,
				// which ends the read loop in readRecord.
				haveInput = readBytes(m_packetLength - nBytesInBuffer, ref m_buffer, nBytesInBuffer);
				if (haveInput)
					nBytesInBuffer = m_packetLength;
			}

			// On failure, shifting by one drops the current sync byte, so findSync looks for the
			// next one instead of retrying the same start.
			endOfData = haveInput && validatePacket();

			if (!endOfData)
				leftShiftBuffer();
		}
		#endregion

		/// <summary>
		/// Tests the packet in the input buffer. The last byte must be the end character and the byte
		/// before it must be the 8-bit sum of all bytes after the sync character, up to but not including
		/// the checksum.
		/// </summary>
		/// <returns>true if the packet is valid; false if the buffer is too short</returns>
		private bool validatePacket()
		{
			byte checksum, endCharacter;
			byte testSum;
			int loopIndex;
			bool valid;

			if (m_packetLength < 2)
				return false;

			endCharacter = m_buffer[m_packetLength - 1];
			// This exception and the one for a bad checksum are caught by the catch-all in
			// readRecord, so a damaged packet ends in a one-byte shift rather than stopping the
			// read.
			if (endCharacter != 3)
				throw new Exception(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14836)));

			// find the checksum character in the buffer
			checksum = m_buffer[m_packetLength - 2];

			// Get the sum of all the bytes in the buffer up until but not including
			// the checksum character
			testSum = 0;
			// The sum starts at index 1, so the sync byte is excluded. It stops before the
			// checksum byte. Byte addition wraps modulo 256: for example, data bytes 0x80 and 0x90
			// sum to 0x10.
			for (loopIndex = 1; loopIndex < m_packetLength - 2; loopIndex++)
			{
				testSum += m_buffer[loopIndex];
			}

			valid = testSum == checksum;
			if (!valid)
				throw new Exception(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14726)));

			return valid;
		} // end of method CtcomFile.validatePacket
		
		#endregion

		#region Implementation of CdataFile
		#region scope instance methods

		/// <summary>
		///  Reads the next available record from the file into <c>inRecord</c>,
		///  translated from the TCOM record.
		/// </summary>
		/// <param name="inRecord"></param>
		/// <returns>
		///  <c>true</c> if a record is read; <c>false</c> otherwise
		/// </returns>
		public override bool readRecord(ref CdatRecord inRecord)
		{
			// This is only a placeholder. The call below replaces it with the shared current
			// record.
			CtcomRecord record = new CtcomUnknown();
			
			tcomType currentPacketType;

			// A false result means the input ran out, not that the packet was bad.
			if (!(this.readRecord(ref record))) return false;

			// Unknown packets are still reported as read, so callers keep looping past them.
			if (record.GetType() == typeof(CtcomUnknown))
			{
				inRecord = new CdatUnknown();
				return true;
			}
			
			currentPacketType = (tcomType)record.header.type;
			switch (currentPacketType)
			{
				case tcomType.RET_TIME:
					inRecord = new CdatUnknown();
					break;

				case tcomType.RET_SVDATA: switch(((CtcomTypex55)record).subType)
				{
					case 1: inRecord = (CdatRecord)((CtcomTypex55_1)record).ToDatType21();
						// update the epoch counter in the status class
						fileStatus.updateTime(((CdatType21)inRecord).towCollect, ((CdatType21)inRecord).week);
						break;

					case 3: inRecord = (CdatRecord)((CtcomTypex55_3)record).ToDatType15();
						break;

					case 9: inRecord = (CdatRecord)((CtcomTypex55_9)record).ToDatType28_2();
						// update the epoch counter in the status class
						fileStatus.updateTime((int)((CdatType28_2)inRecord).towCollect, ((CdatType28_2)inRecord).week);
						break;

					case 11: inRecord = (CdatRecord)((CtcomTypex55_11)record).ToDatType28_4();
						// update the epoch counter in the status class
						fileStatus.updateTime(((CdatType28_4)inRecord).tow, ((CdatType28_4)inRecord).week);
						break;

					case 21: inRecord = (CdatRecord)((CtcomTypex55_21)record).ToDatType28_11();
						// update the epoch counter in the status class
						fileStatus.updateTime((int)((CdatType28_11)inRecord).tow, ((CdatType28_11)inRecord).week);
						break;

					default:
						inRecord = new CdatUnknown();
						break;

				}
					break;

				case tcomType.GET_RAWDATA:
					inRecord = new CdatUnknown();
					break;

				case tcomType.RET_RAWDATA:
					// A partial set yields an unknown record without reading the subtype.
					if (((CtcomTypex57)record).partialSet)
					{
						inRecord = new CdatUnknown();
						break;
					}

					switch(((CtcomTypex57)record).subType)
				{
					case 0: inRecord = (CdatRecord)((CtcomTypex57_0)record).ToDatType17();
						// The status week replaces the record's week only when it lies between 1
						// and 9998. Otherwise the week decoded from the record is kept.
						if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
						{
							((CdatType17)inRecord).gpsWeek = fileStatus.currentWeek;
						}
						
						// update the epoch counter in the status class
						fileStatus.updateMeasTime(System.Convert.ToInt32(((CdatType17)inRecord).tmeasRCVR / 1000.0), ((CdatType17)inRecord).gpsWeek);
						break;

					case 1: inRecord = (CdatRecord)((CtcomTypex57_1)record).ToDatType11();
						break;

					case 2: inRecord = (CdatRecord)((CtcomTypex57_2)record).ToDatType19();
						break;

					case 3: inRecord = (CdatRecord)((CtcomTypex57_3)record).ToDatType16_254();
						break;

					case 5: inRecord = (CdatRecord)((CtcomTypex57_5)record).ToDatType26();
						break;

					case 6: inRecord = (CdatRecord)((CtcomTypex57_6)record).ToDatType27();
						// update the epoch counter in the status class
						fileStatus.updateMeasTime(System.Convert.ToInt32(((CdatType27.epochHeaderT)((CdatType27)inRecord).epochHeader).tmeasRCVR / 1000.0), ((CdatType27.epochHeaderT)((CdatType27)inRecord).epochHeader).week);
						break;

					case 7: inRecord = (CdatRecord)((CtcomTypex57_7)record).ToDatType29();
						// update the epoch counter in the status class
						fileStatus.updateTime((int)(((CdatType29)inRecord).tmeasRCVR / 1000u), ((CdatType29)inRecord).gpsWeek);
						break;

					default:
						inRecord = new CdatUnknown();
						break;

				}
					break;

				default:
					inRecord = new CdatUnknown();
					break;
			}

			return true;
		} // end of method CtcomFile.readRecord
		#endregion

		/// <summary>
		/// Returns the next TCOM record in the input buffer of type tcom.CtcomRecord.
		/// <seealso cref="brimeto.file.CtcomFile"/>
		/// </summary>
		/// <param name="inRecord"></param>
		/// <returns>
		/// <c>bool</c>
		/// </returns>
		public bool readRecord(ref CtcomRecord inRecord)
		{
			bool recordRead = true;
			int nextBufferLength = 0;

			try
			{
				// make room for new input
				nLeftShiftBuffer(bufferLength);

				endOfData = false;
				while (haveInput && !(endOfData))
				{
					if (findSync())
						readPacket();
				}
				
				if (endOfData)
				{
					BinaryReader DataStream = inBuffer();

					packetHeader.readFromStream(DataStream);
					
					// so what we do is work out how long the next packet from this input stream will be
					nextBufferLength = 4 + packetHeader.length + 2;
					
					// The current record object is reused while the type stays the same. For
					// subtyped packets the subtype must also match: it is byte 4, the first byte
					// after the 4-byte header, compared with the record's data[0]. A new record is
					// created only on the first call or when the type or subtype changes.
					if( m_currentRecord == null || m_lastRecordType != packetHeader.type || (packetHeader.hasSubtype && ((byte[])m_currentRecord.data)[0] != m_buffer[4]))
					{
						if (packetHeader.hasSubtype)
						{
							m_currentRecord = (CtcomRecord)CtcomFactory.createRecord(packetHeader, m_buffer[4]);
						}
						else
						{
							m_currentRecord = (CtcomRecord)CtcomFactory.createRecord(packetHeader);
						}
					}
					
					// Keep track of record type
					m_lastRecordType = packetHeader.type;
					m_currentRecord.readFromStream(DataStream);
					inRecord = m_currentRecord;
				}
				else
				{
					// is there an input stream?
					if (!(haveInput)) {
						// A false result is returned only when the input has run out. While input
						// remains, a failed search still returns true and leaves inRecord
						// unchanged.
						recordRead = false;
					}

					// We want to shift one byte each time for this situation
					nextBufferLength = 1;
				}
			}
			catch (CbrimetoFileException)
			{
				if (!(haveInput)) {
					recordRead = false;
				}

				// We want to shift one byte each time for this situation
				nextBufferLength = 1;
			}
			catch (CbrimetoReadingException)
			{
				if (!(haveInput)) {
					recordRead = false;
				}

				// We want to shift one byte each time for this situation
				nextBufferLength = 1;
			}
			catch (CrequiredRecordMissingException)
			{
				if (!(haveInput)) {
					recordRead = false;
				}

				// We want to shift one byte each time for this situation
				nextBufferLength = 1;
			}
			catch (System.Exception)
			{
				// All exceptions are treated alike: drop one byte and report failure only if the
				// input ran out.
				if (!(haveInput)) {
					recordRead = false;
				}

				// We want to shift one byte each time for this situation
				nextBufferLength = 1;
			}

			// This sets how many bytes the next call shifts out before searching again.
			bufferLength = nextBufferLength;

			return recordRead;

		} // end of method CtcomFile.readRecord

		#region bool writeRecord(outRecord)

		/// <summary>
		/// Writing data records is not supported for TCOM files.
		/// </summary>
		/// <param name="outRecord"></param>
		/// <returns>
		/// Never returns; always throws.
		/// </returns>
		public bool writeRecord(CdatRecord outRecord)
		{
			// This always throws, whatever record is passed.
			throw new Exception(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
		} // end of method CtcomFile.writeRecord(outRecord)
		#endregion

		/// <summary>
		/// Writes a TCOM record to the output stream.
		/// </summary>
		/// <param name="outRecord"></param>
		/// <returns>
		/// True if the rawfile could be written
		/// </returns>
		public bool writeRecord(CtcomRecord outRecord)
		{
			string msg;

			try
			{
				outRecord.writeToStream(outputStream);
			}
			catch (Exception ex)
			{
				// Failures are collected in the error messages instead of being rethrown, and the
				// method returns false.
				msg = m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9530)) + ex.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + fileInfo.Name + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
				appendToErrorMessages(msg);
				return false;
			}
			return true;
		} // end of method CtcomFile.writeRecord(outRecord)
		#endregion
		#endregion
		
		#region Instance methods

		#region Destructors

		/// <summary>
		/// false is passed so that managed members, which may already be finalized, are not
		/// touched.
		/// </summary>
		~CtcomFile()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Disposes managed resources and calls 
		/// <see cref="brimeto.file.CbrimetoFile.Dispose(bool)"/>
		/// <param name="disposing">
		/// <c>True</c> if managed resources are to be released. Otherwise, <c>false</c>.
		/// </param>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		  // The guard makes repeated Dispose calls, and a finalizer run after Dispose, do nothing
		  // here.
		  if (this.m_isDisposed == true)
		    return;
		  
		  try 
		  {
		    if (disposing)
		    {
		      m_packetHeader.Dispose();
		      m_packetTail.Dispose();
		    }
		    
		    m_isDisposed = true;
		  }
		  finally
		  {
		    // The base class is disposed even if disposing the header or tail throws.
		    base.Dispose(disposing);
		  }
		}

		#endregion
	
		#endregion

		#region Class fields
		/// <summary>
		/// Represents the state of whether the object is disposed.
		/// </summary>
		private bool m_isDisposed;

		private bool m_firstTimeCalled;

		private bool m_endOfData;
		private int m_bufferLength;
		
		private int m_packetLength;
		/// <summary>
		/// This field stores the read packet.
		/// </summary>
		private CtcomRecord m_currentRecord;
		private CtcomHeader m_packetHeader;
		private CtcomTail m_packetTail;
		/// <summary>
		/// This field keeps track of the type of last record read.
		/// </summary>
		private byte m_lastRecordType;
		#endregion
	}
}
