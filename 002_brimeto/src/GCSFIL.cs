/*
 * Reads and writes the fixed header that opens each record of a binary data file, and defines a
 * base record that carries such a header. On the stream the header is eight bytes: a type byte, a
 * record byte, a length byte, a pad byte, a second length byte and three trailing bytes.
 * readHeader checks the type byte against the expected kind and throws a GException if it differs,
 * while readFromStream reads the same eight bytes without any check. CdatRecord holds one header
 * and leaves reading and writing of the body to subclasses, which override its virtual members.
 */
using System;
using System.IO;
using utils;

namespace brimeto
{
    namespace file
    {
        /// <summary>
        /// Kinds that the header type byte may take; readHeader compares the first byte it reads
        /// against one of these.
        /// </summary>
        public enum datType : byte
        {
            V16HEADER = (byte)16,
            V4ZHEADER = (byte)4,
            HWHIC = (byte)5
        }

        public class CdatHeader
        {
            private byte type;			// always 16
            private byte record;			// 2,3,4
            public byte len1;
            private byte zero1;
            internal byte len2;
            private byte[] zero2 = new byte[3];

            /// <summary>
            /// The type check runs only after the record byte has been read, so on failure the
            /// stream has already moved two bytes. The fifth byte is skipped and len2 is copied
            /// from len1, so both lengths always agree in the returned header.
            /// </summary>
            public static CdatHeader readHeader(BinaryReader inStream, datType chk)
            {
                CdatHeader header = new CdatHeader();
                header.type = inStream.ReadByte();
                header.record = inStream.ReadByte();
                if (header.type != (byte)chk)
                    throw new GException("Error: not a valid header");
                header.len1 = inStream.ReadByte();
                header.zero1 = inStream.ReadByte();
                inStream.ReadByte();
                header.len2 = header.len1;
                header.zero2 = inStream.ReadBytes(3);
                return header;
            }

            public CdatHeader()
            {
                this.type = (byte)datType.V16HEADER;
            }

            public CdatHeader(byte record)
            {
                this.type = (byte)datType.V16HEADER;
                this.record = record;
            }

            public int length()
            {
                return this.len1;
            }

            public int bufferedSize()
            {
                // Returns a constant 10 whatever the fields hold; CdatType16_42 adds it to its
                // body size when it sets len1.
                return 10;
            }

            public void readFromStream(BinaryReader inStream)
            {
                this.type = inStream.ReadByte();
                this.record = inStream.ReadByte();
                this.len1 = inStream.ReadByte();
                this.zero1 = inStream.ReadByte();
                this.len2 = inStream.ReadByte();
                this.zero2 = inStream.ReadBytes(3);
            }

            public void writeToStream(BinaryWriter outStream)
            {
                outStream.Write(this.type);
                outStream.Write(this.record);
                outStream.Write(len1);
                outStream.Write(zero1);
                // len1 is also written into the second length slot, so the written header carries
                // the same value twice whatever len2 holds.
                outStream.Write(len1);
                outStream.Write(zero2);
            }
        }

        public class CdatRecord
        {
            protected CdatHeader header;

            public CdatRecord()
            {
                this.header = new CdatHeader();
            }

            public CdatRecord(datType record, byte length)
            {
                this.header = new CdatHeader((byte)record);
                this.header.len1 = length;
            }

            public virtual int bufferedSize()
            {
                return this.header.length();
            }

            public virtual void readFromStream(BinaryReader inStream)
            {
                // The base version only fails a debug assertion, so each concrete record type has
                // to override both reading and writing.
                System.Diagnostics.Debug.Assert(false);
            }

            public virtual void writeToStream(BinaryWriter outStream)
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
    }
}
