#pragma warning disable

using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// Marks the position in the CDAT stream where a TCR type measurement was made.
    /// </summary>
    public class CdatType19_0 : CdatRecord
    {
        /// <summary>
        /// Creates the CDAT record.
        /// </summary>
        public CdatType19_0() : base((datType)19, 0) {
        }

        /// <summary>
        /// Returns the number of bytes in the CDAT record.
        /// </summary>
        public override int bufferedSize()
        {
            // Two bytes of mark ID plus an eight-byte double; the GPS week is not part of this
            // record.
            return 10;
        }

        /// <summary>
        /// Reads the contents of the CDAT record from the input stream.
        /// </summary>
        /// <param name="inStream">Input stream.</param>
        public override void readFromStream(BinaryReader inStream)
        {
            // Field order must match writeToStream: mark ID first, then time.
            markID = inStream.ReadUInt16();
            // Time is stored in milliseconds and held in seconds, so 345600000.0 in the stream
            // reads as 345600.0.
            gpsTime = inStream.ReadDouble()/1000.0;
        }

        /// <summary>
        /// Writes the CDAT record to the output stream.
        /// </summary>
        /// <param name="outStream">Output stream.</param>
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(markID);
            // Converting back to milliseconds keeps a read and rewrite round trip at the same
            // stream value.
            outStream.Write(gpsTime*1000.0);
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

        private double gpsTimeCalc;
        private ushort gpsWeekCalc;
        private ushort markIDCalc;
    }
}
