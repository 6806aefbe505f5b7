/*
 * Reads and writes one binary record holding a GPS week, a time of week and a counted list of
 * diagnostics, each a one-byte id paired with a double. readFromStream and writeToStream use the
 * same field order, and bufferedSize gives that layout's byte length for the current count.
 */
namespace brimeto.file {

	using System.IO;
    using System.Runtime.CompilerServices;

	public class CdatType40 : CdatRecord {
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override int bufferedSize() {
			// Two bytes for the week, four for the time of week and one for the count make 7; each
			// diagnostic adds one id byte and eight double bytes, so 3 diagnostics give 7 + 3 + 24
			// = 34.
			return 7 + nDiagnostics + nDiagnostics * 8;
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void readFromStream( BinaryReader inStream) {
            byte i;

            _gpsWeek = inStream.ReadInt16();
			_gpsTimeOfWeek = inStream.ReadInt32();
			_nDiagnostics = inStream.ReadByte();
			// Array.Resize creates the arrays on the first read and resizes them to the new count
			// on later reads.
			System.Array.Resize(ref _id, nDiagnostics);
			System.Array.Resize(ref _diagnostic, nDiagnostics);
			for (i=0; i<nDiagnostics; i++) {
				id[i] = inStream.ReadByte();
				diagnostic[i] = inStream.ReadDouble();
			}
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream) {
            byte i;

            outStream.Write(gpsWeek);
			outStream.Write(gpsTimeOfWeek);
			outStream.Write(nDiagnostics);
			for (i=0; i<nDiagnostics; i++) {
				outStream.Write(id[i]);
				outStream.Write(diagnostic[i]);
			}
		}
		public short gpsWeek {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _gpsWeek; }
		}
		public int gpsTimeOfWeek {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _gpsTimeOfWeek; }
		}
		public byte nDiagnostics {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nDiagnostics; }
		}
		public byte[] id {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _id; }
		}

        public double[] diagnostic {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _diagnostic; }
        }

        //#######################################
        // private fields
        //#######################################

        private double[] _diagnostic;
		private int _gpsTimeOfWeek;
		private short _gpsWeek;
		private byte[] _id;
		private byte _nDiagnostics;

	}

}
