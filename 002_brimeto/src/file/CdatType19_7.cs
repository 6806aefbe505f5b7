#pragma warning disable

using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// An autolog measurement with no auxillary Heights.
    /// </summary>
    public class CdatType19_7 : CdatRecord
    {
        /// <summary>
        /// Creates the CDAT record.
        /// </summary>
        public CdatType19_7() : base((datType)19, 7) {
        }

        /// <summary>
        /// Returns the number of bytes in the CDAT record.
        /// </summary>
        public override int bufferedSize()
        {
            // One port byte, two bytes of mark ID and an eight-byte double, which is one byte more
            // than the portless record.
            return 11;
        }

        /// <summary>
        /// Reads the contents of the CDAT record from the input stream.
        /// </summary>
        /// <param name="inStream">Input stream.</param>
        public override void readFromStream(BinaryReader inStream)
        {
            // The port byte leads the record, and it must be read first for the following fields
            // to line up.
            portCalc = inStream.ReadByte();
            markIDCalc = inStream.ReadUInt16();
            // Milliseconds in the stream are converted to seconds, so 2500.0 reads as 2.5.
            gpsTimeCalc = inStream.ReadDouble() / 1000.0;
        }

        /// <summary>
        /// Writes the CDAT record to the output stream.
        /// </summary>
        /// <param name="outStream">Output stream.</param>
        public override void writeToStream(BinaryWriter outStream)
        {
            // Written in the same order as read: port, mark ID, then time in milliseconds.
            outStream.Write(portCalc);
            outStream.Write(markIDCalc);
            outStream.Write(gpsTimeCalc * 1000.0);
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
        /// Receiver port the observation came from.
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
