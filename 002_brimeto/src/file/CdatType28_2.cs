/*
 * Holds one BD orbit data record as plain fields and moves it to and from a binary stream in a
 * fixed 135-byte layout. readFromStream fills every field in a set order through the static read
 * helpers at the bottom of the class. writeToStream emits the same fields in the same order
 * through the matching write helpers, so a record written and then read back yields the same
 * values. The property pairs expose each field with no checks or conversion, so whatever a caller
 * sets is written out unchanged, and bufferedSize reports the byte count that both sequences
 * produce.
 */
using System.Runtime.CompilerServices;
using System.IO;

namespace brimeto.file
{
    //*****************************************************************************
    /// <summary>
    /// BD orbit data record (type 28, subtype 2).
    /// </summary>
    //*****************************************************************************
    public class CdatType28_2 : CdatRecord
    {
        /// <summary>
        /// Distinct from m_A0 even though the names differ only in case; in the stream m_A0 is read
        /// and written before m_a0, so swapping the two calls would silently swap their values.
        /// </summary>
        private double m_a0;

        private double m_A0;

        private double m_a1;

        /// <summary>
        /// One byte on the wire, so the range is 0 to 255.
        /// </summary>
        private byte m_aod;

        /// <summary>
        /// Two bytes on the wire, read directly after m_towCollect, range 0 to 65535.
        /// </summary>
        private ushort m_dayNumber;

        private byte m_ephemerisSource;

        /// <summary>
        /// The only signed integer field; it travels as one byte through readSByte and writeSByte,
        /// so values range from -128 to 127, and reading it as an unsigned byte would turn -1 into
        /// 255.
        /// </summary>
        private sbyte m_fdmaChannel;

        /// <summary>
        /// Kept as a raw byte; no bit in it is tested or decoded anywhere in this class.
        /// </summary>
        private byte m_flags;

        private byte m_generation;

        private byte m_health;

        private byte m_leapSeconds;

        private byte m_satelliteID;

        /// <summary>
        /// Filled from the first byte of the stream, not from the 2 passed to the base constructor;
        /// whatever byte the stream holds is kept without comparison.
        /// </summary>
        private byte m_subType;

        private double m_tauGPS;

        private double m_tgd;

        /// <summary>
        /// Four-byte unsigned value, read immediately after m_flags at byte offsets 13 to 16.
        /// </summary>
        private uint m_tk;

        /// <summary>
        /// Only one byte wide, unlike m_tk and m_towCollect, so it sits at the single offset 10.
        /// </summary>
        private byte m_toe;

        /// <summary>
        /// Four-byte unsigned value at offsets 4 to 7, between m_week and m_dayNumber.
        /// </summary>
        private uint m_towCollect;

        private byte m_ure;

        private ushort m_week;

        private double m_xAcc;

        /// <summary>
        /// The nine motion doubles are declared alphabetically, but the stream groups them by axis:
        /// x position, velocity and acceleration, then the same three for y, then for z.
        /// </summary>
        private double m_xPos;

        private double m_xVel;

        private double m_yAcc;

        private double m_yPos;

        private double m_yVel;

        private double m_zAcc;

        private double m_zPos;

        private double m_zVel;

        /// <summary>
        /// Default constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CdatType28_2() : base(datType.t28, 2)
        {
        }

        /// <summary>
        /// Buffered size
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int bufferedSize()
        {
            // Sum of the layout: the fifteen integer fields take 23 bytes (eleven one-byte fields,
            // two ushorts at 2 each, two uints at 4 each: 11 + 4 + 8 = 23), and the fourteen
            // doubles take 14 × 8 = 112, giving 23 + 112 = 135. Adding, removing or retyping a
            // field in readFromStream or writeToStream means this number must change with it.
            return 135;
        }

        /// <summary>
        /// Read from stream
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void readFromStream(BinaryReader inStream)
        {
            // Fields are consumed strictly in wire order, which differs from their declaration
            // order above, and BinaryReader decodes multi-byte values as little-endian. If the
            // stream ends early, the failing read throws EndOfStreamException; fields assigned
            // before it keep their new values and later ones keep their old ones.
            this.m_subType = readByte(inStream);
            this.m_satelliteID = readByte(inStream);
            // Occupies offsets 2 and 3, right after the two single-byte header fields.
            this.m_week = readUInt16(inStream);
            this.m_towCollect = readUInt32(inStream);
            this.m_dayNumber = readUInt16(inStream);
            this.m_toe = readByte(inStream);
            this.m_leapSeconds = readByte(inStream);
            this.m_flags = readByte(inStream);
            this.m_tk = readUInt32(inStream);
            this.m_aod = readByte(inStream);
            this.m_ephemerisSource = readByte(inStream);
            // Read as signed so that negative channel values survive; readByte here would lose the
            // sign.
            this.m_fdmaChannel = readSByte(inStream);
            this.m_health = readByte(inStream);
            this.m_generation = readByte(inStream);
            this.m_ure = readByte(inStream);
            // Doubles begin at byte offset 23, once every integer field has been consumed, and
            // each takes 8 bytes, so tgd, the last, occupies offsets 127 to 134.
            this.m_xPos = readDouble(inStream);
            this.m_xVel = readDouble(inStream);
            this.m_xAcc = readDouble(inStream);
            this.m_yPos = readDouble(inStream);
            this.m_yVel = readDouble(inStream);
            this.m_yAcc = readDouble(inStream);
            this.m_zPos = readDouble(inStream);
            this.m_zVel = readDouble(inStream);
            this.m_zAcc = readDouble(inStream);
            // Upper-case A0 comes before lower-case a0 in the stream; writeToStream keeps the same
            // order.
            this.m_A0 = readDouble(inStream);
            this.m_a0 = readDouble(inStream);
            this.m_a1 = readDouble(inStream);
            this.m_tauGPS = readDouble(inStream);
            this.m_tgd = readDouble(inStream);
        }

