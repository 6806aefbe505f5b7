/*
CdatType15 - UTC conversion parameters
*/
using brimeto.file;

namespace brimeto.file {
    /// <summary>
    /// Holds one fixed 120-byte record body made of fourteen doubles followed by eight single
    /// bytes, and readFromStream and writeToStream walk the fields in the same order, so reading a
    /// body and writing it back reproduces it byte for byte.
    /// </summary>
    public class CdatType15 : CdatRecord {

        // Data per instance field
        double _a0;
        /// <summary>
        /// Fields are declared alphabetically, not in stream order; the stream order is the one in
        /// readFromStream, where _a1 comes before _a0.
        /// </summary>
        double _a1;
        double _alpha0;
        double _alpha1;
        double _alpha2;
        double _alpha3;
        double _beta0;
        double _beta1;
        double _beta2;
        double _beta3;
        byte _daysn;
        double _deltaTsubLS;
        double _deltaTsubLSF;
        double _ionoReportTime;
        /// <summary>
        /// The five reserved bytes are kept so that writeToStream puts back whatever was read;
        /// nothing else uses them.
        /// </summary>
        byte _reservedb1;
        byte _reservedb2;
        byte _reservedb3;
        byte _reservedb4;
        byte _reservedb5;
        double _tsub0T;
        byte _weeknsubLSF;
        byte _weeknsubT;

        /// <summary>
        /// Each property stores and returns its field with no range check; a value set here is what
        /// the next writeToStream emits.
        /// </summary>
        public double a0 {
            get {return _a0;}
            set {_a0 = value;}
        }
        public double a1 {
            get {return _a1;}
            set {_a1 = value;}
        }
        public double alpha0 {
            get {return _alpha0;}
            set {_alpha0 = value;}
        }
        public double alpha1 {
            get {return _alpha1;}
            set {_alpha1 = value;}
        }
        public double alpha2 {
            get {return _alpha2;}
            set {_alpha2 = value;}
        }
        public double alpha3 {
            get {return _alpha3;}
            set {_alpha3 = value;}
        }
        public double beta0 {
            get {return _beta0;}
            set {_beta0 = value;}
        }
        public double beta1 {
            get {return _beta1;}
            set {_beta1 = value;}
        }
        public double beta2 {
            get {return _beta2;}
            set {_beta2 = value;}
        }
        public double beta3 {
            get {return _beta3;}
            set {_beta3 = value;}
        }
        public byte daysn {
            get {return _daysn;}
            set {_daysn = value;}
        }
        public double deltaTsubLS {
            get {return _deltaTsubLS;}
            set {_deltaTsubLS = value;}
        }
        public double deltaTsubLSF {
            get {return _deltaTsubLSF;}
            set {_deltaTsubLSF = value;}
        }
        public double ionoReportTime {
            get {return _ionoReportTime;}
            set {_ionoReportTime = value;}
        }
        public byte reservedb1 {
            get {return _reservedb1;}
            set {_reservedb1 = value;}
        }
        public byte reservedb2 {
            get {return _reservedb2;}
            set {_reservedb2 = value;}
        }
        public byte reservedb3 {
            get {return _reservedb3;}
            set {_reservedb3 = value;}
        }
        public byte reservedb4 {
            get {return _reservedb4;}
            set {_reservedb4 = value;}
        }
        public byte reservedb5 {
            get {return _reservedb5;}
            set {_reservedb5 = value;}
        }
        public double tsub0T {
            get {return _tsub0T;}
            set {_tsub0T = value;}
        }
        public byte weeknsubLSF {
            get {return _weeknsubLSF;}
            set {_weeknsubLSF = value;}
        }
        public byte weeknsubT {
            get {return _weeknsubT;}
            set {_weeknsubT = value;}
        }

        // Creator
        public CdatType15() : base(datType.t15) {
        }

        // Class read/write
        public override void readFromStream(System.IO.BinaryReader inStream)
        {
            // read length bytes
            _alpha0 = inStream.ReadDouble();
            // BinaryReader.ReadDouble takes 8 little-endian bytes per field, so the eight alpha
            // and beta values fill the first 64 bytes; a short stream throws EndOfStreamException
            // and leaves the record partly filled.
            _alpha1 = inStream.ReadDouble();
            _alpha2 = inStream.ReadDouble();
            _alpha3 = inStream.ReadDouble();
            _beta0 = inStream.ReadDouble();
            _beta1 = inStream.ReadDouble();
            _beta2 = inStream.ReadDouble();
            _beta3 = inStream.ReadDouble();
            // _a1 is read before _a0; swapping these two lines would silently exchange the values
            // without changing the size.
            _a1 = inStream.ReadDouble();
            _a0 = inStream.ReadDouble();
            _tsub0T = inStream.ReadDouble();
            _deltaTsubLS = inStream.ReadDouble();
            _deltaTsubLSF = inStream.ReadDouble();
            _ionoReportTime = inStream.ReadDouble();
            // The week, leap-second week and day fields are single bytes read right after the 112
            // bytes of doubles.
            _weeknsubT = inStream.ReadByte();
            _weeknsubLSF = inStream.ReadByte();
            _daysn = inStream.ReadByte();
            // The reserved bytes are read even though unused, so that the stream ends up exactly
            // 120 bytes further on.
            _reservedb1 = inStream.ReadByte();
            _reservedb2 = inStream.ReadByte();
            _reservedb3 = inStream.ReadByte();
            _reservedb4 = inStream.ReadByte();
            _reservedb5 = inStream.ReadByte();
        }
        
        /// <summary>
        /// Must write the fields in exactly the order readFromStream reads them, or a written
        /// record will not read back into the same properties.
        /// </summary>
        public override void writeToStream(System.IO.BinaryWriter outStream)
        {
            // save length bytes
            outStream.Write(_alpha0);
            outStream.Write(_alpha1);
            outStream.Write(_alpha2);
            outStream.Write(_alpha3);
            outStream.Write(_beta0);
            outStream.Write(_beta1);
            outStream.Write(_beta2);
            outStream.Write(_beta3);
            // Mirrors the reader: _a1 goes out before _a0.
            outStream.Write(_a1);
            outStream.Write(_a0);
            outStream.Write(_tsub0T);
            outStream.Write(_deltaTsubLS);
            outStream.Write(_deltaTsubLSF);
            outStream.Write(_ionoReportTime);
            // BinaryWriter picks the one-byte overload because these fields are typed byte;
            // widening any of them would change the written length away from the 120 given by
            // bufferedSize.
            outStream.Write(_weeknsubT);
            outStream.Write(_weeknsubLSF);
            outStream.Write(_daysn);
            outStream.Write(_reservedb1);
            outStream.Write(_reservedb2);
            outStream.Write(_reservedb3);
            outStream.Write(_reservedb4);
            outStream.Write(_reservedb5);
        }

        /// <summary>
        /// 14 doubles of 8 bytes give 112, plus 8 single bytes gives 120; adding or retyping a
        /// field requires updating this number.
        /// </summary>
        public override int bufferedSize() {
            return 120;
        }

    }
}
