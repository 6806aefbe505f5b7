/*
 * Decodes one binary record of measurement epochs into a tree of objects and converts the result
 * into two other data types. unpackData lets the base class consume its part of the shared data
 * buffer. It then passes a running byte offset through the epoch header, an optional
 * system-offsets block and one measurement per satellite entry, each made of a header and up to
 * six blocks. Every decodeData returns the offset just past the bytes it read. Decoded objects are
 * reused on later calls, so fields that a flag leaves unread keep earlier values unless they are
 * reset. Every packData and encodeData throws InvalidOperationException, and ToDatType17 and
 * ToDatType27 only read what unpackData left.
 */
using System;
using System.Text;

using System.Resources;
using System.Diagnostics;
using System.Security.Cryptography;

namespace brimeto.file
{
    public class CtcomTypex57_6: CtcomTypex57
    {
        // Resource keys of the decoding error messages
        private const string m_sceHeaderLengthKey = "sceInvalidHeaderLength";
        /// <summary>
        /// The header-length key is shared by the epoch header and the measurement header checks.
        /// </summary>
        private const string m_sceSvCountKey = "sceInvalidSvCount";
        private const string m_sceMeasurementBlockKey = "sceInvalidMeasurementBlock";
        private const string m_sceSysOffsetsLengthKey = "sceInvalidSysOffsetsLength";

        /// <summary>
        /// The epoch header and system offsets are created once and overwritten by each decode. The
        /// measurement array stays null until the first unpackData.
        /// </summary>
        private Cx57_6epochHeader m_epochHeader = new Cx57_6epochHeader();
        private Cx57_6measurement[] m_measurement;
        private Cx57_6sysOffsets m_sysOffsets = new Cx57_6sysOffsets();

        public Cx57_6epochHeader epochHeader
        {
            get { return m_epochHeader; }
            set { m_epochHeader = value; }
        }

        public Cx57_6measurement[] measurement
        {
            get { return m_measurement; }
            set { m_measurement = value; }
        }

        public Cx57_6sysOffsets sysOffsets
        {
            get { return m_sysOffsets; }
            set { m_sysOffsets = value; }
        }

        [DebuggerStepThrough]
        public override string ToString()
        {
            return(base.ToString());
        }

        [DebuggerStepThrough]
        internal override uint packData()
        {
            // Only unpackData applies to this record type, so the generic decode entry point
            // throws.
            throw(new System.InvalidOperationException(m_LocRM.GetString(CbrimetoReadingException.m_sceInvalidContextStr)));
        }

        [DebuggerStepThrough]
        internal override uint unpackData()
        {
            // The base class decodes its own part of the data and returns where this record's
            // payload starts.
            uint offset = base.unpackData();

            // A partial set has no payload to decode, so the base offset is returned unchanged.
            if (partialSet)
            {
                return(offset);
            }

            offset = m_epochHeader.decodeData(data, offset);

            // Bit 0x20 of the epoch flags tells whether a system-offsets block sits between the
            // epoch header and the first measurement. The order of these reads must match the byte
            // layout, because each step starts where the previous one stopped.
            if ((m_epochHeader.epochFlags & 0x20) != 0)
            {
                offset = m_sysOffsets.decodeData(data, offset);
            }

#region svMeas 
            // Array.Resize keeps existing entries and their objects up to the new length and
            // leaves added slots null. Those slots are filled below, so objects from an earlier
            // decode are reused. A count of zero yields an empty array.
            Array.Resize(ref m_measurement, m_epochHeader.nSVs); // number of space vehicles (e.g, GPS or GLONASS)

            for (int i = 0; i < m_epochHeader.nSVs; ++i)
            {
                if (m_measurement[i] == null)
                {
                    m_measurement[i] = new Cx57_6measurement(); 
                }

                offset = m_measurement[i].decodeData(data, offset);
            }
#endregion

            return(offset);
        }

