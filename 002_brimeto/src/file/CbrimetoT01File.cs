using System;
using System.Text;
using System.IO;
using brimeto.t01lib;
namespace brimeto.file
{
    /// <summary>
    /// Reads .dat records out of .t01 files.
    /// </summary>
    internal partial class Ct00File : CbrimetoFile
    {
        private object m_cdatHeader;
        private bool isDisposed;
        private bool m_isDatFile;
        private bool m_haveRecord;
        private int m_datRecordLength;
        public static object resourceManager;
        private object t01;

        /// <summary>
        /// Opens the file through the base class, then creates the header and the decoding
        /// instance of the T01 decoder.
        /// </summary>
        public Ct00File(FileInfo info, FileMode mode) : base(info, mode)
        {
            m_cdatHeader = new CdatHeader();
            t01 = new Ct01lib(false);
        }

        /// <summary>
        /// Free resources used by this class
        /// </summary>
        /// <param name="disposing">True if we are disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // The base Dispose runs in the finally block, so the base class is still cleaned up if
            // disposing the decoder or header throws.
            try
            {
                if (!isDisposed)
                {
                    // Managed members are disposed only on an explicit Dispose; when called from
                    // the finalizer they may already have been collected.
                    if (disposing)
                    {
                        ((Ct01lib)t01).Dispose();
                        ((CdatHeader)m_cdatHeader).Dispose();
                    }
                }
                // The flag is set even when disposing is false, so a later explicit Dispose will
                // not dispose the decoder and header again.
                isDisposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Finalizer for class.
        /// </summary>
        ~Ct00File()
        {
            // Called with false so the finalizer never touches other managed objects.
            Dispose(false);
        }
        /// <summary>
        /// Rewind the file(s) to the beginning.
        /// </summary>
        protected override void rewind()
        {
            // The base class rewinds the file and the decoder state is then reset, so no partial
            // record from the old position carries over.
            base.rewind();
            ((Ct01lib)t01).resetDecoder();
        }
        /// <summary>
        /// Read one record from the .dat file.
        /// </summary>
        /// <param name="rec">The read-in record is placed here.</param>
        /// <returns>True if successful, false if not successful.</returns>
        public bool readRecord(CdatRecord rec)
        {
            try
            {
                // This is not an officially implemented function.
                throw new Exception(((System.Resources.ResourceManager)resourceManager).GetString("NOTIMPLEMENTED"));
            }
            catch (Exception e)
            {
                // Any exception, including a failed resource lookup, ends up as an error message
                // and a false return rather than propagating.
                string errorMessage = "Error Reading T0 file in CbrimetoFile.readRecord. Closing File.\n" + e.ToString() + "\n" +
                fileInfo.Name + "\n";
                appendToErrorMessages(errorMessage);
                return (false);
            }
        }
        /// <summary>
        /// The header of the current record.
        /// </summary>
        public CdatHeader header
        {
            get { return (CdatHeader)m_cdatHeader; }
            set { m_cdatHeader = value; }
        }
        /// <summary>
        /// True if processing a .dat file, False if processing a .t01 file.
        /// </summary>
        public bool isDatFile
        {
            get { return m_isDatFile; }
            set { m_isDatFile = value; }
        }

        /// <summary>
        /// True when a complete record is available in the input buffer.
        /// </summary>
        private bool haveRecord
        {
            get { return m_haveRecord; }
            set { m_haveRecord = value; }
        }

        /// <summary>
        /// Number of bytes of the last .dat record copied into the input buffer.
        /// </summary>
        private int datRecordLength
        {
            get { return m_datRecordLength; }
            set { m_datRecordLength = value; }
        }

        /// <summary>
        /// The record type of the current header.
        /// </summary>
        private datType fileType
        {
            // Throws if no header has been assigned yet, because the cast of a null header is then
            // dereferenced.
            get { return (datType)(((CdatHeader)(m_cdatHeader)).recordType); }
        }
    }
}
