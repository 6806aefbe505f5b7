/*
 * Converts one fixed-length binary record, tagged with type 28 and subtype 13, between in-memory
 * fields and a binary stream; the record holds small integer fields followed by nineteen doubles
 * and a final int. readFromStream fills every field from a BinaryReader, and writeToStream emits
 * the same fields in the same order, so a record written and read back gives the same values.
 * bufferedSize reports the 177 bytes these two methods move. The public properties let callers
 * read or replace any field between those calls, with no checks.
 */
namespace brimeto.file {

    using System;
    using System.IO; 

    
    /// <summary>
    /// Overrides the size and stream methods of CdatRecord. Until readFromStream or a setter
    /// assigns them, every field holds the default zero, and writeToStream will emit those zeros.
    /// </summary>
    public class CdatType28_13 : CdatRecord {

        private double _af0;

        private double _af1;

        private double _af2;

        private double _cic;

        private double _cis;

        private double _crc;

        private double _crs;

        private double _cuc;

        private double _cus;

        private double _deltan;

        private double _eccent;

        /// <summary>
        /// Stored as a signed 32-bit int, taking four bytes, and it is the last value in the
        /// record.
        /// </summary>
        private int _flags;

        private double _idot;

        private ushort _iodc;

        /// <summary>
        /// Only one byte wide, while _iodc next to it in the layout is a two-byte ushort.
        /// </summary>
        private byte _iode;

        private double _isub0;

        private double _msub0;

        private double _omega;

        private double _omegadot;

        private double _omegasub0;

        /// <summary>
        /// Kept as a field so a read-then-write round trip puts back whatever byte sat at offset 7,
        /// instead of writing a fixed value.
        /// </summary>
        private byte _reserved;

        private byte _satelliteID;

        private byte _source;

        private double _sqrta;

        private byte _subType;

        private double _tgd1;

        private uint _toc;

        private uint _toe;

        private uint _tow;

        private ushort _week;
        
        /// <summary>
        /// Enum.ToObject turns the raw byte 28 into a datType value even if 28 is not a named
        /// member. The base constructor gets that value and subtype 13.
        /// </summary>
        public CdatType28_13() : 
                base(((brimeto.file.datType)(Enum.ToObject(typeof(datType), ((byte)(28))))), ((byte)(13))) {
        }
        
        /// <summary>
        /// The sum of the field widths: seven single- and two-byte fields take 9 bytes, three uints
        /// take 12, nineteen doubles take 152, and one int takes 4, so 9 + 12 + 152 + 4 = 177. The
        /// number must change whenever a field is added or removed in the read and write methods.
        /// </summary>
        public override int bufferedSize() {
            return 177;
        }
        
        /// <summary>
        /// Reads fields one after another with no padding, in BinaryReader's little-endian order.
        /// The order must match writeToStream exactly, or every later field shifts. A stream that
        /// ends early throws EndOfStreamException, and fields read before that point keep their new
        /// values.
        /// </summary>
        public override void readFromStream(BinaryReader inStream) {
            // Stores the subtype byte from the stream as given, without comparing it to the 13
            // passed to the base constructor.
            _subType = inStream.ReadByte();
            _satelliteID = inStream.ReadByte();
            _source = inStream.ReadByte();
            _week = inStream.ReadUInt16();
            _iodc = inStream.ReadUInt16();
            _reserved = inStream.ReadByte();
            _iode = inStream.ReadByte();
            _tow = inStream.ReadUInt32();
            _toc = inStream.ReadUInt32();
            _toe = inStream.ReadUInt32();
            // The first double starts at byte offset 21, after 9 bytes of small fields and 12
            // bytes of uints.
            _tgd1 = inStream.ReadDouble();
            _af2 = inStream.ReadDouble();
            _af1 = inStream.ReadDouble();
            _af0 = inStream.ReadDouble();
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
            // Starts at offset 21 + 19 × 8 = 173 and ends the 177-byte record.
            _flags = inStream.ReadInt32();
        }
        
        /// <summary>
        /// Mirrors readFromStream field for field. Each Write overload is chosen by the field's
        /// declared type, so a field's width depends on that type: changing _week from ushort to
        /// int would make the record 179 bytes and break the fixed size.
        /// </summary>
        public override void writeToStream(BinaryWriter outStream) {
            outStream.Write(_subType);
            outStream.Write(_satelliteID);
            outStream.Write(_source);
            outStream.Write(_week);
            outStream.Write(_iodc);
            outStream.Write(_reserved);
            outStream.Write(_iode);
            outStream.Write(_tow);
            outStream.Write(_toc);
            outStream.Write(_toe);
            outStream.Write(_tgd1);
            outStream.Write(_af2);
            outStream.Write(_af1);
            outStream.Write(_af0);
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
            // The last write; at this point exactly bufferedSize() bytes have been written for
            // this record.
            outStream.Write(_flags);
        }
        
