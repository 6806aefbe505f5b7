/*
 * Holds a record whose stored payload is free ASCII text and decodes that text into weather and
 * tilt readings. Only the raw bytes are written or read. The readings and their two flags are
 * recomputed by clearOmit whenever the bytes change, through either the met3Message setter or
 * readFromStream. The setter also keeps header.len1 equal to the header size plus the payload
 * size, and readFromStream uses that value to know how many bytes follow. Both GPS week values are
 * set from outside and never parsed from the text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace brimeto.file
{

    public class CdatType16_254 : CdatRecord
    {
        public CdatType16_254() : base(datType.t16, (byte)254)
        {
        }

        public int gpsWeek
        {
            get { return gpsWeek_; }
            set { gpsWeek_ = value; }
        }

        public bool haveMet
        {
            get { return haveMet_; }
        }

        public bool haveTilt
        {
            get { return haveTilt_; }
        }

        public short humidity
        {
            get { return humidity_; }
        }

        public string met3Message
        {
            get
            {
                string s = "";
                // Only printable ASCII (32 to 126) survives, so control bytes and bytes above 126
                // are dropped from the returned text.
                foreach (byte b in met3MessageBytes)
                {
                    if (b >= 32 && b < 127)
                        s += Convert.ToChar(b);
                }
                return s;
            }

            set
            {
                Encoding asciiEncoding = Encoding.ASCII;
                // Text over 251 characters is cut to its first 250, so 300 becomes 250 while
                // exactly 251 is kept. Encoding.ASCII turns non-ASCII characters into '?'.
                if (value.Length > 251)
                    value = value.Remove(250);
                // convert string to byte buffer
                met3MessageBytes = asciiEncoding.GetBytes(value);
                // Convert.ToByte throws OverflowException if header plus text passes 255, so the
                // whole record must fit a one-byte length.
                header.len1 = Convert.ToByte(header.bufferedSize() + this.bufferedSize());
                clearOmit();
            }

        }

        public short pressure
        {
            get { return pressure_; }
        }

        public short tempDryBulb
        {
            get { return tempDryBulb_; }
        }

        public short tempWetBulb
        {
            get { return tempWetBulb_; }
        }

        public double tiltEast
        {
            get { return tiltEast_; }
        }

        public int tiltGPSWeek
        {
            get { return tiltGPSWeek_; }
            set { tiltGPSWeek_ = value; }
        }

        public double tiltNorth
        {
            get { return tiltNorth_; }
        }

        public double tiltTemp
        {
            get { return tiltTemp_; }
        }

        public double tiltTimeOfWeek
        {
            get { return tiltTimeOfWeek_; }
        }

        public double timeOfWeek
        {
            get { return timeOfWeek_; }
        }

        public uint weatherCode
        {
            get { return weatherCode_; }
        }

        /// <summary>
        /// Counts only the payload. The header's own size is added separately where len1 is
        /// computed.
        /// </summary>
        public override int bufferedSize()
        {
            return met3MessageBytes.Length;
        }

        public override void readFromStream(BinaryReader inStream)
        {
            // The header must already be read, since len1 minus the header size gives the payload
            // length. ReadBytes can return fewer bytes at end of stream.
            met3MessageBytes = inStream.ReadBytes(header.len1 - header.bufferedSize());
            clearOmit();
        }

        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(met3MessageBytes);
        }

        /// <summary>
        /// Parses the message text into the met and tilt values. The text holds sentences split
        /// by ';', each a comma list:
        ///   MET,timeOfWeek,pressure,dryBulb,wetBulb,humidity,weatherCode
        ///     (seconds of week, mbar, degrees C, degrees C, percent, code)
        ///   TILT,timeOfWeek,north,east,temperature
        ///     (seconds of week, degrees, degrees, degrees C)
        /// The values are kept in the units the met and aux epochs read: pressure and humidity in
        /// tenths, temperatures in hundredths. A sentence that does not parse is skipped, so its
        /// flag stays false unless another sentence of that kind parses.
        /// </summary>
        private void clearOmit()
        {
            // Only the flags are reset. Values from an earlier parse remain, but a false flag
            // marks them as not coming from the current text.
            haveMet_ = false;
            haveTilt_ = false;
            foreach (string sentence in met3Message.Split(';'))
            {
                string[] fields = sentence.Split(',');
                // Values sit one index below their fields. A sentence with no comma, such as an
                // empty one, gives an empty array, stays parsed, and matches neither kind.
                double[] values = new double[fields.Length - 1];
                bool parsed = true;
                for (int i = 1; i < fields.Length; i++)
                {
                    // With &=, one bad field rejects the whole sentence, though every field is
                    // still tried.
                    parsed &= double.TryParse(fields[i].Trim(), NumberStyles.Float, m_provider, out values[i - 1]);
                }
                if (!parsed)
                {
                    continue;
                }
                if (fields[0].Trim() == "MET" && values.Length == 6)
                {
                    timeOfWeek_ = values[0];
                    // For example, "MET,1000,1013.25,20.5,15.25,65.3,3" gives pressure 10132
                    // (Convert rounds 10132.5 to even), dry 2050, wet 1525 and humidity 653. A
                    // later MET sentence overwrites these.
                    pressure_ = Convert.ToInt16(values[1] * 10.0);
                    tempDryBulb_ = Convert.ToInt16(values[2] * 100.0);
                    tempWetBulb_ = Convert.ToInt16(values[3] * 100.0);
                    humidity_ = Convert.ToInt16(values[4] * 10.0);
                    // Rounds to the nearest integer. A negative code throws OverflowException.
                    weatherCode_ = Convert.ToUInt32(values[5]);
                    haveMet_ = true;
                }
                else if (fields[0].Trim() == "TILT" && values.Length == 4)
                {
                    tiltTimeOfWeek_ = values[0];
                    tiltNorth_ = values[1];
                    tiltEast_ = values[2];
                    // Tilt temperature stays a double but is scaled to hundredths like the met
                    // temperatures.
                    tiltTemp_ = values[3] * 100.0;
                    haveTilt_ = true;
                }
            }
        }

        private int gpsWeek_;
        private bool haveMet_;
        private bool haveTilt_;
        private short humidity_;
        byte[] met3MessageBytes;
        private short pressure_;
        private short tempDryBulb_;
        private short tempWetBulb_;
        private double tiltEast_;
        private int tiltGPSWeek_;
        private double tiltNorth_;
        private double tiltTemp_;
        private double tiltTimeOfWeek_;
        private double timeOfWeek_;
        private uint weatherCode_;

    }
}
