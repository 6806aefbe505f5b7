/*
 * Holds one fixed-size binary record of 32 values and copies it between streams field for field in
 * one fixed order. readFromStream fills the private fields from a BinaryReader, writeToStream
 * sends the same fields in the same order to a BinaryWriter, and bufferedSize reports how many
 * bytes the two methods move. All three must agree: moving or retyping a field in one of them
 * without the others shifts every later field. The public properties read and replace single
 * fields with no checks, so a record can be built in memory and then written.
 */
using System.IO;
using brimeto;

namespace brimeto.file
{
    /// <summary>
    /// Fields are declared in alphabetical order, which is not the stream order. The stream order
    /// is set only by the call order in readFromStream and writeToStream, so declarations can be
    /// reordered freely but those calls cannot.
    /// </summary>
    public class CdatType28_4 : CdatRecord
    {
        /// <summary>
        /// Each double takes 8 bytes on the stream, and 20 of the 32 fields are doubles.
        /// </summary>
        private double _af0;

        private double _af1;

        private double _af2;

        private double _bgd1;

        private double _bgd2;

        private double _cic;

        private double _cis;

        private double _crc;

        private double _crs;

        private double _cuc;

        private double _cus;

        private double _deltan;

        private double _eccent;

        /// <summary>
        /// hsdvs, iodnav and week are ushort, so each is 2 bytes on the stream and holds 0 to
        /// 65535.
        /// </summary>
        private ushort _hsdvs;
        private double _idot;
        private ushort _iodnav;
        private double _isub0;
        /// <summary>
        /// model1 and model2 are single bytes, and on the stream each comes right after bgd1 or
        /// bgd2 respectively.
        /// </summary>
        private byte _model1;
        private byte _model2;

        private double _msub0;

        private double _omega;

        private double _omegadot;

        private double _omegasub0;

        private byte _satelliteID;
        private byte _sisa;
        private byte _source;
        private double _sqrta;

        private byte _subType;
        /// <summary>
        /// toc is unsigned while toe and tow are signed. All three are 4 bytes, so swapping the
        /// types keeps the size but changes how values below zero or above 2147483647 are read
        /// back.
        /// </summary>
        private uint _toc;

        private int _toe;

        private int _tow;

        private ushort _week;

        /// <summary>
        /// Passes 28 and 4 to CdatRecord, the same pair the class name carries.
        /// </summary>
        public CdatType28_4()
            : base((datType)28, 4)
        {
        }

        /// <summary>
        /// 184 is the sum of the widths read below: 6 byte fields (6), 3 ushorts (6), 2 ints and 1
        /// uint (12), and 20 doubles (160). It is a constant rather than computed from the fields,
        /// so it must be changed by hand whenever a field is added, removed or retyped.
        /// </summary>
        public override int bufferedSize()
        {
            return 184;
        }

        /// <summary>
        /// Reads the fields in stream order using BinaryReader's little-endian, unpadded encoding,
        /// so the first byte of the record lands in subType and the last in model2. No value is
        /// validated. If the stream ends early, BinaryReader throws EndOfStreamException; the
        /// fields read before that keep their new values and the rest keep their old ones.
        /// </summary>
        public override void readFromStream(BinaryReader inStream)
        {
            // subType comes from the data and is kept as read. Nothing here compares it with the 4
            // given to the base constructor.
            _subType = inStream.ReadByte();
            _satelliteID = inStream.ReadByte();
            _source = inStream.ReadByte();
            _week = inStream.ReadUInt16();
            _tow = inStream.ReadInt32();
            _iodnav = inStream.ReadUInt16();
            _toe = inStream.ReadInt32();
            // crs through idot are 15 doubles in a row, 120 bytes, taking the offset from 15 to
            // 135.
            _crs = inStream.ReadDouble();
            _deltan = inStream.ReadDouble();
            _msub0 = inStream.ReadDouble();
            _cuc = inStream.ReadDouble();
            _eccent = inStream.ReadDouble();
            _cus = inStream.ReadDouble();
            _sqrta = inStream.ReadDouble();
            _cic = inStream.ReadDouble();
            _omegasub0 = inStream.ReadDouble();
            _cis = inStream.ReadDouble();
            _isub0 = inStream.ReadDouble();
            _crc = inStream.ReadDouble();
            _omega = inStream.ReadDouble();
            _omegadot = inStream.ReadDouble();
            _idot = inStream.ReadDouble();
            // sisa at offset 135 is a single byte, so hsdvs starts at 136 and toc at 138.
            // BinaryReader does no alignment, so these odd offsets read correctly.
            _sisa = inStream.ReadByte();
            _hsdvs = inStream.ReadUInt16();
            _toc = inStream.ReadUInt32();
            _af0 = inStream.ReadDouble();
            _af1 = inStream.ReadDouble();
            _af2 = inStream.ReadDouble();
            _bgd1 = inStream.ReadDouble();
            // model1 sits between bgd1 and bgd2, so bgd2 starts at offset 175 and model2, the
            // final byte, at 183.
            _model1 = inStream.ReadByte();
            _bgd2 = inStream.ReadDouble();
            _model2 = inStream.ReadByte();
        }