		[DebuggerStepThrough]
		public CdatType17 ToDatType17()
        {
            // Conversion to data type 17
            CdatType17 dat17 = new CdatType17();
            // Only measurements whose header svType is 0 are copied. They are packed from index 0
            // upward, with nMeasurementSets as both the next free slot and the final count.
            dat17.tmeasRCVR = this.m_epochHeader.tmeasRCVR;
            dat17.clockOffset = this.m_epochHeader.clockOffset;
            dat17.nMeasurementSets = 0;
            // The target is sized for every satellite entry, although entries with a nonzero
            // svType are skipped and leave their slots unused.
            dat17.svMeasResize(this.m_epochHeader.nSVs);

            for (uint svIndex = 0; svIndex < this.m_epochHeader.nSVs; svIndex ++) {
                // This indexes m_measurement up to nSVs, so the array must already hold that many
                // entries, as unpackData leaves it.
                Cx57_6measurementHeader header = this.m_measurement[svIndex].header;
                if (header.svType != 0) {
                    continue;
                }

                int index = dat17.nMeasurementSets;
                dat17.svMeas[index].prn = header.prn;
                // Convert.ToInt16 rounds a double to the nearest integer, with halves going to the
                // even value, so 12.5 becomes 12 and 13.5 becomes 14.
                dat17.svMeas[index].elevationDeg = Convert.ToInt16(header.elevation);
                dat17.svMeas[index].azimuthDeg = Convert.ToInt16(header.azimuth);
                // The flags start at zero for each copied satellite, so the clears below only undo
                // bits set by an earlier block of the same entry.
                dat17.svMeas[index].flags1 = 0;
                dat17.svMeas[index].flags2 = 0;
                dat17.svMeas[index].flagStatus = 0;

                // Blocks are visited in stored order, and the set count is incremented even when
                // nBlocks is 0. In that case flagStatus stays 0, because it is only set inside
                // this loop.
                for (uint m = 0; m < header.nBlocks; ++m) {
                    Cx57_6measurementBlock block = this.m_measurement[svIndex].block[m];

                    if (block.blockType == 0) {
                        // The signal value is scaled down by ten, so snr 455 gives 45.5.
                        dat17.svMeas[index].snCountsL1 = block.snr / 10.0;
                        dat17.svMeas[index].pseudorange = block.pseudorange;
                        dat17.svMeas[index].phaseL1 = block.phase;
                        dat17.svMeas[index].doppler = 0.0;
                        dat17.svMeas[index].lidcpr = 0.0;
                        // A type-0 block always sets bits 64 and 128 of flags1. Its measurement
                        // flags then map 8 to 2, 64 to 8 and 32 to 16. For example,
                        // measurementFlags 0x48 gives flags1 = 64|128|2|8 = 202.
                        dat17.svMeas[index].flags1 |= 64;
                        dat17.svMeas[index].flags1 |= 128;
                        if ((block.measurementFlags & 8) != 0) {
                            dat17.svMeas[index].flags1 |= 2;
                        }
                        if ((block.measurementFlags & 64) != 0) {
                            dat17.svMeas[index].flags1 |= 8;
                        }
                        if ((block.measurementFlags & 32) != 0) {
                            dat17.svMeas[index].flags1 |= 16;
                        }
                        if ((header.svFlags & 4) != 0) {
                            dat17.svMeas[index].flags2 |= 8;
                        }
                        // trackType 0 clears bit 1 of flags2, trackType 1 sets it, and any other
                        // value leaves it alone.
                        if (block.trackType == 0) {
                            dat17.svMeas[index].flags2 &= 254;
                        } else if (block.trackType == 1) {
                            dat17.svMeas[index].flags2 |= 1;
                        }
                    }
                    // Looking for the L2 measurement for the SV under analysis
                    else if (block.blockType == 1 && (dat17.svMeas[index].flags1 & 64) != 0) {
                        dat17.svMeas[index].snCountsL2 = block.snr / 10.0;
                        dat17.svMeas[index].phaseL2 = block.phase;
                        dat17.svMeas[index].pCodeL2minusCcodeL1 = block.pseudorange;
                        // A type-1 block sets flags1 bits 1 and 32 and maps measurement flag 8 to
                        // flags1 bit 4, where the type-0 block maps it to bit 2.
                        dat17.svMeas[index].flags1 |= 1;
                        dat17.svMeas[index].flags1 |= 32;
                        if ((block.measurementFlags & 8) != 0) {
                            dat17.svMeas[index].flags1 |= 4;
                        }
                        if ((block.measurementFlags & 64) != 0) {
                            dat17.svMeas[index].flags1 |= 8;
                        }
                        if ((block.measurementFlags & 32) != 0) {
                            dat17.svMeas[index].flags1 |= 16;
                        }
                        if ((header.svFlags & 4) != 0) {
                            dat17.svMeas[index].flags2 |= 8;
                        }
                        // trackType 0 and 2 clear bit 2 of flags2, 2 also sets bit 4, 1 sets bit
                        // 2, and 9 sets both. Other values leave flags2 as it is.
                        if (block.trackType == 0) {
                            dat17.svMeas[index].flags2 &= 253;
                        } else if (block.trackType == 2) {
                            dat17.svMeas[index].flags2 &= 253;
                            dat17.svMeas[index].flags2 |= 4;
                        } else if (block.trackType == 1) {
                            dat17.svMeas[index].flags2 |= 2;
                        } else if (block.trackType == 9) {
                            dat17.svMeas[index].flags2 |= 2;
                            dat17.svMeas[index].flags2 |= 4;
                        }
                    }

                    // These run for every block of a copied entry, whatever its type, so an entry
                    // with at least one block always ends with flagStatus bits 1 and 2 set.
                    dat17.svMeas[index].auxPseudorange = 0.0;
                    dat17.svMeas[index].flagStatus |= 1;
                    dat17.svMeas[index].flagStatus |= 2;
                }

                dat17.nMeasurementSets ++;
            }

            return(dat17);
        }