        /// <summary>
        /// Write to stream
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void writeToStream(BinaryWriter outStream)
        {
            // Mirrors readFromStream call for call. Both sequences must keep the same order and
            // the same types, or a record written here will be read back into the wrong fields;
            // BinaryWriter also writes multi-byte values little-endian, matching the reader.
            writeByte(outStream, this.m_subType);
            writeByte(outStream, this.m_satelliteID);
            writeUInt16(outStream, this.m_week);
            writeUInt32(outStream, this.m_towCollect);
            writeUInt16(outStream, this.m_dayNumber);
            writeByte(outStream, this.m_toe);
            writeByte(outStream, this.m_leapSeconds);
            writeByte(outStream, this.m_flags);
            writeUInt32(outStream, this.m_tk);
            writeByte(outStream, this.m_aod);
            writeByte(outStream, this.m_ephemerisSource);
            // Written as a signed byte, so -1 goes out as 0xFF and readSByte restores -1.
            writeSByte(outStream, this.m_fdmaChannel);
            writeByte(outStream, this.m_health);
            writeByte(outStream, this.m_generation);
            writeByte(outStream, this.m_ure);
            writeDouble(outStream, this.m_xPos);
            writeDouble(outStream, this.m_xVel);
            writeDouble(outStream, this.m_xAcc);
            writeDouble(outStream, this.m_yPos);
            writeDouble(outStream, this.m_yVel);
            writeDouble(outStream, this.m_yAcc);
            writeDouble(outStream, this.m_zPos);
            writeDouble(outStream, this.m_zVel);
            writeDouble(outStream, this.m_zAcc);
            // Same A0-then-a0 order as the read side, keeping the two lower-case and upper-case
            // values in their own fields.
            writeDouble(outStream, this.m_A0);
            writeDouble(outStream, this.m_a0);
            writeDouble(outStream, this.m_a1);
            writeDouble(outStream, this.m_tauGPS);
            writeDouble(outStream, this.m_tgd);
        }

        /// <summary>
        /// Return a0 value from BD ephemeris message
        /// </summary>
        public double a0
        {
            // Plain accessor pair over m_a0 with no validation, the same pattern every property
            // below follows; a value set here reaches the stream unchanged on the next
            // writeToStream.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_a0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_a0 = value;
            }
        }

