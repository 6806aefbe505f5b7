using System;
using System.Text;
using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// This type 16, subtype 27 CDAT record represent the GPS message that contains primary antenna information.
    /// </summary>
    public class CdatType16_27 : CdatRecord
    {
        /// <summary>
        /// Buffered field of antenna serial number.
        /// </summary>
        private byte[] antennaSerialBuffer;
        /// <summary>
        /// Buffered field of antenna type.
        /// </summary>
        private byte[] antennaTypeBuffer;
        /// <summary>
        /// Buffered field of synchronized GPS time between the PC and the receiver Receiver Position.
        /// </summary>
        private byte[] gpsTimeBuffer;

        /// <summary>
        /// Retrieves the buffered size of this CDAT record.
        /// </summary>
        /// <returns>total number of bytes buffered in this CDAT record.</returns>
        public override int bufferedSize()
        {
            // 16 is the sum of the three fixed field widths, 6 + 2 + 8; change it if any field
            // width changes.
            return 16;
        }

        /// <summary>
        /// Reads all the attributes of this antenna information message from the specified input stream.
        /// </summary>
        /// <param name="inStream">input stream from which this record will read.</param>
        /// <exception cref="IOException">if this record cannot access the underlying I/O file.</exception>
        public override void readFromStream(System.IO.BinaryReader inStream)
        {
            // Field order on disk is time (6), type (2), serial (8); writeToStream must use the
            // same order or the file will not read back.
            gpsTimeBuffer = inStream.ReadBytes(6);
            antennaTypeBuffer = inStream.ReadBytes(2);
            antennaSerialBuffer = inStream.ReadBytes(8);
        }

        /// <summary>
        /// Writes all the attributes of this record into the specified output stream.
        /// </summary>
        /// <param name="outStream">output stream into which this record will write.</param>
        /// <exception cref="IOException">if this record cannot be written into the output stream.</exception>
        public override void writeToStream(System.IO.BinaryWriter outStream)
        {
            // Writes each buffer at whatever length it holds; the setters never resize, so a
            // record read from a full stream writes back 16 bytes.
            outStream.Write(gpsTimeBuffer);
            outStream.Write(antennaTypeBuffer);
            outStream.Write(antennaSerialBuffer);
        }

        /// <summary>
        /// Gets or sets antenna serial number.
        /// </summary>
        public string antennaSerial
        {
            get
            {
                string str = "";
                byte[] buffer = antennaSerialBuffer;
                for (int i = 0; i < buffer.Length; i++)
                {
                    byte c = buffer[i];
                    // Keeps only printable ASCII (32 to 126), so zero padding and control bytes
                    // vanish; a field of all zeros reads as an empty string.
                    if (c >= 32 && c < 127)
                    {
                        str = str + Convert.ToChar(c);
                    }
                }
                return str;
            }
            set
            {
                // Characters outside ASCII become one substitute byte each, so the byte count
                // still matches value.Length and the copy below stays in range.
                byte[] bytes = Encoding.ASCII.GetBytes(value);
                int length;
                // Truncates to the 8-byte field; for example "ABCDEFGHIJ" stores "ABCDEFGH". A
                // null value throws before the field is touched.
                if (value.Length < 8)
                {
                    length = value.Length;
                }
                else
                {
                    length = 8;
                }
                // Zeroes the whole field before copying, so a shorter new value leaves no bytes of
                // the old one behind; the zeros are then dropped by the getter.
                initializeArray(antennaSerialBuffer);
                for (int i = 0; i < length; i++)
                {
                    antennaSerialBuffer[i] = bytes[i];
                }
            }
        }

        /// <summary>
        /// Gets or sets antenna type.
        /// </summary>
        public string antennaType
        {
            get
            {
                string str = "";
                byte[] buffer = antennaTypeBuffer;
                for (int i = 0; i < buffer.Length; i++)
                {
                    byte c = buffer[i];
                    if (c >= 32 && c < 127)
                    {
                        str = str + Convert.ToChar(c);
                    }
                }
                return str;
            }
            set
            {
                byte[] bytes = Encoding.ASCII.GetBytes(value);
                // Same truncation for the 2-byte type field: "XYZ" stores "XY", "X" stores "X"
                // followed by one zero byte.
                int length = ((value.Length >= 2) ? 2 : value.Length);
                initializeArray(antennaTypeBuffer);
                for (int i = 0; i < length; i++)
                {
                    antennaTypeBuffer[i] = bytes[i];
                }
            }
        }

        /// <summary>
        /// Gets or sets GPS time of week (synchronized GPS time between the PC and the receiver Receiver Position).
        /// </summary>
        public string gpsTimeOfWeek
        {
            get
            {
                string str = "";
                byte[] buffer = gpsTimeBuffer;
                for (int i = 0; i < buffer.Length; i++)
                {
                    byte c = buffer[i];
                    if (c >= 32 && c < 127)
                    {
                        str = str + Convert.ToChar(c);
                    }
                }
                return str;
            }
            set
            {
                byte[] bytes = Encoding.ASCII.GetBytes(value);
                int length;
                // Time of week is held as text in 6 bytes; longer input keeps only its first 6
                // characters.
                if (value.Length < 6)
                {
                    length = value.Length;
                }
                else
                {
                    length = 6;
                }
                initializeArray(gpsTimeBuffer);
                for (int i = 0; i < length; i++)
                {
                    gpsTimeBuffer[i] = bytes[i];
                }
            }
        }

        /// <summary>
        /// Method used to initialize an array
        /// </summary>
        /// <param name="array">array to be initialized</param>
        internal static void initializeArray(object array)
        {
            // Takes object and casts to Array, so passing anything that is not an array throws
            // InvalidCastException; a null buffer fails here, before any copy.
            Array buffer = (Array)array;
            Array.Clear(buffer, 0, buffer.Length);
        }
    }
}