		[DebuggerStepThrough]
		public CdatType27 ToDatType27()
        {
            // Unlike ToDatType17, this copies every satellite entry whatever its svType, keeping
            // one output slot per entry.
            CdatType27 dat27 = new CdatType27();

            dat27.epochHeader.week = this.m_epochHeader.gpsWeek;
            dat27.epochHeader.tmeasRCVR = this.m_epochHeader.tmeasRCVR;
            // The double clock offset is narrowed to float, which keeps about seven significant
            // digits.
            dat27.epochHeader.clockOffset = Convert.ToSingle(this.m_epochHeader.clockOffset);
            dat27.epochHeader.nSVs = this.m_epochHeader.nSVs;
            dat27.epochHeader.epochFlags = this.m_epochHeader.epochFlags;
            // The optional epoch fields are copied only when their flag bit says they were
            // decoded. Otherwise 0 is written, because the decoded object may still hold a value
            // from an earlier record.
            if ((dat27.epochHeader.epochFlags & 2) != 0) {
                dat27.epochHeader.tauGPS = Convert.ToSingle(m_epochHeader.gpsGlonassOffset);
            } else {
                dat27.epochHeader.tauGPS = 0.0f;
            }
            if ((dat27.epochHeader.epochFlags & 16) != 0) {
                dat27.epochHeader.raimInfo = m_epochHeader.raimInfo;
            } else {
                dat27.epochHeader.raimInfo = 0;
            }
            dat27.epochHeader.blockLength = m_epochHeader.blockLength;

            // The measurement array is reallocated only when its length differs from nSVs, and
            // null slots are then filled, so any existing entries are overwritten in place.
            if (dat27.meas.Length != dat27.epochHeader.nSVs) {
                dat27.meas = new CdatType27.measT[dat27.epochHeader.nSVs];
            }

            for (uint svIndex = 0; svIndex < dat27.meas.Length; svIndex ++) {
                if (dat27.meas[svIndex] == null) {
                    dat27.meas[svIndex] = new CdatType27.measT();
                }

                dat27.meas[svIndex].header.svID = m_measurement[svIndex].header.prn;
                dat27.meas[svIndex].header.svType = m_measurement[svIndex].header.svType;
                dat27.meas[svIndex].header.svChannel = m_measurement[svIndex].header.svChannel;
                dat27.meas[svIndex].header.nBlocks = m_measurement[svIndex].header.nBlocks;
                // Convert.ToInt16 and Convert.ToUInt16 round to the nearest integer and throw
                // OverflowException outside their range, so a negative azimuth would throw here.
                dat27.meas[svIndex].header.elevation = Convert.ToInt16(m_measurement[svIndex].header.elevation);
                dat27.meas[svIndex].header.azimuth = Convert.ToUInt16(m_measurement[svIndex].header.azimuth);
                dat27.meas[svIndex].header.flags = m_measurement[svIndex].header.svFlags;
                // Convert.ToByte throws OverflowException if the buffered size is above 255.
                dat27.meas[svIndex].header.blockLength = Convert.ToByte(dat27.meas[svIndex].header.bufferedSize());

                if (dat27.meas[svIndex].data.Length != dat27.meas[svIndex].header.nBlocks) {
                    dat27.meas[svIndex].data = new CdatType27.measBlockT[dat27.meas[svIndex].header.nBlocks];
                }

                // This holds the first block's range so that later blocks, which are decoded
                // relative to it, can be turned back into full values.
                double range = 0.0;
                for (int blockIndex = 0; blockIndex < m_measurement[svIndex].header.nBlocks; blockIndex++) {
                    Cx57_6measurementBlock block = m_measurement[svIndex].block[blockIndex];

                    if (dat27.meas[svIndex].data[blockIndex] == null) {
                        dat27.meas[svIndex].data[blockIndex] = new CdatType27.measBlockT();
                    }

                    dat27.meas[svIndex].data[blockIndex].blockType = block.blockType;
                    dat27.meas[svIndex].data[blockIndex].trackType = block.trackType;
                    dat27.meas[svIndex].data[blockIndex].snr = block.snr;
                    // Later blocks add their relative value to the first block's range. For
                    // example, a first block of 20000000.0 with svType 0 and a second block
                    // pseudorange of 1.5 gives 20000001.5 for the second block.
                    if (blockIndex != 0) {
                        dat27.meas[svIndex].data[blockIndex].range = block.pseudorange + range;
                    } else {
                        // For svType 1, the first block's pseudorange is doubled before it is
                        // stored and used as the base for the later blocks.
                        if (m_measurement[svIndex].header.svType == 1) {
                            range = block.pseudorange * 2.0;
                        } else {
                            range = block.pseudorange;
                        }
                        dat27.meas[svIndex].data[blockIndex].range = range;
                    }
                    dat27.meas[svIndex].data[blockIndex].phase = block.phase;
                    dat27.meas[svIndex].data[blockIndex].doppler = 0.0f;
                    dat27.meas[svIndex].data[blockIndex].cycleSlipCount = block.cycleSlipCount;
                    dat27.meas[svIndex].data[blockIndex].flags = block.measurementFlags;
                    // The doppler value written just above is replaced here by the decoded value
                    // narrowed to float.
                    dat27.meas[svIndex].data[blockIndex].doppler = Convert.ToSingle(block.doppler);
                    dat27.meas[svIndex].data[blockIndex].blockLength = Convert.ToByte(dat27.meas[svIndex].data[blockIndex].bufferedSize());
                }
            }

            return(dat27);
        }

