/*
 * Reads and writes one fixed-layout record of station details: a 50-byte name, an 8-byte antenna
 * height, a one-byte height code, an 8-byte station ID, a 16-byte code and variable-length
 * remarks. readFromStream must run first, because it allocates the fixed byte arrays that the
 * string setters clear and overwrite in place. The remarks length comes from the header's len1,
 * and the remarks setter recomputes len1, so the header and this record stay consistent in size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace brimeto.file
{
    public class CdatType16_3 : CdatRecord
    {
        private byte[] antennaHeightBytes;
        private byte[] cogoCodeBytes;
        private byte heightCodeByte;
        private byte[] remarksBytes;
        private byte[] stationIdBytes;
        private byte[] stationNameBytes;

        public override int bufferedSize()
        {
            // 82 + 1 is the 83 fixed bytes. Remarks are counted as the raw bytes that
            // writeToStream writes.
            return (82 + this.remarksBytes.Length) + 1;
        }

        /// <summary>
        /// Remarks take whatever len1 leaves after the header, the height code byte and the 82
        /// bytes of fixed text fields. For example, if len1 exceeds header.bufferedSize() + 83 by
        /// 20, then 20 remark bytes are read.
        /// </summary>
        public override void readFromStream(BinaryReader inStream)
        {
            this.stationNameBytes = inStream.ReadBytes(50);
            this.antennaHeightBytes = inStream.ReadBytes(8);
            this.heightCodeByte = inStream.ReadByte();
            this.stationIdBytes = inStream.ReadBytes(8);
            this.cogoCodeBytes = inStream.ReadBytes(0x10);
            this.remarksBytes = inStream.ReadBytes(this.header.len1 - (this.header.bufferedSize() + 1 + 50 + 8 + 8 + 0x10));
        }

        /// <summary>
        /// Fields are written in the same order readFromStream reads them, and the header is not
        /// written here. Fixed fields keep their full width, zero padding included, so the byte
        /// offsets stay stable.
        /// </summary>
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(this.stationNameBytes);
            outStream.Write(this.antennaHeightBytes);
            outStream.Write(this.heightCodeByte);
            outStream.Write(this.stationIdBytes);
            outStream.Write(this.cogoCodeBytes);
            outStream.Write(this.remarksBytes);
        }

        public string antennaHeight
        {
            get
            {
                string str = "";
                // Only printable ASCII (0x20 to 0x7E) is kept, so zero padding and any control
                // bytes disappear from the returned string.
                foreach (byte num in this.antennaHeightBytes)
                {
                    if ((num >= 0x20) && (num < 0x7f))
                    {
                        str = str + Convert.ToChar(num);
                    }
                }
                return str;
            }
            set
            {
                byte[] bytes;
                int length;
                // Input is cut to the 8-byte field width, and a null value throws on .Length.
                if (value.Length >= 8)
                {
                    length = 8;
                }
                else
                {
                    length = value.Length;
                }
                // Zeroing first keeps the tail of a longer old value from showing after a shorter
                // new one is written.
                Array.Clear(this.antennaHeightBytes, 0, this.antennaHeightBytes.Length);
                // Encoding.ASCII turns characters outside ASCII into '?', so each character still
                // fills one byte.
                bytes = Encoding.ASCII.GetBytes(value);
                for (int i = 0; i < length; i++)
                {
                    this.antennaHeightBytes[i] = bytes[i];
                }
            }
        }

        public string cogoCode
        {
            get
            {
                string str = "";
                foreach (byte num in this.cogoCodeBytes)
                {
                    if ((num >= 0x20) && (num < 0x7f))
                    {
                        str = str + Convert.ToChar(num);
                    }
                }
                return str;
            }
            set
            {
                byte[] bytes;
                int length;
                // The same truncate-and-zero-pad scheme applies with a 16-byte width.
                if (value.Length >= 0x10)
                {
                    length = 0x10;
                }
                else
                {
                    length = value.Length;
                }
                Array.Clear(this.cogoCodeBytes, 0, this.cogoCodeBytes.Length);
                bytes = Encoding.ASCII.GetBytes(value);
                for (int i = 0; i < length; i++)
                {
                    this.cogoCodeBytes[i] = bytes[i];
                }
            }
        }

        public char heightCode
        {
            get
            {
                // Convert.ToChar maps the byte straight to the char with the same code.
                return Convert.ToChar(this.heightCodeByte);
            }
            set
            {
                // Convert.ToByte throws OverflowException for characters above 255.
                this.heightCodeByte = Convert.ToByte(value);
            }
        }

        public string remarks
        {
            get
            {
                string str = "";
                foreach (byte num in this.remarksBytes)
                {
                    if ((num >= 0x20) && (num < 0x7f))
                    {
                        str = str + Convert.ToChar(num);
                    }
                }
                return str;
            }
            set
            {
                string str = value;
                // A string of 166 characters is kept whole, and a longer one is cut to its first
                // 165 characters.
                if (str.Length > 0xa6)
                {
                    str = str.Remove(0xa5);
                }
                Encoding aSCII;
                aSCII = Encoding.ASCII;
                // Unlike the fixed fields, this array is replaced rather than padded, so its
                // length becomes the remark length.
                this.remarksBytes = aSCII.GetBytes(str);
                // len1 becomes header size plus record size, which is what readFromStream later
                // uses to find the remark length. Convert.ToByte throws OverflowException if that
                // total exceeds 255.
                this.header.len1 = Convert.ToByte(this.header.bufferedSize() + this.bufferedSize());
            }
        }

        public string stationID
        {
            get
            {
                string str = "";
                foreach (byte num in this.stationIdBytes)
                {
                    if ((num >= 0x20) && (num < 0x7f))
                    {
                        str = str + Convert.ToChar(num);
                    }
                }
                return str;
            }
            set
            {
                byte[] bytes;
                int length;
                // Same scheme as antennaHeight, with an 8-byte width.
                if (value.Length >= 8)
                {
                    length = 8;
                }
                else
                {
                    length = value.Length;
                }
                Array.Clear(this.stationIdBytes, 0, this.stationIdBytes.Length);
                bytes = Encoding.ASCII.GetBytes(value);
                for (int i = 0; i < length; i++)
                {
                    this.stationIdBytes[i] = bytes[i];
                }
            }
        }

        public string stationName
        {
            get
            {
                string str = "";
                foreach (byte num in this.stationNameBytes)
                {
                    if ((num >= 0x20) && (num < 0x7f))
                    {
                        str = str + Convert.ToChar(num);
                    }
                }
                return str;
            }
            set
            {
                byte[] bytes;
                int length;
                // Same scheme with a 50-byte width, so a 60-character name keeps only its first 50
                // characters.
                if (value.Length >= 0x32)
                {
                    length = 0x32;
                }
                else
                {
                    length = value.Length;
                }
                Array.Clear(this.stationNameBytes, 0, this.stationNameBytes.Length);
                bytes = Encoding.ASCII.GetBytes(value);
                for (int i = 0; i < length; i++)
                {
                    this.stationNameBytes[i] = bytes[i];
                }
            }
        }
    }
}
