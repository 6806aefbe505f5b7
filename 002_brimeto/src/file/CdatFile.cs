/*
 * Reads a byte stream of variable-length blocks from a file opened by the base class, where each
 * block begins with a 't' byte, and turns each block into a typed record while feeding time and
 * week values into the shared fileStatus. readRecord drives the work: it drops the previous block
 * from the buffer, then calls findPreamble to bring a start byte to m_buffer[0], then processBlock
 * to parse the header, check its length and fill the buffer to the whole block. It then parses the
 * header again from the start of the buffer and chooses a record class from the record type plus a
 * subtype value. The state carried between calls is the buffer and its byte count, haveInput,
 * blockHeaderRead and lastRecordLength. writeRecord sends a record to the output stream and logs
 * any failure.
 */
namespace brimeto.file
{
    using System;
    using System.IO; // for BinaryReader

    /// <summary>
    ///  Reads the blocks of a Brimeto .dat file and turns them into records.
    /// </summary>
    public class CdatFile : CbrimetoFile
    {
        /// <summary>
        /// Header object used for every block: processBlock parses into it to learn the block
        /// length, and readRecord parses into it again before choosing a record class and attaching
        /// it to that record.
        /// </summary>
        private CdatHeader m_datHeader;

        /// <summary>
        /// Set once the header has been disposed, so later Dispose calls do nothing here; it stays
        /// false if disposing the header throws.
        /// </summary>
        private bool m_disposed;

        private bool m_firstTimeCalled;

        /// <summary>
        /// True only after processBlock has the whole block in the buffer; readRecord clears it at
        /// the start of each call and loops until it turns true or input ends.
        /// </summary>
        private bool m_blockHeaderRead;

        /// <summary>
        /// Byte length of the block behind the record last returned; readRecord shifts that many
        /// bytes out at its next call. It is zero after a call that returned no record, so nothing
        /// is dropped then.
        /// </summary>
        private int m_lastRecordLength;

