/*
 * Holds a variable-length record of GPS time of week, GPS week, a prn byte and a raw GPS message
 * whose length comes from _messageLength. The constructor tags the record with datType.t26 through
 * the base class.
 */
using System.IO;
using System;
namespace brimeto.file
{
    public class CdatType26 : CdatRecord
    {
        public CdatType26() : base(datType.t26)
        {
        }

        private int _messageLength;
        private UInt32 _gpsTimeOfWeek;
        private ushort _gpsWeek;
        private byte _prn;
        private byte[] _rawGPSMessage;
        public override int bufferedSize()
        {
            // Seven header bytes plus the message, so a _messageLength of 40 gives 47.
            return _messageLength + 1 + 2 + 4;
        }
        public override void readFromStream(BinaryReader inStream)
        {
            _gpsTimeOfWeek = inStream.ReadUInt32();
            _gpsWeek = inStream.ReadUInt16();
            _prn = inStream.ReadByte();
            // _messageLength alone decides how many bytes are consumed here, so it must hold the
            // message size before this runs.
            _rawGPSMessage = inStream.ReadBytes(_messageLength);
        }
        
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_gpsTimeOfWeek);
            outStream.Write(_gpsWeek);
            outStream.Write(_prn);
            // The array is written at its own length, not at _messageLength, so the two must match
            // for the output to equal bufferedSize.
            outStream.Write(_rawGPSMessage);
        }
        
        public UInt32 gpsTimeOfWeek { get { return _gpsTimeOfWeek; } set { _gpsTimeOfWeek = value; } }
        public ushort gpsWeek { get { return _gpsWeek; } set { _gpsWeek = value; } }
        public byte prn { get { return _prn; } set { _prn = value; } }
        public byte[] rawGPSMessage { get { return _rawGPSMessage; } set { _rawGPSMessage = value; } }
    }
}