        public class Cx57_6epochHeader : CbyteBasher
        {
            private byte m_blockLength;
            private double m_clockOffset;
            private byte m_epochFlags;
            private double m_gpsGlonassOffset;
            private ushort m_gpsWeek;
            private byte m_nSVs;
            private byte m_raimInfo;
            private double m_tmeasRCVR;

            public byte blockLength
            {
                get { return m_blockLength; }
                set { m_blockLength = value; }
            }

            public double clockOffset
            {
                get { return m_clockOffset; }
                set { m_clockOffset = value; }
            }

            public byte epochFlags
            {
                get { return m_epochFlags; }
                set { m_epochFlags = value; }
            }

            public double gpsGlonassOffset
            {
                get { return m_gpsGlonassOffset; }
                set { m_gpsGlonassOffset = value; }
            }

            public ushort gpsWeek
            {
                get { return m_gpsWeek; }
                set { m_gpsWeek = value; }
            }

            public byte nSVs
            {
                get { return m_nSVs; }
                set { m_nSVs = value; }
            }

            public byte raimInfo
            {
                get { return m_raimInfo; }
                set { m_raimInfo = value; }
            }

            public double tmeasRCVR
            {
                get { return m_tmeasRCVR; }
                set { m_tmeasRCVR = value; }
            }

