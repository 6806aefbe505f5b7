/*
 * Defines record bodies that follow a type-16 header: a grid name with free remarks, an antenna
 * height with a height code, and an empty record. Each class overrides bufferedSize,
 * readFromStream and writeToStream from CdatRecord and moves only its body bytes, leaving the
 * header to be handled separately. Text is stored as ASCII byte arrays and read back keeping only
 * printable bytes 32 to 126, so zero padding vanishes from the returned strings. CdatType16_42
 * takes its remark size from the header length when reading and updates that length when remarks
 * are set.
 */
using System;
using System.IO;
using System.Text;

namespace brimeto
{
    namespace file
    {
        public class CdatType16_42 : CdatRecord
        {
            byte[] gridName = new byte[16];	// char 'BL1950', etc.
            byte[] remark;

            /// <summary>
            /// The getter drops every byte outside printable ASCII, so 'BL1950' followed by ten
            /// zero bytes returns 'BL1950'. The setter zeroes all 16 bytes first and then copies at
            /// most 16 ASCII bytes, so a shorter name leaves nothing of the old one and a longer
            /// one is cut.
            /// </summary>
            public string cogoCode
            {
                get
                {
                    string S = "";
                    for (int j = 0; j < this.gridName.Length; j++)
                    {
                        byte b = gridName[j];
                        if (b >= 32 && b < 127)
                            S += Convert.ToChar(b);
                    }
                    return S;
                }
                set
                {
                    byte[] a = Encoding.ASCII.GetBytes(value);
                    int L = (value.Length < 16 ? value.Length : 16);
                    Array.Clear(this.gridName, 0, this.gridName.Length);
                    for (int j = 0; j < L; j++)
                        gridName[j] = a[j];
                }
            }

            public string remarks
            {
                get
                {
                    string R = "";
                    for (int j = 0; j < this.remark.Length; j++)
                    {
                        byte b = this.remark[j];
                        if (b >= 32 && b < 127)
                            R += Convert.ToChar(b);
                    }
                    return R;
                }
                // Keeps at most 232 characters and replaces the array with one of exactly that
                // size, so the remark body grows or shrinks with the text instead of being padded.
                set
                {
                    int L = 232;
                    if (value.Length < L)
                        L = value.Length;
                    remark = new byte[L];
                    byte[] item = Encoding.ASCII.GetBytes(value);
                    for (int i = 0; i < L; i++)
                        this.remark[i] = item[i];
                    // Length is 4 header bytes plus 16 grid bytes plus the remark count, e.g. 5
                    // chars gives 25. The 232-char cut keeps the sum at 252 at most, within a byte.
                    this.header.len1 = Convert.ToByte(this.header.bufferedSize() + this.bufferedSize());	// 20 + remarks.count()
                }
            }

            public override int bufferedSize()
            {
                return this.gridName.Length + this.remark.Length;
            }

            /// <summary>
            /// The remark size is the header length minus 20, so the header must already be filled
            /// before this call; for example, a len1 of 30 gives a 10-byte remark.
            /// </summary>
            public override void readFromStream(BinaryReader inStream)
            {
                this.gridName = inStream.ReadBytes(16);
                this.remark = inStream.ReadBytes(this.header.length() - 20);
            }

            public override void writeToStream(BinaryWriter outStream)
            {
                outStream.Write(this.gridName);
                outStream.Write(this.remark);
            }
        }

        public class CdatType16_43 : CdatRecord
        {
            byte[] antHeight = new byte[8];
            byte heightCodeValue;			// 'P','S','V'

            public string antennaHeight
            {
                get
                {
                    string S = "";
                    for (int j = 0; j < this.antHeight.Length; j++)
                    {
                        byte b = antHeight[j];
                        if (b >= 32 && b < 127)
                            S += Convert.ToChar(b);
                    }
                    return S;
                }
                // Follows the same scheme as cogoCode with an eight-byte field: the field is
                // cleared and then up to eight ASCII bytes are copied, so '1.5000' leaves two zero
                // bytes at the end.
                set
                {
                    byte[] a = Encoding.ASCII.GetBytes(value);
                    int L = (value.Length < 8 ? value.Length : 8);
                    Array.Clear(this.antHeight, 0, this.antHeight.Length);
                    for (int j = 0; j < L; j++)
                        antHeight[j] = a[j];
                }
            }

            /// <summary>
            /// Converts between a char and the stored byte; Convert.ToByte throws an
            /// OverflowException for any char above 255.
            /// </summary>
            public char heightCode
            {
                get
                {
                    return Convert.ToChar(this.heightCodeValue);
                }
                set
                {
                    this.heightCodeValue = Convert.ToByte(value);
                }
            }

            public override int bufferedSize()
            {
                // Eight height bytes plus one code byte, matching exactly what readFromStream and
                // writeToStream move.
                return 9;
            }

            public override void readFromStream(BinaryReader inStream)
            {
                this.antHeight = inStream.ReadBytes(8);
                this.heightCodeValue = inStream.ReadByte();
            }

            public override void writeToStream(BinaryWriter outStream)
            {
                outStream.Write(this.antHeight);
                outStream.Write(this.heightCodeValue);
            }
        }

        public class CdatType16_48 : CdatRecord
        {
            public CdatType16_48() : base(datType.t16, (byte)48)
            { }

            /// <summary>
            /// The body is empty, so reading and writing leave the stream untouched and the record
            /// adds no bytes of its own.
            /// </summary>
            public override int bufferedSize()
            {
                return 0;
            }

            public override void readFromStream(BinaryReader inStream)
            { }

            public override void writeToStream(BinaryWriter outStream)
            { }
        }

    }
}
