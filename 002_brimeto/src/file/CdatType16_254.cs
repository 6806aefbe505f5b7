using System;
using System.IO;
using System.Text;

namespace brimeto.file
{

    public class CdatType16_254 : CdatRecord
    {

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
                // Only printable ASCII (32 to 126) is kept, so control bytes in the record are
                // dropped from the returned text.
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
                // Strings of 252 characters or more are cut to 250. A string of exactly 251 is
                // kept whole. A null value throws here.
                if (value.Length > 251)
                    value = value.Remove(250);
                // convert string to byte buffer
                met3MessageBytes = asciiEncoding.GetBytes(value);
                // len1 is a single byte, so Convert.ToByte throws OverflowException if the header
                // size plus message length exceeds 255. It must be set after the bytes are
                // replaced, because bufferedSize reads them.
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
        /// Only the message bytes are written. The other fields are never serialized.
        /// </summary>
        public override int bufferedSize()
        {
            return met3MessageBytes.Length;
        }

        public override void readFromStream(BinaryReader inStream)
        {
            // The header must already be read, since the message length is len1 minus the header
            // size. ReadBytes returns fewer bytes if the stream ends early.
            met3MessageBytes = inStream.ReadBytes(header.len1 - header.bufferedSize());
            clearOmit();
        }

        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(met3MessageBytes);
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
