/*
 * Holds one binary record made of nine doubles, an int, two single bytes and two byte arrays, and
 * moves it to and from a stream. The nSVs count sets the length of both arrays when the record is
 * read. readFromStream and writeToStream walk the same field order, so a record written by one
 * reads back through the other. bufferedSize reports the byte length that writeToStream produces
 * from the current array lengths. The properties get and set the backing fields with no checks, so
 * a caller who changes nSVs must keep chanID and prn in step with it.
 */
using System.IO;

using System.Runtime.CompilerServices;

using brimeto.file;

namespace brimeto.file
{
	public class CdatType11 : CdatRecord
	{
		/// <summary>
		/// Hands datType.t11 to the CdatRecord constructor; nothing else is set up here, because
		/// every field already has a default.
		/// </summary>
		public CdatType11() : base(datType.t11)
		{
		}

		private double altDotField;
		private double altitudeField;
		/// <summary>
		/// Starts as an empty array rather than null, so bufferedSize and writeToStream work on a
		/// record that was never read.
		/// </summary>
		private byte[] chanIDField = new byte[0];
		private double clockOffsetField;
		private double freqOffsetField;
		private double latDotField;
		private double latitudeField;
		private double lonDotField;
		private double longitudeField;
		/// <summary>
		/// Used by readFromStream as the length of both chanID and prn; being a byte, it limits
		/// each array read to at most 255 entries.
		/// </summary>
		private byte nSVsField;
		private double pdopField;
		private byte posOldNewField;
		private int posTimeTagField;
		private byte[] prnField = new byte[0];

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int bufferedSize()
		{
			int num;
			// The 72 is nine 8-byte doubles, the 4 is posTimeTag and the 2 is posOldNew plus nSVs;
			// the arrays add their actual lengths, not nSVs. For example, with 8-byte chanID and
			// prn the size is 72 + 4 + 2 + 8 + 8 = 94.
			num = ((this.prnField.Length + (this.chanIDField.Length + 2)) + 4) + 72;
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void readFromStream(BinaryReader inStream)
		{
			// BinaryReader reads little-endian values in sequence, so this order must match
			// writeToStream field for field or every later value shifts.
			this.latitudeField = inStream.ReadDouble();
			this.longitudeField = inStream.ReadDouble();
			this.altitudeField = inStream.ReadDouble();
			this.clockOffsetField = inStream.ReadDouble();
			this.freqOffsetField = inStream.ReadDouble();
			this.pdopField = inStream.ReadDouble();
			this.latDotField = inStream.ReadDouble();
			this.lonDotField = inStream.ReadDouble();
			this.altDotField = inStream.ReadDouble();
			this.posTimeTagField = inStream.ReadInt32();
			this.posOldNewField = inStream.ReadByte();
			this.nSVsField = inStream.ReadByte();
			// nSVs must be read before the two arrays because it gives their length; ReadBytes
			// returns a shorter array if the stream ends early, so the arrays may hold fewer than
			// nSVs bytes.
			this.chanIDField = inStream.ReadBytes(this.nSVsField);
			this.prnField = inStream.ReadBytes(this.nSVsField);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream)
		{
			outStream.Write(this.latitudeField);
			outStream.Write(this.longitudeField);
			outStream.Write(this.altitudeField);
			outStream.Write(this.clockOffsetField);
			outStream.Write(this.freqOffsetField);
			outStream.Write(this.pdopField);
			outStream.Write(this.latDotField);
			outStream.Write(this.lonDotField);
			outStream.Write(this.altDotField);
			outStream.Write(this.posTimeTagField);
			outStream.Write(this.posOldNewField);
			// nSVs is written from its own field while the arrays below are written at their full
			// length, so the output reads back correctly only when chanID and prn each hold
			// exactly nSVs bytes.
			outStream.Write(this.nSVsField);
			outStream.Write(this.chanIDField);
			outStream.Write(this.prnField);
		}

		public double altDot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.altDotField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.altDotField = value;
			}
		}

		public double altitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.altitudeField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.altitudeField = value;
			}
		}

		/// <summary>
		/// The getter returns the stored array itself, so changing its contents changes what
		/// writeToStream emits.
		/// </summary>
		public byte[] chanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.chanIDField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.chanIDField = value;
			}
		}

		public double clockOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.clockOffsetField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.clockOffsetField = value;
			}
		}

		public double freqOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.freqOffsetField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.freqOffsetField = value;
			}
		}

		public double latDot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.latDotField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.latDotField = value;
			}
		}

		public double latitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.latitudeField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.latitudeField = value;
			}
		}

		public double lonDot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.lonDotField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.lonDotField = value;
			}
		}

		public double longitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.longitudeField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.longitudeField = value;
			}
		}

		/// <summary>
		/// Setting this does not resize chanID or prn; it only changes the count byte that is
		/// written.
		/// </summary>
		public byte nSVs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.nSVsField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.nSVsField = value;
			}
		}

		public double pdop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.pdopField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.pdopField = value;
			}
		}

		public byte posOldNew
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.posOldNewField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.posOldNewField = value;
			}
		}

		public int posTimeTag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.posTimeTagField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.posTimeTagField = value;
			}
		}

		public byte[] prn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.prnField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.prnField = value;
			}
		}
	}
}
