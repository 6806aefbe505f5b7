using System;
using System.IO;
using System.Globalization;

namespace brimeto.file 
{
    /// <summary>
    /// abstract base class which implements data record.
    /// 
    /// RECORD PREAMBLE SPECIFIER. see CdatUnknown class for detail.
    /// RECORD TYPE SPECIFIER. see CdatUnknown class for detail.
    /// RECORD LENGTH SPECIFIER. see CdatUnknown class for detail.
    /// 
    /// CdatRecord subclasses provides easy-handling for Brimeto file.
    /// 
    /// </summary>
    public abstract class CdatRecord : IDisposable
    {

        static CdatRecord()
        {
            // One shared format provider serves all records and is created once per process.
            m_provider = new NumberFormatInfo();
        }

        /// <summary>
        /// dummy construcutor.
        /// </summary>
        public CdatRecord()
        {
            // A default header has only the preamble set, so subclasses must read or set the rest.
            m_header = new CdatHeader();
        }

        /// <summary>
        /// create Cdatrecord with Enum value 
        /// </summary>
        /// <param name="type"></param>
        public CdatRecord(datType type)
        { 
            m_header = new CdatHeader(type);
        }
        public CdatRecord(datType type, byte subType)
        {
            // The sub type is stored in the header's len2 byte.
            m_header = new CdatHeader(type, subType);
        }

        /// <summary>
        /// bufferedSize is equal to byte size of this data record.
        /// 
        /// We assume that all numeric types are 1, 2 or 4 bytes long
        /// (0x01,0x02,0x04), and are stored as little endian
        /// (least significant byte first).
        /// </summary>
        /// <returns></returns>
        public abstract int bufferedSize();

    
        /// <summary>
        /// read data from inStream.
        /// </summary>
        /// <param name="inStream"></param>
        /// <exception cref="IOException">when IO error occurs.</exception>
        public abstract void readFromStream(System.IO.BinaryReader inStream);


        /// <summary>
        /// writes data into outStream.
        /// </summary>
        /// <param name="outStream"></param>
        /// <exception cref="IOException">when IO error occurs.</exception>
        public abstract void writeToStream(System.IO.BinaryWriter outStream);

        public void Dispose()  
        { 
	        Dispose(true); 
	        GC.SuppressFinalize(this); 
        } 

        /// <summary>
        /// Subclasses that override this should call the base version so the header gets disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing) 
        { 
	        if(!this.disposed) 
	        { 
		        if(disposing) 
		        { 
			        // The header is disposed only on an explicit Dispose, not from a finalizer
			        // path.
			        m_header.Dispose(); 
                }
		        this.disposed = true; 
	        } 
        } 

        /// <summary>
        /// Replacing the header does not dispose the old one; the caller keeps ownership of it.
        /// </summary>
        public CdatHeader  header
        {
            get
            {
                return m_header;
            }
            set 
            {
                m_header = value;
            }
        }

        private bool disposed = false; 

        protected static  NumberFormatInfo m_provider;
        private CdatHeader m_header;
    }
}
