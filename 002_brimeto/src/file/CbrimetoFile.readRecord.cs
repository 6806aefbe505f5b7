/*
 * Feeds input bytes one at a time to the Ct01lib decoder until it yields a complete .dat record,
 * copies that record into m_buffer, then reads its header and picks a typed record class from the
 * record type and, for several types, from header.len2. Records that carry time update fileStatus.
 * Later records that hold no week of their own, such as 16/254 and 19/0, 19/6 and 19/7, are
 * stamped with fileStatus.currentWeek, so the order of records in the input affects their decoded
 * weeks. Read-past types are parsed and then dropped, so the caller gets an empty CdatUnknown for
 * them. digest_remaining_bytes works on the same m_buffer and header state, using nBytesInBuffer
 * to finish reading a header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using brimeto.file;
using brimeto.t01lib;

namespace brimeto.file
{
    internal partial class Ct00File : CbrimetoFile
    {
        /// <summary>
        /// Get the next .dat record decoded from the .t01 input.
        /// </summary>
        /// <param name="rec">The decoded record is filled in.</param>
        /// <returns>False when the input is exhausted.</returns>
        public override bool readRecord(ref CdatRecord rec)
        {
            // Stays null for obsolete and read-past types; the final assignment replaces that null
            // with an empty CdatUnknown.
            CdatRecord cdatRecord = null;
            CdatRecord skippedRecord;
            CdatType16_254 type16_254;
            // Becomes false only when the input runs out before a record is found; once a record
            // is decoded the method returns true.
            bool haveInputNow = true;
            byte inputByte;
            short t00RecordLength;
            short datRecordIndex;
            ushort recordLength;
            byte[] datRecordBytes;
            int gpsTimeOfWeek;
            int currentWeek;

            // out parameters from T01 class.
            Ct01lib.errors error = Ct01lib.errors.none;

            // local working fields.
            string warningMessage;

            BinaryReader bic;

            // Clear the bytes of the previous record.
            if (m_datRecordLength > 0)
            {
                // Only the bytes of the previous record are zeroed, so a shorter record that
                // follows cannot leave old trailing bytes in the buffer for a reader to pick up.
                Array.Clear(m_buffer, 0, m_datRecordLength);
                m_datRecordLength = 0;
            }

            haveRecord = false;
            // The first byte is read before the loop; if there is none, the loop is skipped and
            // the caller gets an empty CdatUnknown and false.
            haveInput = readByte(out inputByte);

            // Feed the decoder byte by byte until it delivers a complete .dat record.
            while (!haveRecord && haveInput)
            {
                // From the branches below, a positive result is the length of a completed t00
                // record, a negative result signals a decoder error, and zero means the decoder is
                // still collecting bytes.
                t00RecordLength = ((Ct01lib)t01).getT00RecordByByte(inputByte, ref error);
                if (t00RecordLength > 0)
                {
                    // Reset before each call because processT01Record reports the index of the
                    // decoded .dat record through this ref parameter, and retrieveDATRecord needs
                    // that index.
                    datRecordIndex = 0;
                    recordLength = ((Ct01lib)t01).processT01Record(t00RecordLength, ref datRecordIndex, ref error);
                    // recordLength is unsigned, so this test catches only a zero length, meaning
                    // no .dat record came out of the t00 record.
                    if (recordLength <= 0)
                    {
                        warningMessage = String.Format("", t00RecordLength, error);
                        appendToWarningMessages(warningMessage);
                    }
                    else if (recordLength >= maxBufferSize)
                    {
                        // Records of maxBufferSize bytes or more are dropped with a warning, which
                        // keeps the copy into m_buffer below that bound.
                        warningMessage = String.Format("", datRecordIndex, recordLength);
                        appendToWarningMessages(warningMessage);
                    }
                    else
                    {
                        // The array is sized to exactly recordLength, so retrieveDATRecord fills
                        // it without spare bytes.
                        datRecordBytes = new byte[(int)recordLength];
                        haveRecord = ((Ct01lib)t01).retrieveDATRecord(datRecordIndex, ref datRecordBytes, ref error);
                        if (haveRecord)
                        {
                            // The record always starts at offset 0 of m_buffer. Its length is
                            // saved so the next call clears exactly these bytes.
                            datRecordBytes.CopyTo(m_buffer, 0);
                            m_datRecordLength = recordLength;
                        }
                        else
                        {
                            warningMessage = String.Format("", datRecordIndex, error);
                            appendToWarningMessages(warningMessage);
                        }
                    }
                }
                else if (t00RecordLength < 0)
                {
                    // The decoder error is reported, and the loop goes on reading input rather
                    // than giving up.
                    warningMessage = String.Format("", error);
                    appendToWarningMessages(warningMessage);
                }

                // A new byte is read only while no record is ready, so the next call starts with
                // the byte after this record.
                if (!haveRecord)
                {
                    haveInput = readByte(out inputByte);
                }
            }

            // Reaching this point without a record means the loop ended because readByte found no
            // more input.
            if (!haveRecord)
            {
                rec = new CdatUnknown();
                if (!haveInput)
                {
                    // Always reached, since an unfinished loop implies haveInput is false; the
                    // method then returns false to mark the end of input.
                    haveInputNow = false;
                }
                return (haveInputNow);
            }

            // The header is read first from m_buffer, and its recordType and len2 choose the class
            // that reads the rest.
            bic = inBuffer();
            header.readFromStream(bic);

            switch ((datType)(header.recordType))
            {
                // The type 03 record is consumed but never returned, so rec is an empty
                // CdatUnknown for it.
                case datType.t03: // obsolete
                    // Parsed into a throwaway object; cdatRecord stays null.
                    new CdatType03().readFromStream(bic);
                    break;
                case datType.t05:
                    switch (header.len2)
                    {
                        case 0:
                            cdatRecord = new CdatType05_0();
                            break;
                        case 2:
                            cdatRecord = new CdatType05_2();
                            break;
                        default:
                            cdatRecord = new CdatUnknown();
                            break;
                    }
                    // Any len2 not listed falls back to CdatUnknown, so an unknown subtype still
                    // gets a header and is read instead of throwing.
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    break;
                // These records are read past, but not returned.
                case datType.t11:
                    // Skipped record types are read to keep the stream consistent, but rec is
                    // returned as an empty CdatUnknown for them.
                    skippedRecord = new CdatType11();
                    skippedRecord.header = header;
                    skippedRecord.readFromStream(bic);
                    break;
                case datType.t12:
                    skippedRecord = new CdatType12();
                    skippedRecord.header = header;
                    skippedRecord.readFromStream(bic);
                    break;
                case datType.t15:
                    cdatRecord = new CdatType15();
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    break;
                case datType.t16:
                    switch (header.len2)
                    {
                        case 3:
                            cdatRecord = new CdatType16_3();
                            break;
                        case 27:
                            cdatRecord = new CdatType16_27();
                            break;
                        case 29:
                            cdatRecord = new CdatType16_29();
                            break;
                        case 30:
                            cdatRecord = new CdatType16_30();
                            break;
                        case 31:
                            cdatRecord = new CdatType16_31();
                            break;
                        case 43:
                            cdatRecord = new CdatType16_43();
                            break;
                        case 199:
                            cdatRecord = new CdatType16_199();
                            break;
                        case 254:
                            // The week cannot be read from this record, so both week fields are
                            // taken from the week tracked in fileStatus before the record is
                            // parsed.
                            type16_254 = new CdatType16_254();
                            currentWeek = fileStatus.currentWeek;
                            type16_254.tiltGPSWeek = currentWeek;
                            type16_254.gpsWeek = currentWeek;
                            cdatRecord = type16_254;
                            break;
                        default:
                            cdatRecord = new CdatUnknown();
                            break;
                    }
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    break;
                case datType.t17:
                    cdatRecord = new CdatType17();
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    // The receiver time is divided by 1000.0 and rounded, not truncated, by
                    // Convert.ToInt32, which rounds halves to even: 345600500 gives 345600.5,
                    // which becomes 345600, while 345601500 becomes 345602.
                    gpsTimeOfWeek = Convert.ToInt32(((CdatType17)cdatRecord).tmeasRCVR / 1000.0);
                    ((CdatType17)cdatRecord).gpsWeek = fileStatus.processWeek(
                        fileStatus.currentTimeOfWeek, fileStatus.currentWeek, gpsTimeOfWeek);
                    // The week derived from the previous time of week and week is stored back with
                    // the new time, so the next type 17 record is judged against this one.
                    fileStatus.updateMeasTime(gpsTimeOfWeek, ((CdatType17)cdatRecord).gpsWeek);
                    break;
                case datType.t19:
                    switch (header.len2)
                    {
                        case 0:
                            cdatRecord = new CdatType19_0();
                            // The range check keeps an unset week of 0 and out-of-range values out
                            // of Convert.ToUInt16; in those cases gpsWeek keeps its default.
                            if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
                            {
                                ((CdatType19_0)cdatRecord).gpsWeek = Convert.ToUInt16(fileStatus.currentWeek);
                            }
                            break;
                        case 3:
                            cdatRecord = new CdatType19_3();
                            break;
                        case 5:
                            cdatRecord = new CdatType19_5();
                            break;
                        case 6:
                            cdatRecord = new CdatType19_6();
                            if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
                            {
                                ((CdatType19_6)cdatRecord).gpsWeek = Convert.ToUInt16(fileStatus.currentWeek);
                            }
                            break;
                        case 7:
                            cdatRecord = new CdatType19_7();
                            if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
                            {
                                ((CdatType19_7)cdatRecord).gpsWeek = Convert.ToUInt16(fileStatus.currentWeek);
                            }
                            break;
                        case 8:
                            cdatRecord = new CdatType19_8();
                            break;
                        default:
                            cdatRecord = new CdatUnknown();
                            break;
                    }
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    // Only the 19/5 subtype updates the tracked time; the cast matches the len2 5
                    // case chosen above.
                    if (header.len2 == 5)
                    {
                        fileStatus.updateTime(Convert.ToInt32(((CdatType19_5)cdatRecord).gpsTimeOfWeek),
                            ((CdatType19_5)cdatRecord).gpsWeek);
                    }
                    break;
                case datType.t20:
                    switch (header.len2)
                    {
                        case 0:
                            cdatRecord = new CdatType20_0();
                            break;
                        case 1:
                            cdatRecord = new CdatType20_1();
                            break;
                        default:
                            cdatRecord = new CdatUnknown();
                            break;
                    }
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    break;
                case datType.t21:
                    cdatRecord = new CdatType21();
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    // Type 21 sets the tracked time of week and week directly from its collection
                    // time, with no rollover handling.
                    fileStatus.updateTime(((CdatType21)(cdatRecord)).towCollect, ((CdatType21)(cdatRecord)).week);
                    break;
                case datType.t25:
                    switch (header.len2)
                    {
                        case 0:
                            cdatRecord = new CdatType25_0();
                            break;
                        default:
                            cdatRecord = new CdatUnknown();
                            break;
                    }
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    break;
                case datType.t26:
                    skippedRecord = new CdatType26();
                    skippedRecord.header = header;
                    skippedRecord.readFromStream(bic);
                    break;
                case datType.t27:
                    cdatRecord = new CdatType27();
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    gpsTimeOfWeek = Convert.ToInt32((((CdatType27)(cdatRecord)).epochHeader.tmeasRCVR) / 1000.0);
                    fileStatus.updateMeasTime(gpsTimeOfWeek, ((CdatType27)(cdatRecord)).epochHeader.week);
                    break;
                case datType.t28:
                    // Unlike the other types, the type 28 subtype comes from the raw byte at
                    // offset 4 of the record, not from header.len2. Any value other than 3 or 4 is
                    // decoded as CdatType28_2, not as CdatUnknown.
                    switch (m_buffer[4])
                    {
                        case 3:
                            cdatRecord = new CdatType28_3();
                            cdatRecord.header = header;
                            cdatRecord.readFromStream(bic);
                            fileStatus.updateTime(((CdatType28_3)(cdatRecord)).tow,
                                ((CdatType28_3)(cdatRecord)).week);
                            break;
                        case 4:
                            cdatRecord = new CdatType28_4();
                            cdatRecord.header = header;
                            cdatRecord.readFromStream(bic);
                            fileStatus.updateTime(((CdatType28_4)(cdatRecord)).tow, ((CdatType28_4)(cdatRecord)).week);
                            break;
                        default:
                            cdatRecord = new CdatType28_2();
                            cdatRecord.header = header;
                            cdatRecord.readFromStream(bic);
                            fileStatus.updateTime((int)(((CdatType28_2)(cdatRecord)).towCollect),
                                ((CdatType28_2)(cdatRecord)).week);
                            break;
                    }
                    break;
                case datType.t29:
                    cdatRecord = new CdatType29();
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    // Rounded the same way as in type 17; for example, 100000400 gives 100000.4,
                    // which becomes 100000.
                    fileStatus.updateTime(Convert.ToInt32(((CdatType29)(cdatRecord)).tmeasRCVR / 1000.0),
                        ((CdatType29)(cdatRecord)).gpsWeek);
                    break;
                case datType.t30:
                    switch (header.len2)
                    {
                        case 0:
                            cdatRecord = new CdatType30_0();
                            break;
                        case 1:
                            cdatRecord = new CdatType30_1();
                            break;
                        case 2:
                            cdatRecord = new CdatType30_2();
                            break;
                        case 3:
                            cdatRecord = new CdatType30_3();
                            break;
                        default:
                            cdatRecord = new CdatUnknown();
                            break;
                    }
                    cdatRecord.header = header;
                    cdatRecord.readFromStream(bic);
                    break;
                case datType.t40:
                    skippedRecord = new CdatType40();
                    skippedRecord.header = header;
                    skippedRecord.readFromStream(bic);
                    break;
                default:
                    // Unrecognised types are read through a placeholder and dropped, so rec is
                    // an empty CdatUnknown for them.
                    skippedRecord = new CdatUnknown();
                    skippedRecord.header = header;
                    skippedRecord.readFromStream(bic);
                    break;
            }

            // Every skipped or obsolete type gives an empty CdatUnknown, as when no record is ready.
            rec = cdatRecord ?? new CdatUnknown();
            // A record was decoded at this point, so the result is true whether or not the type
            // was returned.
            return (haveInputNow);
        }
        /// <summary>
        /// Completes the header of the record at the start of the input buffer. If the rest of the
        /// record cannot be read, the buffer is shifted left so the search can go on.
        /// </summary>
        protected void digest_remaining_bytes()
        {
            string warningMessage;
            BinaryReader bic;
            int headerLength;

            // With an empty buffer there is no header to finish; the warning is logged and
            // haveRecord is left as it was.
            if (nBytesInBuffer < 1)
            {
                warningMessage = "" + fileInfo.Name + "\n";
                appendToWarningMessages(warningMessage);
                return;
            }

            if (nBytesInBuffer == 1)
            {
                // A single byte is topped up to four by reading three more at offset 1, giving the
                // header reader a minimum to parse. If that read fails, nBytesInBuffer stays at 1.
                haveInput = readBytes(3, ref m_buffer, 1);
                if (!haveInput)
                {
                    warningMessage = "" + fileInfo.Name + "\n";
                    appendToWarningMessages(warningMessage);
                    return;
                }
                nBytesInBuffer = 4;
            }

            bic = inBuffer();
            // The header is parsed from the bytes held so far, and its length() tells how many
            // bytes the full header needs.
            header.readFromStream(bic);
            headerLength = header.length();
            if (headerLength > nBytesInBuffer)
            {
                // Only the missing bytes are read, appended at nBytesInBuffer. For example, with 4
                // bytes held and a header length of 8, four bytes go into positions 4 to 7 and
                // nBytesInBuffer becomes 8.
                haveInput = readBytes(headerLength - nBytesInBuffer, ref m_buffer, nBytesInBuffer);
                if (haveInput)
                {
                    nBytesInBuffer = headerLength;
                }
            }

            // If no read was needed, haveInput keeps its earlier value, so haveRecord reflects the
            // most recent read, whichever call made it.
            haveRecord = haveInput;
            if (!haveRecord)
            {
                // The buffer is shifted only when the last read failed; a completed header stays
                // at the front of m_buffer.
                leftShiftBuffer();
            }
        }
    }
}
