using System;

namespace brimeto.file 
{

    /// <summary>
    /// CDatHeader is data record header utility class.
    /// 
    /// m_recordType : RECORD TYPE SPECIFIER. see CdatUnknown class for detail.
    /// m_len1 : RECORD LENGTH SPECIFIER. see CdatUnknown class for detail.
    /// m_len2 : RECORD LENGTH SPECIFIER. see CdatUnknown class for detail.
    /// m_preamble : RECORD PREAMBLE SPECIFIER. see CdatUnknown class for detail.
    /// 
    /// </summary>
    public class CdatHeader : IDisposable 
    {

        public CdatHeader()
        {
            // Every header starts with preamble 0x74; the length and type bytes stay zero until
            // set or read.
            m_preamble = 0x74;
        }

        /// <summary>
        /// create data with enum type.
        /// since DAT record type is unsigned byte(0x00-0xFF),
        /// normal constructor CdatHeader(int) int is not useful.
        /// The following constructors enable to 
        /// access each DAT record type with enum value.
        /// </summary>
        /// <param name="type"></param>
        public CdatHeader(datType type)
        {
            m_preamble = 0x74;
            // The enum value is cast to one byte, so only values 0x00-0xFF map to a record type.
            m_recordType = (byte)type;
        }
        public CdatHeader(datType type, byte subType)
        {
            m_preamble = 0x74;
            // The sub type shares the len2 byte, so a later len2 assignment overwrites it.
            m_len2 = subType;
            m_recordType = (byte)type;
        }


        /// <summary>
        /// We assume that all numeric types are 1, 2 or 4 bytes long
        /// (0x01,0x02,0x04), and are stored as little endian
        /// (least significant byte first).
        /// </summary>
        /// <returns></returns>
        public int bufferedSize()
        {
            // The header is always four bytes: preamble, len1, len2 and record type.
            return 4;
        }
        
        public void Dispose()  
        { 
	        Dispose(true); 
	        GC.SuppressFinalize(this); 
        } 

        /// <summary>
        /// Nothing is freed here; only the disposed flag is set, so a second Dispose does nothing.
        /// </summary>
        private void Dispose(bool disposing) 
        { 
	        if(!this.disposed) 
	        { 
		        this.disposed = true; 
	        } 
        } 

        public int length()
        {
            // The record type selects how the two length bytes combine; unknown types fall through
            // to len1.
            switch ((datType)m_recordType)
            {
                case datType.t00:
                    // For these types the length sits in len2 alone, with len1 ignored.
                    return m_len2;
                case datType.t01:
                    return m_len2;
                case datType.t02:
                    return m_len2;
                    
                case datType.t03:
                    return m_len1;
                case datType.t05:
                    return m_len1;
                case datType.t06:
                    return m_len1;
                case datType.t07:
                    return m_len1;
                case datType.t08:
                    return m_len1;
                case datType.t09:
                    return m_len1;
                case datType.t10:
                    return m_len1 ;
                case datType.t11:
                    return m_len1;
                case datType.t12:
                    // len2 is the high byte here, e.g. len1 0x10 and len2 0x02 give 16 + 512 =
                    // 528.
                    return m_len1 + 256 * m_len2;
                case datType.t14:
                    // These types leave the switch and return len1 below.
                    break;
                case datType.t15:
                    return m_len1;
                case datType.t16:
                    return m_len1;
                case datType.t17:
                    return m_len1 + 256 * m_len2;
                case datType.t19:
                    return m_len1;
                case datType.t20:
                    return m_len1;
                case datType.t21:
                    return m_len1;
                case datType.t25:
                    return m_len1;
                case datType.t26:
                    return m_len1;
                case datType.t27:
                    return m_len1 + 256 * m_len2;
                case datType.t28:
                    return m_len1;
                case datType.t29:
                    return m_len1 + 256 * m_len2;
                case datType.t30:
                case datType.t31:
                    break;
                case datType.t32:
                    return m_len1;
                case datType.t33:
                    break;
                case datType.t40:
                    return m_len1; 
                case datType.t101:
                    return m_len1 + 256 * m_len2;
                case datType.t102:
                    return m_len1 + 256 * m_len2; 
            }
            return m_len1;
        }

        /// <summary>
        /// read data from inStream.
        /// </summary>
        /// <param name="inStream"></param>
        /// <exception cref="IOException">when IO error occurs.</exception>
        public void readFromStream(System.IO.BinaryReader inStream)
        {
            // The four bytes are read in this fixed order; an end of stream throws from ReadByte.
            m_preamble = inStream.ReadByte();
            m_len1 = inStream.ReadByte();
            m_len2 = inStream.ReadByte();
            m_recordType = inStream.ReadByte();
        }

        /// <summary>
        /// writes data into outStream.
        /// </summary>
        /// <param name="outStream"></param>
        /// <exception cref="IOException">when IO error occurs.</exception>
        public void writeToStream(System.IO.BinaryWriter outStream)
        {

            // Bytes are written in the same order readFromStream reads them, so a header
            // round-trips.
            outStream.Write(m_preamble);
            outStream.Write(m_len1);
            outStream.Write(m_len2);
            outStream.Write(m_recordType);
        }

        public byte len1 
        {
            get
            {
                return m_len1; 
            }
            set 
            {
                // Setting len1 does not update length() for types that read len2.
                m_len1 = value;
        }
        }
        
        public byte len2
        {
            get
            {
                return m_len2; 
            }
            set 
            {
                m_len2 = value;
        }
        }

        public byte preamble
        {
            get
            {
                return m_preamble; 
            }
        }
        public byte recordType
        { 
            get
            {
                return m_recordType; 
            }
        }

        private bool disposed = false; 
        private byte m_len1;
        private byte m_len2;
        private byte m_preamble;
        private byte m_recordType;
    }
}