            /// <summary>
            /// Reads a length byte of at most 16, then week (2 bytes), receive time (4), clock
            /// offset (3), satellite count and flags, then up to 4 optional bytes. The base fields
            /// take 12 bytes and both options add 3 + 1, giving 16. The offset advances by the
            /// fields actually read and never by m_blockLength.
            /// </summary>
            public uint decodeData(byte[] data, uint offset)
            {
                m_blockLength = data[offset++];
                if (m_blockLength > 16)
                {
                    throw new CbrimetoReadingException(CtcomTypex57.m_LocRM.GetString(m_sceHeaderLengthKey));
                }

                m_gpsWeek = u2tounsignedint(data, offset);
                offset += 2;
                m_tmeasRCVR = u4toIEEEfp(data, offset);
                offset += 4;
                // A signed 3-byte value scaled by 2^-19. For example, a raw value of 524288 gives
                // a clock offset of 1.0.
                m_clockOffset = s3toIEEEfp(data, offset) / Math.Pow(2, 19);
                offset += 3;

                m_nSVs = data[offset++];
                // Counts above 88 throw before any measurement is read. This bounds the resize in
                // unpackData.
                if (m_nSVs > 88)
                {
                    throw new CbrimetoReadingException(CtcomTypex57.m_LocRM.GetString(m_sceSvCountKey));
                }

                m_epochFlags = data[offset++];
                // Flag bit 2 adds a 3-byte signed offset scaled by 2^-22, and bit 16 adds one
                // byte. When a bit is clear, the field is not read and keeps its previous value.
                if ((m_epochFlags & 2) != 0)
                {
                    m_gpsGlonassOffset = s3toIEEEfp(data, offset) / Math.Pow(2, 22);
                    offset += 3;
                }
                if ((m_epochFlags & 16) != 0)
                {
                    m_raimInfo = data[offset++];
                }

                return offset;
            }

            public uint encodeData(byte[] data, uint offset)
            {
                throw new System.InvalidOperationException(CtcomTypex57.m_LocRM.GetString(CbrimetoReadingException.m_sceInvalidContextStr));
            }
        }

        public class Cx57_6measurement : CbyteBasher
        {
            private Cx57_6measurementBlock[] m_block;
            private Cx57_6measurementHeader m_header = new Cx57_6measurementHeader();

            public Cx57_6measurementBlock[] block
            {
                get { return m_block; }
                set { m_block = value; }
            }

            public Cx57_6measurementHeader header
            {
                get { return m_header; }
                set { m_header = value; }
            }

            /// <summary>
            /// The header must be decoded first, because its nBlocks, at most 6, decides how many
            /// blocks follow. Each block is given its index, since block 0 is encoded differently
            /// from the rest.
            /// </summary>
            public uint decodeData(byte[] data, uint offset)
            {
                offset = m_header.decodeData(data, offset);

                // Blocks are resized and reused the same way as the measurement array in
                // unpackData.
                Array.Resize(ref m_block, m_header.nBlocks);

                for (int i = 0; i < m_header.nBlocks; ++i)
                {
                    if (m_block[i] == null)
                    {
                        m_block[i] = new Cx57_6measurementBlock();
                    }

                    offset = m_block[i].decodeData(data, offset, i);
                }

                return offset;
            }

            public uint encodeData(byte[] data, uint offset)
            {
                throw new System.InvalidOperationException(CtcomTypex57.m_LocRM.GetString(CbrimetoReadingException.m_sceInvalidContextStr));
            }
        }

