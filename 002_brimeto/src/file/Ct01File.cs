/*
 * Reads a T01-encoded file by feeding it one byte at a time through a Ct01lib decoder, which
 * yields DAT records that are then parsed into typed CdatRecord objects. readRecord is the main
 * path. It pushes bytes into the decoder until one DAT record has been retrieved into the
 * inherited buffer m_buffer. It then reads a CdatHeader from that buffer and picks a record class
 * from the header's record type and a subtype, taken from len2 or from the fifth buffer byte.
 * Records that carry a time update the inherited fileStatus, so records without their own week
 * take it from earlier ones, and read order therefore matters. Decoder state carries across calls
 * through m_decoderPending and is reset by rewind.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.IO;
using brimeto.t01lib;


namespace brimeto.file
{
    public class Ct01File : CbrimetoFile
    {
        /// <summary>
        /// Header of the record currently in m_buffer; readRecord overwrites it for each record and
        /// hands the same object to the parsed record's header.
        /// </summary>
        CdatHeader m_datHeader;
        bool disposed;
        bool m_firstTimeCalled;
        /// <summary>
        /// True once a complete DAT record sits in m_buffer; readRecord sets it false at entry and
        /// processBlock sets it from whether all bytes could be read.
        /// </summary>
        bool m_datRecordReady;
        /// <summary>
        /// Byte count of the last DAT record copied into m_buffer, so the next readRecord call can
        /// zero exactly those bytes before reuse; 0 means nothing is left to clear.
        /// </summary>
        int m_datRecordLength;
        /// <summary>
        /// Resource lookup for localized message text, read from this assembly; writeRecord fetches
        /// its message from it.
        /// </summary>
        public static ResourceManager m_LocRM = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", typeof(Ct01File).Assembly);
        /// <summary>
        /// Set when the decoder reported that it still holds further records; the next readRecord
        /// then drains the decoder before reading new input.
        /// </summary>
        bool m_decoderPending;
        Ct01lib t01;

        /// <summary>
        /// Opens the file through the base class, then creates the header and the decoding
        /// instance of the T01 decoder.
        /// </summary>
        public Ct01File(FileInfo info, FileMode mode) : base(info, mode)
        {
            m_datHeader = new CdatHeader();
            t01 = new Ct01lib(false);
        }


        #region Dispose/Finalize

        /// <summary>
        /// Releases the decoder and header only on an explicit Dispose, because from the finalizer
        /// those objects may already have been collected; the disposed flag makes repeat calls do
        /// nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        t01.Dispose();
                        m_datHeader.Dispose();
                    }
                    // Indicate that the instance has been disposed.
                    disposed = true;

                }
            }
            finally
            {
                // In finally so the base class releases its own resources even if disposing the
                // decoder or header throws.
                base.Dispose(disposing);
            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called.
        ~Ct01File()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Completes one record directly from the input without the T01 decoder: it makes sure at
        /// least the 4 header bytes are present, reads the header to learn the record length, then
        /// reads the rest of the record into m_buffer behind the bytes already held.
        /// </summary>
        protected void processBlock()
        {
            int nBytes;
            string s;
            BinaryReader headerReader;
            // No bytes at all means the input ended inside a record, so only a warning is logged
            // and datRecordReady keeps its earlier value.
            if (nBytesInBuffer < 1)
            {
                s = "Invalid data - EOF during this record: ";
                s = s + fileInfo.Name + ".";
                appendToWarningMessages(s);
                return;
            }
            // With a single byte held, 3 more are read at offset 1 to fill the 4-byte header; for
            // example 1 held plus 3 read gives nBytesInBuffer = 4.
            if (nBytesInBuffer == 1)
            {
                haveInput = readBytes(3, ref m_buffer, 1);
                if (!haveInput)
                {
                    s = "Incomplete last record or header: ";
                    s = s + fileInfo.Name + ".";
                    appendToWarningMessages(s);
                    return;
                }
                nBytesInBuffer = 4;
            }
            headerReader = inBuffer();
            datHeader.readFromStream(headerReader);
            // Total record length from the header; if the buffer already holds that many bytes, no
            // read is made and haveInput keeps its value from the earlier read.
            nBytes = datHeader.length();
            if (nBytes > nBytesInBuffer)
            {
                // Reads only the missing tail, placed right after the bytes already held; for
                // example length 40 with 4 held reads 36 bytes at offset 4.
                haveInput = readBytes(nBytes - nBytesInBuffer, ref m_buffer, nBytesInBuffer);
                if (haveInput)
                {
                    nBytesInBuffer = nBytes;
                }
            }
            datRecordReady = haveInput;
            if (!datRecordReady)
            {
                // On a failed read the buffered bytes are shifted left, presumably so scanning can
                // resume from the next byte.
                leftShiftBuffer();
            }
        }

        /// <summary>
        /// Returns true with the next parsed record, or with an empty CdatUnknown when no record
        /// could be produced; it returns false only when the input has run out. Decode failures are
        /// logged as warnings and do not stop the loop.
        /// </summary>
        public override bool readRecord(ref CdatRecord inRecord)
        {
            byte nextByte;
            CdatRecord curRecord = null;
            bool retVal = true;
            brimeto.t01lib.Ct01lib.errors err = brimeto.t01lib.Ct01lib.errors.none;
            byte newByte, moreRecords;
            short t01Type, datRecordType;
            ushort length;
            byte[] byteArray;
            string warning;
            BinaryReader recordReader;
            datType recordType;
            byte unitType;
            int tmeasTowms;
            int tmeasWeek;
            int gpsTow;
            int gpsWk;
            int currentWeek;
            CdatType17 type17;
            CdatType27 type27;
            CdatType28_1 type28_1;
            CdatType28_2 type28_2;
            CdatType28_3 type28_3;
            CdatType28_4 type28_4;
            CdatType28_5 type28_5;
            CdatType28_11 type28_11;
            CdatType28_13 type28_13;
            CdatType29 type29;
            CdatType32_4 type32_4;
            CdatType32_5 type32_5;
            CdatType11 type11;
            CdatType12 type12;
            CdatType15 type15;
            CdatType21 type21;
            CdatType26 type26;
            CdatType40 type40;
            CdatUnknown unknownRecord;

            // Zeroes only the bytes of the record handed out last time, so old bytes cannot leak
            // into the parse of a shorter record.
            if (m_datRecordLength > 0)
            {
                Array.Clear(m_buffer, 0, m_datRecordLength);
                m_datRecordLength = 0;
            }
            // When the decoder still holds records, no byte is read; a dummy zero byte is passed
            // with newByte = 0 below so the decoder releases its next buffered record without
            // consuming input.
            if (m_decoderPending)
            {
                haveInput = true;
                nextByte = 0;
            }
            else
            {
                haveInput = readByte(out nextByte);
            }
            datRecordReady = false;

            // Feeds one byte per pass until a DAT record is retrieved, the decoder signals further
            // pending records, or the input ends.
            while (!datRecordReady && retVal && haveInput)
            {
                newByte = 1;
                moreRecords = 0;
                if (m_decoderPending)
                {
                    newByte = 0;
                }
                // A positive result is a complete T01 record type, a negative one a decoder error,
                // and 0 means more bytes are needed; moreRecords reports whether the decoder holds
                // further records.
                t01Type = t01.getT01RecordByByte(nextByte, ref err, newByte, ref moreRecords);
                if (moreRecords != 0)
                {
                    m_decoderPending = true;
                }
                if (t01Type > 0)
                {
                    datRecordType = 0;
                    length = t01.processT01Record(t01Type, ref datRecordType, ref err);
                    // length is unsigned, so this test catches a zero length; such records are
                    // logged and skipped and the loop reads the next byte.
                    if (length <= 0 || datRecordType == 35)
                    {
                        warning = string.Format("Unable to process T01 record {0}, error {1}.", t01Type, err);
                        appendToWarningMessages(warning);
                    }
                    else if (length >= maxBufferSize)
                    {
                        warning = string.Format("DAT record {0} is too long: {1} bytes.", datRecordType, length);
                        appendToWarningMessages(warning);
                    }
                    else
                    {
                        byteArray = new byte[length];
                        datRecordReady = t01.retrieveDATRecord(datRecordType, ref byteArray, ref err);
                        if (datRecordReady)
                        {
                            // The record is copied to the start of m_buffer, where the header and
                            // body parsers below read it.
                            byteArray.CopyTo(m_buffer, 0);
                            m_datRecordLength = length;
                        }
                        else if (t01Type != 35)
                        {
                            warning = string.Format("Unable to retrieve DAT record {0}, error {1}.", datRecordType, err);
                            appendToWarningMessages(warning);
                        }
                    }
                }
                else if (t01Type < 0)
                {
                    warning = string.Format("T01 decoder error: {0}.", err);
                    appendToWarningMessages(warning);
                }
                // Stops on a ready record, and also when the decoder still holds records but none
                // was ready; in that case this call returns an empty CdatUnknown with true and the
                // next call drains the decoder. The pending flag is refreshed from this pass's
                // moreRecords.
                if (datRecordReady || m_decoderPending)
                {
                    m_decoderPending = moreRecords != 0;
                    break;
                }
                haveInput = readByte(out nextByte);
            }

            // No record: either the decoder produced nothing usable or the input ended, and only
            // the latter gives false.
            if (!datRecordReady)
            {
                inRecord = new CdatUnknown();
                if (!haveInput) retVal = false;
                return retVal;
            }

            // The header is read first from the start of the buffer; the same reader then
            // continues into the record body.
            recordReader = inBuffer();
            datHeader.readFromStream(recordReader);
            recordType = (datType)datHeader.recordType;
            switch (recordType)
            {
                case datType.t03:
                    // Type 3 bodies are read to move past them; the object is not kept, so an
                    // empty CdatUnknown is returned.
                    new CdatType03().readFromStream(recordReader);
                    break;
                case datType.t05:
                    // For this record type, len2 in the header picks the subtype class; unlisted
                    // subtypes are read as CdatUnknown.
                    switch (datHeader.len2)
                    {
                        case 0:
                            curRecord = new CdatType05_0();
                            break;
                        case 2:
                            curRecord = new CdatType05_2();
                            break;
                        case 1:
                        default:
                            curRecord = new CdatUnknown();
                            break;
                    }
                    curRecord.header = datHeader;
                    curRecord.readFromStream(recordReader);
                    break;
                case datType.t11:
                    type11 = new CdatType11();
                    type11.header = datHeader;
                    type11.readFromStream(recordReader);
                    break;
                case datType.t12:
                    type12 = new CdatType12();
                    type12.header = datHeader;
                    type12.readFromStream(recordReader);
                    break;
                case datType.t15:
                    type15 = new CdatType15();
                    type15.header = datHeader;
                    curRecord = type15;
                    curRecord.readFromStream(recordReader);
                    break;
                case datType.t16:
                    switch (datHeader.len2)
                    {
                        case 3:
                            curRecord = new CdatType16_3();
                            break;
                        case 27:
                            curRecord = new CdatType16_27();
                            break;
                        case 29:
                            curRecord = new CdatType16_29();
                            break;
                        case 30:
                            curRecord = new CdatType16_30();
                            break;
                        case 31:
                            curRecord = new CdatType16_31();
                            break;
                        case 43:
                            curRecord = new CdatType16_43();
                            break;
                        case 199:
                            curRecord = new CdatType16_199();
                            break;
                        case 254:
                            curRecord = new CdatType16_254();
                            // Both weeks are seeded with the file's current week before the body
                            // is read, so the record carries the week known from earlier records.
                            currentWeek = fileStatus.currentWeek;
                            ((CdatType16_254)curRecord).tiltGPSWeek = currentWeek;
                            ((CdatType16_254)curRecord).gpsWeek = currentWeek;
                            break;
                        case 28:
                        default:
                            curRecord = new CdatUnknown();
                            break;
                    }
                    curRecord.header = datHeader;
                    curRecord.readFromStream(recordReader);
                    break;
                case datType.t17:
                    type17 = new CdatType17();
                    type17.header = datHeader;
                    curRecord = type17;
                    curRecord.readFromStream(recordReader);
                    // Divides the receiver time by 1000 and rounds to the nearest integer with
                    // ties to even, for example 1500 to 2 and 2500 to 2.
                    tmeasTowms = Convert.ToInt32(type17.tmeasRCVR / 1000.0);
                    // Works out the week of this measurement from the file's current time of week
                    // and week together with the new time, then records both as the latest
                    // measurement time.
                    type17.gpsWeek = fileStatus.processWeek(fileStatus.currentTimeOfWeek, fileStatus.currentWeek, tmeasTowms);
                    fileStatus.updateMeasTime(tmeasTowms, type17.gpsWeek);
                    break;
                case datType.t19:
                    switch (datHeader.len2)
                    {
                        case 0:
                            curRecord = new CdatType19_0();
                            // The week is filled in only when it is known and below 9999, which
                            // keeps the UInt16 conversion in range; otherwise the record keeps its
                            // default week.
                            if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
                            {
                                ((CdatType19_0)curRecord).gpsWeek = Convert.ToUInt16(fileStatus.currentWeek);
                            }
                            break;
                        case 3:
                            curRecord = new CdatType19_3();
                            break;
                        case 5:
                            curRecord = new CdatType19_5();
                            break;
                        case 6:
                            curRecord = new CdatType19_6();
                            if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
                            {
                                ((CdatType19_6)curRecord).gpsWeek = Convert.ToUInt16(fileStatus.currentWeek);
                            }
                            break;
                        case 7:
                            curRecord = new CdatType19_7();
                            if (fileStatus.currentWeek > 0 && fileStatus.currentWeek < 9999)
                            {
                                ((CdatType19_7)curRecord).gpsWeek = Convert.ToUInt16(fileStatus.currentWeek);
                            }
                            break;
                        case 8:
                            curRecord = new CdatType19_8();
                            break;
                        case 1:
                        case 2:
                        case 4:
                        default:
                            curRecord = new CdatUnknown();
                            break;
                    }
                    curRecord.header = datHeader;
                    curRecord.readFromStream(recordReader);
                    // Only subtype 5 carries a GPS time of week and week, and it alone moves the
                    // file clock forward; the cast holds because len2 5 created a CdatType19_5.
                    if (datHeader.len2 == 5)
                    {
                        gpsTow = Convert.ToInt32(((CdatType19_5)curRecord).gpsTimeOfWeek);
                        gpsWk = ((CdatType19_5)curRecord).gpsWeek;
                        fileStatus.updateTime(gpsTow, gpsWk);
                    }
                    break;
                case datType.t20:
                    if (datHeader.len2 == 0)
                    {
                        curRecord = new CdatType20_0();
                    }
                    else if (datHeader.len2 == 1)
                    {
                        curRecord = new CdatType20_1();
                    }
                    else
                    {
                        curRecord = new CdatUnknown();
                    }
                    curRecord.header = datHeader;
                    curRecord.readFromStream(recordReader);
                    break;
                case datType.t21:
                    type21 = new CdatType21();
                    type21.header = datHeader;
                    curRecord = type21;
                    curRecord.readFromStream(recordReader);
                    // Advances the file clock to this record's collection time so later records
                    // without a week can use it.
                    fileStatus.updateTime(type21.towCollect, type21.week);
                    break;
                case datType.t25:
                    switch (datHeader.len2)
                    {
                        case 0:
                            curRecord = new CdatType25_0();
                            break;
                        case 2:
                            curRecord = new CdatType25_2();
                            break;
                        case 1:
                        default:
                            curRecord = new CdatUnknown();
                            break;
                    }
                    curRecord.header = datHeader;
                    curRecord.readFromStream(recordReader);
                    break;
                case datType.t26:
                    type26 = new CdatType26();
                    type26.header = datHeader;
                    type26.readFromStream(recordReader);
                    break;
                case datType.t27:
                    type27 = new CdatType27();
                    type27.header = datHeader;
                    curRecord = type27;
                    curRecord.readFromStream(recordReader);
                    // Takes the measurement time from the epoch header, with the same
                    // divide-by-1000 rounding as type 17, and passes it on with the epoch's own
                    // week.
                    tmeasTowms = Convert.ToInt32(type27.epochHeader.tmeasRCVR / 1000.0);
                    tmeasWeek = type27.epochHeader.week;
                    fileStatus.updateMeasTime(tmeasTowms, tmeasWeek);
                    break;
                case datType.t28:
                    // For this type the subtype is the fifth byte of the record in m_buffer
                    // instead of len2.
                    unitType = m_buffer[4];
                    switch (unitType)
                    {
                        case 1:
                            type28_1 = new CdatType28_1();
                            type28_1.header = datHeader;
                            curRecord = type28_1;
                            curRecord.readFromStream(recordReader);
                            // Each subtype below passes its own time of week and week to
                            // fileStatus, converting to int where the field is wider.
                            fileStatus.updateTime((int)type28_1.toe, type28_1.week);
                            break;
                        case 3:
                            type28_3 = new CdatType28_3();
                            type28_3.header = datHeader;
                            curRecord = type28_3;
                            curRecord.readFromStream(recordReader);
                            fileStatus.updateTime(type28_3.tow, type28_3.week);
                            break;
                        case 4:
                            type28_4 = new CdatType28_4();
                            type28_4.header = datHeader;
                            curRecord = type28_4;
                            curRecord.readFromStream(recordReader);
                            fileStatus.updateTime(type28_4.tow, type28_4.week);
                            break;
                        case 5:
                            type28_5 = new CdatType28_5();
                            type28_5.header = datHeader;
                            curRecord = type28_5;
                            curRecord.readFromStream(recordReader);
                            fileStatus.updateTime((int)type28_5.tow, type28_5.week);
                            break;
                        case 11:
                            type28_11 = new CdatType28_11();
                            type28_11.header = datHeader;
                            curRecord = type28_11;
                            curRecord.readFromStream(recordReader);
                            fileStatus.updateTime((int)type28_11.tow, type28_11.week);
                            break;
                        case 13:
                            type28_13 = new CdatType28_13();
                            type28_13.header = datHeader;
                            curRecord = type28_13;
                            curRecord.readFromStream(recordReader);
                            fileStatus.updateTime((int)type28_13.tow, type28_13.week);
                            break;
                        // Subtype 12 and any subtype not listed are all parsed as CdatType28_2.
                        case 12:
                        default:
                            type28_2 = new CdatType28_2();
                            type28_2.header = datHeader;
                            curRecord = type28_2;
                            curRecord.readFromStream(recordReader);
                            fileStatus.updateTime((int)type28_2.towCollect, type28_2.week);
                            break;
                    }
                    break;
                case datType.t29:
                    type29 = new CdatType29();
                    type29.header = datHeader;
                    curRecord = type29;
                    curRecord.readFromStream(recordReader);
                    // Same divide-by-1000 rounding as type 17; the result and the record's GPS
                    // week update the file clock.
                    gpsTow = Convert.ToInt32(type29.tmeasRCVR / 1000.0);
                    gpsWk = type29.gpsWeek;
                    fileStatus.updateTime(gpsTow, gpsWk);
                    break;
                case datType.t30:
                    switch (datHeader.len2)
                    {
                        case 0:
                            curRecord = new CdatType30_0();
                            break;
                        case 1:
                            curRecord = new CdatType30_1();
                            break;
                        case 2:
                            curRecord = new CdatType30_2();
                            break;
                        case 3:
                            curRecord = new CdatType30_3();
                            break;
                        default:
                            curRecord = new CdatUnknown();
                            break;
                    }
                    curRecord.header = datHeader;
                    curRecord.readFromStream(recordReader);
                    break;
                case datType.t32:
                    // As for type 28, the fifth byte of the record selects the subtype.
                    unitType = m_buffer[4];
                    switch (unitType)
                    {
                        case 4:
                            type32_4 = new CdatType32_4();
                            type32_4.header = datHeader;
                            curRecord = type32_4;
                            curRecord.readFromStream(recordReader);
                            break;
                        case 5:
                            type32_5 = new CdatType32_5();
                            type32_5.header = datHeader;
                            curRecord = type32_5;
                            curRecord.readFromStream(recordReader);
                            break;
                        default:
                            // Unknown subtypes are read as CdatUnknown but not handed on.
                            unknownRecord = new CdatUnknown();
                            unknownRecord.header = datHeader;
                            unknownRecord.readFromStream(recordReader);
                            break;
                    }
                    break;
                case datType.t33:
                    unknownRecord = new CdatUnknown();
                    unknownRecord.header = datHeader;
                    unknownRecord.readFromStream(recordReader);
                    break;
                case datType.t40:
                    type40 = new CdatType40();
                    type40.header = datHeader;
                    type40.readFromStream(recordReader);
                    break;
                case datType.t06:
                case datType.t07:
                case datType.t08:
                case datType.t09:
                case datType.t10:
                case datType.t14:
                case datType.t31:
                default:
                    // The types listed here and any other unlisted value are read past as
                    // CdatUnknown.
                    unknownRecord = new CdatUnknown();
                    unknownRecord.header = datHeader;
                    unknownRecord.readFromStream(recordReader);
                    break;
            }
            // A record that is read past and not handed on gives an empty CdatUnknown, as for no
            // record.
            inRecord = curRecord ?? new CdatUnknown();
            return retVal;
        }

        /// <summary>
        /// Resets the decoder after the base rewind so partial T01 state from the earlier position
        /// does not mix with bytes read again from the start.
        /// </summary>
        protected override void rewind()
        {
            base.rewind();
            t01.resetDecoder();
        }

        public bool writeRecord(CdatRecord outRecord) // function NOT implemented!!!!!!!!!!
        {
            try
            {
                throw new Exception(m_LocRM.GetString("notImplemented"));
            }
            catch (Exception e)
            {
                String errMsg = "CRITICAL ERROR, void Ct01File::writeRecord(CdatRecord *outRecord): \n" + e.ToString() + "\nFile: " + fileInfo.Name + ".";
                appendToErrorMessages(errMsg);
                return false;


            }
        }


        #region wrappers

        public CdatHeader datHeader
        {
            get
            {
                return m_datHeader;
            }

            set
            {
                m_datHeader = value;
            }
        }

        public bool firstTimeCalled
        {
            get
            {
                return m_firstTimeCalled;
            }

            set
            {
                m_firstTimeCalled = value;
            }
        }


        bool datRecordReady
        {
            get
            {
                return m_datRecordReady;
            }

            set
            {
                m_datRecordReady = value;
            }
        }

        int datRecordLength
        {
            get
            {
                return m_datRecordLength;
            }

            set
            {
                m_datRecordLength = value;
            }
        }

        /// <summary>
        /// Record type of the current header, cast to datType in the same way readRecord casts it.
        /// </summary>
        datType currentRecordType
        {
            get
            {
                return (datType)m_datHeader.recordType;
            }
        }

        bool decoderPending
        {
            get
            {
                return m_decoderPending;
            }

            set
            {
                m_decoderPending = value;
            }
        }
        #endregion
    }
}
