/*
 * Holds one record of receiver, firmware, hardware, antenna, channel and radio description data
 * and converts it between a binary stream and typed properties. readFromStream reads a block count
 * and then up to nine blocks in a fixed order. Each block starts with a length byte, and a field
 * inside a block is read only when that length is large enough to reach it. writeToStream emits
 * the same nine blocks in the same order under the same length checks. The length bytes are the
 * shared state: they decide which fields are read and written and, through bufferedSize, how many
 * bytes the record takes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using brimeto.file;

namespace brimeto.file
{
    /// <summary>
    /// Each block's length byte is stored beside its typed fields, and the ...Extra arrays keep any
    /// bytes past the known fields. Those bytes are written back unchanged, so a record that is
    /// read and then written keeps its block sizes.
    /// </summary>
    public class CdatType30_1 : CdatRecord
    {
        /// <summary>
        /// Limits checked by the rxName and asciiSerialNumber setters before they encode their
        /// values.
        /// </summary>
        public const int maxRcvrNameLen = 20;
        public const int maxSerialNumberLen = 10;

        byte _antInfoLen;

        /// <summary>
        /// Adds 1 for the block-count byte, _nBlocks for one length byte per block, and each
        /// block's payload length. Example: _nBlocks 9, _rxInfoLen 6, _asciiSNLen 8 and every other
        /// length 0 gives 1 + 9 + 6 + 8 = 24.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int bufferedSize()
        {
            return 1 + _nBlocks + _rxInfoLen + _asciiSNLen + _rxNameLen + _verInfoLen + _hwInfoLen + _antInfoLen + _chanInfoLen + _miscInfoLen + _radioInfoLen;
        }

        public byte antInfoLen
        {
            get
            {
                return this._antInfoLen;
            }
        }

        /// <summary>
        /// Antenna block bytes beyond the six known ones (4-byte serial plus 2-byte type), holding
        /// _antInfoLen - 6 bytes.
        /// </summary>
        byte[] _antInfoExtra;

        uint _antSerialNumber;

        public uint antSerialNumber
        {
            get
            {
                return this._antSerialNumber;
            }
            set
            {
                this._antSerialNumber = value;
            }
        }

        ushort _antType;

        public ushort antType
        {
            get
            {
                return this._antType;
            }
            set
            {
                this._antType = value;
            }
        }

        /// <summary>
        /// Raw serial-number bytes as read or encoded; their count is mirrored in _asciiSNLen.
        /// </summary>
        byte[] _asciiSerialNumber;

        public string asciiSerialNumber
        {
            // Keeps only printable ASCII (32 to 126) and drops everything else, such as zero
            // padding. The array must have been filled by readFromStream or the setter first,
            // because foreach over a null array throws.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string text = "";
                foreach (byte b in this._asciiSerialNumber)
                {
                    if (b >= 32 && b < 127)
                    {
                        text += Convert.ToChar(b);
                    }
                }
                return text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                // A value longer than 10 characters is cut to its first 9 characters. Example: a
                // 12-character string becomes 9 characters and _asciiSNLen becomes 9. Values of 10
                // or fewer characters are kept whole.
                if (value.Length > CdatType30_1.maxSerialNumberLen)
                {
                    value = value.Remove(9);
                }
                // ASCII encoding gives one byte per character, so the length byte matches the kept
                // character count. Convert.ToByte cannot overflow here because the length is at
                // most 10.
                this._asciiSerialNumber = encoding.GetBytes(value);
                this._asciiSNLen = Convert.ToByte(this._asciiSerialNumber.Length);
            }
        }

        byte _asciiSNLen;

        public byte asciiSNLen
        {
            get
            {
                return this._asciiSNLen;
            }
        }

        /// <summary>
        /// Length of the channel block: four one-byte fields followed by _chanInfoExtra.
        /// </summary>
        byte _chanInfoLen;

        public byte chanInfoLen
        {
            get
            {
                return this._chanInfoLen;
            }
        }

        byte[] _chanInfoExtra;

        ushort _commsFirmwareVer;

        public ushort commsFirmwareVer
        {
            get
            {
                return this._commsFirmwareVer;
            }
            set
            {
                this._commsFirmwareVer = value;
            }
        }

        byte _enigmaL2;

        public byte enigmaL2
        {
            get
            {
                return this._enigmaL2;
            }
            set
            {
                this._enigmaL2 = value;
            }
        }

        ushort _gpsFirmwareVer;

        public ushort gpsFirmwareVer
        {
            get
            {
                return this._gpsFirmwareVer;
            }
            set
            {
                this._gpsFirmwareVer = value;
            }
        }

        byte _hwInfoLen;

        public byte hwInfoLen
        {
            get
            {
                return this._hwInfoLen;
            }
        }

        /// <summary>
        /// Hardware block bytes after the serial-port count, holding _hwInfoLen - 1 bytes.
        /// </summary>
        byte[] _hwInfoExtra;

        byte _l1l2Operation;

        public byte L1L2operation
        {
            get
            {
                return this._l1l2Operation;
            }
            set
            {
                this._l1l2Operation = value;
            }
        }

        byte _maxMeasRate;

        public byte maxMeasRate
        {
            get
            {
                return this._maxMeasRate;
            }
            set
            {
                this._maxMeasRate = value;
            }
        }

        byte _miscInfoLen;

        public byte miscInfoLen
        {
            get
            {
                return this._miscInfoLen;
            }
        }

        /// <summary>
        /// Misc block bytes after syncTime and maxMeasRate, holding _miscInfoLen - 2 bytes.
        /// </summary>
        byte[] _miscInfoExtra;

        /// <summary>
        /// Written as the record's block count and used by bufferedSize to count one length byte
        /// per block.
        /// </summary>
        byte _nBlocks;

        public byte nBlocks
        {
            get
            {
                return this._nBlocks;
            }
        }

        byte _nL1Channels;

        public byte nL1Channels
        {
            get
            {
                return this._nL1Channels;
            }
            set
            {
                this._nL1Channels = value;
            }
        }

        byte _nL2Channels;

        public byte nL2Channels
        {
            get
            {
                return this._nL2Channels;
            }
            set
            {
                this._nL2Channels = value;
            }
        }

        byte _nSerialPorts;

        public byte nSerialPorts
        {
            get
            {
                return this._nSerialPorts;
            }
            set
            {
                this._nSerialPorts = value;
            }
        }

        byte _radioDrivers;

        public byte radioDrivers
        {
            get
            {
                return this._radioDrivers;
            }
            set
            {
                this._radioDrivers = value;
            }
        }

        byte _radioInfoLen;

        public byte radioInfoLen
        {
            get
            {
                return this._radioInfoLen;
            }
        }

        /// <summary>
        /// Radio block bytes after radioDrivers, holding _radioInfoLen - 1 bytes.
        /// </summary>
        byte[] _radioInfoExtra;

        ushort _romFirmwareVer;

        public ushort romFirmwareVer
        {
            get
            {
                return this._romFirmwareVer;
            }
            set
            {
                this._romFirmwareVer = value;
            }
        }

        byte _rxInfoLen;

        public byte rxInfoLen
        {
            get
            {
                return this._rxInfoLen;
            }
        }

        /// <summary>
        /// Receiver block bytes after the 4-byte serial and 2-byte type, holding _rxInfoLen - 6
        /// bytes.
        /// </summary>
        byte[] _rxInfoExtra;

        byte[] _rxName;

        public string rxName
        {
            // Filters to printable ASCII in the same way as asciiSerialNumber.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string text = "";
                for (int i = 0; i < this._rxName.Length; i++)
                {
                    byte b = this._rxName[i];
                    if (b >= 32 && b < 127)
                    {
                        text += Convert.ToChar(b);
                    }
                }
                return text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                System.Text.Encoding encoding = System.Text.Encoding.ASCII;
                // A name longer than 20 characters keeps its first 19 characters. Example: a
                // 25-character name leaves 19 bytes and _rxNameLen 19.
                if (value.Length > CdatType30_1.maxRcvrNameLen)
                {
                    value = value.Remove(19);
                }
                this._rxName = encoding.GetBytes(value);
                this._rxNameLen = Convert.ToByte(this._rxName.Length);
            }
        }

        byte _rxNameLen;

        public byte rxNameLen
        {
            get
            {
                return this._rxNameLen;
            }
        }

        uint _rxSerialNumber;

        public uint rxSerialNumber
        {
            get
            {
                return this._rxSerialNumber;
            }
            set
            {
                this._rxSerialNumber = value;
            }
        }

        ushort _rxType;

        public ushort rxType
        {
            get
            {
                return this._rxType;
            }
            set
            {
                this._rxType = value;
            }
        }

        byte _syncTime;

        public byte syncTime
        {
            get
            {
                return this._syncTime;
            }
            set
            {
                this._syncTime = value;
            }
        }

        byte _verInfoLen;

        public byte verInfoLen
        {
            get
            {
                return this._verInfoLen;
            }
        }

        byte[] _verInfoExtra;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void readFromStream(BinaryReader inStream)
        {
            // The count read here decides how many blocks follow. Each test blockCount > k reads
            // block k + 1, so the blocks are present only in order and none can be skipped in the
            // middle.
            byte blockCount = inStream.ReadByte();
            if (blockCount > 0)
            {
                // Thresholds follow the field offsets: the serial takes bytes 0 to 3 and the type
                // bytes 4 to 5. Example: a length of 9 reads the serial, the type and 3 extra
                // bytes.
                this._rxInfoLen = inStream.ReadByte();
                if (this._rxInfoLen > 0)
                {
                    this._rxSerialNumber = inStream.ReadUInt32();
                }
                if (this._rxInfoLen > 4)
                {
                    this._rxType = inStream.ReadUInt16();
                }
                if (this._rxInfoLen > 6)
                {
                    this._rxInfoExtra = inStream.ReadBytes(this._rxInfoLen - 6);
                }
            }
            if (blockCount > 1)
            {
                // The serial-number block has no fixed fields. Its length byte gives the raw byte
                // count directly.
                this._asciiSNLen = inStream.ReadByte();
                this._asciiSerialNumber = inStream.ReadBytes(this._asciiSNLen);
            }
            if (blockCount > 2)
            {
                this._rxNameLen = inStream.ReadByte();
                this._rxName = inStream.ReadBytes(this._rxNameLen);
            }
            if (blockCount > 3)
            {
                // Three 2-byte versions take bytes 0 to 5. Example: a length of 6 reads all three
                // and no extra bytes, and a length of 3 reads the GPS and comms versions.
                this._verInfoLen = inStream.ReadByte();
                if (this._verInfoLen > 0)
                {
                    this._gpsFirmwareVer = inStream.ReadUInt16();
                }
                if (this._verInfoLen > 2)
                {
                    this._commsFirmwareVer = inStream.ReadUInt16();
                }
                if (this._verInfoLen > 4)
                {
                    this._romFirmwareVer = inStream.ReadUInt16();
                }
                if (this._verInfoLen > 6)
                {
                    this._verInfoExtra = inStream.ReadBytes(this._verInfoLen - 6);
                }
            }
            if (blockCount > 4)
            {
                // The serial-port count is the single known byte. Example: a length of 4 reads it
                // and keeps 3 extra bytes.
                this._hwInfoLen = inStream.ReadByte();
                if (this._hwInfoLen > 0)
                {
                    this._nSerialPorts = inStream.ReadByte();
                }
                if (this._hwInfoLen > 1)
                {
                    this._hwInfoExtra = inStream.ReadBytes(this._hwInfoLen - 1);
                }
            }
            if (blockCount > 5)
            {
                // Same layout as the receiver block: a 4-byte serial, a 2-byte type, then the rest
                // as extra bytes.
                this._antInfoLen = inStream.ReadByte();
                if (this._antInfoLen > 0)
                {
                    this._antSerialNumber = inStream.ReadUInt32();
                }
                if (this._antInfoLen > 4)
                {
                    this._antType = inStream.ReadUInt16();
                }
                if (this._antInfoLen > 6)
                {
                    this._antInfoExtra = inStream.ReadBytes(this._antInfoLen - 6);
                }
            }
            if (blockCount > 6)
            {
                // Four one-byte fields at offsets 0 to 3, so the extra part is length - 4.
                // Example: a length of 6 reads all four fields and 2 extra bytes.
                this._chanInfoLen = inStream.ReadByte();
                if (this._chanInfoLen > 0)
                {
                    this._l1l2Operation = inStream.ReadByte();
                }
                if (this._chanInfoLen > 1)
                {
                    this._nL1Channels = inStream.ReadByte();
                }
                if (this._chanInfoLen > 2)
                {
                    this._nL2Channels = inStream.ReadByte();
                }
                if (this._chanInfoLen > 3)
                {
                    this._enigmaL2 = inStream.ReadByte();
                }
                if (this._chanInfoLen > 4)
                {
                    this._chanInfoExtra = inStream.ReadBytes(this._chanInfoLen - 4);
                }
            }
            if (blockCount > 7)
            {
                // Two one-byte fields, then length - 2 extra bytes. Example: a length of 2 sets
                // syncTime and maxMeasRate only.
                this._miscInfoLen = inStream.ReadByte();
                if (this._miscInfoLen > 0)
                {
                    this._syncTime = inStream.ReadByte();
                }
                if (this._miscInfoLen > 1)
                {
                    this._maxMeasRate = inStream.ReadByte();
                }
                if (this._miscInfoLen > 2)
                {
                    this._miscInfoExtra = inStream.ReadBytes(this._miscInfoLen - 2);
                }
            }
            if (blockCount > 8)
            {
                // One known byte, then length - 1 extra bytes.
                this._radioInfoLen = inStream.ReadByte();
                if (this._radioInfoLen > 0)
                {
                    this._radioDrivers = inStream.ReadByte();
                }
                if (this._radioInfoLen > 1)
                {
                    this._radioInfoExtra = inStream.ReadBytes(this._radioInfoLen - 1);
                }
            }
            // Each further block is read as a length byte followed by that many bytes, which are
            // discarded so the stream ends up past the record.
            for (int block = this._nBlocks; block < blockCount; block++)
            {
                byte blockLen = inStream.ReadByte();
                inStream.ReadBytes(blockLen);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void writeToStream(BinaryWriter outStream)
        {
            // The count written comes from _nBlocks, while all nine blocks below are always
            // written. The bytes written match bufferedSize when _nBlocks is 9.
            outStream.Write(this._nBlocks);

            // Each block is written as its length byte followed by the fields that length covers.
            // The thresholds match readFromStream, so the stream reads back with the same field
            // layout.
            outStream.Write(this._rxInfoLen);
            if (this._rxInfoLen > 0)
            {
                outStream.Write(this._rxSerialNumber);
            }
            if (this._rxInfoLen > 4)
            {
                outStream.Write(this._rxType);
            }
            if (this._rxInfoLen > 6)
            {
                // BinaryWriter.Write(byte[]) writes the raw bytes with no count of their own.
                // Later blocks stay aligned only if the array holds exactly _rxInfoLen - 6 bytes.
                outStream.Write(this._rxInfoExtra);
            }

            // When the length is zero, only the length byte is written and the serial array is
            // never touched.
            outStream.Write(this._asciiSNLen);
            if (this._asciiSNLen > 0)
            {
                outStream.Write(this._asciiSerialNumber);
            }

            outStream.Write(this._rxNameLen);
            if (this._rxNameLen > 0)
            {
                outStream.Write(this._rxName);
            }

            // Version fields are written under the same 0, 2, 4 and 6 thresholds used when
            // reading.
            outStream.Write(this._verInfoLen);
            if (this._verInfoLen > 0)
            {
                outStream.Write(this._gpsFirmwareVer);
            }
            if (this._verInfoLen > 2)
            {
                outStream.Write(this._commsFirmwareVer);
            }
            if (this._verInfoLen > 4)
            {
                outStream.Write(this._romFirmwareVer);
            }
            if (this._verInfoLen > 6)
            {
                outStream.Write(this._verInfoExtra);
            }

            // Hardware block: the port count is written when the length is at least 1, and the
            // extra bytes when it is above 1.
            outStream.Write(this._hwInfoLen);
            if (this._hwInfoLen > 0)
            {
                outStream.Write(this._nSerialPorts);
            }
            if (this._hwInfoLen > 1)
            {
                outStream.Write(this._hwInfoExtra);
            }

            // Antenna block, with the same thresholds as the receiver block.
            outStream.Write(this._antInfoLen);
            if (this._antInfoLen > 0)
            {
                outStream.Write(this._antSerialNumber);
            }
            if (this._antInfoLen > 4)
            {
                outStream.Write(this._antType);
            }
            if (this._antInfoLen > 6)
            {
                outStream.Write(this._antInfoExtra);
            }

            // Channel bytes are written one by one, and the extra part must hold _chanInfoLen - 4
            // bytes.
            outStream.Write(this._chanInfoLen);
            if (this._chanInfoLen > 0)
            {
                outStream.Write(this._l1l2Operation);
            }
            if (this._chanInfoLen > 1)
            {
                outStream.Write(this._nL1Channels);
            }
            if (this._chanInfoLen > 2)
            {
                outStream.Write(this._nL2Channels);
            }
            if (this._chanInfoLen > 3)
            {
                outStream.Write(this._enigmaL2);
            }
            if (this._chanInfoLen > 4)
            {
                outStream.Write(this._chanInfoExtra);
            }

            // Misc block: syncTime and maxMeasRate, then _miscInfoLen - 2 extra bytes.
            outStream.Write(this._miscInfoLen);
            if (this._miscInfoLen > 0)
            {
                outStream.Write(this._syncTime);
            }
            if (this._miscInfoLen > 1)
            {
                outStream.Write(this._maxMeasRate);
            }
            if (this._miscInfoLen > 2)
            {
                outStream.Write(this._miscInfoExtra);
            }

            // Radio block, written last, matching the last block readFromStream parses by name.
            outStream.Write(this._radioInfoLen);
            if (this._radioInfoLen > 0)
            {
                outStream.Write(this._radioDrivers);
            }
            if (this._radioInfoLen > 1)
            {
                outStream.Write(this._radioInfoExtra);
            }
        }
    }
}