        public class Cx57_6measurementBlock : CbyteBasher
        {
            private byte m_blockLength;
            private byte m_blockType;
            private byte m_cycleSlipCount;
            private double m_doppler;
            private byte m_measurementFlags;
            private byte m_measurementFlags2;
            private byte m_measurementFlags3;
            private double m_phase;
            private double m_pseudorange;
            private ushort m_snr;
            private byte m_trackType;

            public byte blockLength
            {
                get { return m_blockLength; }
                set { m_blockLength = value; }
            }

            public byte blockType
            {
                get { return m_blockType; }
                set { m_blockType = value; }
            }

            public byte cycleSlipCount
            {
                get { return m_cycleSlipCount; }
                set { m_cycleSlipCount = value; }
            }

            public double doppler
            {
                get { return m_doppler; }
                set { m_doppler = value; }
            }

            public byte measurementFlags
            {
                get { return m_measurementFlags; }
                set { m_measurementFlags = value; }
            }

            public byte measurementFlags2
            {
                get { return m_measurementFlags2; }
                set { m_measurementFlags2 = value; }
            }

            public byte measurementFlags3
            {
                get { return m_measurementFlags3; }
                set { m_measurementFlags3 = value; }
            }

            public double phase
            {
                get { return m_phase; }
                set { m_phase = value; }
            }

            public double pseudorange
            {
                get { return m_pseudorange; }
                set { m_pseudorange = value; }
            }

            public ushort snr
            {
                get { return m_snr; }
                set { m_snr = value; }
            }

            public byte trackType
            {
                get { return m_trackType; }
                set { m_trackType = value; }
            }

            /// <summary>
            /// blockNum selects the range encoding. Block 0 carries a full 4-byte unsigned
            /// pseudorange scaled by 2^-7, so a raw value of 12800 gives 100.0. Later blocks carry
            /// a 2-byte value read here and an optional third byte read near the end, completed
            /// only after the flag bytes are known.
            /// </summary>
            public uint decodeData(byte[] data, uint offset, int blockNum)
            {
                byte[] rangeBytes = new byte[4];

                // The length byte is checked against 23 but is not used to advance the offset.
                m_blockLength = data[offset++];
                if (m_blockLength > 23)
                {
                    throw new CbrimetoReadingException(CtcomTypex57.m_LocRM.GetString(m_sceMeasurementBlockKey));
                }

                m_blockType = data[offset++];
                m_trackType = data[offset++];
                m_snr = u2tounsignedint(data, offset);
                offset += 2;

                if (blockNum == 0)
                {
                    m_pseudorange = u4toIEEEfp(data, offset) / Math.Pow(2, 7);
                    offset += 4;
                }
                else
                {
                    // Index 0 is left free for a byte that only comes after the extension flag
                    // bytes. The two bytes read here are bytes 1 and 2 of a three-byte value, or
                    // the whole two-byte value when that byte is absent.
                    rangeBytes[1] = data[offset++];
                    rangeBytes[2] = data[offset++];
                }

                // The phase is a signed 6-byte value scaled by 2^-15, so a raw value of 32768
                // gives 1.0 cycle.
                m_phase = s6toIEEEfp(data, offset) / Math.Pow(2, 15);
                offset += 6;
                m_cycleSlipCount = data[offset++];
                m_measurementFlags = data[offset++];

                // Bit 128 in each flag byte means another flag byte follows. When a byte is
                // absent, its field is reset to zero.
                if ((m_measurementFlags & 128) != 0)
                {
                    m_measurementFlags2 = data[offset++];
                    if ((m_measurementFlags2 & 128) != 0)
                    {
                        m_measurementFlags3 = data[offset++];
                    }
                    else
                    {
                        m_measurementFlags3 = 0;
                    }
                }
                else
                {
                    m_measurementFlags2 = 0;
                    m_measurementFlags3 = 0;
                }

                // Flag bit 4 marks a 3-byte signed doppler scaled by 2^-8. Without it, the doppler
                // is reset to 0 so that no value from an earlier decode survives.
                if ((m_measurementFlags & 4) != 0)
                {
                    m_doppler = s3toIEEEfp(data, offset) / Math.Pow(2, 8);
                    offset += 3;
                }
                else
                {
                    m_doppler = 0.0;
                }

                // Later blocks hold the range relative to the first block
                if (blockNum > 0)
                {
                    // Bit 1 of the second flag byte selects three bytes, with the byte read now
                    // placed first and followed by the two saved earlier. Otherwise, only the two
                    // saved bytes form a signed value. Both are scaled by 2^-8, so a raw value of
                    // 256 gives 1.0.
                    if ((m_measurementFlags2 & 1) != 0)
                    {
                        rangeBytes[0] = data[offset++];
                        m_pseudorange = s3toIEEEfp(rangeBytes, 0) / Math.Pow(2, 8);
                    }
                    else
                    {
                        m_pseudorange = s2toIEEEfp(rangeBytes, 1) / Math.Pow(2, 8);
                    }
                }

                // This adds a fixed constant to whichever pseudorange was decoded, for block 0 as
                // well as later blocks. It depends on the second flag byte, which is zero unless
                // bit 128 of the first flag byte was set.
                if ((m_measurementFlags2 & 2) != 0)
                {
                    m_pseudorange += 33554431.0;
                }

                return offset;
            }