        /// <summary>
        /// Opens the file through the base class and creates the header that every block is
        /// decoded with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CdatFile(FileInfo info, FileMode mode) : base(info, mode)
        {
            m_datHeader = new CdatHeader();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The flag limits the cleanup to one run; a later call skips both the header and
            // base.Dispose.
            if (!m_disposed)
            {
                try
                {
                    // The header is disposed only on an explicit Dispose; from the finalizer
                    // (disposing false) it is left alone, since other managed objects may already
                    // have been finalized.
                    if (disposing)
                    {
                        datHeader.Dispose();
                    }
                    m_disposed = true;
                }
                finally
                {
                    // In finally so the base class cleanup still runs if disposing the header
                    // throws.
                    base.Dispose(disposing);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        ~CdatFile()
        {
            // Passing false skips the header, so only base.Dispose(false) does any work.
            Dispose(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool findPreamble()
        /*
        ** This method returns true if the start of a Brimeto .dat
        ** block is found.  The start character is then left in the
        ** first position of the input buffer.
        **/
        {
            // Works in two phases: bytes already buffered are scanned, dropping each non-'t' byte
            // from the front; then, with the buffer empty, bytes are read one at a time into
            // m_buffer[0] until a 't' arrives or input ends.
            bool retVal = false;

            // Look through what is already in the buffer.
            while (!retVal && nBytesInBuffer > 0)
            {
                if (m_buffer[0] == 't')
                {
                    retVal = true;
                }
                else
                {
                    // Each call skips the first byte, so for buffered bytes 'x','y','t' two shifts
                    // leave 't' at index 0 and the loop stops.
                    leftShiftBuffer();
                }
            }

            // Read more input one character at a time.
            while (!retVal)
            {
                // Reached only with the buffer empty, so each byte read overwrites m_buffer[0];
                // haveInput is updated here, which is how readRecord's loop learns that input ran
                // out.
                haveInput = this.readByte(out m_buffer[0]);
                if (!haveInput)
                {
                    break;
                }
                retVal = (m_buffer[0] == 't');
            }

            // A 't' found by reading sits in m_buffer[0] while the count is still zero, so the
            // count is raised to one to cover it; a 't' found by scanning already has a count of
            // at least one.
            if (retVal && nBytesInBuffer < 1)
            {
                nBytesInBuffer = 1;
            }

            // A false result means input has ended, because the read loop leaves without a match
            // only when haveInput is false.
            return retVal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void processBlock()
        /*
        ** This method reads the block header that starts at the
        ** beginning of the buffer and makes sure the whole block
        ** is in the buffer.  If that fails, the buffer is shifted
        ** so the search for the next header can go on.
        **/
        {
            // With no bytes buffered there is no start character to parse, so a warning is logged
            // and nothing is shifted or read.
            if (nBytesInBuffer < 1)
            {
                appendToWarningMessages("\r\nFile has block with no length: " + fileInfo.Name + ".");
                return;
            }

            // When only the start character is buffered, three more bytes are read in after it at
            // offset 1, so four bytes are present before the header is parsed. If that read fails,
            // haveInput is false and readRecord's loop ends.
            if (nBytesInBuffer == 1)
            {
                // Get the rest of the header from the file.
                haveInput = readBytes(3, ref m_buffer, nBytesInBuffer);
                if (!haveInput)
                {
                    appendToWarningMessages("\r\nLength of record is not valid in file " + fileInfo.Name + ".");
                    return;
                }
                nBytesInBuffer = 4;
            }

            // The header is parsed from the start of the buffer, where findPreamble left the start
            // character.
            System.IO.BinaryReader dis = this.inBuffer();
            datHeader.readFromStream(dis);
            // The header length is the size of the whole block as held in the buffer, header
            // included: it is checked against the buffer capacity and the header's own size, and
            // the buffer is filled up to it.
            int length = datHeader.length();

            // A length larger than the buffer capacity cannot be held, and one shorter than the
            // header would hand the same block on again and again, so the block is taken as
            // corrupt.
            if (length > m_buffer.Length || length < datHeader.bufferedSize())
            {
                appendToWarningMessages("\r\nLength of record is not valid in file " + fileInfo.Name + ".");
                blockHeaderRead = false;
                /*
                ** Skip the start character so that blocks
                ** further on can still be processed.
                */
                leftShiftBuffer();
                return;
            }

            // Worked case: a length of 40 with 4 bytes buffered reads 36 more at offset 4 and sets
            // the count to 40. A length already within the buffered bytes reads nothing and keeps
            // haveInput unchanged.
            if (length > nBytesInBuffer)
            {
                // Get the rest of the block from the file.
                haveInput = readBytes(length - nBytesInBuffer, ref m_buffer, nBytesInBuffer);
                if (haveInput)
                {
                    nBytesInBuffer = length;
                }
            }

            // blockHeaderRead follows haveInput, which is true when no read was needed or the read
            // succeeded. On failure the start character is dropped, so the next search begins one
            // byte further on, and haveInput is false, so readRecord stops looking.
            blockHeaderRead = haveInput;
            if (!blockHeaderRead)
            {
                /*
                ** Skip the start character so that blocks
                ** further on can still be processed.
                */
                leftShiftBuffer();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool readRecord(ref CdatRecord inRecord)
        /*
        ** This method reads a single Brimeto data record from
        ** the input buffer.  The previous record is shifted out
        ** of the buffer first, then the next block header is
        ** searched for.  A false is returned if no more input
        ** is available.
        **/
        {
            CdatRecord aRecord = null;
            // The previous block is dropped first, so the bytes behind the last returned record
            // stay in the buffer until this next call.
            nLeftShiftBuffer(lastRecordLength);
            int length = 0;
            bool retVal = true;
            // Cleared so that the loop below runs until processBlock has a whole block buffered.
            blockHeaderRead = false;

            // Each pass ends in one of three ways: a whole block is buffered, the start character
            // is dropped after a bad length, or haveInput is false.
            while (haveInput && !blockHeaderRead)
            {
                if (findPreamble())
                {
                    processBlock();
                }
            }

            // The loop ends without a block only when haveInput is false, so this path returns
            // false and leaves inRecord as the caller passed it.
            if (!blockHeaderRead)
            {
                if (!haveInput)
                {
                    retVal = false;
                }
                lastRecordLength = 0;
                return retVal;
            }

            // A fresh reader over the buffer re-parses the header that processBlock accepted; each
            // record below reads from this same reader, after the header bytes it has consumed.
            System.IO.BinaryReader dis = inBuffer(); // handle to m_buffer[]
            datHeader.readFromStream(dis);
            length = datHeader.length();
            // recordType picks the case. For most types len2 then picks a subtype class, while t28
            // and t32 take their subtype from the buffered byte at index 4.
            datType rType = (datType)datHeader.recordType;

            // Process on the incoming record type
            switch (rType)
            {
                // Parsed without a header and not kept in aRecord, as with t11, t26 and t40, so
                // the caller receives the fallback CdatUnknown.
                case datType.t03:
                    {
                        new CdatType03().readFromStream(dis);
                        break;
                    }

                case datType.t05:
                    {
                        // len2 of 0 or 2 gets its own class; any other value gives a CdatUnknown,
                        // which still gets the header and reads the block.
                        switch (datHeader.len2)
                        {
                            case 0:
                                aRecord = new CdatType05_0();
                                break;
                            case 2:
                                aRecord = new CdatType05_2();
                                break;
                            default:
                                aRecord = new CdatUnknown();
                                break;
                        }
                        aRecord.header = datHeader;
                        aRecord.readFromStream(dis);
                        break;
                    }

                case datType.t11:
                    {
                        CdatType11 rec11 = new CdatType11();
                        rec11.header = datHeader;
                        rec11.readFromStream(dis);
                        break;
                    }

                case datType.t15:
                    {
                        CdatType15 rec15 = new CdatType15();
                        rec15.header = datHeader;
                        aRecord = rec15;
                        aRecord.readFromStream(dis);
                        break;
                    }

                case datType.t16:
                    {
                        // Raw code phase measurements
                        byte cType = datHeader.len2;
                        // Only the listed len2 values get their own class; every other value falls
                        // to CdatUnknown, which is still given the header and read.
                        switch (cType)
                        {
                            case 3:
                                aRecord = new CdatType16_3();
                                break;
                            case 27:
                                aRecord = new CdatType16_27();
                                break;
                            case 29:
                                aRecord = new CdatType16_29();
                                break;
                            case 30:
                                aRecord = new CdatType16_30();
                                break;
                            case 31:
                                aRecord = new CdatType16_31();
                                break;
                            case 43:
                                aRecord = new CdatType16_43();
                                break;
                            case 199:
                                aRecord = new CdatType16_199();
                                break;
                            case 254:
                                {
                                    CdatType16_254 rec254 = new CdatType16_254();
                                    // Both week fields take fileStatus.currentWeek as it is,
                                    // before the block is read.
                                    int week = fileStatus.currentWeek;
                                    rec254.tiltGPSWeek = week;
                                    rec254.gpsWeek = week;
                                    aRecord = rec254;
                                    break;
                                }
                            default:
                                aRecord = new CdatUnknown();
                                break;
                        }
                        aRecord.header = datHeader;
                        aRecord.readFromStream(dis);
                        break;
                    }

                case datType.t17:
                    {
                        CdatType17 rec17 = new CdatType17();
                        rec17.header = datHeader;
                        aRecord = rec17;
                        aRecord.readFromStream(dis);
                        // The receiver time is divided by 1000 and rounded by Convert.ToInt32 to
                        // the nearest integer, with ties going to even: 1234567 gives 1234.567 and
                        // so 1235, while 2500 gives 2.5 and so 2.
                        int measTimeOfWeek = Convert.ToInt32(rec17.tmeasRCVR / 1000d);
                        // processWeek sees fileStatus as it was before updateMeasTime is told
                        // about this measurement; swapping these two lines would let it see
                        // whatever updateMeasTime changes.
                        rec17.gpsWeek = fileStatus.processWeek(fileStatus.currentTimeOfWeek, fileStatus.currentWeek, measTimeOfWeek);
                        fileStatus.updateMeasTime(measTimeOfWeek, rec17.gpsWeek);
                        break;
                    }

                case datType.t19:
                    {
                        int week = fileStatus.currentWeek;
                        // A week counts as known only from 1 to 9998; 0, negative values or 9999
                        // and up leave the record's own week untouched. The range also keeps
                        // Convert.ToUInt16 within its 65535 limit.
                        bool weekKnown = week > 0 && week < 9999;
                        switch (datHeader.len2)
                        {
                            case 0:
                                {
                                    CdatType19_0 rec19_0 = new CdatType19_0();
                                    if (weekKnown)
                                    {
                                        rec19_0.gpsWeek = Convert.ToUInt16(week);
                                    }
                                    aRecord = rec19_0;
                                    break;
                                }
                            case 3:
                                aRecord = new CdatType19_3();
                                break;
                            case 5:
                                aRecord = new CdatType19_5();
                                break;
                            case 6:
                                {
                                    CdatType19_6 rec19_6 = new CdatType19_6();
                                    if (weekKnown)
                                    {
                                        rec19_6.gpsWeek = Convert.ToUInt16(week);
                                    }
                                    aRecord = rec19_6;
                                    break;
                                }
                            case 7:
                                {
                                    CdatType19_7 rec19_7 = new CdatType19_7();
                                    if (weekKnown)
                                    {
                                        rec19_7.gpsWeek = Convert.ToUInt16(week);
                                    }
                                    aRecord = rec19_7;
                                    break;
                                }
                            case 8:
                                aRecord = new CdatType19_8();
                                break;
                            default:
                                aRecord = new CdatUnknown();
                                break;
                        }
                        aRecord.header = datHeader;
                        aRecord.readFromStream(dis);
                        // The cast holds because a len2 of 5 always built a CdatType19_5 above;
                        // that record's time of week and week are then passed to updateTime.
                        if (datHeader.len2 == 5)
                        {
                            CdatType19_5 rec19_5 = (CdatType19_5)aRecord;
                            int gpsTimeOfWeek = Convert.ToInt32(rec19_5.gpsTimeOfWeek);
                            int gpsWeek = rec19_5.gpsWeek;
                            fileStatus.updateTime(gpsTimeOfWeek, gpsWeek);
                        }
                        break;
                    }

                case datType.t20:
                    {
                        // The same 1 to 9998 week check as t19, applied only to subtype 0.
                        if (datHeader.len2 == 0)
                        {
                            CdatType20_0 rec20_0 = new CdatType20_0();
                            int week = fileStatus.currentWeek;
                            if (week > 0 && week < 9999)
                            {
                                rec20_0.gpsWeek = week;
                            }
                            aRecord = rec20_0;
                        }
                        else if (datHeader.len2 == 1)
                        {
                            aRecord = new CdatType20_1();
                        }
                        else
                        {
                            aRecord = new CdatUnknown();
                        }
                        aRecord.header = datHeader;
                        aRecord.readFromStream(dis);
                        break;
                    }

                case datType.t21:
                    {
                        //Position Precision
                        CdatType21 pRecord = new CdatType21();
                        pRecord.header = datHeader;
                        aRecord = pRecord;
                        aRecord.readFromStream(dis);
                        // This record's collection time and week are passed to
                        // fileStatus.updateTime.
                        fileStatus.updateTime(pRecord.towCollect, pRecord.week);
                        break;
                    }

                case datType.t25:
                    {
                        switch (datHeader.len2)
                        {
                            case 0:
                                aRecord = new CdatType25_0();
                                break;
                            case 2:
                                aRecord = new CdatType25_2();
                                break;
                            default:
                                aRecord = new CdatUnknown();
                                break;
                        }
                        aRecord.header = datHeader;
                        aRecord.readFromStream(dis);
                        break;
                    }

                case datType.t26:
                    {
                        CdatType26 rec26 = new CdatType26();
                        rec26.header = datHeader;
                        rec26.readFromStream(dis);
                        break;
                    }

                case datType.t27:
                    {
                        CdatType27 tmpRec = new CdatType27();
                        tmpRec.header = datHeader;
                        aRecord = tmpRec;
                        aRecord.readFromStream(dis);
                        // The epoch header's receiver time is divided by 1000 and rounded as for
                        // t17. It then feeds both updateMeasTime and updateTime together with the
                        // epoch week.
                        int epochTimeOfWeek = Convert.ToInt32(tmpRec.epochHeader.tmeasRCVR / 1000d);
                        int epochWeek = tmpRec.epochHeader.week;
                        fileStatus.updateMeasTime(epochTimeOfWeek, epochWeek);
                        fileStatus.updateTime(epochTimeOfWeek, epochWeek);
                        break;
                    }

                case datType.t28:
                    {
                        // The subtype here is the buffered byte at index 4, not len2. Each known
                        // subtype reads its block and passes its own time field and week to
                        // updateTime. An unknown subtype yields a CdatUnknown with no header that
                        // reads nothing.
                        switch (m_buffer[4])
                        {
                            case 1:
                                {
                                    CdatType28_1 rec = new CdatType28_1();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime((int)rec.toe, rec.week);
                                    break;
                                }
                            case 2:
                                {
                                    CdatType28_2 rec = new CdatType28_2();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime((int)rec.towCollect, rec.week);
                                    break;
                                }
                            case 3:
                                {
                                    CdatType28_3 rec = new CdatType28_3();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime(rec.tow, rec.week);
                                    break;
                                }
                            case 4:
                                {
                                    CdatType28_4 rec = new CdatType28_4();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime(rec.tow, rec.week);
                                    break;
                                }
                            case 5:
                                {
                                    CdatType28_5 rec = new CdatType28_5();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime((int)rec.tow, rec.week);
                                    break;
                                }
                            case 11:
                                {
                                    CdatType28_11 rec = new CdatType28_11();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime((int)rec.tow, rec.week);
                                    break;
                                }
                            case 13:
                                {
                                    CdatType28_13 rec = new CdatType28_13();
                                    rec.header = datHeader;
                                    aRecord = rec;
                                    aRecord.readFromStream(dis);
                                    fileStatus.updateTime((int)rec.tow, rec.week);
                                    break;
                                }
                            default:
                                aRecord = new CdatUnknown();
                                break;
                        }
                        break;
                    }

                case datType.t29:
                    {
                        CdatType29 tmpRec = new CdatType29();
                        tmpRec.header = datHeader;
                        aRecord = tmpRec;
                        aRecord.readFromStream(dis);
                        // Same divide-by-1000 rounding as t17; the week is taken from the record
                        // itself, not from fileStatus.
                        int posTimestamp = Convert.ToInt32(tmpRec.tmeasRCVR / 1000d);
                        int posWeek = tmpRec.gpsWeek;
                        fileStatus.updateTime(posTimestamp, posWeek);
                        break;
                    }

                case datType.t30:
                    {
                        // len2 values 0 to 3 each have a class; other values fall to CdatUnknown.
                        switch (datHeader.len2)
                        {
                            case 0:
                                aRecord = new CdatType30_0();
                                break;
                            case 1:
                                aRecord = new CdatType30_1();
                                break;
                            case 2:
                                aRecord = new CdatType30_2();
                                break;
                            case 3:
                                aRecord = new CdatType30_3();
                                break;
                            default:
                                aRecord = new CdatUnknown();
                                break;
                        }
                        aRecord.header = datHeader;
                        aRecord.readFromStream(dis);
                        break;
                    }

                case datType.t32:
                    {
                        // The subtype comes from the buffered byte at index 4, as for t28. Values
                        // other than 4 and 5 are read into a CdatUnknown that is not kept, so the
                        // caller gets the fallback.
                        byte type = m_buffer[4];
                        if (type == 4)
                        {
                            CdatType32_4 rec32_4 = new CdatType32_4();
                            rec32_4.header = datHeader;
                            aRecord = rec32_4;
                            aRecord.readFromStream(dis);
                        }
                        else if (type == 5)
                        {
                            CdatType32_5 rec32_5 = new CdatType32_5();
                            rec32_5.header = datHeader;
                            aRecord = rec32_5;
                            aRecord.readFromStream(dis);
                        }
                        else
                        {
                            CdatUnknown unknown32 = new CdatUnknown();
                            unknown32.header = datHeader;
                            unknown32.readFromStream(dis);
                        }
                        break;
                    }

                case datType.t33:
                    {
                        // Every t33 block is read as a CdatUnknown but not kept, so the fallback
                        // is returned.
                        CdatUnknown unknown33 = new CdatUnknown();
                        unknown33.header = datHeader;
                        unknown33.readFromStream(dis);
                        break;
                    }

                case datType.t40:
                    {
                        CdatType40 rec40 = new CdatType40();
                        rec40.header = datHeader;
                        rec40.readFromStream(dis);
                        break;
                    }

                default:
                    {
                        // An unrecognised type is returned as a CdatUnknown carrying the header,
                        // without its body being read.
                        CdatUnknown unknown = new CdatUnknown();
                        unknown.header = datHeader;
                        aRecord = unknown;
                        break;
                    }
            }

            // On every path that got here a whole block was buffered, so retVal is true. A block
            // that is read past and not handed on gives an empty CdatUnknown, as for no record.
            inRecord = aRecord ?? new CdatUnknown();
            // Stored so the next call shifts exactly this block out; processBlock's check keeps
            // the value between the header's buffered size and the buffer capacity.
            lastRecordLength = length;
            return retVal;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool writeRecord(CdatRecord outRecord)
        {
            // Any exception from the record's writer is caught and logged to the error messages
            // with its full text and the file name, then reported as false; the caller never sees
            // the exception.
            try
            {
                outRecord.writeToStream(outputStream);
            }
            catch (Exception e)
            {
                string msg = "\r\nError writing record: ";
                msg = string.Concat(new string[] { msg, e.ToString(), " to file ", fileInfo.Name, "." });
                appendToErrorMessages(msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replacing the header through the setter changes which object the next readRecord parses
        /// into and which one Dispose releases.
        /// </summary>
        public CdatHeader datHeader
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_datHeader;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_datHeader = value;
            }
        }

        public bool firstTimeCalled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_firstTimeCalled;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_firstTimeCalled = value;
            }
        }

        private bool blockHeaderRead
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_blockHeaderRead;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_blockHeaderRead = value;
            }
        }

        private int lastRecordLength
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_lastRecordLength;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_lastRecordLength = value;
            }
        }

        /// <summary>
        /// Reads recordType from the header as last parsed, which can be a block that processBlock
        /// rejected for its length.
        /// </summary>
        private datType currentRecordType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return (datType)m_datHeader.recordType;
            }
        }
    }
}
