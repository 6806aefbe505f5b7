/*
 * Reads a record made of a 4-byte millisecond time followed by a text message, and exposes the
 * weather and tilt values found in that text. unpackData copies the message bytes and calls
 * parseMessage. parseMessage hands the text to a CdatType16_254 and copies the values it reports
 * into this object's read-only fields. The met3Message setter also calls parseMessage, so those
 * fields change only when the text changes. The two GPS week values are never filled by unpacking;
 * they are set only through their setters. Packing is not supported.
 */
using System;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
	public partial class CtcomTypex57_3 : CtcomTypex57
	{
		private uint gpsTimeOfWeekMs;

		private int gpsWeekValue;

		private bool hasMet;

		private bool hasTilt;

		private short humidityValue;

		/// <summary>
		/// Holds the raw message text; it is the only input for every weather and tilt value below.
		/// </summary>
		private byte[] met3MessageBytes;

		private short pressureValue;

		private short tempDryBulbValue;

		private short tempWetBulbValue;

		private double tiltEastValue;

		private int tiltGpsWeekValue;

		private double tiltNorthValue;

		private double tiltTempValue;

		private double tiltTimeOfWeekValue;

		private double timeOfWeekValue;

		private uint weatherCodeValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			// The base call returns the offset where this record's own fields begin.
			uint index = base.unpackData();
			gpsTimeOfWeekMs = u4tounsignedlong(data, index);
			index += 4;
			// The message fills the rest of the record after the 4-byte time and the other bytes
			// counted here. For example, a header length of 50 gives 50 - 8 - 1 = 41 message
			// bytes. If header.length is below 9, the result is negative and Array.Resize throws.
			int messageLength = header.length - 8 - 1;
			// Array.Resize also works when the array is still null, so the first unpack allocates
			// the buffer here.
			Array.Resize<byte>(ref met3MessageBytes, messageLength);
			for (int i = 0; i < messageLength; i++)
			{
				met3MessageBytes[i] = data[index++];
			}
			// The values must be parsed after the bytes are copied, so the fields match the text
			// just read.
			parseMessage();
			return index;
		}

		/// <summary>
		/// Takes the weather and tilt values from the text, parsed as a type 16-254 record parses
		/// its message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseMessage()
		{
			CdatType16_254 parsed = new CdatType16_254();
			// Reads the message through the met3Message getter, so the bytes are turned back into
			// text before parsing.
			parsed.met3Message = met3Message;
			hasMet = parsed.haveMet;
			hasTilt = parsed.haveTilt;
			pressureValue = parsed.pressure;
			tempDryBulbValue = parsed.tempDryBulb;
			tempWetBulbValue = parsed.tempWetBulb;
			humidityValue = parsed.humidity;
			weatherCodeValue = parsed.weatherCode;
			timeOfWeekValue = parsed.timeOfWeek;
			tiltNorthValue = parsed.tiltNorth;
			tiltEastValue = parsed.tiltEast;
			tiltTempValue = parsed.tiltTemp;
			tiltTimeOfWeekValue = parsed.tiltTimeOfWeek;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			// This record can only be read, so every pack request throws
			// InvalidOperationException.
			throw new InvalidOperationException(CtcomTypex57.m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CdatType16_254 ToDatType16_254()
		{
			CdatType16_254 record = new CdatType16_254();
			// Only the text is passed on; gpsTimeOfWeekMs and the week values are not copied into
			// the new record.
			record.met3Message = met3Message;
			return record;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return base.ToString();
		}


		public uint gpsTimeOfWeek_ms
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gpsTimeOfWeekMs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gpsTimeOfWeekMs = value;
			}
		}

		public int gpsWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return gpsWeekValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				gpsWeekValue = value;
			}
		}

		/// <summary>
		/// Reports what the last parse of met3Message found; it has no setter and changes only
		/// through parseMessage.
		/// </summary>
		public bool haveMet
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hasMet;
			}
		}

		public bool haveTilt
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hasTilt;
			}
		}

		public short humidity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return humidityValue;
			}
		}

		public string met3Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return convert(met3MessageBytes);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Caps the text at 240 characters, so a 300-character string keeps 240; a null
				// value throws at value.Length.
				int length = value.Length < 240 ? value.Length : 240;
				met3MessageBytes = convert(value, (uint)length);
				// Parses the values again so the read-only properties match the new text.
				parseMessage();
			}
		}

		public short pressure
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return pressureValue;
			}
		}

		public short tempDryBulb
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tempDryBulbValue;
			}
		}

		public short tempWetBulb
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tempWetBulbValue;
			}
		}

		public double tiltEast
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tiltEastValue;
			}
		}

		public int tiltGPSWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tiltGpsWeekValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				tiltGpsWeekValue = value;
			}
		}

		public double tiltNorth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tiltNorthValue;
			}
		}

		public double tiltTemp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tiltTempValue;
			}
		}

		public double tiltTimeOfWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tiltTimeOfWeekValue;
			}
		}

		public double timeOfWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return timeOfWeekValue;
			}
		}

		public uint weatherCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return weatherCodeValue;
			}
		}
	}
}