            public uint encodeData(byte[] data, uint offset)
            {
                throw new System.InvalidOperationException(CtcomTypex57.m_LocRM.GetString(CbrimetoReadingException.m_sceInvalidContextStr));
            }
        }

        public class Cx57_6measurementHeader : CbyteBasher
        {
            private double m_azimuth;
            private byte m_blockLength;
            private double m_elevation;
            private byte m_nBlocks;
            private byte m_prn;
            private uint m_pseudoiode;
            private byte m_svChannel;
            private byte m_svFlags;
            private byte m_svFlags2;
            private byte m_svType;

            public double azimuth
            {
                get { return m_azimuth; }
                set { m_azimuth = value; }
            }

            public byte blockLength
            {
                get { return m_blockLength; }
                set { m_blockLength = value; }
            }

            public double elevation
            {
                get { return m_elevation; }
                set { m_elevation = value; }
            }

            public byte nBlocks
            {
                get { return m_nBlocks; }
                set { m_nBlocks = value; }
            }

            public byte prn
            {
                get { return m_prn; }
                set { m_prn = value; }
            }

            public uint pseudoiode
            {
                get { return m_pseudoiode; }
                set { m_pseudoiode = value; }
            }

            public byte svChannel
            {
                get { return m_svChannel; }
                set { m_svChannel = value; }
            }

            public byte svFlags
            {
                get { return m_svFlags; }
                set { m_svFlags = value; }
            }

            public byte svFlags2
            {
                get { return m_svFlags2; }
                set { m_svFlags2 = value; }
            }

            public byte svType
            {
                get { return m_svType; }
                set { m_svType = value; }
            }

            /// <summary>
            /// Reads length, prn, svType, channel and block count as single bytes. The block count
            /// above 6 throws before any block is read. Elevation, azimuth and flags follow, and
            /// then up to five optional bytes driven by svFlags.
            /// </summary>
            public uint decodeData(byte[] data, uint offset)
            {
                m_blockLength = data[offset++];
                if (m_blockLength > 12)
                {
                    throw new CbrimetoReadingException(CtcomTypex57.m_LocRM.GetString(m_sceHeaderLengthKey));
                }

                m_prn = data[offset++];
                m_svType = data[offset++];
                m_svChannel = data[offset++];
                m_nBlocks = data[offset++];
                if (m_nBlocks > 6)
                {
                    throw new CbrimetoReadingException(CtcomTypex57.m_LocRM.GetString(m_sceMeasurementBlockKey));
                }

                m_elevation = s1toIEEEfp(data, offset++);
                // Dividing by 2^-1 doubles the unsigned byte, so a raw value of 90 gives an
                // azimuth of 180.0.
                m_azimuth = u1toIEEEfp(data, offset++) / Math.Pow(2, -1);
                m_svFlags = data[offset++];

                // Bit 128 of svFlags adds a second flag byte and bit 64 adds a 4-byte value. Each
                // is reset to 0 when absent, so earlier decodes do not leak through.
                if ((m_svFlags & 128) != 0)
                {
                    m_svFlags2 = data[offset++];
                }
                else
                {
                    m_svFlags2 = 0;
                }

                if ((m_svFlags & 64) != 0)
                {
                    m_pseudoiode = u4tounsignedlong(data, offset);
                    offset += 4;
                }
                else
                {
                    m_pseudoiode = 0;
                }

                return offset;
            }

