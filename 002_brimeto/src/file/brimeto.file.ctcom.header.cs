using System;
using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// Packet types, the type byte of a CtcomHeader. A request is one below its reply. The readers
    /// turn RET_TIME, RET_SVDATA and RET_RAWDATA packets into records; the other types need only
    /// values apart from those.
    /// </summary>
    public enum tcomType : byte
    {
        RET_TIME = 0x15,
        RETOPT = 0x4B,
        STARTSURV = 0x4C,
        COMMCTRL = 0x4D,
        MET_TILT_CMD = 0x4E,
        GET_SVDATA = 0x54,
        RET_SVDATA = 0x55,
        GET_RAWDATA = 0x56,
        RET_RAWDATA = 0x57,
        GETXBASE = 0x58,
        RETXBASE = 0x59,
        RET_SATINFO = 0x5B
    }

    /// <summary>
    /// Fixed four-byte record header: preamble, status, type and length, one byte each and in that
    /// order on the stream. For records whose type has a subtype, the status byte carries it.
    /// </summary>
    public class CtcomHeader : IDisposable
    {
        #region Public methods

        /// <summary>Not defined, since no record type is known.  Use readFromStream() to read the 
        /// header from a binary file or use other form of constructor.
        /// </summary>
        public CtcomHeader()
        {
            // A new header defaults the preamble to 2; only readFromStream can replace it, since
            // the property has no setter.
            _preamble = 2;
        }


        public CtcomHeader(tcomType type)
        {
            this._type = (byte)type;
            _preamble = 2;
        }


        /// <summary>
        /// The subtype is stored in the status byte, the same field that readFromStream fills from
        /// the second byte of a record.
        /// </summary>
        public CtcomHeader(tcomType type, byte subType)
        {
            this._type = (byte)type;
            _status = subType;
            _preamble = 2;
        }


        /// <summary>
        /// Implements IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize (this);
        }


        /// <summary>
        /// Must equal the number of bytes readFromStream and writeToStream move; 4 single bytes
        /// here.
        /// </summary>
        public int bufferedSize()
        {
            return 4;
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

        #region File IO



        /// <summary>
        /// The read order must match writeToStream, or every field after the first is shifted.
        /// BinaryReader throws EndOfStreamException if fewer than four bytes remain.
        /// </summary>
        public void readFromStream(BinaryReader inStream)
        {
            _preamble = inStream.ReadByte();
            _status = inStream.ReadByte();
            _type = inStream.ReadByte();
            // Being one byte, the length field cannot describe more than 255.
            _length = inStream.ReadByte();
        }



        public void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_preamble);
            outStream.Write(_status);
            outStream.Write(_type);
            outStream.Write(_length);
        }

        #endregion

        #region Members


        private bool disposed = false;
		
        private byte _length;
        private byte _preamble;
        private byte _status;
        private byte _type;


        /// <summary>
        /// True only for the listed types; any other value, named or not, reports no subtype.
        /// </summary>
        public bool hasSubtype
        {
            get
            {
                // This subtype interpretation is not specified in the COM
                // documentation, but is documented in the Survey 4.10 help.
                tcomType thisType = (tcomType)_type;
                switch (thisType)
                {
                 //------------------------------------------------------//
                 // Type 15 (Rover Time) has no variations.
                 //------------------------------------------------------//

                    case tcomType.RET_TIME:
                        return false;

                    case tcomType.GETXBASE:
                        return true;

                    // Receiver response field to the GET XBASE command.
                    case tcomType.RETXBASE:
                        return true;

                    // Device controls
                    case tcomType.MET_TILT_CMD:
                        return true;

                    case tcomType.RETOPT:
                    case tcomType.STARTSURV:
                    case tcomType.COMMCTRL:
                    // survey data request sentence
                    case tcomType.GET_SVDATA:
                    // survey data response sentence
                    case tcomType.RET_SVDATA:
                    // raw data request sentence
                    case tcomType.GET_RAWDATA:
                    // raw data response sentence
                    case tcomType.RET_RAWDATA:
                        return true;

                    case tcomType.RET_SATINFO:
                        return true;

                    default:
                        return false;
                }
            }
        }
        public byte length
        {
            get
            {
                return this._length;
            }
            set
            {
                this._length = value;
            }
        }
        public byte preamble
        {
            get
            {
                return _preamble;
            }
        }
        public byte status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }
        /// <summary>
        /// Read-only; the type can be set only by a constructor or by readFromStream.
        /// </summary>
        public byte type
        {
            get
            {
                return _type;
            }
        }
        #endregion
    }
}
