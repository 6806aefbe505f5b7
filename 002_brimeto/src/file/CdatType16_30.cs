using System;
using System.Collections.Generic;
using System.Text;
using brimeto.file;

namespace brimeto.file
{
    /// <summary>
    /// Concrete Type class for GCS File Raw Antenna Position block
    /// Contains the antennae height, cogo code, height code and remarks from raw
    /// antenna GNSS observations. The cogo code identifies the survey as being
    /// statistic or kinematic. When this record is generated the height is unknown.
    /// </summary>
    public class CdatType16_30 : CdatRecord
    {

        /// <summary>
        /// On-disk order is height (8), height code (1), station ID (8), cogo code (16), remarks;
        /// reads, writes and bufferedSize all depend on this order.
        /// </summary>
        private byte[] mAntennaHeightRaw; //Max 8 bytes
        private byte[] mCogoCodeRaw; //Max 16 Bytes
        private byte mHeightCodeRaw; //1 byte
        private byte[] mRemarksRaw; //Max 166 bytes; 16+8+1+166 = 191
        private byte[] mStationIDRaw; //Max 8 bytes

        public override int bufferedSize()
        {
            // Counts 32 fixed bytes, the 1-byte height code and the raw remarks bytes as written.
            return 32 + mRemarksRaw.Length + 1;
        }

        public override void readFromStream(System.IO.BinaryReader inStream)
        {
            // ReadBytes may return fewer bytes at end of stream, and a shorter array is written
            // back shorter.
            mAntennaHeightRaw = inStream.ReadBytes(8);
            mHeightCodeRaw = inStream.ReadByte();
            mStationIDRaw = inStream.ReadBytes(8);
            mCogoCodeRaw = inStream.ReadBytes(16);
            // Remarks take whatever header.len1 leaves after the header and the 33 fixed bytes, so
            // len1 must be current before reading or the remarks run into the next record.
            mRemarksRaw = inStream.ReadBytes(header.len1 - (header.bufferedSize() + 1 + 8 + 8 + 16));
        }

        public override void writeToStream(System.IO.BinaryWriter outStream)
        {
            outStream.Write(mAntennaHeightRaw);
            outStream.Write(mHeightCodeRaw);
            outStream.Write(mStationIDRaw);
            outStream.Write(mCogoCodeRaw);
            outStream.Write(mRemarksRaw);
        }

        /// <summary>
        /// The antenna height as seen from Evvelio
        /// </summary>
        public string antennaHeight
        {
            get
            {
                string strReturn = "", strIns = "";
                byte ch;
                byte[] byteins = mAntennaHeightRaw;
                int i;
                for (i = 0; i < byteins.Length; i++)
                {
                    ch = byteins[i];
                    // Control bytes, including the zero padding, are skipped, so a padded field
                    // reads back without trailing nulls.
                    if (ch < (byte)32)
                    {
                        continue;
                    }

                    // Bytes 127 and above are dropped as well, so only printable ASCII survives a
                    // get.
                    if (ch < (byte)127)
                    {
                        strIns = Convert.ToChar(ch).ToString();
                        strReturn = strReturn + strIns;
                    }
                }
                return strReturn;
            }
            set
            {
                //- The field can only contain 8 bytes
                int nSize;
                if (value.Length < 8)
                    nSize = value.Length;
                else
                    nSize = 8;

                // ASCII encoding gives one byte per char, so tempBytes is at least nSize long;
                // non-ASCII chars become '?'.
                byte[] tempBytes = System.Text.Encoding.ASCII.GetBytes(value);
                mAntennaHeightRaw = new byte[8];
                // new byte[] is already zeroed; the unused tail stays 0 and is dropped by the
                // getter, so "1.5" reads back as "1.5".
                mAntennaHeightRaw.Initialize();
                for (int i = 0; i < nSize; i++)
                {
                    mAntennaHeightRaw[i] = tempBytes[i];
                }
            }
        }