            public uint encodeData(byte[] data, uint offset)
            {
                throw new System.InvalidOperationException(CtcomTypex57.m_LocRM.GetString(CbrimetoReadingException.m_sceInvalidContextStr));
            }
        }

        public class Cx57_6sysOffsets : CbyteBasher
        {
            private byte m_blockLength;
            private byte m_numSystems;
            private byte m_offsetSize;
            private byte m_systemsInfo;
            private byte m_offsetInfo;
            private byte m_referenceSystem;
            private byte[] m_systemId;
            private double[] m_offset;

            public byte blockLength
            {
                get { return m_blockLength; }
                set { m_blockLength = value; }
            }

            public byte numSystems
            {
                get { return m_numSystems; }
                set { m_numSystems = value; }
            }

            public byte referenceSystem
            {
                get { return m_referenceSystem; }
                set { m_referenceSystem = value; }
            }

            /// <summary>
            /// A systems-info byte packs the reference system in its low 4 bits and the system
            /// count in bits 4 to 6. Because shift binds tighter than &amp;, 0x32 gives reference 2
            /// and count 3. Each system then has an info byte of the same shape followed by that
            /// many offset bytes.
            /// </summary>
            public uint decodeData(byte[] data, uint offset)
            {
                m_blockLength = data[offset++];
                if (m_blockLength > 75)
                {
                    throw new CbrimetoReadingException(CtcomTypex57.m_LocRM.GetString(m_sceSysOffsetsLengthKey));
                }

                m_systemsInfo = data[offset++];
                m_referenceSystem = (byte)(m_systemsInfo & 15);
                m_numSystems = (byte)(m_systemsInfo >> 4 & 7);

                // With no systems, decoding stops after two bytes. The id and offset arrays keep
                // whatever an earlier decode left in them.
                if (m_numSystems <= 0)
                {
                    return offset;
                }

                Array.Resize(ref m_systemId, m_numSystems);
                Array.Resize(ref m_offset, m_numSystems);

                for (int i = 0; i < m_numSystems; i++)
                {
                    // The info byte splits the same way, so 0x25 gives system id 5 and a 2-byte
                    // offset. A size of 0 matches no case, reads no value bytes and moves the
                    // offset only past the info byte.
                    m_offsetInfo = data[offset++];
                    m_systemId[i] = (byte)(m_offsetInfo & 15);
                    m_offsetSize = (byte)(m_offsetInfo >> 4 & 7);

                    switch (m_offsetSize)
                    {
                        case 1:
                            m_offset[i] = s1toIEEEfp(data, offset);
                            break;
                        case 2:
                            m_offset[i] = s2toIEEEfp(data, offset);
                            break;
                        case 3:
                            m_offset[i] = s3toIEEEfp(data, offset);
                            break;
                        case 4:
                            m_offset[i] = s4toIEEEfp(data, offset);
                            break;
                        case 5:
                            m_offset[i] = s5toIEEEfp(data, offset);
                            break;
                        case 6:
                            m_offset[i] = s6toIEEEfp(data, offset);
                            break;
                        case 7:
                            m_offset[i] = s7toIEEEfp(data, offset);
                            break;
                    }

                    // Every offset, whatever its byte width, is scaled by 2^-28, so a raw value of
                    // 2^28 gives 1.0.
                    m_offset[i] /= Math.Pow(2, 28);
                    offset += m_offsetSize;
                }

                return offset;
            }

            public uint encodeData(byte[] data, uint offset)
            {
                throw new System.InvalidOperationException(CtcomTypex57.m_LocRM.GetString(CbrimetoReadingException.m_sceInvalidContextStr));
            }
        }
    }
}
