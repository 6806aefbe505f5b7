/*
 * Holds one fixed-length binary record of 214 bytes and moves it between a stream and typed
 * fields. readFromStream and writeToStream walk the same field sequence, so a record written by
 * one can be read back by the other. The properties only expose the fields, with two exceptions:
 * _extraA and _extraB have none. Nothing is computed or checked; values go through unchanged.
 */
using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// Layout is purely positional, with no tags or lengths in the data. Any field added, removed
    /// or retyped must change readFromStream, writeToStream and bufferedSize together, or later
    /// fields shift.
    /// </summary>
    public class CdatType28_3 : CdatRecord
    {
        #region Private instance fields

        /// <summary>
        /// _extraA and _extraB have no properties. They are kept so that a read-then-write round
        /// trip reproduces those 16 bytes.
        /// </summary>
        private double _af0_a, _af0_b, _af1_a, _af1_b, _af2_a, _af2_b, _bgd_a, _bgd_b,
                       _cic, _extraB;

        private byte _clk_loaded;

        private double _crc, _crs, _cuc, _cus, _deltan, _eccent;
        private ushort _hsdvs;
        private double _idot;
        private ushort _iodnav, _iodnav_a, _iodnav_b;
        private double _isub0, _msub0, _omega, _omegadot, _extraA;
        private byte _satelliteID, _sisa;
        private double _sqrta;
        private byte _subType;
        /// <summary>
        /// The toc fields are unsigned 4-byte values, while toe and tow are signed. Each keeps the
        /// sign its ReadUInt32 or ReadInt32 call gives it.
        /// </summary>
        private uint _toc_a, _toc_b;
        private int _toe, _tow;
        private ushort _week;

        #endregion

        #region Overrides of CdatRecord

        /// <summary>
        /// Counts bytes by field width: 23 doubles (8 each, 184), 5 ushorts (10), 4 single bytes
        /// (4) and 4 four-byte integers (16). That is 184 + 10 + 4 + 16 = 214, which matches the
        /// fields read below.
        /// </summary>
        public override int bufferedSize()
        {
            return 8*23 + 2*5 + 4 + 4*4;
        }

        /// <summary>
        /// BinaryReader decodes multi-byte values as little-endian, and reads are sequential with
        /// no padding. If the stream ends early, an EndOfStreamException is thrown after the
        /// earlier fields have already been overwritten, so the object can be left half-updated.
        /// </summary>
        public override void readFromStream(BinaryReader inStream)
        {
            _subType = inStream.ReadByte();
            _satelliteID = inStream.ReadByte();
            _week = inStream.ReadUInt16();
            _tow = inStream.ReadInt32();
            _iodnav = inStream.ReadUInt16();
            _toe = inStream.ReadInt32();
            _crs = inStream.ReadDouble();
            _deltan = inStream.ReadDouble();
            _msub0 = inStream.ReadDouble();
            _cuc = inStream.ReadDouble();
            _eccent = inStream.ReadDouble();
            _cus = inStream.ReadDouble();
            _sqrta = inStream.ReadDouble();
            _cic = inStream.ReadDouble();
            // These two doubles sit between _cic and _isub0 in the data. Skipping them would
            // misalign every later field by 16 bytes.
            _extraA = inStream.ReadDouble();
            _extraB = inStream.ReadDouble();
            _isub0 = inStream.ReadDouble();
            _crc = inStream.ReadDouble();
            _omega = inStream.ReadDouble();
            _omegadot = inStream.ReadDouble();
            _idot = inStream.ReadDouble();
            // Mixed widths follow without alignment: a byte, a ushort, then a byte. That is 4
            // bytes before the first clock block starts.
            _sisa = inStream.ReadByte();
            _hsdvs = inStream.ReadUInt16();
            _clk_loaded = inStream.ReadByte();
            // First clock block, 42 bytes: ushort, uint, then four doubles.
            _iodnav_a = inStream.ReadUInt16();
            _toc_a = inStream.ReadUInt32();
            _af0_a = inStream.ReadDouble();
            _af1_a = inStream.ReadDouble();
            _af2_a = inStream.ReadDouble();
            _bgd_a = inStream.ReadDouble();
            // Second clock block, in exactly the same order and widths as the first. A reader
            // expecting only one block would stop 42 bytes short.
            _iodnav_b = inStream.ReadUInt16();
            _toc_b = inStream.ReadUInt32();
            _af0_b = inStream.ReadDouble();
            _af1_b = inStream.ReadDouble();
            _af2_b = inStream.ReadDouble();
            _bgd_b = inStream.ReadDouble();
        }

        /// <summary>
        /// Must mirror readFromStream field for field. BinaryWriter.Write picks its overload from
        /// each field's declared type, so the byte, ushort, int, uint or double width written comes
        /// from the type here. Changing a field's type silently changes the record size and breaks
        /// bufferedSize.
        /// </summary>
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_subType);
            outStream.Write(_satelliteID);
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
            outStream.Write(_extraA);
            outStream.Write(_extraB);
            outStream.Write(_isub0);
            outStream.Write(_crc);
            outStream.Write(_omega);
            outStream.Write(_omegadot);
            outStream.Write(_idot);
            outStream.Write(_sisa);
            outStream.Write(_hsdvs);
            outStream.Write(_clk_loaded);
            outStream.Write(_iodnav_a);
            outStream.Write(_toc_a);
            outStream.Write(_af0_a);
            outStream.Write(_af1_a);
            outStream.Write(_af2_a);
            outStream.Write(_bgd_a);
            outStream.Write(_iodnav_b);
            outStream.Write(_toc_b);
            outStream.Write(_af0_b);
            outStream.Write(_af1_b);
            outStream.Write(_af2_b);
            outStream.Write(_bgd_b);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setters store values without range checks. Whatever is assigned is written verbatim by
        /// writeToStream.
        /// </summary>
        public double af0_a
        {
            get { return _af0_a; }
            set { _af0_a = value; }
        }

        public double af0_b
        {
            get { return _af0_b; }
            set { _af0_b = value; }
        }

        public double af1_a
        {
            get { return _af1_a; }
            set { _af1_a = value; }
        }

        public double af1_b
        {
            get { return _af1_b; }
            set { _af1_b = value; }
        }

        public double af2_a
        {
            get { return _af2_a; }
            set { _af2_a = value; }
        }

        public double af2_b
        {
            get { return _af2_b; }
            set { _af2_b = value; }
        }

        public double bgd_a
        {
            get { return _bgd_a; }
            set { _bgd_a = value; }
        }

        public double bgd_b
        {
            get { return _bgd_b; }
            set { _bgd_b = value; }
        }

        public double cic
        {
            get { return _cic; }
            set { _cic = value; }
        }

        /// <summary>
        /// A full byte is read and written here. The class does not restrict it to particular
        /// values.
        /// </summary>
        public byte clk_loaded
        {
            get { return _clk_loaded; }
            set { _clk_loaded = value; }
        }

        public double crc
        {
            get { return _crc; }
            set { _crc = value; }
        }

        public double crs
        {
            get { return _crs; }
            set { _crs = value; }
        }

        public double cuc
        {
            get { return _cuc; }
            set { _cuc = value; }
        }

        public double cus
        {
            get { return _cus; }
            set { _cus = value; }
        }

        public double deltan
        {
            get { return _deltan; }
            set { _deltan = value; }
        }

        public double eccent
        {
            get { return _eccent; }
            set { _eccent = value; }
        }

        /// <summary>
        /// Exposed as a raw ushort. Any packing inside it is left to callers.
        /// </summary>
        public ushort hsdvs
        {
            get { return _hsdvs; }
            set { _hsdvs = value; }
        }

        public double idot
        {
            get { return _idot; }
            set { _idot = value; }
        }

        public ushort iodnav
        {
            get { return _iodnav; }
            set { _iodnav = value; }
        }

        public ushort iodnav_a
        {
            get { return _iodnav_a; }
            set { _iodnav_a = value; }
        }

        public ushort iodnav_b
        {
            get { return _iodnav_b; }
            set { _iodnav_b = value; }
        }

        public double isub0
        {
            get { return _isub0; }
            set { _isub0 = value; }
        }

        public double msub0
        {
            get { return _msub0; }
            set { _msub0 = value; }
        }

        public double omega
        {
            get { return _omega; }
            set { _omega = value; }
        }

        public double omegadot
        {
            get { return _omegadot; }
            set { _omegadot = value; }
        }

        public byte satelliteID
        {
            get { return _satelliteID; }
            set { _satelliteID = value; }
        }

        public byte sisa
        {
            get { return _sisa; }
            set { _sisa = value; }
        }

        public double sqrta
        {
            get { return _sqrta; }
            set { _sqrta = value; }
        }

        /// <summary>
        /// Read first from the stream, but this class never branches on it. The same layout is used
        /// whatever value it holds.
        /// </summary>
        public byte subType
        {
            get { return _subType; }
            set { _subType = value; }
        }

        public uint toc_a
        {
            get { return _toc_a; }
            set { _toc_a = value; }
        }

        /// <summary>
        /// Independent of toc_a; the two blocks are never compared or merged here.
        /// </summary>
        public uint toc_b
        {
            get { return _toc_b; }
            set { _toc_b = value; }
        }

        public int toe
        {
            get { return _toe; }
            set { _toe = value; }
        }

        public int tow
        {
            get { return _tow; }
            set { _tow = value; }
        }

        /// <summary>
        /// Read as an unsigned 16-bit value immediately after the two leading bytes.
        /// </summary>
        public ushort week
        {
            get { return _week; }
            set { _week = value; }
        }

        #endregion
    }
}
