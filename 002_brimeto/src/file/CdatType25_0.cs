/*
 * Holds a fixed 35-byte record of GPS time of week, GPS week, an SV prn byte and a 28-byte raw
 * WAAS message. readFromStream and writeToStream use the same field order, so a record written out
 * reads back unchanged.
 */
using System.IO;
using System;
namespace brimeto.file
{
    public class CdatType25_0 : CdatRecord
    {
        private UInt32 _gpsTimeOfWeek;
        private UInt16 _gpsWeek;
        private byte[] _rawWAASMessage;
        private byte _waasSVprn;
        public override int bufferedSize()
        {
            // The 4-byte time of week, 2-byte week, 1-byte prn and 28 message bytes add up to 35.
            return 4 + 2 + 1 + 28;
        }
        public override void readFromStream(BinaryReader inStream)
        {
            _gpsTimeOfWeek = inStream.ReadUInt32();
            _gpsWeek = inStream.ReadUInt16();
            _waasSVprn = inStream.ReadByte();
            _rawWAASMessage = inStream.ReadBytes(28);
        }
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_gpsTimeOfWeek);
            outStream.Write(_gpsWeek);
            outStream.Write(_waasSVprn);
            // The array is written at its own length, so only a 28-byte array keeps the output at
            // bufferedSize.
            outStream.Write(_rawWAASMessage);
        }
        public UInt32 gpsTimeOfWeek { get { return _gpsTimeOfWeek; } set { _gpsTimeOfWeek = value; } }
        public UInt16 gpsWeek { get { return _gpsWeek; } set { _gpsWeek = value; } }
        public byte[] rawWAASMessage { get { return _rawWAASMessage; } set { _rawWAASMessage = value; } }
        public byte waasSVprn { get { return _waasSVprn; } set { _waasSVprn = value; } }
    }
}
