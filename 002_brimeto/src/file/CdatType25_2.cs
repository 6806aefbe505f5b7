/*
 * Holds a fixed 36-byte record like the 35-byte variant, with a flags byte read and written
 * between the SV prn and the 28-byte raw WAAS message. Reading and writing follow one field order,
 * so a record round-trips through a stream.
 */
using System.IO;
namespace brimeto.file
{
    public class CdatType25_2 : CdatRecord
    {
        private uint _gpsTimeOfWeek;
        private ushort _gpsWeek;
        private byte[] _rawWAASMessage;
        private uint _waasCRC;
        private byte _waasFlags;
        private byte _waasPreamble;
        private byte _waasSVprn;
        public override int bufferedSize()
        {
            // The 4-byte time of week, 2-byte week, 1-byte prn, 1-byte flags and 28 message bytes
            // add up to 36.
            return 4 + 2 + 1 + 1 + 28;
        }
        public override void readFromStream(BinaryReader inStream)
        {
            _gpsTimeOfWeek = inStream.ReadUInt32();
            _gpsWeek = inStream.ReadUInt16();
            _waasSVprn = inStream.ReadByte();
            _waasFlags = inStream.ReadByte();
            // If the stream ends first, BinaryReader.ReadBytes returns fewer than 28 bytes instead
            // of throwing.
            _rawWAASMessage = inStream.ReadBytes(28);
        }
        
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(_gpsTimeOfWeek);
            outStream.Write(_gpsWeek);
            outStream.Write(_waasSVprn);
            outStream.Write(_waasFlags);
            // Writing a null array throws, and an array of any length other than 28 makes the
            // output differ from bufferedSize.
            outStream.Write(_rawWAASMessage);
        }
        
        public uint gpsTimeOfWeek { get { return _gpsTimeOfWeek; } set { _gpsTimeOfWeek = value; } }
        public ushort gpsWeek { get { return _gpsWeek; } set { _gpsWeek = value; } }
        public byte[] rawWAASMessage { get { return _rawWAASMessage; } set { _rawWAASMessage = value; } }
        public uint waasCRC { get { return _waasCRC; } set { _waasCRC = value; } }
        public byte waasFlags { get { return _waasFlags; } set { _waasFlags = value; } }
        public byte waasPreamble { get { return _waasPreamble; } set { _waasPreamble = value; } }
        public byte waasSVprn { get { return _waasSVprn; } set { _waasSVprn = value; } }
    }
}