        public double af0 {
            get {
                return this._af0;
            }
            set {
                this._af0 = value;
            }
        }
        
        public double af1 {
            get {
                return this._af1;
            }
            set {
                this._af1 = value;
            }
        }
        
        public double af2 {
            get {
                return this._af2;
            }
            set {
                this._af2 = value;
            }
        }
        
        public double cic {
            get {
                return this._cic;
            }
            set {
                this._cic = value;
            }
        }
        
        public double cis {
            get {
                return this._cis;
            }
            set {
                this._cis = value;
            }
        }
        
        public double crc {
            get {
                return this._crc;
            }
            set {
                this._crc = value;
            }
        }
        
        public double crs {
            get {
                return this._crs;
            }
            set {
                this._crs = value;
            }
        }
        
        public double cuc {
            get {
                return this._cuc;
            }
            set {
                this._cuc = value;
            }
        }
        
        public double cus {
            get {
                return this._cus;
            }
            set {
                this._cus = value;
            }
        }
        
        public double deltan {
            get {
                return this._deltan;
            }
            set {
                this._deltan = value;
            }
        }
        
        public double eccent {
            get {
                return this._eccent;
            }
            set {
                this._eccent = value;
            }
        }
        
        /// <summary>
        /// Like every property here, it gets and sets the backing field directly, and the value
        /// reaches the stream only when writeToStream next runs.
        /// </summary>
        public int flags {
            get {
                return this._flags;
            }
            set {
                this._flags = value;
            }
        }
        
        public double idot {
            get {
                return this._idot;
            }
            set {
                this._idot = value;
            }
        }
        
        public ushort iodc {
            get {
                return this._iodc;
            }
            set {
                this._iodc = value;
            }
        }
        
        public byte iode {
            get {
                return this._iode;
            }
            set {
                this._iode = value;
            }
        }
        
        public double isub0 {
            get {
                return this._isub0;
            }
            set {
                this._isub0 = value;
            }
        }
        
        public double msub0 {
            get {
                return this._msub0;
            }
            set {
                this._msub0 = value;
            }
        }
        
        public double omega {
            get {
                return this._omega;
            }
            set {
                this._omega = value;
            }
        }
        
        public double omegadot {
            get {
                return this._omegadot;
            }
            set {
                this._omegadot = value;
            }
        }
        
        public double omegasub0 {
            get {
                return this._omegasub0;
            }
            set {
                this._omegasub0 = value;
            }
        }
        
        /// <summary>
        /// Exposes the byte that is kept for round trips, so a caller can change what goes out at
        /// offset 7.
        /// </summary>
        public byte reserved {
            get {
                return this._reserved;
            }
            set {
                this._reserved = value;
            }
        }
        
        public byte satelliteID {
            get {
                return this._satelliteID;
            }
            set {
                this._satelliteID = value;
            }
        }
        
        public byte source {
            get {
                return this._source;
            }
            set {
                this._source = value;
            }
        }
        
        public double sqrta {
            get {
                return this._sqrta;
            }
            set {
                this._sqrta = value;
            }
        }
        
        /// <summary>
        /// Changing it alters only the first byte that is written. The subtype given to the base
        /// constructor stays 13.
        /// </summary>
        public byte subType {
            get {
                return this._subType;
            }
            set {
                this._subType = value;
            }
        }
        
        public double tgd1 {
            get {
                return this._tgd1;
            }
            set {
                this._tgd1 = value;
            }
        }
        
        public uint toc {
            get {
                return this._toc;
            }
            set {
                this._toc = value;
            }
        }
        
        public uint toe {
            get {
                return this._toe;
            }
            set {
                this._toe = value;
            }
        }
        
        public uint tow {
            get {
                return this._tow;
            }
            set {
                this._tow = value;
            }
        }
        
        /// <summary>
        /// Any ushort from 0 to 65535 is accepted and written as two bytes at offsets 3 and 4.
        /// </summary>
        public ushort week {
            get {
                return this._week;
            }
            set {
                this._week = value;
            }
        }
    }
}
