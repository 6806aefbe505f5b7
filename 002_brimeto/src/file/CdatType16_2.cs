/*
 * Subtype 2 of type 16 carries no body: reading and writing touch no bytes and its size is zero.
 */
using brimeto.file;

namespace brimeto.file {
    public class CdatType16_2 : CdatRecord {
        public CdatType16_2() : base(datType.t16,
                (byte)2) {
        }
        public override void readFromStream(System.IO.BinaryReader inStream) {
        }

        public override void writeToStream(System.IO.BinaryWriter outStream) {
        }

        public override int bufferedSize() {
            return 0;
        }
    }
}
