/*
 * Decodes one kind of event record from a byte buffer and turns it into one of several record
 * types. unpackData first lets the base class read its own part, then reads a source byte, a port
 * byte, a 2-byte event number and an 8-byte time value. When the source is 3 it also reads a
 * 16-byte code and a remarks block whose length comes first. ToDatType19 then picks an output
 * record by the source value, so unpackData or the setters must run before it. Packing is not
 * supported.
 */
using System;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
	public class CtcomTypex57_2 : CtcomTypex57
	{
		/// <summary>
		/// Fixed at 16 bytes, the width unpackData copies for source 3; unpackData writes into this
		/// array in place, while the cogoCode setter replaces it.
		/// </summary>
		private byte[] cogoCodeBytes = new byte[16];


		/// <summary>
		/// Read as an event mark ID for most sources, but ToDatType19 treats it as a GPS week for
		/// source 5.
		/// </summary>
		private ushort eventNumberValue;


		private byte eventPortValue;


		private byte eventSourceValue;


		private double gpsTimeOfWeekValue;

		private byte remarksLength;

		private byte[] remarksBytes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			// The base call returns the offset just past its own fields, so reading for this
			// record starts there.
			uint index = base.unpackData();
			eventSourceValue = data[index++];
			eventPortValue = data[index++];
			eventNumberValue = u2tounsignedint(data, index);
			index += 2;
			gpsTimeOfWeekValue = fp8toIEEEfp(data, index);
			index += 8;
			// Only source 3 carries the cogo code and the length-prefixed remarks; other sources
			// end after the time value.
			if (eventSourceValue == 3)
			{
				for (int i = 0; i < 16; i++)
				{
					// Writes into the existing 16-byte buffer.
					cogoCodeBytes[i] = data[index++];
				}
				remarksLength = data[index++];
				// The length comes from one byte, so remarks run from 0 to 255 bytes, and a length
				// of 0 gives an empty array.
				remarksBytes = new byte[(int)remarksLength];
				for (int j = 0; j < remarksBytes.Length; j++)
				{
					remarksBytes[j] = data[index++];
				}
			}
			else
			{
				cogoCodeBytes.Initialize();
				remarksLength = 0;
				// For sources other than 3 the remarks are replaced by an empty array, so the
				// remarks getter and ToDatType19 do not see text from an earlier record.
				remarksBytes = new byte[0];
			}
			// Returns the offset just past the last byte read.
			return index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			// This record can only be read, so every pack request throws InvalidOperationException
			// with a message taken from m_LocRM.
			throw new InvalidOperationException(CtcomTypex57.m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CdatRecord ToDatType19()
		{
			CdatRecord result = null;
			// Sources with no case here, such as 1, 2, 4 or anything above 8, leave result null,
			// so callers must check for null.
			switch (eventSourceValue)
			{
			case 0:
			{
				CdatType19_0 record = new CdatType19_0();
				record.markID = eventNumberValue;
				// The stored time is divided by 1000, so 1500.0 becomes 1.5.
				record.gpsTime = gpsTimeOfWeekValue / 1000.0;
				result = record;
				break;
			}
			case 3:
			{
				CdatType19_3 record = new CdatType19_3();
				record.markID = eventNumberValue;
				record.comment = convert(remarksBytes);
				result = record;
				break;
			}
			case 5:
			{
				CdatType19_5 record = new CdatType19_5();
				// For source 5 the event number field holds the week, and the time value goes into
				// gpsTimeOfWeek.
				record.gpsWeek = eventNumberValue;
				record.gpsTimeOfWeek = gpsTimeOfWeekValue / 1000.0;
				result = record;
				break;
			}
			case 6:
			{
				CdatType19_6 record = new CdatType19_6();
				record.port = eventPortValue;
				record.markID = eventNumberValue;
				record.gpsTime = gpsTimeOfWeekValue / 1000.0;
				result = record;
				break;
			}
			case 7:
			{
				CdatType19_7 record = new CdatType19_7();
				record.port = eventPortValue;
				record.markID = eventNumberValue;
				record.gpsTime = gpsTimeOfWeekValue / 1000.0;
				result = record;
				break;
			}
			case 8:
			{
				CdatType19_8 record = new CdatType19_8();
				record.port = eventPortValue;
				record.markID = eventNumberValue;
				// The comment comes from remarksBytes, which unpackData fills only when the source
				// is 3; otherwise the text must be set through the remarks setter.
				record.comment = convert(remarksBytes);
				result = record;
				break;
			}
			default:
				break;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return base.ToString();
		}


		public string cogoCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return convert(cogoCodeBytes);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Passes 16 as the size, the same width unpackData reads.
				cogoCodeBytes = convert(value, 16u);
			}
		}

		public ushort eventNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return eventNumberValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				eventNumberValue = value;
			}
		}

		public byte eventPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return eventPortValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				eventPortValue = value;
			}
		}

		public byte eventSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return eventSourceValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				eventSourceValue = value;
			}
		}

		public double gpsTimeOfWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gpsTimeOfWeekValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gpsTimeOfWeekValue = value;
			}
		}

		public string remarks
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return convert(remarksBytes);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Passes 166 as the size limit for the remarks text.
				remarksBytes = convert(value, 166u);
				// Keeps remarksLength in step with the new array; Convert.ToByte throws
				// OverflowException if the length is above 255.
				remarksLength = Convert.ToByte(remarksBytes.Length);
			}
		}
	}
}
