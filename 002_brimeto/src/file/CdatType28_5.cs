namespace brimeto.file {
    using System.IO;
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// One record of type 28, subtype 5, with a fixed 177-byte body. readFromStream and
    /// writeToStream must mirror each other field for field, and bufferedSize must equal the total
    /// they move.
    /// </summary>
    public class CdatType28_5 : CdatRecord {
        
        private double _af0; // (af0) Approximate time of week the data was produced 
        
        private double _af1; // (af1) Estimated offset of clock versus GPS time 
        
        private double _af2; // (af2) Estimated drift of clock versus GPS time 
        
        private double _cic; // (cic) Term multiplying the cosine of twice the argument of latitude in computing the correction to the argument of latitude 
        
        private double _cis; // (cis) Term multiplying the sine of twice the argument of latitude in computing the correction to the argument of latitude 
        
        private double _crc; // (crc) Term multiplying the cosine of twice the orbit radius in computing the corrections to the orbit radius 
        
        private double _crs; // (crs) Term multiplying the sine of twice the orbit radius in computing the corrections to the orbital radius 
        
        private double _cuc; // (cuc) Term multiplying the cosine of twice the argument of latitude in computing the correction to the argument of latitude 
        
        private double _cus; // (cus) Term multiplying the sine of twice the argument of latitude in computing the correction to the argument of latitude 
        
        private double _deltan; // (deltan) Mean mean motion difference from computed value 
        
        private double _eccent; // (eccent) Eccentricity of satellite orbit 
        
        /// <summary>
        /// Kept as a signed four-byte int; its bits are passed through without being interpreted
        /// here.
        /// </summary>
        private int _flags; // (flags) Bits to signal whether or not the load has been pre-adjusted for SA and AS; also bad data indicator based on signals from the satellites 
        
        private double _idot; // (idot) Rate of change of inclination angle 
        
        private ushort _iodc; // (iodc) Issue of data clock. Ephemeris data updated when clock is updated 
        
        private byte _iode; // (iode) Issue of data ephemeris. Ephemeris data updated when ephemeris is updated 
        
        private double _isub0; // (isub0) Mean inclination angle at reference time 
        
        private double _msub0; // (msub0) Mean anomaly of reference time 
        
        private double _omega; // (omega) Argument of perigee 
        
        private double _omegadot; // (omegadot) Rate of right ascension 
        
        private double _omegasub0; // (omegasub0) Right ascension at weekly epoch 
        
        private byte _reserved; // (reserved) Unused 
        
        private byte _satelliteID; // (satelliteID) In system channel number format 
        
        private byte _source; // (source) Source of ephemeris (see emphemeris source table later in this document) 
        
        private double _sqrta; // (sqrta) Square Root of the Semi-Major Axis 
        
        private byte _subType; // (subType) Source of ephemeris (see Sub-type Definitions in 30_2 Differential correction values) 
        
        private double _tgd1; // (tgd1) Link correction applied to the navigational satellite by the control segment 
        
        /// <summary>
        /// The value is kept exactly as read, so any scaling has to be applied by whoever uses it.
        /// </summary>
        private uint _toc; // (toc) Clock data reference time of week (scale factor 16) 
        
        /// <summary>
        /// Kept exactly as read, with no scaling applied in this class.
        /// </summary>
        private uint _toe; // (toe) Ephemeris reference time (scale factor 16) 
        
        private uint _tow; // (tow) Time tag of this record within the week 
        
        private ushort _week; // (week) Current week number 
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CdatType28_5() : 
                base(((brimeto.file.datType)(28)), 5) {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int bufferedSize() {
            // The 177 bytes are the sum of the fields in readFromStream: three single bytes (3),
            // week and iodc at two bytes each (7), reserved and iode (9), tow, toc and toe at four
            // bytes each (21), nineteen eight-byte doubles from tgd1 through idot (173), and the
            // four-byte flags (177). Any field added, removed or resized in the read and write
            // methods must change this number too, or callers that size buffers or skip records by
            // it will fall out of step with the stream.
            return 177;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void readFromStream(System.IO.BinaryReader inStream) {
            // The first nine bytes hold single-byte and two-byte fields packed with no padding.
            // subType, satelliteID and source take bytes 0 to 2, week takes bytes 3 and 4, and
            // iodc takes bytes 5 and 6.
            this._subType = inStream.ReadByte();
            this._satelliteID = inStream.ReadByte();
            this._source = inStream.ReadByte();
            this._week = inStream.ReadUInt16();
            this._iodc = inStream.ReadUInt16();
            // reserved is read and kept rather than skipped, so writeToStream can put back exactly
            // the byte it found.
            this._reserved = inStream.ReadByte();
            // iode is a single byte in this layout even though iodc just above takes two.
            this._iode = inStream.ReadByte();
            // The three time fields are unsigned four-byte values at bytes 9, 13 and 17. They are
            // stored as they come, with no scaling applied here.
            this._tow = inStream.ReadUInt32();
            this._toc = inStream.ReadUInt32();
            this._toe = inStream.ReadUInt32();
            // From byte 21 to byte 172 come nineteen doubles in a row, eight bytes each. Their
            // order here does not follow the order of the field declarations, so match by the read
            // order and not by the order the fields are declared.
            this._tgd1 = inStream.ReadDouble();
            this._af2 = inStream.ReadDouble();
            this._af1 = inStream.ReadDouble();
            this._af0 = inStream.ReadDouble();
            this._crs = inStream.ReadDouble();
            this._deltan = inStream.ReadDouble();
            this._msub0 = inStream.ReadDouble();
            this._cuc = inStream.ReadDouble();
            this._eccent = inStream.ReadDouble();
            this._cus = inStream.ReadDouble();
            this._sqrta = inStream.ReadDouble();
            this._cic = inStream.ReadDouble();
            this._omegasub0 = inStream.ReadDouble();
            this._cis = inStream.ReadDouble();
            this._isub0 = inStream.ReadDouble();
            this._crc = inStream.ReadDouble();
            this._omega = inStream.ReadDouble();
            this._omegadot = inStream.ReadDouble();
            this._idot = inStream.ReadDouble();
            // flags is the only signed integer in the record, the last four bytes, 173 to 176.
            this._flags = inStream.ReadInt32();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void writeToStream(System.IO.BinaryWriter outStream) {
            // byte fields pick the one-byte Write overload, keeping the first three bytes as
            // single bytes.
            outStream.Write(this._subType);
            outStream.Write(this._satelliteID);
            outStream.Write(this._source);
            // week and iodc are ushort, so each writes two bytes, matching ReadUInt16.
            outStream.Write(this._week);
            outStream.Write(this._iodc);
            // reserved is written back as it was read, so an unused byte that held something
            // survives the round trip.
            outStream.Write(this._reserved);
            outStream.Write(this._iode);
            // tow, toc and toe are uint, so each writes four bytes, matching ReadUInt32.
            outStream.Write(this._tow);
            outStream.Write(this._toc);
            outStream.Write(this._toe);
            // The nineteen doubles must stay in the same order as in readFromStream.
            outStream.Write(this._tgd1);
            outStream.Write(this._af2);
            outStream.Write(this._af1);
            outStream.Write(this._af0);
            outStream.Write(this._crs);
            outStream.Write(this._deltan);
            outStream.Write(this._msub0);
            outStream.Write(this._cuc);
            outStream.Write(this._eccent);
            outStream.Write(this._cus);
            outStream.Write(this._sqrta);
            outStream.Write(this._cic);
            outStream.Write(this._omegasub0);
            outStream.Write(this._cis);
            outStream.Write(this._isub0);
            outStream.Write(this._crc);
            outStream.Write(this._omega);
            outStream.Write(this._omegadot);
            outStream.Write(this._idot);
            // flags is int, so it writes four bytes, matching ReadInt32 and ending the record at
            // byte 177.
            outStream.Write(this._flags);
        }
        
        // Approximate time of week the data was produced
        public double af0 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._af0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._af0 = value;
            }
        }
        
        // Estimated offset of clock versus GPS time
        public double af1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._af1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._af1 = value;
            }
        }
        
        // Estimated drift of clock versus GPS time
        public double af2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._af2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._af2 = value;
            }
        }
        
        // Term multiplying the cosine of twice the argument of latitude in computing the correction to the argument of latitude
        public double cic {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._cic;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._cic = value;
            }
        }
        
        // Term multiplying the sine of twice the argument of latitude in computing the correction to the argument of latitude
        public double cis {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._cis;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._cis = value;
            }
        }
        
        // Term multiplying the cosine of twice the orbit radius in computing the corrections to the orbit radius
        public double crc {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._crc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._crc = value;
            }
        }
        
        // Term multiplying the sine of twice the orbit radius in computing the corrections to the orbital radius
        public double crs {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._crs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._crs = value;
            }
        }
        
        // Term multiplying the cosine of twice the argument of latitude in computing the correction to the argument of latitude
        public double cuc {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._cuc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._cuc = value;
            }
        }
        
        // Term multiplying the sine of twice the argument of latitude in computing the correction to the argument of latitude
        public double cus {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._cus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._cus = value;
            }
        }
        
        // Mean mean motion difference from computed value
        public double deltan {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._deltan;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._deltan = value;
            }
        }
        
        // Eccentricity of satellite orbit
        public double eccent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._eccent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._eccent = value;
            }
        }
        
        // Bits to signal whether or not the load has been pre-adjusted for SA and AS; also bad data indicator based on signals from the satellites
        public int flags {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._flags;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._flags = value;
            }
        }
        
        // Rate of change of inclination angle
        public double idot {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._idot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._idot = value;
            }
        }
        
        // Issue of data clock. Ephemeris data updated when clock is updated
        public ushort iodc {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._iodc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._iodc = value;
            }
        }
        
        // Issue of data ephemeris. Ephemeris data updated when ephemeris is updated
        public byte iode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._iode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._iode = value;
            }
        }
        
        // Mean inclination angle at reference time
        public double isub0 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._isub0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._isub0 = value;
            }
        }
        
        // Mean anomaly of reference time
        public double msub0 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._msub0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._msub0 = value;
            }
        }
        
        // Argument of perigee
        public double omega {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._omega;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._omega = value;
            }
        }
        
        // Rate of right ascension
        public double omegadot {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._omegadot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._omegadot = value;
            }
        }
        
        // Right ascension at weekly epoch
        public double omegasub0 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._omegasub0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._omegasub0 = value;
            }
        }
        
        // Unused
        public byte reserved {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._reserved;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._reserved = value;
            }
        }
        
        // In system channel number format
        public byte satelliteID {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._satelliteID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._satelliteID = value;
            }
        }
        
        // Source of ephemeris (see emphemeris source table later in this document)
        public byte source {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._source;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._source = value;
            }
        }
        
        // Square Root of the Semi-Major Axis
        public double sqrta {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._sqrta;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._sqrta = value;
            }
        }
        
        // Source of ephemeris (see Sub-type Definitions in 30_2 Differential correction values)
        public byte subType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._subType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._subType = value;
            }
        }
        
        // Link correction applied to the navigational satellite by the control segment
        public double tgd1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._tgd1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._tgd1 = value;
            }
        }
        
        // Clock data reference time of week (scale factor 16)
        public uint toc {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._toc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._toc = value;
            }
        }
        
        // Ephemeris reference time (scale factor 16)
        public uint toe {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._toe;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._toe = value;
            }
        }
        
        // Time tag of this record within the week
        public uint tow {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._tow;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._tow = value;
            }
        }
        
        // Current week number
        public ushort week {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this._week;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._week = value;
            }
        }
    }
}
