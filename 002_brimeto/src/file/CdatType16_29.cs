/*
 * Maps a fixed 92-byte record of five ASCII text fields to and from a binary stream, and exposes
 * each field as a string property. readFromStream fills the five byte arrays in a fixed order and
 * writeToStream emits them in that same order, so a record read and written unchanged round-trips
 * byte for byte. Each property forwards to a private setter that truncates and zero-pads its text
 * into the field's array, and to a getter that rebuilds the text from printable bytes only.
 * readFromStream must run before any setter, because setters reuse the arrays it creates.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace brimeto.file
{
	public class CdatType16_29 : CdatRecord
	{
		/// <summary>
		/// Field widths in bytes are 8 for height and station id, 13 for latitude and longitude,
		/// and 50 for station name; the setters and readFromStream share these widths.
		/// </summary>
		private byte[] heightBytes;

		private byte[] latitudeBytes;

		private byte[] longitudeBytes;

		private byte[] stationIdBytes;

		private byte[] stationNameBytes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int bufferedSize()
		{
			// Equals 50 + 8 + 13 + 13 + 8, the sum of the five field widths read in
			// readFromStream.
			return 92;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void readFromStream(BinaryReader inStream)
		{
			// Field order here must match writeToStream and the record layout; swapping two reads
			// would shift every later field.
			stationNameBytes = inStream.ReadBytes(50);
			stationIdBytes = inStream.ReadBytes(8);
			latitudeBytes = inStream.ReadBytes(13);
			longitudeBytes = inStream.ReadBytes(13);
			heightBytes = inStream.ReadBytes(8);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream)
		{
			// Writes the raw arrays, so any padding or non-printable bytes read in are preserved
			// even though the getters hide them.
			outStream.Write(stationNameBytes);
			outStream.Write(stationIdBytes);
			outStream.Write(latitudeBytes);
			outStream.Write(longitudeBytes);
			outStream.Write(heightBytes);
		}

		/// <summary>
		/// Each string property only forwards to its private get/set pair; they hold no state of
		/// their own.
		/// </summary>
		public string height
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getHeight();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.setHeight(value);
			}
		}

		public string latitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getLatitude();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.setLatitude(value);
			}
		}

		public string longitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getLongitude();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.setLongitude(value);
			}
		}

		public string stationID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getStationId();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.setStationId(value);
			}
		}

		public string stationName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getStationName();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.setStationName(value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setHeight(string value)
		{
			// Copies at most the field width of the encoded bytes, e.g. "1234567890" into the
			// 8-byte height keeps "12345678", while "12" leaves bytes 2 to 7 as zeros.
			byte[] array = Encoding.ASCII.GetBytes(value);
			int num;
			if (value.Length < 8)
			{
				num = value.Length;
			}
			else
			{
				num = 8;
			}
			int num2 = num;
			// Clearing first stops a shorter new value from leaving the tail of the previous value
			// behind.
			Array.Clear(heightBytes, 0, heightBytes.Length);
			for (int i = 0; i < num2; i++)
			{
				heightBytes[i] = array[i];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getHeight()
		{
			string text = "";
			byte[] array = heightBytes;
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
				// Keeps only bytes 32 to 126, so zero padding and control bytes are dropped
				// anywhere in the field, not just at the end; spaces are kept.
				if (32 > b || 127 <= b)
				{
					continue;
				}
				text = string.Concat(text, Convert.ToChar(b));
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setLatitude(string value)
		{
			byte[] array = Encoding.ASCII.GetBytes(value);
			int num;
			if (value.Length < 13)
			{
				num = value.Length;
			}
			else
			{
				num = 13;
			}
			int num2 = num;
			Array.Clear(latitudeBytes, 0, latitudeBytes.Length);
			for (int i = 0; i < num2; i++)
			{
				latitudeBytes[i] = array[i];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getLatitude()
		{
			string text = "";
			byte[] array = latitudeBytes;
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
				if (32 > b || 127 <= b)
				{
					continue;
				}
				text = string.Concat(text, Convert.ToChar(b));
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setLongitude(string value)
		{
			byte[] array = Encoding.ASCII.GetBytes(value);
			int num;
			if (value.Length < 13)
			{
				num = value.Length;
			}
			else
			{
				num = 13;
			}
			int num2 = num;
			Array.Clear(longitudeBytes, 0, longitudeBytes.Length);
			for (int i = 0; i < num2; i++)
			{
				longitudeBytes[i] = array[i];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getLongitude()
		{
			string text = "";
			byte[] array = longitudeBytes;
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
				if (32 > b || 127 <= b)
				{
					continue;
				}
				text = string.Concat(text, Convert.ToChar(b));
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setStationId(string value)
		{
			byte[] array = Encoding.ASCII.GetBytes(value);
			int num;
			// A station id such as "AB12" fills four bytes, and the zeroed remainder makes
			// getStationId return "AB12" again.
			if (value.Length < 8)
			{
				num = value.Length;
			}
			else
			{
				num = 8;
			}
			int num2 = num;
			Array.Clear(stationIdBytes, 0, stationIdBytes.Length);
			for (int i = 0; i < num2; i++)
			{
				stationIdBytes[i] = array[i];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getStationId()
		{
			string text = "";
			byte[] array = stationIdBytes;
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
				if (32 > b || 127 <= b)
				{
					continue;
				}
				text = string.Concat(text, Convert.ToChar(b));
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setStationName(string value)
		{
			byte[] array = Encoding.ASCII.GetBytes(value);
			int num;
			// Station name is the widest field, so names up to 50 characters survive intact.
			if (value.Length < 50)
			{
				num = value.Length;
			}
			else
			{
				num = 50;
			}
			int num2 = num;
			Array.Clear(stationNameBytes, 0, stationNameBytes.Length);
			for (int i = 0; i < num2; i++)
			{
				stationNameBytes[i] = array[i];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getStationName()
		{
			string text = "";
			byte[] array = stationNameBytes;
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
				// As in the other getters, an all-zero field yields an empty string rather than
				// null.
				if (32 > b || 127 <= b)
				{
					continue;
				}
				text = string.Concat(text, Convert.ToChar(b));
			}
			return text;
		}
	}
}