        /// <summary>
        /// Writes the same 32 fields with the same widths and order that readFromStream reads, so
        /// writing a record and reading it back gives equal field values. Each Write overload is
        /// picked by the field's C# type, so retyping a field changes the bytes written even though
        /// the call line stays the same.
        /// </summary>
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_subType);
            outStream.Write(_satelliteID);
            outStream.Write(_source);
            outStream.Write(_week);
            outStream.Write(_tow);
            outStream.Write(_iodnav);
            outStream.Write(_toe);
            outStream.Write(_crs);
            outStream.Write(_deltan);
            outStream.Write(_msub0);
            outStream.Write(_cuc);
            outStream.Write(_eccent);
            outStream.Write(_cus);
            outStream.Write(_sqrta);
            outStream.Write(_cic);
            outStream.Write(_omegasub0);
            outStream.Write(_cis);
            outStream.Write(_isub0);
            outStream.Write(_crc);
            outStream.Write(_omega);
            outStream.Write(_omegadot);
            outStream.Write(_idot);
            outStream.Write(_sisa);
            outStream.Write(_hsdvs);
            outStream.Write(_toc);
            outStream.Write(_af0);
            outStream.Write(_af1);
            outStream.Write(_af2);
            outStream.Write(_bgd1);
            outStream.Write(_model1);
            outStream.Write(_bgd2);
            // The method neither flushes nor closes outStream.
            outStream.Write(_model2);
        }

        /// <summary>
        /// Each property below exposes one field directly. The getter returns the stored value and
        /// the setter stores any value of the type without range checks, so whatever is set is
        /// exactly what writeToStream emits.
        /// </summary>
        public double af0
        {
            get
            {
                return _af0;
            }
            set
            {
                _af0 = value;
            }
        }

        public double af1
        {
            get
            {
                return _af1;
            }
            set
            {
                _af1 = value;
            }
        }

        public double af2
        {
            get
            {
                return _af2;
            }
            set
            {
                _af2 = value;
            }
        }

        public double bgd1
        {
            get
            {
                return _bgd1;
            }
            set
            {
                _bgd1 = value;
            }
        }

        public double bgd2
        {
            get
            {
                return _bgd2;
            }
            set
            {
                _bgd2 = value;
            }
        }

        public double cic
        {
            get
            {
                return _cic;
            }
            set
            {
                _cic = value;
            }
        }

        public double cis
        {
            get
            {
                return _cis;
            }
            set
            {
                _cis = value;
            }
        }

        public double crc
        {
            get
            {
                return _crc;
            }
            set
            {
                _crc = value;
            }
        }

        public double crs
        {
            get
            {
                return _crs;
            }
            set
            {
                _crs = value;
            }
        }

        public double cuc
        {
            get
            {
                return _cuc;
            }
            set
            {
                _cuc = value;
            }
        }

        public double cus
        {
            get
            {
                return _cus;
            }
            set
            {
                _cus = value;
            }
        }

        public double deltan
        {
            get
            {
                return _deltan;
            }
            set
            {
                _deltan = value;
            }
        }

        public double eccent
        {
            get
            {
                return _eccent;
            }
            set
            {
                _eccent = value;
            }
        }

        /// <summary>
        /// hsdvs, like iodnav and week, is a ushort, so a negative value cannot be assigned without
        /// an explicit cast.
        /// </summary>
        public ushort hsdvs
        {
            get
            {
                return _hsdvs;
            }
            set
            {
                _hsdvs = value;
            }
        }

        public double idot
        {
            get
            {
                return _idot;
            }
            set
            {
                _idot = value;
            }
        }

        public ushort iodnav
        {
            get
            {
                return _iodnav;
            }
            set
            {
                _iodnav = value;
            }
        }

        public double isub0
        {
            get
            {
                return _isub0;
            }
            set
            {
                _isub0 = value;
            }
        }

        public byte model1
        {
            get
            {
                return _model1;
            }
            set
            {
                _model1 = value;
            }
        }

        public byte model2
        {
            get
            {
                return _model2;
            }
            set
            {
                _model2 = value;
            }
        }

        public double msub0
        {
            get
            {
                return _msub0;
            }
            set
            {
                _msub0 = value;
            }
        }

        public double omega
        {
            get
            {
                return _omega;
            }
            set
            {
                _omega = value;
            }
        }

        public double omegadot
        {
            get
            {
                return _omegadot;
            }
            set
            {
                _omegadot = value;
            }
        }

        public double omegasub0
        {
            get
            {
                return _omegasub0;
            }
            set
            {
                _omegasub0 = value;
            }
        }

        public byte satelliteID
        {
            get
            {
                return _satelliteID;
            }
            set
            {
                _satelliteID = value;
            }
        }

        public byte sisa
        {
            get
            {
                return _sisa;
            }
            set
            {
                _sisa = value;
            }
        }

        public byte source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }

        public double sqrta
        {
            get
            {
                return _sqrta;
            }
            set
            {
                _sqrta = value;
            }
        }

        /// <summary>
        /// Setting subType changes only the first byte writeToStream emits. It does not change the
        /// 4 passed to the base at construction.
        /// </summary>
        public byte subType
        {
            get
            {
                return _subType;
            }
            set
            {
                _subType = value;
            }
        }

        public uint toc
        {
            get
            {
                return _toc;
            }
            set
            {
                _toc = value;
            }
        }

        /// <summary>
        /// toe and tow are int, so negative values round-trip as written, unlike toc.
        /// </summary>
        public int toe
        {
            get
            {
                return _toe;
            }
            set
            {
                _toe = value;
            }
        }

        public int tow
        {
            get
            {
                return _tow;
            }
            set
            {
                _tow = value;
            }
        }

        /// <summary>
        /// week is 2 bytes wide, so a larger number needs an explicit cast to ushort before it can
        /// be assigned, and the cast keeps only the low 16 bits.
        /// </summary>
        public ushort week
        {
            get
            {
                return _week;
            }
            set
            {
                _week = value;
            }
        }
    }
}