        /// <summary>
        /// The cogo code as seen from Evvelio (16 bytes max)
        /// </summary>
        public string cogoCode
        {
            get
            {
                string strReturn = "", strIns = "";
                byte ch;
                byte[] byteins = mCogoCodeRaw;
                int i;
                for (i = 0; i < byteins.Length; i++)
                {
                    ch = byteins[i];
                    if (ch < (byte)32)
                    {
                        continue;
                    }

                    if (ch < (byte)127)
                    {
                        strIns = Convert.ToChar(ch).ToString();
                        strReturn = strReturn + strIns;
                    }
                }
                return strReturn;
            }
            set
            {
                //- The field can only contain 16 bytes
                int nSize;
                if (value.Length < 16)
                    nSize = value.Length;
                else
                    nSize = 16;

                // Example: a 20-character code keeps only its first 16 bytes; shorter codes are
                // zero-padded to 16.
                byte[] tempBytes = System.Text.Encoding.ASCII.GetBytes(value);
                mCogoCodeRaw = new byte[16];
                mCogoCodeRaw.Initialize();
                for (int i = 0; i < nSize; i++)
                {
                    mCogoCodeRaw[i] = tempBytes[i];
                }
            }
        }

        /// <summary>
        /// The height code as identified by Evvelio
        /// </summary>
        public char heightCode
        {
            // The height code is one raw byte; Convert.ToByte in the setter throws for chars above
            // 255.
            get { return Convert.ToChar(mHeightCodeRaw); }
            set { mHeightCodeRaw = Convert.ToByte(value); }
        }

        /// <summary>
        /// Remarks contained in the Evvelio GSC file. The length of the remarks byte array
        /// in mandated by the header len1 property, calculated as the length of the
        /// header + 32 bytes + 1 height code + the remarks length
        /// </summary>
        public string remarks
        {
            get
            {
                string strReturn = "", strIns = "";
                byte ch;
                byte[] byteins = mRemarksRaw;
                int i;
                for (i = 0; i < byteins.Length; i++)
                {
                    ch = byteins[i];
                    if (ch < (byte)32)
                    {
                        continue;
                    }

                    if (ch < (byte)127)
                    {
                        strIns = Convert.ToChar(ch).ToString();
                        strReturn = strReturn + strIns;
                    }
                }
                return strReturn;
            }
            set
            {
                //- Remarks can only be 166 characters in length
                if (value.Length > 166)
                {
                    // Remove(165) keeps characters 0 to 164, so an overlong value ends up 165
                    // characters, not 166; a value of exactly 166 is kept whole.
                    value = value.Remove(165);
                }

                System.Text.Encoding enc = System.Text.Encoding.ASCII;
                // Unlike the fixed fields, remarks are not padded, so their stored length is
                // exactly the encoded value length.
                mRemarksRaw = enc.GetBytes(value);
                // Keeps len1 in step with the new remarks so a later read finds the right remark
                // length; Convert.ToByte throws OverflowException if header plus body exceeds 255.
                header.len1 = Convert.ToByte(header.bufferedSize() + this.bufferedSize());
            }
        }

        /// <summary>
        /// A user name identifying the user associated with the antenna
        /// height data block
        /// </summary>
        public string stationID
        {
            get
            {
                string strReturn = "", strIns = "";
                byte ch;
                byte[] byteins = mStationIDRaw;
                int i;
                for (i = 0; i < byteins.Length; i++)
                {
                    ch = byteins[i];
                    if (ch < (byte)32)
                    {
                        continue;
                    }

                    if (ch < (byte)127)
                    {
                        strIns = Convert.ToChar(ch).ToString();
                        strReturn = strReturn + strIns;
                    }
                }
                return strReturn;
            }
            set
            {
                //- The field can only contain 8 bytes
                int nSize;
                if (value.Length < 8)
                    nSize = value.Length;
                else
                    nSize = 8;

                byte[] tempBytes = System.Text.Encoding.ASCII.GetBytes(value);
                // Always 8 bytes, so the station ID never shifts the cogo code offset that follows
                // it.
                mStationIDRaw = new byte[8];
                mStationIDRaw.Initialize();
                for (int i = 0; i < nSize; i++)
                {
                    mStationIDRaw[i] = tempBytes[i];
                }
            }
        }
    }
}
