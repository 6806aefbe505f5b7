/*
 * Holds one fixed-layout binary record, of the type passed as datType.t21, as a set of typed
 * fields and moves it to and from a stream. readFromStream and writeToStream walk the same fields
 * in the same order with BinaryReader and BinaryWriter, so a record written by one reads back
 * unchanged through the other. bufferedSize reports the 186 bytes that this layout takes. The
 * properties only store and return their backing fields, with no checks, so any value set through
 * them is written exactly as it stands.
 */
using System.IO;
using System.Windows.Forms;

namespace brimeto.file
{
    public class CdatType21 : CdatRecord
	{
        /// <summary>
        /// Passes the t21 tag to the CdatRecord constructor; every field starts at its default zero
        /// until readFromStream or a setter fills it.
        /// </summary>
        public CdatType21() : base(datType.t21)
        {
        }

        private double _af0;
        public double af0
		{
            get {return _af0;}
            set { _af0=value;}
		}

        private double _af1;
        public double af1
		{
            get {return _af1;}
            set { _af1=value;}
		}

        private double _af2;
        public double af2
		{
            get {return _af2;}
            set { _af2=value;}
		}

        private double _bigomega0;
        public double bigomega0
		{
            get {return _bigomega0;}
            set { _bigomega0=value;}
		}

        private double _bigomegaDot;
        public double bigomegaDot
		{
            get {return _bigomegaDot;}
            set { _bigomegaDot=value;}
		}

        private double _cicSC;
        public double cicSC
		{
            get {return _cicSC;}
            set { _cicSC=value;}
		}

        private double _cisSC;
        public double cisSC
		{
            get {return _cisSC;}
            set { _cisSC=value;}
		}

        private double _crc;
        public double crc
		{
            get {return _crc;}
            set { _crc=value;}
		}

        private double _crs;
        public double crs
		{
            get {return _crs;}
            set { _crs=value;}
		}

        private double _cucSC;
        public double cucSC
		{
            get {return _cucSC;}
            set { _cucSC=value;}
		}

        private double _cusSC;
        public double cusSC
		{
            get {return _cusSC;}
            set { _cusSC=value;}
		}

        private double _deltan;
        public double deltan
		{
            get {return _deltan;}
            set { _deltan=value;}
		}

        private double _eccent;
        public double eccent
		{
            get {return _eccent;}
            set { _eccent=value;}
		}

        /// <summary>
        /// Stored as a 32-bit int and moved as four bytes; nothing here reads or sets single bits
        /// of it.
        /// </summary>
        private int _ephemerisFlags;
        public int ephemerisFlags
		{
            get {return _ephemerisFlags;}
            set { _ephemerisFlags=value;}
		}

        private double _idot;
        public double idot
		{
            get {return _idot;}
            set { _idot=value;}
		}

        /// <summary>
        /// A signed 16-bit short that takes two bytes in the stream, while iode beside it is a
        /// single byte.
        /// </summary>
        private short _iodc;
        public short iodc
		{
            get {return _iodc;}
            set { _iodc=value;}
		}

        private byte _iode;
        public byte iode
		{
            get {return _iode;}
            set { _iode=value;}
		}

        private double _isub0;
        public double isub0
		{
            get {return _isub0;}
            set { _isub0=value;}
		}

        private double _lilomega;
        public double lilomega
		{
            get {return _lilomega;}
            set { _lilomega=value;}
		}

        private double _msub0;
        public double msub0
		{
            get {return _msub0;}
            set { _msub0=value;}
		}

        private byte _prn;
        public byte prn
		{
            get {return _prn;}
            set { _prn=value;}
		}

        /// <summary>
        /// The twelve reserved bytes are declared in name order (b1, b10, b11, b12, b2 and so on),
        /// but the stream holds them as b1, b2 through b12. Go by readFromStream, not by this
        /// listing, for where each one sits.
        /// </summary>
        private byte _reservedb1;
        public byte reservedb1
		{
            get {return _reservedb1;}
            set { _reservedb1=value;}
		}

        private byte _reservedb10;
        public byte reservedb10
		{
            get {return _reservedb10;}
            set { _reservedb10=value;}
		}

        private byte _reservedb11;
        public byte reservedb11
		{
            get {return _reservedb11;}
            set { _reservedb11=value;}
		}

        private byte _reservedb12;
        public byte reservedb12
		{
            get {return _reservedb12;}
            set { _reservedb12=value;}
		}

        private byte _reservedb2;
        public byte reservedb2
		{
            get {return _reservedb2;}
            set { _reservedb2=value;}
		}

        private byte _reservedb3;
        public byte reservedb3
		{
            get {return _reservedb3;}
            set { _reservedb3=value;}
		}

        private byte _reservedb4;
        public byte reservedb4
		{
            get {return _reservedb4;}
            set { _reservedb4=value;}
		}

        private byte _reservedb5;
        public byte reservedb5
		{
            get {return _reservedb5;}
            set { _reservedb5=value;}
		}

        private byte _reservedb6;
        public byte reservedb6
		{
            get {return _reservedb6;}
            set { _reservedb6=value;}
		}

        private byte _reservedb7;
        public byte reservedb7
		{
            get {return _reservedb7;}
            set { _reservedb7=value;}
		}

        private byte _reservedb8;
        public byte reservedb8
		{
            get {return _reservedb8;}
            set { _reservedb8=value;}
		}

        private byte _reservedb9;
        public byte reservedb9
		{
            get {return _reservedb9;}
            set { _reservedb9=value;}
		}

        private double _sqrta;
        public double sqrta
		{
            get {return _sqrta;}
            set { _sqrta=value;}
		}

        private double _tGD;
        public double tGD
		{
            get {return _tGD;}
            set { _tGD=value;}
		}

