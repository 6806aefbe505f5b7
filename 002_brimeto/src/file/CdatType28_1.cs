/*
 * Holds a fixed-size binary record of seventeen scalar fields and moves it to and from a binary
 * stream. readFromStream and writeToStream go through the fields in the same order, using small
 * static helpers that cast an object to BinaryReader or BinaryWriter, so a record written by one
 * reads back unchanged through the other. bufferedSize reports the byte count that this order
 * produces. The properties only get and set the private backing fields, and reading from a stream
 * overwrites every one of them.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
	public class CdatType28_1 : CdatRecord
	{
		public double af0
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _af0; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _af0 = value; }
		}

		public double af1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _af1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _af1 = value; }
		}

		public byte IODE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _iode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _iode = value; }
		}

		public byte satelliteID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _satelliteID; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _satelliteID = value; }
		}

		public byte subType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _subType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _subType = value; }
		}

		public uint toe
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _toe; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _toe = value; }
		}

		public byte ura
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ura; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _ura = value; }
		}

		public ushort week
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _week; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _week = value; }
		}

		public double xAcc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _xAcc; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _xAcc = value; }
		}

		public double xPos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _xPos; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _xPos = value; }
		}

		public double xVel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _xVel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _xVel = value; }
		}

		public double yAcc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _yAcc; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _yAcc = value; }
		}

		public double yPos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _yPos; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _yPos = value; }
		}

		public double yVel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _yVel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _yVel = value; }
		}

		public double zAcc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _zAcc; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _zAcc = value; }
		}

		public double zPos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _zPos; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _zPos = value; }
		}

		public double zVel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _zVel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _zVel = value; }
		}

		/// <summary>
		/// Each read helper takes the stream as object and casts it. Passing anything other than a
		/// BinaryReader raises InvalidCastException, and reading past the end of the stream raises
		/// EndOfStreamException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte readByte(object stream)
		{
			return ((BinaryReader)stream).ReadByte();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ushort readUInt16(object stream)
		{
			return ((BinaryReader)stream).ReadUInt16();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint readUInt32(object stream)
		{
			return ((BinaryReader)stream).ReadUInt32();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double readDouble(object stream)
		{
			return ((BinaryReader)stream).ReadDouble();
		}

		/// <summary>
		/// BinaryWriter writes ushort, uint and double in little-endian form as 2, 4 and 8 bytes.
		/// This matches the read helpers above, so a value survives a write-then-read round trip
		/// exactly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeByte(object stream, byte value)
		{
			((BinaryWriter)stream).Write(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeUInt16(object stream, ushort value)
		{
			((BinaryWriter)stream).Write(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeUInt32(object stream, uint value)
		{
			((BinaryWriter)stream).Write(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeDouble(object stream, double value)
		{
			((BinaryWriter)stream).Write(value);
		}

		/// <summary>
		/// Passes type code 28 and subtype 1 to the CdatRecord constructor. Every field starts at
		/// zero until readFromStream or the setters fill it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CdatType28_1() : base( (datType) (byte) 28, (byte) 1 )
		{
		}

		/// <summary>
		/// The count follows from the write order. Two bytes, a ushort (2), a uint (4) and two more
		/// bytes make 10, and the eleven doubles add 88, giving 98.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int bufferedSize()
		{
			return 98;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void readFromStream(BinaryReader inStream)
		{
			// Fields are read in the same order writeToStream emits them, so changing either order
			// without the other misaligns every later field. If the stream ends partway through,
			// the fields read before the failure keep their new values.
			_subType = readByte(inStream);
			_satelliteID = readByte(inStream);
			_week = readUInt16(inStream);
			_toe = readUInt32(inStream);
			_iode = readByte(inStream);
			_ura = readByte(inStream);
			// The eleven doubles start at byte offset 10 of the record and take 8 bytes each, so
			// xPos sits at 10, xVel at 18, and af1 comes last at 90.
			_xPos = readDouble(inStream);
			_xVel = readDouble(inStream);
			_xAcc = readDouble(inStream);
			_yPos = readDouble(inStream);
			_yVel = readDouble(inStream);
			_yAcc = readDouble(inStream);
			_zPos = readDouble(inStream);
			_zVel = readDouble(inStream);
			_zAcc = readDouble(inStream);
			_af0 = readDouble(inStream);
			_af1 = readDouble(inStream);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream)
		{
			// The first ten bytes hold the small integer fields. Adding, removing or resizing any
			// of them must be matched in readFromStream and bufferedSize.
			writeByte(outStream, _subType);
			writeByte(outStream, _satelliteID);
			writeUInt16(outStream, _week);
			writeUInt32(outStream, _toe);
			writeByte(outStream, _iode);
			writeByte(outStream, _ura);
			writeDouble(outStream, _xPos);
			writeDouble(outStream, _xVel);
			writeDouble(outStream, _xAcc);
			writeDouble(outStream, _yPos);
			writeDouble(outStream, _yVel);
			writeDouble(outStream, _yAcc);
			writeDouble(outStream, _zPos);
			writeDouble(outStream, _zVel);
			writeDouble(outStream, _zAcc);
			writeDouble(outStream, _af0);
			writeDouble(outStream, _af1);
		}

		/// <summary>
		/// The backing fields are listed alphabetically, not in stream order. Only readFromStream
		/// and writeToStream set the order on the stream.
		/// </summary>
		private double _af0;

		private double _af1;

		private byte _iode;

		private byte _satelliteID;

		private byte _subType;

		private uint _toe;

		private byte _ura;

		private ushort _week;

		private double _xAcc;

		private double _xPos;

		private double _xVel;

		private double _yAcc;

		private double _yPos;

		private double _yVel;

		private double _zAcc;

		private double _zPos;

		private double _zVel;
	}
}
