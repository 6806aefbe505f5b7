#pragma warning disable

using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// An autolog measurement having four or five items appended as needed.
    /// </summary>
    public class CdatType19_5 : CdatRecord
    {
        /// <summary>
        /// Creates the CDAT record.
        /// </summary>
        public CdatType19_5() : base((datType)19, 5) {
        }

        /// <summary>
        /// Returns the number of bytes in the CDAT record.
        /// </summary>
        public override int bufferedSize()
        {
            // Two bytes of GPS week plus an eight-byte double.
            return 10;
        }

        /// <summary>
        /// Reads the contents of the CDAT record from the input stream.
        /// </summary>
        /// <param name="inStream">Input stream.</param>
        public override void readFromStream(BinaryReader inStream)
        {
            // Unlike the other autolog records, this one stores the week and not a mark ID, and
            // the week comes first.
            gpsWeek = inStream.ReadUInt16();
            // Milliseconds in the stream become seconds here; for example, 86400000.0 reads as
            // 86400.0.
            gpsTimeOfWeek = inStream.ReadDouble()/1000.0;
        }

        /// <summary>
        /// Writes the CDAT record to the output stream.
        /// </summary>
        /// <param name="outStream">Output stream.</param>
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(gpsWeek);
            // Multiplying back by 1000 restores the millisecond value the reader divided out.
            outStream.Write(gpsTimeOfWeek*1000.0);
        }

        /// <summary>
        /// GPS time of week in seconds (stored in the stream in milliseconds).
        /// </summary>
        public double gpsTimeOfWeek
        {
            get
            {
                return gpsTimeOfWeekCalc;
            }
            set
            {
                gpsTimeOfWeekCalc = value;
            }

        }

        /// <summary>
        /// GPS week number.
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

        private double gpsTimeOfWeekCalc;
        private ushort gpsWeekCalc;
    }
}