        /// <summary>
        /// toc, toe and towCollect are 32-bit ints, so each takes four bytes in the stream.
        /// </summary>
        private int _toc;
        public int toc
		{
            get {return _toc;}
            set { _toc=value;}
		}

        private int _toe;
        public int toe
		{
            get {return _toe;}
            set { _toe=value;}
		}

        private int _towCollect;
        public int towCollect
		{
            get {return _towCollect;}
            set { _towCollect=value;}
		}

        /// <summary>
        /// A signed short, so a stored value whose high bit is set comes back negative.
        /// </summary>
        private short _week;
        public short week
		{
            get {return _week;}
            set { _week=value;}
		}

        /// <summary>
        /// This is the sum of the layout below. The first six fields take 8 bytes, three ints take
        /// 12 and nineteen doubles take 152. ephemerisFlags adds 4 and ten reserved bytes add 10,
        /// giving 8+12+152+4+10 = 186. Any field added, removed or retyped in the read and write
        /// methods must change this number too.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int bufferedSize() 
		{
            return 186;
        }

        /// <summary>
        /// Fills every field from the next 186 bytes of the stream, in the exact order
        /// writeToStream uses, and BinaryReader reads each number little-endian. If the stream ends
        /// early, the reader throws. Fields read before that point already hold their new values,
        /// and the rest keep their old ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void readFromStream(System.IO.BinaryReader inStream) 
		{
            // The first eight bytes hold prn, a reserved byte, week, iodc, another reserved byte
            // and iode, at offsets 0, 1, 2, 4, 6 and 7.
            _prn = inStream.ReadByte();
            _reservedb1 = inStream.ReadByte();
            _week = inStream.ReadInt16();
            _iodc = inStream.ReadInt16();
            _reservedb2 = inStream.ReadByte();
            _iode = inStream.ReadByte();
            // Three ints sit at offsets 8, 12 and 16.
            _towCollect = inStream.ReadInt32();
            _toc = inStream.ReadInt32();
            _toe = inStream.ReadInt32();
            // Nineteen doubles follow, running from offset 20 to 171. Their order here must stay
            // matched with the writes in writeToStream.
            _tGD = inStream.ReadDouble();
            _af2 = inStream.ReadDouble();
            _af1 = inStream.ReadDouble();
            _af0 = inStream.ReadDouble();
            _crs = inStream.ReadDouble();
            _deltan = inStream.ReadDouble();
            _msub0 = inStream.ReadDouble();
            _cucSC = inStream.ReadDouble();
            _eccent = inStream.ReadDouble();
            _cusSC = inStream.ReadDouble();
            _sqrta = inStream.ReadDouble();
            _cicSC = inStream.ReadDouble();
            _bigomega0 = inStream.ReadDouble();
            _cisSC = inStream.ReadDouble();
            _isub0 = inStream.ReadDouble();
            _crc = inStream.ReadDouble();
            _lilomega = inStream.ReadDouble();
            _bigomegaDot = inStream.ReadDouble();
            _idot = inStream.ReadDouble();
            // ephemerisFlags sits at offset 172, and the reserved bytes b3 to b12 then fill
            // offsets 176 to 185, the record's last byte.
            _ephemerisFlags = inStream.ReadInt32();
            _reservedb3 = inStream.ReadByte();
            _reservedb4 = inStream.ReadByte();
            _reservedb5 = inStream.ReadByte();
            _reservedb6 = inStream.ReadByte();
            _reservedb7 = inStream.ReadByte();
            _reservedb8 = inStream.ReadByte();
            _reservedb9 = inStream.ReadByte();
            _reservedb10 = inStream.ReadByte();
            _reservedb11 = inStream.ReadByte();
            _reservedb12 = inStream.ReadByte();
        }

        /// <summary>
        /// Writes the fields back in the order readFromStream takes them. Each Write overload is
        /// chosen by the field's declared type, so bytes write one byte, shorts two, ints four and
        /// doubles eight. That choice is what keeps the total at bufferedSize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void writeToStream(System.IO.BinaryWriter outStream) 
		{
            // The same eight leading bytes as in the reader: prn, reserved, week, iodc, reserved
            // and iode.
            outStream.Write(_prn);
            outStream.Write(_reservedb1);
            outStream.Write(_week);
            outStream.Write(_iodc);
            outStream.Write(_reservedb2);
            outStream.Write(_iode);
            outStream.Write(_towCollect);
            outStream.Write(_toc);
            outStream.Write(_toe);
            // The doubles go out in the reader's order, tGD first and idot last.
            outStream.Write(_tGD);
            outStream.Write(_af2);
            outStream.Write(_af1);
            outStream.Write(_af0);
            outStream.Write(_crs);
            outStream.Write(_deltan);
            outStream.Write(_msub0);
            outStream.Write(_cucSC);
            outStream.Write(_eccent);
            outStream.Write(_cusSC);
            outStream.Write(_sqrta);
            outStream.Write(_cicSC);
            outStream.Write(_bigomega0);
            outStream.Write(_cisSC);
            outStream.Write(_isub0);
            outStream.Write(_crc);
            outStream.Write(_lilomega);
            outStream.Write(_bigomegaDot);
            outStream.Write(_idot);
            // The flags int and then the ten reserved bytes close the record, so whatever was read
            // into the reserved bytes is written back unchanged.
            outStream.Write(_ephemerisFlags);
            outStream.Write(_reservedb3);
            outStream.Write(_reservedb4);
            outStream.Write(_reservedb5);
            outStream.Write(_reservedb6);
            outStream.Write(_reservedb7);
            outStream.Write(_reservedb8);
            outStream.Write(_reservedb9);
            outStream.Write(_reservedb10);
            outStream.Write(_reservedb11);
            outStream.Write(_reservedb12);
        }

    }

}
