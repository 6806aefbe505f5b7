#pragma warning disable

using System;
using System.IO;
using System.Text;

namespace brimeto.file
{
    /// <summary>
    /// A comment recorded with a point measurement.
    /// </summary>
    public class CdatType19_3 : CdatRecord
    {
        public CdatType19_3() : base(datType.t19, (byte)3)
        {
        }

        /// <summary>
        /// Returns the size in bytes of the CDAT record as implemented by the CDAT object.
        /// </summary>
        public override int bufferedSize()
        {
            // Two bytes of mark ID plus the raw comment bytes, which vary in length.
            return 2 + commentData.Length;
        }
        
        /// <summary>
        /// Reads the contents of the comment CDAT record from the input stream.
        /// </summary>
        /// <param name="inStream">Input stream.</param>
        public override void readFromStream(BinaryReader inStream)
        {
            markID = inStream.ReadUInt16();
            // The comment fills what remains of the record: the total length in the header, less
            // the header itself and the two-byte mark ID. For example, len1 of 40 with a 4-byte
            // header leaves 34 comment bytes.
            commentData = inStream.ReadBytes(header.len1 - header.bufferedSize() - 2);
        }

        /// <summary>
        /// Writes the CDAT record to the output stream.
        /// </summary>
        /// <param name="outStream">Output stream.</param>
        public override void writeToStream(BinaryWriter outStream)
        {
            // The header length is recomputed before writing so it matches the comment's current
            // length; Convert.ToByte throws OverflowException if the total exceeds 255.
            header.len1 = Convert.ToByte(header.bufferedSize() + bufferedSize());
            outStream.Write(markID);
            outStream.Write(commentData);
        }
    
        /// <summary>
        /// An ASCII comment associated with the measurement.
        /// </summary>
        public string comment
        {
            get
            {
                string ret;
                int ix;
                byte b;
                byte[] bl;

                ret = "";
                ix=0;
                bl = commentData;
                while (ix < bl.Length)
                {
                    b = bl[ix];
                    // Only printable ASCII, 0x20 through 0x7E, is kept, so control bytes and
                    // padding are silently dropped.
                    if (b >= 0x20 && b < 0x7F)
                    {
                        ret = ret + Convert.ToChar(b);
                    }
                    ix++;
                }
                return ret;
            }
            set
            {
                Encoding encoder = Encoding.ASCII;
                if (value.Length > 249)
                {
                    value = value.Remove(248);
                }
                // Encoding.ASCII replaces characters outside ASCII with '?'.
                commentData = encoder.GetBytes(value);
            }
        }
        
        /// <summary>
        /// The mark identifier.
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

        private byte[] commentData;
        private ushort markIDCalc;
    }
}
