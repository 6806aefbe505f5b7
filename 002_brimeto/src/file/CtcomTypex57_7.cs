/*
 * Decodes one binary position record from a byte buffer into scaled fields, then converts it into
 * two other record shapes, CdatType11 and CdatType29. unpackData lets the base class consume its
 * part first. It then walks the buffer with a running offset through a fixed header, a position
 * block, optional RTK, GLONASS and extension blocks, and a per-satellite block, and returns the
 * offset after the last byte read. Whether each optional block is read depends on augmentationType
 * and systemsFlags values read earlier in the same record. ToDatType11 and ToDatType29 only read
 * fields that unpackData or the property setters filled, so they must run afterwards. Packing is
 * not supported, and the static helpers at the end wrap library calls and single field reads or
 * writes on the target records.
 */
namespace brimeto.file
{
    /// <summary>
    /// Keeps every decoded value in its own field. Each public property reads or writes that field
    /// directly, so a value set through a property is exactly what the two conversions see.
    /// </summary>
    public class CtcomTypex57_7 : CtcomTypex57
    {
        /// <summary>
        /// Holds the raw unsigned 16-bit count from the RTK block, with no scale factor. It is left
        /// untouched when a record has no RTK block, so it is 0 on a fresh instance.
        /// </summary>
        private double m_ageOfData;

        /// <summary>
        /// Raw signed 32-bit value divided by 2^12 (4096); a raw 409600 gives 100.0.
        /// </summary>
        private double m_altitude;

        /// <summary>
        /// In unpackData, values 3 to 6 mean an RTK block is present. In ToDatType11 the same value
        /// decides which posOldNew bits are set.
        /// </summary>
        private byte m_augmentationType;

        /// <summary>
        /// Header length byte. unpackData rejects values above 15, but the offset moves by the
        /// widths of the fields read, not by this value.
        /// </summary>
        private byte m_blockLength;

        /// <summary>
        /// Raw signed 32-bit value divided by 2^17 (131072). ToDatType11 scales it further by 1e-6
        /// and 1.57542e9.
        /// </summary>
        private double m_clockDrift;

        /// <summary>
        /// Raw signed 32-bit value divided by 2^26 (67108864). ToDatType11 turns it into a distance
        /// using the speed of light.
        /// </summary>
        private double m_clockOffset;

        /// <summary>
        /// Read only when systemsFlags has bit value 2 set; values above 12 make unpackData throw.
        /// </summary>
        private byte m_gloBlockLength;

        /// <summary>
        /// Bit value 1 decides whether unpackData assigns glonassTDOP and whether ToDatType29 adds
        /// 4 bytes to its GLONASS block length.
        /// </summary>
        private byte m_glonassFlags;

        /// <summary>
        /// No bytes are read for this value. unpackData assigns 0 to it when glonassFlags bit value
        /// 1 is set, and otherwise only the property setter changes it.
        /// </summary>
        private double m_glonassTDOP;

        /// <summary>
        /// Raw signed 32-bit value with no divisor, read only with the GLONASS block.
        /// </summary>
        private double m_gpsTau;

        /// <summary>
        /// Raw signed 32-bit value with no divisor, read right after gpsTau.
        /// </summary>
        private double m_gpsTauDrift;

        /// <summary>
        /// Unsigned 16-bit value read immediately after the header length byte.
        /// </summary>
        private ushort m_gpsWeek;

        /// <summary>
        /// Raw signed 16-bit value divided by 16; a raw 24 gives 1.5. vdop and tdop use the same
        /// scale.
        /// </summary>
        private double m_hdop;

        /// <summary>
        /// Raw signed 48-bit value divided by 2^40; a raw 2^39 gives 0.5.
        /// </summary>
        private double m_latitude;

        /// <summary>
        /// Raw signed 48-bit value divided by 2^39, one power of two less than latitude. The same
        /// raw number therefore gives twice the latitude result.
        /// </summary>
        private double m_longitude;

        /// <summary>
        /// Read as an unsigned 32-bit value only when rtkFlags has bit value 4 set.
        /// </summary>
        private uint m_nStaticEpochs;

        /// <summary>
        /// Number of per-satellite entries. It sizes m_svID, m_svType and m_svFlags, and it bounds
        /// the satellite loops in unpackData and ToDatType11.
        /// </summary>
        private byte m_nSVsTracked;

        /// <summary>
        /// Becomes nSVs in the CdatType11 result, so it sets how many channel and PRN slots
        /// ToDatType11 fills.
        /// </summary>
        private byte m_nSVsUsed;

        /// <summary>
        /// Bits 4 to 6 of the extension header, so a count from 0 to 7.
        /// </summary>
        private byte m_extBlockCount;

        /// <summary>
        /// Width in bytes (0 to 7) of the current extension value. It is overwritten for each
        /// entry, so after unpackData it holds the last entry's width.
        /// </summary>
        private byte m_extValueSize;

        /// <summary>
        /// Whole extension header byte, kept as read.
        /// </summary>
        private byte m_extHeader;

        /// <summary>
        /// Most recent extension descriptor byte: id in bits 0-3, value width in bits 4-6.
        /// </summary>
        private byte m_extDescriptor;

        /// <summary>
        /// Position block length byte; values above 53 make unpackData throw.
        /// </summary>
        private byte m_posBlockLength;

        /// <summary>
        /// Raw unsigned 16-bit value divided by 2^14; a raw 16384 gives 1.0.
        /// </summary>
        private double m_posRMS;

        /// <summary>
        /// Raw signed 16-bit value divided by 2^11; a raw 1024 gives 0.5. The north and up sigmas
        /// use the same scale.
        /// </summary>
        private double m_posSigmaEast;