        /// <summary>
        /// Return A0 value from BD ephemeris message
        /// </summary>
        public double A0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_A0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_A0 = value;
            }
        }

        /// <summary>
        /// Return a1 value from BD ephemeris message
        /// </summary>
        public double a1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_a1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_a1 = value;
            }
        }

        /// <summary>
        /// Return aod value from BD ephemeris message
        /// </summary>
        public byte aod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_aod;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_aod = value;
            }
        }

        /// <summary>
        /// Return day number value from BD ephemeris message
        /// </summary>
        public ushort dayNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_dayNumber;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_dayNumber = value;
            }
        }

        /// <summary>
        /// Return ephemeris source value from BD ephemeris message
        /// </summary>
        public byte ephemerisSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ephemerisSource;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ephemerisSource = value;
            }
        }

        /// <summary>
        /// Return frequency island value from BD ephemeris message
        /// </summary>
        public sbyte fdmaChannel
        {
            // Signed accessor, so negative channel values pass through both directions unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_fdmaChannel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_fdmaChannel = value;
            }
        }

        /// <summary>
        /// Return flags value from BD ephemeris message
        /// </summary>
        public byte flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_flags;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_flags = value;
            }
        }

        /// <summary>
        /// Return generation value from BD ephemeris message
        /// </summary>
        public byte generation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_generation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_generation = value;
            }
        }

        /// <summary>
        /// Return health of the satellite value from BD ephemeris message
        /// </summary>
        public byte health
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_health;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_health = value;
            }
        }

        /// <summary>
        /// Return leap seconds value from BD ephemeris message
        /// </summary>
        public byte leapSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_leapSeconds;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_leapSeconds = value;
            }
        }

        /// <summary>
        /// Return satellite ID value from BD ephemeris message
        /// </summary>
        public byte satelliteID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_satelliteID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_satelliteID = value;
            }
        }

        /// <summary>
        /// Return sub type value from BD ephemeris message
        /// </summary>
        public byte subType
        {
            // Setting this changes only the first byte that writeToStream emits; the subtype 2
            // given to the base constructor is untouched.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_subType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_subType = value;
            }
        }

        /// <summary>
        /// Return tauGPS value from BD ephemeris message
        /// </summary>
        public double tauGPS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_tauGPS;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_tauGPS = value;
            }
        }

        /// <summary>
        /// Return tgd value from BD ephemeris message
        /// </summary>
        public double tgd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_tgd;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_tgd = value;
            }
        }

        /// <summary>
        /// Return reference time value from BD ephemeris message
        /// </summary>
        public uint tk
        {
            // Exposes the four-byte field; any uint value is accepted and written in full.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_tk;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_tk = value;
            }
        }

        /// <summary>
        /// Return toe value from BD ephemeris message
        /// </summary>
        public byte toe
        {
            // Byte-wide, so an int larger than 255 can only be assigned through an explicit cast,
            // which in unchecked code keeps just the low 8 bits, for example 300 becomes 44.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_toe;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_toe = value;
            }
        }

        /// <summary>
        /// Return tow collect value from BD ephemeris message
        /// </summary>
        public uint towCollect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_towCollect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_towCollect = value;
            }
        }

        /// <summary>
        /// Return ure value from BD ephemeris message
        /// </summary>
        public byte ure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ure;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ure = value;
            }
        }

        /// <summary>
        /// Return week value from BD ephemeris message
        /// </summary>
        public ushort week
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_week;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_week = value;
            }
        }

        /// <summary>
        /// Return xAcc value from BD ephemeris message
        /// </summary>
        public double xAcc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_xAcc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_xAcc = value;
            }
        }

        /// <summary>
        /// Return xPos value from BD ephemeris message
        /// </summary>
        public double xPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_xPos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_xPos = value;
            }
        }

        /// <summary>
        /// Return xVel value from BD ephemeris message
        /// </summary>
        public double xVel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_xVel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_xVel = value;
            }
        }

        /// <summary>
        /// Return yAcc value from BD ephemeris message
        /// </summary>
        public double yAcc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_yAcc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_yAcc = value;
            }
        }

        /// <summary>
        /// Return yPos value from BD ephemeris message
        /// </summary>
        public double yPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_yPos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_yPos = value;
            }
        }

        /// <summary>
        /// Return yVel value from BD ephemeris message
        /// </summary>
        public double yVel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_yVel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_yVel = value;
            }
        }

        /// <summary>
        /// Return zAcc value from BD ephemeris message
        /// </summary>
        public double zAcc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_zAcc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_zAcc = value;
            }
        }

        /// <summary>
        /// Return zPos value from BD ephemeris message
        /// </summary>
        public double zPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_zPos;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_zPos = value;
            }
        }

        /// <summary>
        /// Return zVel value from BD ephemeris message
        /// </summary>
        public double zVel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_zVel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_zVel = value;
            }
        }

        /// <summary>
        /// Takes object and casts it to BinaryReader; an argument of another type throws
        /// InvalidCastException, and null passes the cast but throws NullReferenceException on the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte readByte(object a)
        {
            return ((BinaryReader) a).ReadByte();
        }

        /// <summary>
        /// ReadUInt16 consumes two bytes, low byte first, so bytes 0x01 0x02 give 513.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ushort readUInt16(object a)
        {
            return ((BinaryReader) a).ReadUInt16();
        }

        /// <summary>
        /// ReadUInt32 consumes four bytes, low byte first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint readUInt32(object a)
        {
            return ((BinaryReader) a).ReadUInt32();
        }

        /// <summary>
        /// ReadSByte takes one byte as two's complement, so 0xFF yields -1 and 0x80 yields -128.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static sbyte readSByte(object a)
        {
            return ((BinaryReader) a).ReadSByte();
        }

        /// <summary>
        /// ReadDouble consumes eight bytes as an IEEE 754 double; fourteen of these calls account
        /// for 112 of the 135 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double readDouble(object a)
        {
            return ((BinaryReader) a).ReadDouble();
        }

        /// <summary>
        /// The byte parameter type selects the Write(byte) overload, so exactly one byte is
        /// written; a cast failure behaves as in the read helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void writeByte(object a, byte b)
        {
            ((BinaryWriter) a).Write(b);
        }

        /// <summary>
        /// The ushort parameter selects Write(ushort), which writes two bytes; handing an int to
        /// BinaryWriter directly would pick the four-byte overload and shift every later field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void writeUInt16(object a, ushort b)
        {
            ((BinaryWriter) a).Write(b);
        }

        /// <summary>
        /// Write(uint) writes four bytes, matching readUInt32.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void writeUInt32(object a, uint b)
        {
            ((BinaryWriter) a).Write(b);
        }

        /// <summary>
        /// Write(sbyte) writes one byte in two's complement, matching readSByte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void writeSByte(object a, sbyte b)
        {
            ((BinaryWriter) a).Write(b);
        }

        /// <summary>
        /// Write(double) writes eight bytes, so the fourteen double calls in writeToStream produce
        /// 112 bytes, the remainder of the 135 after the 23 integer bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void writeDouble(object a, double b)
        {
            ((BinaryWriter) a).Write(b);
        }
    }
}
