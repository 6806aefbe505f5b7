/*
 * Keeps a type-16 record body as raw bytes, sized from the header length minus the header size,
 * and writes them back unchanged.
 */
using brimeto.file;

namespace brimeto.file {
    public class CdatType16 : CdatRecord {
        // this generic record type will take any record of
        // type 16 with any subtype

        byte[] _rec;

        public CdatType16() : base(datType.t16) {
        }

        public byte[] record {
            get { return _rec; }
        }

        public override void readFromStream(System.IO.BinaryReader inStream) {
            // If len1 is less than the header size, the count is negative and ReadBytes throws; a
            // short stream yields fewer bytes.
            _rec = inStream.ReadBytes(header.len1 - header.bufferedSize());
        }

        public override void writeToStream(System.IO.BinaryWriter outStream) {
            outStream.Write(_rec);
        }

        public override int bufferedSize() {
            return _rec.Length;
        }
        
    }
}
