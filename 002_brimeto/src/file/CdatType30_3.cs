/*
 * Reads and writes one record made of a count byte followed by up to three length-prefixed blocks:
 * memory status, mask settings and last error state. readFromStream fills the fields from the
 * blocks that the count covers and skips any further blocks. writeToStream emits the same layout
 * from the stored count and lengths, and bufferedSize gives its byte size. The count and lengths
 * come only from the last read; setters change values only.
 */
using System.Runtime.CompilerServices;
using System.IO;
namespace brimeto.file {
    // ReSharper disable InconsistentNaming
    /// <summary>
    /// Brimeto Cdat record type 30-3: memory status, mask settings and last error state,
    /// each stored as a block that starts with its own length byte.
    /// </summary>
    public class CdatType30_3 : CdatRecord {
        /// <summary>
        /// Each length field holds its block's body size, without the length byte itself. Bytes
        /// past the known fields go to the matching extra array.
        /// </summary>
        private byte _errInfoLen;
        private byte[] _errInfoExtra;
        private uint _errLastState;
        private uint _errLastStateTime;
        private byte _maskElevation;
        private byte _maskInfoLen;
        private byte[] _maskInfoExtra;
        private byte _maskPDOP;
        private byte _maskSNR;
        private uint _memMaxAvail;
        private byte _memStatusLen;
        private byte[] _memStatusExtra;
        private uint _memUsed;
        /// <summary>
        /// Block count clamped to three; it decides how many blocks writeToStream emits.
        /// </summary>
        private byte _nBlocks;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int bufferedSize() {
            // Count byte, one length byte per kept block, then each body: three blocks with
            // lengths 8, 3 and 8 give 1 + 3 + 8 + 3 + 8 = 23 bytes.
            return 1 + nBlocks + memStatusLen + maskInfoLen + errInfoLen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void readFromStream(BinaryReader inStream) {
            var blockCount = inStream.ReadByte();
            // The raw count stays in blockCount so that blocks past the third can still be skipped
            // at the end.
            _nBlocks = System.Math.Min(blockCount, (byte)3);

            if (blockCount > 0) {
                // A field is read only when the length exceeds its offset. With length 10, the two
                // 32-bit values take 8 bytes and the remaining 2 go to _memStatusExtra.
                _memStatusLen = inStream.ReadByte();
                if (_memStatusLen > 0) {
                    _memMaxAvail = inStream.ReadUInt32();
                }
                if (_memStatusLen > 4) {
                    _memUsed = inStream.ReadUInt32();
                }
                if (_memStatusLen > 8) {
                    _memStatusExtra = inStream.ReadBytes(_memStatusLen - 8);
                }
            }

            if (blockCount > 1) {
                // Mask fields are single bytes, so extra data starts after offset 3. A length of 5
                // reads elevation, PDOP, SNR and 2 extra bytes.
                _maskInfoLen = inStream.ReadByte();
                if (_maskInfoLen > 0) {
                    _maskElevation = inStream.ReadByte();
                }
                if (_maskInfoLen > 1) {
                    _maskPDOP = inStream.ReadByte();
                }
                if (_maskInfoLen > 2) {
                    _maskSNR = inStream.ReadByte();
                }
                if (_maskInfoLen > 3) {
                    _maskInfoExtra = inStream.ReadBytes(_maskInfoLen - 3);
                }
            }

            if (blockCount > 2) {
                // Same layout as the memory block: two 32-bit values, then any remaining bytes.
                _errInfoLen = inStream.ReadByte();
                if (_errInfoLen > 0) {
                    _errLastState = inStream.ReadUInt32();
                }
                if (_errInfoLen > 4) {
                    _errLastStateTime = inStream.ReadUInt32();
                }
                if (_errInfoLen > 8) {
                    _errInfoExtra = inStream.ReadBytes(_errInfoLen - 8);
                }
            }

            // Unknown blocks are consumed through their length byte only, which leaves the stream
            // after the whole record. A count of 5 skips two blocks and keeps nothing of them.
            for (int i = _nBlocks; i < blockCount; i++) {
                var skipLen = inStream.ReadByte();
                inStream.ReadBytes(skipLen);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void writeToStream(BinaryWriter outStream) {
            // The clamped count is written, so a record read with more than three blocks is
            // written back with at most three.
            outStream.Write(_nBlocks);

            // A length byte is written only for the blocks the count covers.
            if (_nBlocks < 1) return;
            outStream.Write(_memStatusLen);
            if (_memStatusLen > 0) {
                outStream.Write(_memMaxAvail);
            }
            if (_memStatusLen > 4) {
                outStream.Write(_memUsed);
            }
            if (_memStatusLen > 8) {
                // BinaryWriter.Write(byte[]) emits the raw bytes without a prefix, because the
                // block's length byte already covers them.
                outStream.Write(_memStatusExtra);
            }

            if (_nBlocks < 2) return;
            outStream.Write(_maskInfoLen);
            if (_maskInfoLen > 0) {
                outStream.Write(_maskElevation);
            }
            if (_maskInfoLen > 1) {
                outStream.Write(_maskPDOP);
            }
            if (_maskInfoLen > 2) {
                outStream.Write(_maskSNR);
            }
            if (_maskInfoLen > 3) {
                outStream.Write(_maskInfoExtra);
            }

            if (_nBlocks < 3) return;
            outStream.Write(_errInfoLen);
            if (_errInfoLen > 0) {
                outStream.Write(_errLastState);
            }
            if (_errInfoLen > 4) {
                outStream.Write(_errLastStateTime);
            }
            if (_errInfoLen > 8) {
                outStream.Write(_errInfoExtra);
            }
        }

        /// <summary>
        /// Lengths have no setter, so a value set through its setter is written only if the
        /// last-read length reaches its offset. For example, maskSNR needs maskInfoLen above 2.
        /// </summary>
        public byte errInfoLen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _errInfoLen; }
        }

        public uint errLastState {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _errLastState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _errLastState = value; }
        }

        public uint errLastStateTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _errLastStateTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _errLastStateTime = value; }
        }

        public byte maskElevation {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maskElevation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _maskElevation = value; }
        }

        public byte maskInfoLen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maskInfoLen; }
        }

        public byte maskPDOP {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maskPDOP; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _maskPDOP = value; }
        }

        public byte maskSNR {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maskSNR; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _maskSNR = value; }
        }

        public uint memMaxAvail {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _memMaxAvail; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _memMaxAvail = value; }
        }

        public byte memStatusLen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _memStatusLen; }
        }

        public uint memUsed {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _memUsed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _memUsed = value; }
        }

        public byte nBlocks {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nBlocks; }
        }

    }



    // ReSharper restore InconsistentNaming

}
