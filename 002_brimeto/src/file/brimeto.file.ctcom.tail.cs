/*
 * Holds the two bytes that end a packet, a checksum and then a postamble, and reads or writes them
 * in that order with BinaryReader and BinaryWriter. A new tail has checksum 0 and postamble 3, and
 * readFromStream replaces both with bytes from the stream.
 */
using System;
using System.IO;

namespace brimeto.file
{
    public class CtcomTail : IDisposable
    {
        #region Public methods
        /// <summary>
        /// Implements IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize (this);
        }


		public CtcomTail()
        {
            _checksum = 0;
            // The postamble has no setter, so only readFromStream can change it.
            _postamble = 3;
        }
		
        public int bufferedSize()
        {
            // This matches the two bytes that writeToStream emits.
            return 2;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Dispose implementation
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                disposed = true;
            }
        }
        #endregion

        #region CtcomTail File IO
        public void readFromStream(BinaryReader inStream)
        {
            // The read order must match writeToStream, checksum first and then postamble.
            _checksum = inStream.ReadByte();
            _postamble = inStream.ReadByte();
        }


        public void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_checksum);
            outStream.Write(_postamble);
        }

        #endregion

        #region Members
        private bool disposed = false;
		private byte _checksum;
        private byte _postamble;


        public byte checksum
        {
            get
            {
                return _checksum;
            }
            set
            {
                this._checksum = value;
            }
        }

        public byte postamble
        {
            get
            {
                return _postamble;
            }
        }

        #endregion
    }
}