        private double m_posSigmaNorth;

        private double m_posSigmaUp;

        /// <summary>
        /// Copied unchanged into CdatType29 and not used by ToDatType11.
        /// </summary>
        private byte m_processingType;

        /// <summary>
        /// Copied unchanged into CdatType29 and not used by ToDatType11.
        /// </summary>
        private byte m_raimInfo;

        /// <summary>
        /// A value of 1 sets bit 128 of posOldNew in ToDatType11, but only for augmentationType 3
        /// to 6.
        /// </summary>
        private byte m_receiverMotion;

        /// <summary>
        /// Low four bits of the extension header.
        /// </summary>
        private byte m_extHeaderLow;

        /// <summary>
        /// RTK length byte as read, rejected above 5. ToDatType29 writes its own computed length
        /// instead of this value.
        /// </summary>
        private byte m_rtkBlockLength;

        /// <summary>
        /// Bit values 1, 2 and 4 each add one optional field group after this byte.
        /// </summary>
        private byte m_rtkFlags;

        private byte m_rtkMode;

        /// <summary>
        /// Parallel to m_extValues, with one id per extension entry. Both arrays are resized to
        /// extBlockCount whenever the extension block is present.
        /// </summary>
        private byte[] m_extIds;

        /// <summary>
        /// ToDatType11 maps it into posOldNew: 5 becomes 4 or 5, 4 becomes 3, 3 becomes 2, and
        /// anything else becomes 0.
        /// </summary>
        private byte m_solutionMode;

        /// <summary>
        /// Unsigned 16-bit value read only when rtkFlags has bit value 1 set.
        /// </summary>
        private ushort m_stationID;

        /// <summary>
        /// Per-satellite block length byte, rejected above 85. ToDatType29 writes 1 + 3 ×
        /// nSVsTracked instead of this value.
        /// </summary>
        private byte m_svBlockLength;

        /// <summary>
        /// Bit value 2 marks a satellite that ToDatType11 copies into its channel and PRN lists.
        /// </summary>
        private byte[] m_svFlags;

        /// <summary>
        /// Used as the PRN in ToDatType11, with 51 added for satellites whose type is 2.
        /// </summary>
        private byte[] m_svID;

        /// <summary>
        /// A type of 2 makes ToDatType11 add 51 to the satellite's id.
        /// </summary>
        private byte[] m_svType;

        private byte m_reserved;

        /// <summary>
        /// Each extension value is the raw signed integer divided by 2^28, whatever its width.
        /// </summary>
        private double[] m_extValues;

        /// <summary>
        /// Bit value 2 enables the GLONASS block and bit value 16 the extension block. Both are
        /// tested in unpackData, and bit value 2 is tested again in ToDatType29.
        /// </summary>
        private byte m_systemsFlags;

        /// <summary>
        /// Included in the CdatType11 PDOP but left out of the CdatType29 PDOP.
        /// </summary>
        private double m_tdop;

        /// <summary>
        /// Unsigned 32-bit receiver time. ToDatType11 converts it to int, which throws
        /// OverflowException above int.MaxValue.
        /// </summary>
        private uint m_tmeasRCVR;

        /// <summary>
        /// Raw unsigned 16-bit value divided by 2^13; a raw 8192 gives 1.0.
        /// </summary>
        private double m_unitVariance;

        /// <summary>
        /// Same divisor of 16 as hdop.
        /// </summary>
        private double m_vdop;

        /// <summary>
        /// Raw signed 32-bit value with no divisor, read only when rtkFlags has bit value 2 set,
        /// like the north and up components.
        /// </summary>
        private double m_vectorEast;

        private double m_vectorNorth;

        private double m_vectorUp;

        /// <summary>
        /// Raw signed 32-bit value divided by 2^21; a raw 2097152 gives 1.0. The north and up
        /// velocities use the same scale.
        /// </summary>
        private double m_velEast;

        private double m_velNorth;

        private double m_velUp;

