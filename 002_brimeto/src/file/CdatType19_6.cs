#pragma warning disable

using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// An autolog measurement with no auxillary or lat long heights.
    /// </summary>
    public class CdatType19_6 : CdatRecord
    {
        /// <summary>
        /// Creates the CDAT record.
        /// </summary>
        public CdatType19_6()
            : base((datType)19, 6)
        {
        }

        /// <summary>
        /// Returns the number of bytes in the CDAT record.
        /// </summary>
        public override int bufferedSize()
        {
            // Two bytes of mark ID plus an eight-byte double; the port is not stored.
            return 10;
        }

        /// <summary>
        /// Reads the contents of the CDAT record from the input stream.
        /// </summary>
        /// <param name="inStream">Input stream.</param>
        public override void readFromStream(BinaryReader inStream)
        {
            // This layout carries no port byte, so every record read from a stream is given port
            // 2. Any port value set later is lost on write, because writeToStream never writes it.
            port = 2;
            markID = inStream.ReadUInt16();
            // Milliseconds in the stream become seconds, so 1500.0 reads as 1.5.
            gpsTime = inStream.ReadDouble() / 1000.0;
        }

        /// <summary>
        /// Writes the CDAT record to the output stream.
        /// </summary>
        /// <param name="outStream">Output stream.</param>
        public override void writeToStream(BinaryWriter outStream)
        {
            // The output order must mirror readFromStream: mark ID, then time.
            outStream.Write(markID);
            outStream.Write(gpsTime * 1000.0);
        }

        /// <summary>
        /// GPS Seconds Of Week.
        /// </summary>
        public double gpsTime
        {
            get
            {
                return gpsTimeCalc;
            }
            set
            {
                gpsTimeCalc = value;
            }

        }

        /// <summary>
        /// GPS Week.
        /// </summary>
        public ushort gpsWeek
        {
            get
            {
                return gpsWeekCalc;
            }
            set
            {
                gpsWeekCalc = value;
            }

        }

        /// <summary>
        /// Mark Identifier.
        /// </summary>
        public ushort markID
        {
            get
            {
                return markIDCalc;
            }
            set
            {
                markIDCalc = value;
            }

        }

        /// <summary>
        /// For a dual port receiver, this indicates where the observation came from.
        /// </summary>
        public byte port
        {
            get
            {
                return portCalc;
            }
            set
            {
                portCalc = value;
            }

        }

        private double gpsTimeCalc;
        private ushort gpsWeekCalc;
        private ushort markIDCalc;
        private byte portCalc;
    }
}
