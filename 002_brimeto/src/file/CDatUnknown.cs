namespace brimeto.file 
{
    /// <summary>
    /// CDatUnknown represents various data record.
    /// 
    /// The file is formatted so that scanning through the file will allow
    /// a user to access all records without understanding the content of
    /// any particular record; after reading the one byte preamble
    /// identifier (the value of which is always hex 74), you will find the
    /// two byte length of the record. Each record is made up of a sequence
    /// of one or more data points, which are made up of one or more bytes.
    /// 
    /// Except where noted, all multibyte integers in the file are stored
    /// internally with the least significant byte first.
    /// 
    /// This class is mainly used for developers. 
    /// </summary>
    public class CdatUnknown : CdatRecord
    {
        /// <summary>
        /// We assume that all numeric types are 1, 2 or 4 bytes long
        /// (0x01,0x02,0x04), and are stored as little endian
        /// (least significant byte first).
        /// </summary>
        /// <returns></returns>
        public override int bufferedSize()
        {
            // This counts only the payload bytes, not the four header bytes; it throws if nothing
            // was read yet.
            return this.record.Length;
        }


        /// <summary>
        /// This class is mainly used for developers. 
        /// </summary>
        /// <param name="inStream"></param>
        /// <exception cref="IOException">when IO error occurs.</exception>
        public override void  readFromStream(System.IO.BinaryReader inStream)
        {
            // len1 counts the whole record, header included, so four bytes are subtracted, e.g.
            // len1 20 reads 16 payload bytes. ReadBytes may return fewer bytes at end of stream,
            // and a len1 below 4 gives a negative count, which throws.
            this.m_record = inStream.ReadBytes(this.header.len1-this.header.bufferedSize());
        }


        /// <summary>
        /// This class is mainly used for developers. 
        /// </summary>
        /// <param name="outStream"></param>
        /// <exception cref="IOException">when IO error occurs.</exception>
        public override void  writeToStream(System.IO.BinaryWriter outStream)
        {
            // Only the payload is written; the header has to be written separately before it.
            outStream.Write((byte[])this.record);
        }

        /// <summary>
        /// record of this.
        /// </summary>
        /// <returns></returns>
        public byte[] record
        {
            get
            {
                return m_record; 
            }
        }

        private byte[] m_record;
    }
}