        /// <summary>
        /// Reads fields strictly in buffer order, so moving or removing any read shifts every later
        /// field. Each length byte is checked only against an upper bound, and
        /// CbrimetoReadingException is thrown when that bound is exceeded. The method returns the
        /// offset one past the last byte consumed, which lets the caller continue with the next
        /// record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override uint unpackData()
        {
            // The base class's return value is where this record's own bytes begin.
            uint offset = base.unpackData();
            // data[offset++] reads one byte and advances the offset. The multi-byte readers below
            // do not advance it, so each one is followed by an explicit increase equal to its
            // width.
            m_blockLength = data[offset++];
            // Above 15 the read stops with an exception whose message text comes from the resource
            // manager through GetResourceString.
            if (m_blockLength > 15)
            {
                throw new CbrimetoReadingException((string)GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15526)));
            }
            // Header fields are a 2-byte week, a 4-byte time, then eight single bytes from
            // receiverMotion to processingType: 14 bytes after the length byte.
            m_gpsWeek = u2tounsignedint(data, offset);
            offset += 2u;
            m_tmeasRCVR = u4tounsignedlong(data, offset);
            offset += 4u;
            m_receiverMotion = data[offset++];
            m_nSVsTracked = data[offset++];
            m_nSVsUsed = data[offset++];
            m_raimInfo = data[offset++];
            m_systemsFlags = data[offset++];
            m_solutionMode = data[offset++];
            m_augmentationType = data[offset++];
            m_processingType = data[offset++];
            m_posBlockLength = data[offset++];
            // Position block bound. The fields read below take 6 + 6 + 6 × 4 + 8 × 2 = 52 bytes
            // after this length byte.
            if (m_posBlockLength > 53)
            {
                throw new CbrimetoReadingException((string)GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15464)));
            }
            // Each raw integer is divided by a power of two from Power. For latitude, a raw 2^40
            // gives 1.0.
            m_latitude = s6toIEEEfp(data, offset) / Power(2d, 40d);
            offset += 6u;
            m_longitude = s6toIEEEfp(data, offset) / Power(2d, 39d);
            offset += 6u;
            m_altitude = s4toIEEEfp(data, offset) / Power(2d, 12d);
            offset += 4u;
            m_velNorth = s4toIEEEfp(data, offset) / Power(2d, 21d);
            offset += 4u;
            m_velEast = s4toIEEEfp(data, offset) / Power(2d, 21d);
            offset += 4u;
            m_velUp = s4toIEEEfp(data, offset) / Power(2d, 21d);
            offset += 4u;
            m_clockOffset = s4toIEEEfp(data, offset) / Power(2d, 26d);
            offset += 4u;
            m_clockDrift = s4toIEEEfp(data, offset) / Power(2d, 17d);
            offset += 4u;
            // The three DOP values share a divisor of 16, so a raw 32 gives 2.0.
            m_hdop = s2toIEEEfp(data, offset) / Power(2d, 4d);
            offset += 2u;
            m_vdop = s2toIEEEfp(data, offset) / Power(2d, 4d);
            offset += 2u;
            m_tdop = s2toIEEEfp(data, offset) / Power(2d, 4d);
            offset += 2u;
            m_posSigmaNorth = s2toIEEEfp(data, offset) / Power(2d, 11d);
            offset += 2u;
            m_posSigmaEast = s2toIEEEfp(data, offset) / Power(2d, 11d);
            offset += 2u;
            m_posSigmaUp = s2toIEEEfp(data, offset) / Power(2d, 11d);
            offset += 2u;
            // posRMS and unitVariance are read unsigned, unlike the signed sigma values before
            // them.
            m_posRMS = u2toIEEEfp(data, offset) / Power(2d, 14d);
            offset += 2u;
            m_unitVariance = u2toIEEEfp(data, offset) / Power(2d, 13d);
            offset += 2u;

            // The RTK block exists only for augmentationType 3, 4, 5 or 6. ToDatType29 uses the
            // same range when deciding whether to write one.
            if (m_augmentationType > 2 && m_augmentationType < 7)
            {
                m_rtkBlockLength = data[offset++];
                // The fixed part of the RTK block is mode (1 byte), age (2 bytes) and flags (1
                // byte), 4 bytes after this length byte.
                if (m_rtkBlockLength > 5)
                {
                    throw new CbrimetoReadingException((string)GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15600)));
                }
                m_rtkMode = data[offset++];
                // Age of data is kept as the raw count, with no power-of-two divisor.
                m_ageOfData = u2toIEEEfp(data, offset);
                offset += 2u;
                m_rtkFlags = data[offset++];
                // Station ID, vector and static epoch count are each present only when their
                // rtkFlags bit is set. Bit 1 adds 2 bytes, bit 2 adds 12 bytes and bit 4 adds 4.
                if ((m_rtkFlags & 1) != 0)
                {
                    m_stationID = u2tounsignedint(data, offset);
                    offset += 2u;
                }
                if ((m_rtkFlags & 2) != 0)
                {
                    // The three vector components are stored raw, without the divisors used for
                    // the velocities.
                    m_vectorNorth = s4toIEEEfp(data, offset);
                    offset += 4u;
                    m_vectorEast = s4toIEEEfp(data, offset);
                    offset += 4u;
                    m_vectorUp = s4toIEEEfp(data, offset);
                    offset += 4u;
                }
                // With rtkFlags 5, bits 1 and 4 are set. That consumes 2 + 4 = 6 optional bytes,
                // and the vector fields keep whatever they held before.
                if ((m_rtkFlags & 4) != 0)
                {
                    m_nStaticEpochs = u4tounsignedlong(data, offset);
                    offset += 4u;
                }
            }

            // The GLONASS block is present when systemsFlags has bit value 2 set. It is a length
            // byte, two 4-byte values and a flags byte: 10 bytes in all.
            if ((m_systemsFlags & 2) != 0)
            {
                m_gloBlockLength = data[offset++];
                if (m_gloBlockLength > 12)
                {
                    throw new CbrimetoReadingException((string)GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15394)));
                }
                m_gpsTau = s4toIEEEfp(data, offset);
                offset += 4u;
                m_gpsTauDrift = s4toIEEEfp(data, offset);
                offset += 4u;
                m_glonassFlags = data[offset++];
                // This flag only decides whether glonassTDOP is assigned 0; no bytes are consumed
                // for it.
                if ((m_glonassFlags & 1) != 0)
                {
                    m_glonassTDOP = 0d;
                }
            }

            // The extension block is present when systemsFlags has bit value 16 set. Its header
            // packs a 4-bit value in bits 0-3 and the entry count in bits 4-6, and bit 7 is not
            // used. For example, header 0x35 gives count 3 and low value 5.
            if ((m_systemsFlags & 16) != 0)
            {
                m_extHeader = data[offset++];
                m_extHeaderLow = (byte)(m_extHeader & 15);
                m_extBlockCount = (byte)(m_extHeader >> 4 & 7);
                // Array.Resize allocates when the array is null and keeps existing elements up to
                // the new length. Both arrays therefore end with exactly extBlockCount slots, and
                // a count of 0 leaves them empty.
                System.Array.Resize<byte>(ref m_extIds, (int)m_extBlockCount);
                System.Array.Resize<double>(ref m_extValues, (int)m_extBlockCount);
                for (int i = 0; i < m_extBlockCount; i++)
                {
                    // Each entry starts with a descriptor byte: id in bits 0-3, value width in
                    // bytes in bits 4-6. For example, 0x42 gives id 2 and a 4-byte value.
                    m_extDescriptor = data[offset++];
                    m_extIds[i] = (byte)(m_extDescriptor & 15);
                    m_extValueSize = (byte)(m_extDescriptor >> 4 & 7);
                    // The switch picks the signed reader for the width. Width 0 matches no case,
                    // so nothing is read and the slot keeps its existing value, which is 0 for a
                    // newly created slot.
                    switch (m_extValueSize)
                    {
                        case 1:
                            m_extValues[i] = s1toIEEEfp(data, offset);
                            break;
                        case 2:
                            m_extValues[i] = s2toIEEEfp(data, offset);
                            break;
                        case 3:
                            m_extValues[i] = s3toIEEEfp(data, offset);
                            break;
                        case 4:
                            m_extValues[i] = s4toIEEEfp(data, offset);
                            break;
                        case 5:
                            m_extValues[i] = s5toIEEEfp(data, offset);
                            break;
                        case 6:
                            m_extValues[i] = s6toIEEEfp(data, offset);
                            break;
                        case 7:
                            m_extValues[i] = s7toIEEEfp(data, offset);
                            break;
                    }
                    // Every value, whatever its width, is scaled by 2^28, so a raw 268435456 gives
                    // 1.0.
                    m_extValues[i] /= Power(2d, 28d);
                    // The offset moves past the value only after it has been read, by the declared
                    // width. A 3-byte value moves it by 3, and a 0-width value does not move it.
                    offset += m_extValueSize;
                }
            }

            // The per-satellite block is read for every record: a length byte, then 3 bytes per
            // tracked satellite.
            m_svBlockLength = data[offset++];
            if (m_svBlockLength > 85)
            {
                throw new CbrimetoReadingException((string)GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15678)));
            }
            // The three arrays are sized from nSVsTracked in the header, not from svBlockLength.
            // With 5 tracked satellites, 15 bytes follow the length byte and the offset ends 16
            // bytes further on.
            System.Array.Resize<byte>(ref m_svID, (int)m_nSVsTracked);
            System.Array.Resize<byte>(ref m_svType, (int)m_nSVsTracked);
            System.Array.Resize<byte>(ref m_svFlags, (int)m_nSVsTracked);
            for (int i = 0; i < m_nSVsTracked; i++)
            {
                // Within each 3-byte entry the order is id, type, flags.
                m_svID[i] = data[offset++];
                m_svType[i] = data[offset++];
                m_svFlags[i] = data[offset++];
            }
            return offset;
        }

        /// <summary>
        /// This record can only be decoded. Packing always throws InvalidOperationException with a
        /// message from the resource manager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override uint packData()
        {
            throw new System.InvalidOperationException((string)GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
        }

        /// <summary>
        /// Builds a new CdatType11 from the decoded fields, converting units and folding solution
        /// and augmentation state into one posOldNew byte. It reads m_svFlags, m_svID and m_svType
        /// up to nSVsTracked entries, so those arrays must be at least that long, as unpackData
        /// leaves them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CdatType11 ToDatType11()
        {
            CdatType11 result = new CdatType11();
            // earthRadius is the square root of the constant, about 6.37 million. It divides the
            // north and east velocities below to turn them into rates of latitude and longitude.
            double earthRadius = SquareRoot(4.0612548689098516e+13);
            // Latitude and longitude are divided by 180, so 90.0 becomes 0.5.
            SetDat11Latitude(result, m_latitude / 180d);
            SetDat11Longitude(result, m_longitude / 180d);
            SetDat11Altitude(result, m_altitude);
            // clockOffset is multiplied by 0.001 and by the speed of light in metres per second.
            // An offset of 1 gives 299792.458.
            SetDat11ClockOffset(result, m_clockOffset * 0.001 * 2.99792458e+08);
            // clockDrift is multiplied by 1e-6 and by 1.57542e9, the GPS L1 carrier frequency in
            // hertz. A drift of 1 gives 1575.42.
            SetDat11FreqOffset(result, m_clockDrift * 1e-06 * 1.57542e+09);
            // PDOP here combines all three DOPs. With hdop 1.2, vdop 1.6 and tdop 0 it is 2.0.
            SetDat11Pdop(result, SquareRoot(m_hdop * m_hdop + m_vdop * m_vdop + m_tdop * m_tdop));
            SetDat11LatDot(result, m_velNorth / earthRadius);
            // The east rate also divides by the cosine of latitude, converted from degrees to
            // radians through the latitude property. Near ±90 degrees the cosine approaches 0 and
            // the rate grows very large.
            SetDat11LonDot(result, m_velEast / (earthRadius * Cosine(latitude / 180d * 3.141592653589793)));
            SetDat11AltDot(result, m_velUp);
            // Convert.ToInt32 throws OverflowException for a time above int.MaxValue rather than
            // wrapping to a negative number.
            SetDat11PosTimeTag(result, ToInt32(m_tmeasRCVR));
            // nSVs comes from the used count, not the tracked count.
            SetDat11NSVs(result, m_nSVsUsed);

            // Solution mode sets the low bits of posOldNew. Mode 5 gives 5 for augmentationType 5
            // or 6 and 4 otherwise.
            switch (m_solutionMode)
            {
                case 5:
                    if (m_augmentationType == 5 || m_augmentationType == 6)
                    {
                        SetDat11PosOldNew(result, 5);
                    }
                    else
                    {
                        SetDat11PosOldNew(result, 4);
                    }
                    break;
                case 4:
                    SetDat11PosOldNew(result, 3);
                    break;
                case 3:
                    SetDat11PosOldNew(result, 2);
                    break;
                default:
                    SetDat11PosOldNew(result, 0);
                    break;
            }

            // Augmentation bits are then ORed onto that value. For example, mode 5 with
            // augmentationType 6 and receiverMotion 1 goes 5, then 5|64 = 69, then 69|8 = 77, then
            // 77|128 = 205.
            if (m_augmentationType == 1)
            {
                SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 16));
            }
            if (m_augmentationType == 2)
            {
                SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 80));
            }
            if (m_augmentationType == 7)
            {
                SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 48));
            }
            // For augmentationType 3 this sets 32 and the block below adds 64. With mode 4 the
            // result is 3|32|64 = 99.
            if (m_augmentationType == 3)
            {
                SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 32));
            }
            // Bits 64, 8 and 128 apply only to augmentationType 3 to 6, the same range that
            // carries an RTK block in unpackData.
            if (m_augmentationType >= 3 && m_augmentationType <= 6)
            {
                SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 64));
                if (m_augmentationType == 4 || m_augmentationType == 6)
                {
                    SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 8));
                }
                if (m_receiverMotion == 1)
                {
                    SetDat11PosOldNew(result, (byte)(GetDat11PosOldNew(result) | 128));
                }
            }

            // When ChanID's length differs from nSVs, both ChanID and Prn are replaced with fresh
            // arrays of nSVs zeroed slots.
            if (((System.Array)GetDat11ChanID(result)).Length != GetDat11NSVs(result))
            {
                SetDat11ChanID(result, new byte[(int)GetDat11NSVs(result)]);
                SetDat11Prn(result, new byte[(int)GetDat11NSVs(result)]);
            }

            // used counts the copied satellites. It is also the channel number and the write
            // position in both arrays.
            int used = 0;
            for (int i = 0; i < m_nSVsTracked; i++)
            {
                // Satellites without flag bit value 2 are skipped and take no channel.
                if ((m_svFlags[i] & 2) == 0)
                {
                    continue;
                }
                ((byte[])GetDat11ChanID(result))[used] = ToByte(used);
                ((byte[])GetDat11Prn(result))[used] = m_svID[i];
                // Type 2 satellites get 51 added to their id, so id 5 becomes PRN 56.
                if (m_svType[i] == 2)
                {
                    ((byte[])GetDat11Prn(result))[used] = (byte)(((byte[])GetDat11Prn(result))[used] + 51);
                }
                used++;
                // The loop stops once nSVs entries are filled. If fewer satellites carry the flag,
                // the remaining slots keep their current content, which is 0 when the arrays were
                // just allocated.
                if (used == GetDat11NSVs(result))
                {
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the decoded fields into a new CdatType29. Most doubles are narrowed to float
        /// through Convert.ToSingle, while latitude through velUp stay double. Each block length is
        /// recomputed from what is written, not copied from the lengths unpackData read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CdatType29 ToDatType29()
        {
            CdatType29 result = new CdatType29();
            // Header and position block lengths are written as the fixed values 15 and 93.
            SetDat29BlockLength(result, 15);
            SetDat29GpsWeek(result, m_gpsWeek);
            SetDat29TmeasRCVR(result, m_tmeasRCVR);
            SetDat29ReceiverMotion(result, m_receiverMotion);
            SetDat29NSVsTracked(result, m_nSVsTracked);
            SetDat29NSVsUsed(result, m_nSVsUsed);
            SetDat29RaimInfo(result, m_raimInfo);
            SetDat29SystemsFlags(result, m_systemsFlags);
            SetDat29SolutionMode(result, m_solutionMode);
            SetDat29AugmentationType(result, m_augmentationType);
            SetDat29ProcessingType(result, m_processingType);
            SetDat29PosBlockLength(result, 93);
            SetDat29Latitude(result, m_latitude);
            SetDat29Longitude(result, m_longitude);
            SetDat29Altitude(result, m_altitude);
            SetDat29VelNorth(result, m_velNorth);
            SetDat29VelEast(result, m_velEast);
            SetDat29VelUp(result, m_velUp);
            SetDat29ClockOffset(result, ToSingle(m_clockOffset));
            SetDat29ClockDrift(result, ToSingle(m_clockDrift));
            SetDat29Hdop(result, ToSingle(m_hdop));
            SetDat29Vdop(result, ToSingle(m_vdop));
            // PDOP here uses hdop and vdop only. With hdop 1.2 and vdop 1.6 it is 2.0, whatever
            // tdop is.
            SetDat29Pdop(result, ToSingle(SquareRoot((double)(m_hdop * m_hdop + m_vdop * m_vdop))));
            SetDat29Tdop(result, ToSingle(m_tdop));
            SetDat29PosSigmaNorth(result, ToSingle(m_posSigmaNorth));
            SetDat29PosSigmaEast(result, ToSingle(m_posSigmaEast));
            SetDat29PosSigmaUp(result, ToSingle(m_posSigmaUp));
            SetDat29PosRMS(result, ToSingle(m_posRMS));
            SetDat29UnitVariance(result, ToSingle(m_unitVariance));

            // Tests the augmentation type just copied into the result. Types 0 to 2 and 7 or above
            // get an RTK block length of 0 and no RTK fields.
            if (GetDat29AugmentationType(result) <= 2 || GetDat29AugmentationType(result) >= 7)
            {
                SetDat29RtkBlockLength(result, 0);
            }
            else
            {
                // The RTK length starts at 7 and grows with each optional group. rtkFlags 7 gives
                // 7 + 2 + 12 + 4 = 25.
                SetDat29RtkBlockLength(result, 7);
                SetDat29RtkMode(result, m_rtkMode);
                SetDat29AgeOfData(result, ToSingle(m_ageOfData));
                SetDat29RtkFlags(result, m_rtkFlags);
                if ((GetDat29RtkFlags(result) & 1) != 0)
                {
                    result.stationID = m_stationID;
                    result.rtkBlockLength += 2;
                }
                if ((GetDat29RtkFlags(result) & 2) != 0)
                {
                    result.vectorNorth = ToSingle(m_vectorNorth);
                    result.vectorEast = ToSingle(m_vectorEast);
                    result.vectorUp = ToSingle(m_vectorUp);
                    result.rtkBlockLength += 12;
                }
                if ((GetDat29RtkFlags(result) & 4) != 0)
                {
                    result.nStaticEpochs = m_nStaticEpochs;
                    result.rtkBlockLength += 4;
                }
            }

            // The GLONASS block length is 10, or 14 when glonassFlags bit value 1 adds the TDOP.
            if ((GetDat29SystemsFlags(result) & 2) != 0)
            {
                SetDat29GloBlockLength(result, 10);
                SetDat29GpsTau(result, ToSingle(m_gpsTau));
                SetDat29GpsTauDrift(result, ToSingle(m_gpsTauDrift));
                SetDat29GlonassFlags(result, m_glonassFlags);
                if ((GetDat29GlonassFlags(result) & 1) != 0)
                {
                    SetDat29GlonassTDOP(result, ToSingle(m_glonassTDOP));
                    SetDat29GloBlockLength(result, (byte)(GetDat29GloBlockLength(result) + 4));
                }
                else
                {
                    // Without that flag the TDOP is written as 0.
                    SetDat29GlonassTDOP(result, 0f);
                }
            }
            else
            {
                SetDat29GloBlockLength(result, 0);
            }

            // The satellite block length is 1 + 3 per tracked satellite, so 37 for 12 satellites.
            // Convert.ToByte throws OverflowException from 85 satellites on, because 1 + 3 × 85 =
            // 256.
            SetDat29SvBlockLength(result, ToByte(1 + 3 * nSVsTracked));
            SetDat29SvID(result, m_svID);
            SetDat29SvType(result, m_svType);
            SetDat29SvFlags(result, m_svFlags);
            return result;
        }

        /// <summary>
        /// Adds nothing to the base class's text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Like every property below, this one reads or writes its backing field directly, with no
        /// range check or rescaling. Values set here bypass the limits unpackData enforces.
        /// </summary>
        public double ageOfData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_ageOfData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_ageOfData = value;
            }
        }

        public double altitude
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_altitude;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_altitude = value;
            }
        }

        /// <summary>
        /// Both conversions branch on this value, so changing it after decoding changes which RTK
        /// fields and posOldNew bits they produce.
        /// </summary>
        public byte augmentationType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_augmentationType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_augmentationType = value;
            }
        }

        public byte blockLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_blockLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_blockLength = value;
            }
        }

        public double clockDrift
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_clockDrift;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_clockDrift = value;
            }
        }

        public double clockOffset
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_clockOffset;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_clockOffset = value;
            }
        }

        public byte gloBlockLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_gloBlockLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_gloBlockLength = value;
            }
        }

        public byte glonassFlags
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_glonassFlags;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_glonassFlags = value;
            }
        }

        public double glonassTDOP
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_glonassTDOP;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_glonassTDOP = value;
            }
        }

        public double gpsTau
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_gpsTau;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_gpsTau = value;
            }
        }

        public double gpsTauDrift
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_gpsTauDrift;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_gpsTauDrift = value;
            }
        }

        public ushort gpsWeek
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_gpsWeek;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_gpsWeek = value;
            }
        }

        public double hdop
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_hdop;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_hdop = value;
            }
        }

        /// <summary>
        /// ToDatType11 reads this property for the cosine in the east rate. A value set here
        /// therefore changes lonDot as well as the latitude output.
        /// </summary>
        public double latitude
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_latitude;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_latitude = value;
            }
        }

        public double longitude
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_longitude;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_longitude = value;
            }
        }

        public uint nStaticEpochs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_nStaticEpochs;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_nStaticEpochs = value;
            }
        }

        /// <summary>
        /// Changing this without resizing svID, svType and svFlags still leaves ToDatType11
        /// indexing those arrays up to the new count. ToDatType29 also computes svBlockLength from
        /// this value.
        /// </summary>
        public byte nSVsTracked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_nSVsTracked;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_nSVsTracked = value;
            }
        }

        /// <summary>
        /// Sets nSVs in ToDatType11, and with it the size of the channel and PRN arrays built
        /// there.
        /// </summary>
        public byte nSVsUsed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_nSVsUsed;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_nSVsUsed = value;
            }
        }

        public byte posBlockLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_posBlockLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_posBlockLength = value;
            }
        }

        public double posRMS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_posRMS;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_posRMS = value;
            }
        }

        public double posSigmaEast
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_posSigmaEast;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_posSigmaEast = value;
            }
        }

        public double posSigmaNorth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_posSigmaNorth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_posSigmaNorth = value;
            }
        }

        public double posSigmaUp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_posSigmaUp;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_posSigmaUp = value;
            }
        }

        public byte processingType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_processingType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_processingType = value;
            }
        }

        public byte raimInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_raimInfo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_raimInfo = value;
            }
        }

        public byte receiverMotion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_receiverMotion;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_receiverMotion = value;
            }
        }

        /// <summary>
        /// Holds the length read from the buffer. ToDatType29 computes and writes its own RTK
        /// length instead of this one.
        /// </summary>
        public byte rtkBlockLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_rtkBlockLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_rtkBlockLength = value;
            }
        }

        public byte rtkFlags
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_rtkFlags;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_rtkFlags = value;
            }
        }

        public byte rtkMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_rtkMode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_rtkMode = value;
            }
        }

        public byte solutionMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_solutionMode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_solutionMode = value;
            }
        }

        public ushort stationID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_stationID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_stationID = value;
            }
        }

        public byte svBlockLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_svBlockLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_svBlockLength = value;
            }
        }

        /// <summary>
        /// Returns the array instance itself, so writing through the result changes this record's
        /// satellite flags.
        /// </summary>
        public byte[] svFlags
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_svFlags;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_svFlags = value;
            }
        }

        /// <summary>
        /// Returns the array instance itself, so writing through the result changes the ids
        /// ToDatType11 uses for PRNs.
        /// </summary>
        public byte[] svID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_svID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_svID = value;
            }
        }

        public byte[] svType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_svType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_svType = value;
            }
        }

        /// <summary>
        /// Changing bit value 2 after decoding makes ToDatType29 write or omit the GLONASS block,
        /// whatever was read.
        /// </summary>
        public byte systemsFlags
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_systemsFlags;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_systemsFlags = value;
            }
        }

        public double tdop
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_tdop;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_tdop = value;
            }
        }

        /// <summary>
        /// ToDatType11 passes this through Convert.ToInt32, so values above int.MaxValue make that
        /// conversion throw.
        /// </summary>
        public uint tmeasRCVR
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_tmeasRCVR;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_tmeasRCVR = value;
            }
        }

        public double unitVariance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_unitVariance;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_unitVariance = value;
            }
        }

        public double vdop
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_vdop;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_vdop = value;
            }
        }

        public double vectorEast
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_vectorEast;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_vectorEast = value;
            }
        }

        public double vectorNorth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_vectorNorth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_vectorNorth = value;
            }
        }

        public double vectorUp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_vectorUp;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_vectorUp = value;
            }
        }

        public double velEast
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_velEast;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_velEast = value;
            }
        }

        public double velNorth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_velNorth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_velNorth = value;
            }
        }

        public double velUp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_velUp;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_velUp = value;
            }
        }

        /// <summary>
        /// Casts manager to ResourceManager and looks up name with GetString. The cast throws
        /// InvalidCastException for any other type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object manager, object name)
        {
            return ((System.Resources.ResourceManager)manager).GetString((string)name);
        }

        /// <summary>
        /// Every divisor in unpackData comes from here with base 2; for example Power(2, 12)
        /// returns 4096.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Power(double x, double y)
        {
            return System.Math.Pow(x, y);
        }

        /// <summary>
        /// Math.Sqrt returns NaN for a negative argument and 0 for 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double SquareRoot(double x)
        {
            return System.Math.Sqrt(x);
        }

        /// <summary>
        /// Each SetDat11 setter takes an object, casts it to CdatType11 and assigns one field.
        /// Passing any other type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11Latitude(object target, double value)
        {
            ((CdatType11)target).latitude = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11Longitude(object target, double value)
        {
            ((CdatType11)target).longitude = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11Altitude(object target, double value)
        {
            ((CdatType11)target).altitude = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11ClockOffset(object target, double value)
        {
            ((CdatType11)target).clockOffset = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11FreqOffset(object target, double value)
        {
            ((CdatType11)target).freqOffset = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11Pdop(object target, double value)
        {
            ((CdatType11)target).pdop = value;
        }

        /// <summary>
        /// Takes radians, as Math.Cos does, which is why ToDatType11 multiplies degrees by pi/180
        /// before calling it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Cosine(double x)
        {
            return System.Math.Cos(x);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11LatDot(object target, double value)
        {
            ((CdatType11)target).latDot = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11LonDot(object target, double value)
        {
            ((CdatType11)target).lonDot = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11AltDot(object target, double value)
        {
            ((CdatType11)target).altDot = value;
        }

        /// <summary>
        /// Convert.ToInt32 checks the range and throws OverflowException instead of wrapping.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ToInt32(uint value)
        {
            return System.Convert.ToInt32(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11PosTimeTag(object target, int value)
        {
            ((CdatType11)target).posTimeTag = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11NSVs(object target, byte value)
        {
            ((CdatType11)target).nSVs = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11PosOldNew(object target, byte value)
        {
            ((CdatType11)target).posOldNew = value;
        }

        /// <summary>
        /// Read back after each bit is ORed in, so the posOldNew bits accumulate on the result
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat11PosOldNew(object target)
        {
            return ((CdatType11)target).posOldNew;
        }

        /// <summary>
        /// Returns object; ToDatType11 casts the result to System.Array for the length check and to
        /// byte[] for writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDat11ChanID(object target)
        {
            return ((CdatType11)target).chanID;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat11NSVs(object target)
        {
            return ((CdatType11)target).nSVs;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11ChanID(object target, object value)
        {
            ((CdatType11)target).chanID = (byte[])value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat11Prn(object target, object value)
        {
            ((CdatType11)target).prn = (byte[])value;
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException outside 0 to 255. In the channel loop the value
        /// stays below nSVs, which is itself a byte.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte ToByte(int value)
        {
            return System.Convert.ToByte(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDat11Prn(object target)
        {
            return ((CdatType11)target).prn;
        }

        /// <summary>
        /// Each SetDat29 setter takes an object, casts it to CdatType29 and assigns one field.
        /// Passing any other type throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29BlockLength(object target, byte value)
        {
            ((CdatType29)target).blockLength = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29GpsWeek(object target, ushort value)
        {
            ((CdatType29)target).gpsWeek = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29TmeasRCVR(object target, uint value)
        {
            ((CdatType29)target).tmeasRCVR = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29ReceiverMotion(object target, byte value)
        {
            ((CdatType29)target).receiverMotion = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29NSVsTracked(object target, byte value)
        {
            ((CdatType29)target).nSVsTracked = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29NSVsUsed(object target, byte value)
        {
            ((CdatType29)target).nSVsUsed = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29RaimInfo(object target, byte value)
        {
            ((CdatType29)target).raimInfo = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29SystemsFlags(object target, byte value)
        {
            ((CdatType29)target).systemsFlags = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29SolutionMode(object target, byte value)
        {
            ((CdatType29)target).solutionMode = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29AugmentationType(object target, byte value)
        {
            ((CdatType29)target).augmentationType = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29ProcessingType(object target, byte value)
        {
            ((CdatType29)target).processingType = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29PosBlockLength(object target, byte value)
        {
            ((CdatType29)target).posBlockLength = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Latitude(object target, double value)
        {
            ((CdatType29)target).latitude = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Longitude(object target, double value)
        {
            ((CdatType29)target).longitude = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Altitude(object target, double value)
        {
            ((CdatType29)target).altitude = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29VelNorth(object target, double value)
        {
            ((CdatType29)target).velNorth = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29VelEast(object target, double value)
        {
            ((CdatType29)target).velEast = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29VelUp(object target, double value)
        {
            ((CdatType29)target).velUp = value;
        }

        /// <summary>
        /// Convert.ToSingle rounds the double to the nearest float, which keeps about seven
        /// significant digits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float ToSingle(double value)
        {
            return System.Convert.ToSingle(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29ClockOffset(object target, float value)
        {
            ((CdatType29)target).clockOffset = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29ClockDrift(object target, float value)
        {
            ((CdatType29)target).clockDrift = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Hdop(object target, float value)
        {
            ((CdatType29)target).hdop = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Vdop(object target, float value)
        {
            ((CdatType29)target).vdop = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Pdop(object target, float value)
        {
            ((CdatType29)target).pdop = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29Tdop(object target, float value)
        {
            ((CdatType29)target).tdop = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29PosSigmaNorth(object target, float value)
        {
            ((CdatType29)target).posSigmaNorth = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29PosSigmaEast(object target, float value)
        {
            ((CdatType29)target).posSigmaEast = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29PosSigmaUp(object target, float value)
        {
            ((CdatType29)target).posSigmaUp = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29PosRMS(object target, float value)
        {
            ((CdatType29)target).posRMS = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29UnitVariance(object target, float value)
        {
            ((CdatType29)target).unitVariance = value;
        }

        /// <summary>
        /// Reads the value back from the result rather than from this record; the two are equal
        /// once ToDatType29 has copied it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat29AugmentationType(object target)
        {
            return ((CdatType29)target).augmentationType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29RtkBlockLength(object target, byte value)
        {
            ((CdatType29)target).rtkBlockLength = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29RtkMode(object target, byte value)
        {
            ((CdatType29)target).rtkMode = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29AgeOfData(object target, float value)
        {
            ((CdatType29)target).ageOfData = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29RtkFlags(object target, byte value)
        {
            ((CdatType29)target).rtkFlags = value;
        }

        /// <summary>
        /// ToDatType29 tests bits 1, 2 and 4 of this value to decide which optional RTK groups to
        /// write.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat29RtkFlags(object target)
        {
            return ((CdatType29)target).rtkFlags;
        }

        /// <summary>
        /// ToDatType29 tests bit value 2 of this value to decide whether to write the GLONASS
        /// block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat29SystemsFlags(object target)
        {
            return ((CdatType29)target).systemsFlags;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29GloBlockLength(object target, byte value)
        {
            ((CdatType29)target).gloBlockLength = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29GpsTau(object target, float value)
        {
            ((CdatType29)target).gpsTau = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29GpsTauDrift(object target, float value)
        {
            ((CdatType29)target).gpsTauDrift = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29GlonassFlags(object target, byte value)
        {
            ((CdatType29)target).glonassFlags = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat29GlonassFlags(object target)
        {
            return ((CdatType29)target).glonassFlags;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29GlonassTDOP(object target, float value)
        {
            ((CdatType29)target).glonassTDOP = value;
        }

        /// <summary>
        /// Read back so that 4 can be added to the GLONASS block length of 10 when the TDOP flag is
        /// set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetDat29GloBlockLength(object target)
        {
            return ((CdatType29)target).gloBlockLength;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29SvBlockLength(object target, byte value)
        {
            ((CdatType29)target).svBlockLength = value;
        }

        /// <summary>
        /// Takes an object and casts it to byte[]; the three satellite setters follow the same
        /// pattern.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29SvID(object target, object value)
        {
            ((CdatType29)target).svID = (byte[])value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29SvType(object target, object value)
        {
            ((CdatType29)target).svType = (byte[])value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDat29SvFlags(object target, object value)
        {
            ((CdatType29)target).svFlags = (byte[])value;
        }
    }
}
