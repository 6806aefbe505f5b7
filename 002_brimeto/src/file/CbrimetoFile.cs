/*
 * Provides a base for reading or writing one binary record file and for summarising its contents.
 * A constructor opens the file. FileMode.Open reads an existing file, and any other mode creates
 * the file and writes to it. A subclass supplies readRecord. performScan rewinds the file, pulls
 * every record through readRecord, folds each one into the shared m_fileStatus summary, and then
 * rewinds again. A fixed 4096-byte m_buffer is shared with a MemoryStream, so inBuffer, outBuffer
 * and the shift helpers all work on the same bytes. Read and write failures are collected as error
 * or warning text with counters rather than thrown, except in open, which throws
 * CbrimetoFileException.
 */
namespace brimeto.file
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using brimeto.datetime;

    /// <summary>
    /// Subclasses must implement readRecord and may override rewind and Dispose(bool). The fields
    /// below hold the open stream state, the shared byte buffer and the accumulated messages that
    /// the helper methods update.
    /// </summary>
    public abstract class CbrimetoFile : IDisposable
    {
        /// <summary>
        /// This is the capacity of m_buffer. The readBytes guards repeat the literal 0x1000 instead
        /// of using this constant, so a change here must be made there too.
        /// </summary>
        public const int maxBufferSize = 0x1000;
        /// <summary>
        /// The array is allocated once at maxBufferSize, and m_memStream wraps this same array.
        /// Bytes written through outBuffer therefore appear directly in m_buffer, and inBuffer
        /// reads whatever m_buffer currently holds.
        /// </summary>
        protected byte[] m_buffer;
        /// <summary>
        /// This starts as CdateTime.invalidTime and only changes through the currentEpoch setter,
        /// which enforces the allowed date range.
        /// </summary>
        private CdateTime m_currentEpoch;
        private bool m_disposed;
        private string m_errorMessages;
        private FileInfo m_fileInfo;
        private FileMode m_fileMode;
        /// <summary>
        /// This holds the summary that performScan rebuilds. Only its three collections are cleared
        /// at the start of a scan. Scalar fields such as stnID or antHeight keep their earlier
        /// values unless a record overwrites them.
        /// </summary>
        protected CfileStatus m_fileStatus;
        private FileStream m_fileStream;
        private fileTypeT m_fileType;
        /// <summary>
        /// Set to true by a successful open and by rewind, and set to false by close.
        /// </summary>
        private bool m_haveInput;
        private BinaryReader m_inputStream;
        private ResourceManager m_rm;
        protected MemoryStream m_memStream;
        /// <summary>
        /// This counts the valid bytes at the front of m_buffer. The shift helpers decrease it, and
        /// subclasses set it through nBytesInBuffer.
        /// </summary>
        private int m_nBytesInBuffer;
        /// <summary>
        /// Incremented once per appendToErrorMessages call. It is reset by clearErrorMessages and
        /// by a successful open for reading, but not by opening for writing.
        /// </summary>
        private ulong m_numberErrors;
        private ulong m_numberWarnings;
        private BinaryWriter m_outputStream;
        /// <summary>
        /// A NumberFormatInfo built with the parameterless constructor is culture-independent.
        /// Conversions that use it therefore read numbers the same way whatever the current thread
        /// culture is.
        /// </summary>
        protected static NumberFormatInfo m_provider = new NumberFormatInfo();
        private string m_warningMessages;

        /// <summary>
        /// Subclasses return false to end performScan's loop, and otherwise place the record in
        /// inRecord. performScan casts the result to a concrete type chosen from header.recordType
        /// and header.len2, or from m_buffer[4]. The returned object must match that type, or the
        /// cast throws InvalidCastException.
        /// </summary>
        public abstract bool readRecord(ref CdatRecord inRecord);
        /// <summary>
        /// Sets defaults without opening anything, so the stream fields stay null. A subclass must
        /// call open before rewind, close, Dispose or any read or write helper, since each of these
        /// uses those streams.
        /// </summary>
        public CbrimetoFile()
        {
            // The default FileInfo comes from a numbered string lookup and is overwritten by the
            // other two constructors.
            m_fileInfo = new FileInfo(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9428));
            m_fileMode = FileMode.Open;
            m_currentEpoch = (CdateTime) CdateTime.invalidTime;
            m_errorMessages = "";
            m_warningMessages = "";
            m_haveInput = true;
            // The buffer must exist before initMemoryStream runs, because the memory stream wraps
            // this exact array.
            m_buffer = new byte[maxBufferSize];
            m_fileStatus = new CfileStatus();
            initMemoryStream();
            // Message fragments for open, readByte, readBytes and write are looked up by key
            // through this manager. It must be created before open can report a failure.
            m_rm = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Repeats the default setup so that the buffer, memory stream and resource manager exist,
        /// then switches to the given file and mode and opens it.
        /// </summary>
        public CbrimetoFile(FileInfo info, FileMode mode)
        {
            m_fileInfo = new FileInfo(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9428));
            m_fileMode = FileMode.Open;
            m_currentEpoch = (CdateTime) CdateTime.invalidTime;
            m_errorMessages = "";
            m_warningMessages = "";
            m_haveInput = true;
            m_buffer = new byte[maxBufferSize];
            m_fileStatus = new CfileStatus();
            initMemoryStream();
            m_rm = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
            // These assignments replace the defaults above. They have to come before open, which
            // reads both m_fileInfo and m_fileMode.
            m_fileInfo = info;
            m_fileMode = mode;
            // Throws CbrimetoFileException when opening fails, after the message has been added
            // to errorMessages.
            open();
        }

        /// <summary>
        /// Same as the FileInfo constructor, but the path is wrapped in a new FileInfo. An invalid
        /// path makes that FileInfo constructor throw before open runs.
        /// </summary>
        public CbrimetoFile(string inputFilePath, FileMode mode)
        {
            m_fileInfo = new FileInfo(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9428));
            m_fileMode = FileMode.Open;
            m_currentEpoch = (CdateTime) CdateTime.invalidTime;
            m_errorMessages = "";
            m_warningMessages = "";
            m_haveInput = true;
            m_buffer = new byte[maxBufferSize];
            m_fileStatus = new CfileStatus();
            initMemoryStream();
            m_rm = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
            m_fileInfo = new FileInfo(inputFilePath);
            m_fileMode = mode;
            // A failure here is recorded in errorMessages and then thrown as
            // CbrimetoFileException, so the caller gets no usable object.
            open();
        }

        /// <summary>
        /// Messages are joined with no separator. For example, appending "a" and then "b" gives
        /// "ab" with numberErrors at 2. An empty message still adds one to the count.
        /// </summary>
        public void appendToErrorMessages(string errMessage)
        {
            m_errorMessages = m_errorMessages + errMessage;
            m_numberErrors++;
        }

        public void appendToWarningMessages(string warnMessage)
        {
            // Same joining rule as errors. End-of-file and oversize-read conditions in the read
            // helpers land here rather than in the error text.
            m_warningMessages = m_warningMessages + warnMessage;
            m_numberWarnings++;
        }

        /// <summary>
        /// Remove(0) returns an empty string, so the text and the count are reset together.
        /// </summary>
        public void clearErrorMessages()
        {
            m_errorMessages = m_errorMessages.Remove(0);
            m_numberErrors = 0;
        }

        public void clearWarningMessages()
        {
            m_warningMessages = m_warningMessages.Remove(0);
            m_numberWarnings = 0;
        }

        /// <summary>
        /// The reader or writer is chosen only from m_fileMode. Any mode other than FileMode.Open
        /// is treated as a writer, which matches the branch open used. The underlying FileStream is
        /// closed after it, and haveInput is set to false.
        /// </summary>
        protected void close()
        {
            if (m_fileMode == FileMode.Open)
            {
                m_inputStream.Close();
            }
            else
            {
                m_outputStream.Close();
            }
            m_fileStream.Close();
            m_haveInput = false;
        }

        /// <summary>
        /// Standard dispose pattern. The file streams are closed once, and finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Streams are closed only on the first call with disposing set to true. The flag is set
        /// either way, so a call with false marks the object disposed without closing anything.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed && disposing)
            {
                close();
            }
            m_disposed = true;
        }

        /// <summary>
        /// Rewinds the memory stream to 0 and returns a reader over all 4096 bytes of m_buffer,
        /// whatever m_nBytesInBuffer says. Disposing the returned reader also closes m_memStream,
        /// which makes later inBuffer or outBuffer use throw ObjectDisposedException.
        /// </summary>
        protected BinaryReader inBuffer()
        {
            m_memStream.Position = 0L;
            return new BinaryReader(m_memStream);
        }

        /// <summary>
        /// MemoryStream built over an existing array cannot grow, so reads and writes through it
        /// are bounded by maxBufferSize.
        /// </summary>
        private void initMemoryStream()
        {
            m_memStream = new MemoryStream(m_buffer);
        }

        /// <summary>
        /// Drops the first byte and moves the rest down by one. For example, count 3 holding
        /// [a,b,c] becomes [b,c,c] with count 2, and the stale copy past the count is left in
        /// place. A count of zero or below is reset to 0.
        /// </summary>
        protected void leftShiftBuffer()
        {
            if (m_nBytesInBuffer > 0)
            {
                // The loop stops one short of the count because index i+1 must stay inside the
                // valid region.
                for (int i = 0; i < (m_nBytesInBuffer - 1); i++)
                {
                    m_buffer[i] = m_buffer[i + 1];
                }
                m_nBytesInBuffer--;
            }
            else
            {
                m_nBytesInBuffer = 0;
            }
        }

        /// <summary>
        /// Drops the first nPlaces bytes. For example, with count 10 and nPlaces 4, num is 6, so
        /// bytes 4..9 move to 0..5 and the count becomes 6. When nPlaces is at least the count,
        /// nothing is copied and the count becomes 0.
        /// </summary>
        protected void nLeftShiftBuffer(int nPlaces)
        {
            int num = m_nBytesInBuffer - nPlaces;
            if (num > 0)
            {
                for (int i = 0; i < num; i++)
                {
                    m_buffer[i] = m_buffer[i + nPlaces];
                }
                m_nBytesInBuffer -= nPlaces;
            }
            else
            {
                m_nBytesInBuffer = 0;
            }
        }

        /// <summary>
        /// For FileMode.Open, a missing file is reported and thrown, and otherwise the file is
        /// opened read-only. Exceptions from OpenRead itself, such as an access failure, are not
        /// caught here. Every other mode goes through FileInfo.Create, which creates or truncates
        /// the file even for modes like Append.
        /// </summary>
        protected void open()
        {
            string errMessage;
            if (m_fileMode == FileMode.Open)
            {
                if (!m_fileInfo.Exists)
                {
                    // The message is built from five parts: a resource text, the full path, a
                    // second resource text, the mode name and a fixed trailing string.
                    string[] strArray = new string[5];
                    strArray[0] = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9450));
                    strArray[1] = m_fileInfo.FullName;
                    strArray[2] = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9502));
                    strArray[3] = m_fileMode.ToString();
                    strArray[4] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                    errMessage = string.Concat(strArray);
                    // The error is recorded before throwing, so errorMessages still describes the
                    // failure if the caller catches the exception.
                    appendToErrorMessages(errMessage);
                    throw new CbrimetoFileException(errMessage);
                }
                m_fileStream = m_fileInfo.OpenRead();
                m_inputStream = new BinaryReader(m_fileStream);
                // Counters are reset only after a successful read open. A missing-file error
                // therefore leaves its own count in place.
                m_numberWarnings = 0;
                m_numberErrors = 0;
                m_haveInput = true;
            }
            else
            {
                // All exceptions from creating the file are caught here and rethrown as
                // CbrimetoFileException, with the original exception text, including its stack
                // trace, embedded in the message.
                try
                {
                    m_fileStream = m_fileInfo.Create();
                    m_outputStream = new BinaryWriter(m_fileStream);
                    m_haveInput = true;
                }
                catch (Exception exception)
                {
                    errMessage = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9530)) + exception.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9574)) + m_fileMode.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                    appendToErrorMessages(errMessage);
                    throw new CbrimetoFileException(errMessage);
                }
            }
        }

        /// <summary>
        /// Rewinds the memory stream and returns a writer that overwrites m_buffer from byte 0.
        /// Writing past 4096 bytes throws NotSupportedException, because the stream wraps a fixed
        /// array. Disposing the writer closes the shared memory stream.
        /// </summary>
        protected BinaryWriter outBuffer()
        {
            m_memStream.Position = 0L;
            return new BinaryWriter(m_memStream);
        }

        /// <summary>
        /// Rebuilds m_fileStatus from the whole file. It rewinds, clears the record, satellite and
        /// occupation collections, then reads each record and dispatches on its type. Most branches
        /// overwrite scalar fields, so the last record of a kind wins. Several branches read
        /// station position or the current week that earlier records set, so record order in the
        /// file affects the result. Ends with finalOccupation and a rewind, leaving the reader back
        /// at the start.
        /// </summary>
        public void performScan()
        {
            // One record object is passed by ref on each call, so readRecord may replace or reuse
            // it. The initial CdatUnknown only has to exist.
            CdatRecord record = new CdatUnknown();
            // Once a type 27 record is seen, later type 17 records are skipped. Type 17 records
            // read before that point stay counted.
            bool haveType27 = false;
            // These two time objects are reused and only filled in by type 28 records.
            GPSTime gpsTime = new GPSTime();
            GLONASSTime glonassTime = new GLONASSTime();
            rewind();
            m_fileStatus.recordSummary.Clear();
            m_fileStatus.svSummary.Clear();
            m_fileStatus.occupationList.Clear();
            while (readRecord(ref record))
            {
                byte recordType = record.header.recordType;
                // Counts records per type byte. The first occurrence stores 1, and later ones add
                // 1. Types without a case below are only counted here.
                if (!m_fileStatus.recordSummary.ContainsKey(recordType))
                {
                    m_fileStatus.recordSummary[recordType] = 1;
                }
                else
                {
                    m_fileStatus.recordSummary[recordType] = m_fileStatus.recordSummary[recordType] + 1;
                }
                switch (recordType)
                {
                    case 5:
                        // The subtype comes from header.len2. 0 carries station and reference
                        // position data, and 2 carries antenna and receiver details.
                        if (record.header.len2 == 0)
                        {
                            CdatType05_0 type05_0 = (CdatType05_0) record;
                            // Station ID and name are replaced only by non-empty values. The name
                            // is also taken only when stnInfoValid is non-zero.
                            if (type05_0.stnID.Length > 0)
                            {
                                m_fileStatus.stnID = type05_0.stnID;
                            }
                            if ((type05_0.stnInfoValid != 0) && (type05_0.stnLongName.Length > 0))
                            {
                                m_fileStatus.stnName = type05_0.stnLongName;
                            }
                            // Position is used only with latitude within ±90°, longitude within
                            // ±180° and height magnitude at most 6378137 m, the WGS 84 semi-major
                            // axis.
                            if ((Math.Abs(type05_0.refLat) <= 90.0) && (Math.Abs(type05_0.refLon) <= 180.0) && (Math.Abs(type05_0.refHt) <= 6378137.0))
                            {
                                double refX;
                                double refY;
                                double refZ;
                                // Degrees are converted to radians before the geodetic-to-ECEF
                                // conversion.
                                DradeRen.GeoMath.GeodeticToEcef(type05_0.refLat * Math.PI / 180.0, type05_0.refLon * Math.PI / 180.0, type05_0.refHt, out refX, out refY, out refZ);
                                // Rounds to 4 decimal places through Convert.ToInt64, which rounds
                                // halves to even. For example, -2694892.46789 × 10000 =
                                // -26948924678.9, which becomes -26948924679 and then
                                // -2694892.4679.
                                m_fileStatus.stnX = Convert.ToDouble(Convert.ToInt64(refX * 10000.0)) / 10000.0;
                                m_fileStatus.stnY = Convert.ToDouble(Convert.ToInt64(refY * 10000.0)) / 10000.0;
                                m_fileStatus.stnZ = Convert.ToDouble(Convert.ToInt64(refZ * 10000.0)) / 10000.0;
                            }
                            // Antenna height is copied even when the position guard above rejected
                            // the coordinates.
                            m_fileStatus.antHeight = type05_0.antennaHt;
                        }
                        else if (record.header.len2 == 2)
                        {
                            CdatType05_2 type05_2 = (CdatType05_2) record;
                            m_fileStatus.antSerialnumber = type05_2.antennaSerial;
                            m_fileStatus.rcvrSerialnumber = type05_2.rxSerial;
                            m_fileStatus.rcvrType = type05_2.rxType;
                            // The version number is split by 100 into two parts for the format
                            // string. For example, 412 gives 4 and 12.
                            m_fileStatus.rcvrVersion = string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9612), type05_2.navVersion / 100, type05_2.navVersion % 100);
                        }
                        break;

                    case 11:
                        {
                            CdatType11 type11 = (CdatType11) record;
                            // A zero posTimeTag means no position, so the station coordinates are
                            // left unchanged.
                            if (type11.posTimeTag != 0)
                            {
                                // Latitude and longitude are multiplied by π only, with no
                                // division by 180. The record values are therefore taken in units
                                // of π radians; for example, 0.25 gives π/4.
                                double latitude = type11.latitude * Math.PI;
                                double longitude = type11.longitude * Math.PI;
                                double altitude = type11.altitude;
                                double posX;
                                double posY;
                                double posZ;
                                DradeRen.GeoMath.GeodeticToEcef(latitude, longitude, altitude, out posX, out posY, out posZ);
                                m_fileStatus.stnX = Convert.ToDouble(Convert.ToInt64(posX * 10000.0)) / 10000.0;
                                m_fileStatus.stnY = Convert.ToDouble(Convert.ToInt64(posY * 10000.0)) / 10000.0;
                                m_fileStatus.stnZ = Convert.ToDouble(Convert.ToInt64(posZ * 10000.0)) / 10000.0;
                            }
                            break;
                        }

                    case 15:
                        {
                            CdatType15 type15 = (CdatType15) record;
                            // Every type 15 record overwrites the ionospheric and UTC values, so
                            // the last one in the file is kept.
                            if (!m_fileStatus.haveIonoUTC)
                            {
                                m_fileStatus.haveIonoUTC = true;
                            }
                            m_fileStatus.alpha0 = type15.alpha0;
                            m_fileStatus.alpha1 = type15.alpha1;
                            m_fileStatus.alpha2 = type15.alpha2;
                            m_fileStatus.alpha3 = type15.alpha3;
                            m_fileStatus.beta0 = type15.beta0;
                            m_fileStatus.beta1 = type15.beta1;
                            m_fileStatus.beta2 = type15.beta2;
                            m_fileStatus.beta3 = type15.beta3;
                            m_fileStatus.a0 = type15.a0;
                            m_fileStatus.a1 = type15.a1;
                            m_fileStatus.t0UTC = Convert.ToInt32(type15.tsub0T);
                            m_fileStatus.deltaTLeapSeconds = Convert.ToInt32(type15.deltaTsubLS);
                            m_fileStatus.deltaTLeapSecondsF = Convert.ToInt32(type15.deltaTsubLSF);
                            m_fileStatus.weeknsubLSF = Convert.ToInt32(type15.weeknsubLSF);
                            m_fileStatus.ionoReportTime = type15.ionoReportTime;
                            // Runs only when the current and future leap-second values differ and
                            // the current week is between 1 and 2559. That week comes from earlier
                            // time records in the scan.
                            if ((m_fileStatus.deltaTLeapSeconds != m_fileStatus.deltaTLeapSecondsF) && (m_fileStatus.currentWeek > 0) && (m_fileStatus.currentWeek < 2560))
                            {
                                double currentTime = m_fileStatus.currentWeek * 604800 + m_fileStatus.currentTimeOfWeek;
                                // weeknsubLSF holds only the low 8 bits of a week, so the high
                                // part of currentWeek is added back. For example, week 2200 with
                                // TOW 100000 and weeknsubLSF 152 gives 2048 + 152 = 2200 weeks, or
                                // 1330560000 s. Adding daysn 7 gives 1331164800 s. The current
                                // time, 1330660000 s, is earlier, so the old leap-second count is
                                // kept.
                                double leapSecondTime = (m_fileStatus.currentWeek / 256 * 256 + m_fileStatus.weeknsubLSF) * 604800.0;
                                leapSecondTime += type15.daysn * 86400;
                                if (currentTime >= leapSecondTime)
                                {
                                    m_fileStatus.deltaTLeapSeconds = m_fileStatus.deltaTLeapSecondsF;
                                }
                            }
                            break;
                        }

                    // Type 16 subtypes are selected by header.len2. Subtypes not listed are only
                    // counted.
                    case 16:
                        switch (record.header.len2)
                        {
                            case 1:
                                // Subtypes 1 and 48 mark a static occupation, and 2, 36 and 49
                                // mark a roving one.
                                m_fileStatus.updateOccupation(motionStateT.motionStatic);
                                break;

                            case 2:
                                m_fileStatus.updateOccupation(motionStateT.motionRoving);
                                break;

                            case 3:
                                {
                                    CdatType16_3 type16_3 = (CdatType16_3) record;
                                    m_fileStatus.stnID = type16_3.stationID;
                                    m_fileStatus.stnName = type16_3.stationName;
                                    // Conversions use m_provider, so any text form is parsed with
                                    // culture-independent number formatting.
                                    m_fileStatus.antHeight = Convert.ToDouble(type16_3.antennaHeight, m_provider);
                                    m_fileStatus.heightCode = type16_3.heightCode;
                                    m_fileStatus.currentOccupation.markerName = type16_3.stationName;
                                    m_fileStatus.currentOccupation.markerNumber = type16_3.stationID;
                                    m_fileStatus.currentOccupation.antennaHt = Convert.ToDouble(type16_3.antennaHeight, m_provider);
                                    m_fileStatus.currentOccupation.antennaHtCode = type16_3.heightCode;
                                    // The approximate coordinates are copied from whatever station
                                    // position the scan last computed, so a position record must
                                    // come before this one to be reflected here.
                                    m_fileStatus.currentOccupation.approxX = m_fileStatus.stnX;
                                    m_fileStatus.currentOccupation.approxY = m_fileStatus.stnY;
                                    m_fileStatus.currentOccupation.approxZ = m_fileStatus.stnZ;
                                    // The occupation's time is taken from the file status's
                                    // current week and time of week, as set by the time records
                                    // seen so far.
                                    m_fileStatus.currentOccupation.updateTime(m_fileStatus.currentTimeOfWeek, m_fileStatus.currentWeek);
                                    break;
                                }

                            case 27:
                                {
                                    CdatType16_27 type16_27 = (CdatType16_27) record;
                                    // The antenna serial number and type are accepted only when
                                    // the type text is 1 or 2 characters long.
                                    if ((type16_27.antennaType.Length > 0) && (type16_27.antennaType.Length < 3))
                                    {
                                        m_fileStatus.antSerialnumber = type16_27.antennaSerial;
                                        m_fileStatus.antType = type16_27.antennaType;
                                    }
                                    break;
                                }

                            case 29:
                                {
                                    CdatType16_29 type16_29 = (CdatType16_29) record;
                                    m_fileStatus.stnID = type16_29.stationID;
                                    m_fileStatus.stnName = type16_29.stationName;
                                    // These strings hold degrees and are converted to radians.
                                    // Height is used as given.
                                    double phi = Convert.ToDouble(type16_29.latitude, m_provider) * Math.PI / 180.0;
                                    double lambda = Convert.ToDouble(type16_29.longitude, m_provider) * Math.PI / 180.0;
                                    double height = Convert.ToDouble(type16_29.height, m_provider);
                                    double x;
                                    double y;
                                    double z;
                                    // Same ECEF conversion and 4-decimal rounding as the type 5
                                    // branch, after which the occupation markers and approximate
                                    // position are updated.
                                    DradeRen.GeoMath.GeodeticToEcef(phi, lambda, height, out x, out y, out z);
                                    m_fileStatus.stnX = Convert.ToDouble(Convert.ToInt64(x * 10000.0)) / 10000.0;
                                    m_fileStatus.stnY = Convert.ToDouble(Convert.ToInt64(y * 10000.0)) / 10000.0;
                                    m_fileStatus.stnZ = Convert.ToDouble(Convert.ToInt64(z * 10000.0)) / 10000.0;
                                    m_fileStatus.currentOccupation.markerName = type16_29.stationName;
                                    m_fileStatus.currentOccupation.markerNumber = type16_29.stationID;
                                    m_fileStatus.currentOccupation.approxX = m_fileStatus.stnX;
                                    m_fileStatus.currentOccupation.approxY = m_fileStatus.stnY;
                                    m_fileStatus.currentOccupation.approxZ = m_fileStatus.stnZ;
                                    m_fileStatus.currentOccupation.updateTime(m_fileStatus.currentTimeOfWeek, m_fileStatus.currentWeek);
                                    break;
                                }

                            // Subtype 30 changes the station ID and antenna height but leaves the
                            // station name and position as they were.
                            case 30:
                                {
                                    CdatType16_30 type16_30 = (CdatType16_30) record;
                                    m_fileStatus.stnID = type16_30.stationID;
                                    m_fileStatus.antHeight = Convert.ToDouble(type16_30.antennaHeight, m_provider);
                                    m_fileStatus.heightCode = type16_30.heightCode;
                                    m_fileStatus.currentOccupation.markerNumber = type16_30.stationID;
                                    m_fileStatus.currentOccupation.antennaHt = Convert.ToDouble(type16_30.antennaHeight, m_provider);
                                    m_fileStatus.currentOccupation.antennaHtCode = type16_30.heightCode;
                                    m_fileStatus.currentOccupation.updateTime(m_fileStatus.currentTimeOfWeek, m_fileStatus.currentWeek);
                                    break;
                                }

                            case 31:
                                {
                                    CdatType16_31 type16_31 = (CdatType16_31) record;
                                    m_fileStatus.stnID = type16_31.stationID;
                                    m_fileStatus.currentOccupation.markerNumber = type16_31.stationID;
                                    m_fileStatus.currentOccupation.updateTime(m_fileStatus.currentTimeOfWeek, m_fileStatus.currentWeek);
                                    break;
                                }

                            case 36:
                                m_fileStatus.updateOccupation(motionStateT.motionRoving);
                                break;

                            // Subtype 43 changes only the antenna height and height code, both
                            // globally and for the current occupation.
                            case 43:
                                {
                                    CdatType16_43 type16_43 = (CdatType16_43) record;
                                    m_fileStatus.antHeight = Convert.ToDouble(type16_43.antennaHeight, m_provider);
                                    m_fileStatus.heightCode = type16_43.heightCode;
                                    m_fileStatus.currentOccupation.antennaHt = Convert.ToDouble(type16_43.antennaHeight, m_provider);
                                    m_fileStatus.currentOccupation.antennaHtCode = type16_43.heightCode;
                                    m_fileStatus.currentOccupation.updateTime(m_fileStatus.currentTimeOfWeek, m_fileStatus.currentWeek);
                                    break;
                                }

                            case 48:
                                m_fileStatus.updateOccupation(motionStateT.motionStatic);
                                break;

                            case 49:
                                m_fileStatus.updateOccupation(motionStateT.motionRoving);
                                break;

                            case 199:
                                {
                                    CdatType16_199 type16_199 = (CdatType16_199) record;
                                    // The measurement interval is taken only from the entry whose
                                    // key name matches one fixed string.
                                    if (type16_199.keyName == DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(0))
                                    {
                                        m_fileStatus.measInterval = type16_199.measureInterval;
                                    }
                                    break;
                                }

                            case 254:
                                {
                                    CdatType16_254 type16_254 = (CdatType16_254) record;
                                    // These flags are only ever set during a scan, so a single
                                    // record carrying met or tilt data is enough.
                                    if (type16_254.haveMet)
                                    {
                                        m_fileStatus.haveMetData = true;
                                    }
                                    if (type16_254.haveTilt)
                                    {
                                        m_fileStatus.haveTiltData = true;
                                    }
                                    break;
                                }
                        }
                        break;

                    case 17:
                        // Type 17 records are ignored once a type 27 record has been seen, so
                        // satellites are not counted from both formats after that point.
                        if (!haveType27)
                        {
                            CdatType17 type17 = (CdatType17) record;
                            // tmeasRCVR is in milliseconds and is rounded to whole seconds with
                            // ties to even. For example, 345600500 gives 345600.5, which rounds to
                            // 345600.
                            int measTimeOfWeek = Convert.ToInt32(type17.tmeasRCVR / 1000.0);
                            // The week is derived by processWeek from the last known time and this
                            // time of week, so a wrap past the end of the week can move it on.
                            int measWeek = m_fileStatus.processWeek(m_fileStatus.currentTimeOfWeek, m_fileStatus.currentWeek, measTimeOfWeek);
                            m_fileStatus.updateMeasTime(measTimeOfWeek, measWeek);
                            for (int i = 0; i < type17.nMeasurementSets; i++)
                            {
                                byte prn = type17.svMeas[i].prn;
                                // PRNs up to 32 get one prefix and are typed GPS. Higher PRNs get
                                // another prefix and are typed SBAS, so equal numbers in the two
                                // groups never share a key.
                                string key = string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), prn);
                                if (prn <= 32)
                                {
                                    key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9248) + key;
                                }
                                else
                                {
                                    key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9416) + key;
                                }
                                if (m_fileStatus.svSummary.ContainsKey(key))
                                {
                                    // An existing entry has its observation count and time range
                                    // extended by this measurement.
                                    m_fileStatus.svSummary[key].id = prn;
                                    m_fileStatus.svSummary[key].updateObsCount(type17.svMeas[i]);
                                    m_fileStatus.svSummary[key].updateTime(measTimeOfWeek, measWeek);
                                }
                                else
                                {
                                    // A new entry sets the constellation flag on first sight, and
                                    // is then counted and timed the same way as an existing one.
                                    CfileStatus.CsvStatus status = new CfileStatus.CsvStatus();
                                    status.id = prn;
                                    if (prn <= 32)
                                    {
                                        status.type = svTypeT.GPS;
                                        if (!m_fileStatus.haveGPS)
                                        {
                                            m_fileStatus.haveGPS = true;
                                        }
                                    }
                                    else
                                    {
                                        status.type = svTypeT.SBAS;
                                        if (!m_fileStatus.haveGeo)
                                        {
                                            m_fileStatus.haveGeo = true;
                                        }
                                    }
                                    status.updateObsCount(type17.svMeas[i]);
                                    status.updateTime(measTimeOfWeek, measWeek);
                                    m_fileStatus.svSummary.Add(key, status);
                                }
                            }
                        }
                        break;

                    case 19:
                        if (record.header.len2 == 5)
                        {
                            CdatType19_5 type19_5 = (CdatType19_5) record;
                            m_fileStatus.updateTime(Convert.ToInt32(type19_5.gpsTimeOfWeek), type19_5.gpsWeek);
                            m_fileStatus.weekUTC = type19_5.gpsWeek;
                        }
                        break;

                    case 20:
                        if (record.header.len2 == 0)
                        {
                            m_fileStatus.haveMetData = true;
                        }
                        break;

                    case 21:
                        {
                            CdatType21 type21 = (CdatType21) record;
                            m_fileStatus.updateTime(type21.towCollect, type21.week);
                            break;
                        }

                    case 25:
                        if (!m_fileStatus.haveGeoRawData)
                        {
                            m_fileStatus.haveGeoRawData = true;
                        }
                        break;

                    case 27:
                        {
                            CdatType27 type27 = (CdatType27) record;
                            // Unlike type 17, the week comes directly from the epoch header. Time
                            // is converted from milliseconds to whole seconds.
                            int epochTimeOfWeek = Convert.ToInt32(type27.epochHeader.tmeasRCVR / 1000.0);
                            int epochWeek = Convert.ToInt32(type27.epochHeader.week);
                            haveType27 = true;
                            m_fileStatus.updateMeasTime(epochTimeOfWeek, epochWeek);
                            for (int sv = 0; sv < type27.epochHeader.nSVs; sv++)
                            {
                                byte svType = type27.meas[sv].header.svType;
                                byte svID = type27.meas[sv].header.svID;
                                string key;
                                // The satellite type sets a constellation flag and a key prefix.
                                // Types 7 and 10 share one prefix, and unlisted types use a
                                // generic prefix.
                                switch (svType)
                                {
                                    case 0:
                                        if (!m_fileStatus.haveGPS)
                                        {
                                            m_fileStatus.haveGPS = true;
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9248) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    case 1:
                                        if (!m_fileStatus.haveGeo)
                                        {
                                            m_fileStatus.haveGeo = true;
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9416) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    case 2:
                                        if (!m_fileStatus.haveGLONASS)
                                        {
                                            m_fileStatus.haveGLONASS = true;
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9410) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    case 3:
                                        if (!m_fileStatus.haveGalileo)
                                        {
                                            m_fileStatus.haveGalileo = true;
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9422) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    case 4:
                                        if (!m_fileStatus.haveQZSS)
                                        {
                                            m_fileStatus.haveQZSS = true;
                                        }
                                        // IDs above 192 are reduced by 192 before building the
                                        // key. For example, 193 becomes 1.
                                        if (svID > 192)
                                        {
                                            svID = (byte) (svID - 192);
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9392) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    case 9:
                                        if (!m_fileStatus.haveIRNSS)
                                        {
                                            m_fileStatus.haveIRNSS = true;
                                        }
                                        if (svID > 192)
                                        {
                                            svID = (byte) (svID - 192);
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9398) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    case 7:
                                    case 10:
                                        if (!m_fileStatus.haveCOMPASS)
                                        {
                                            m_fileStatus.haveCOMPASS = true;
                                        }
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9404) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;

                                    default:
                                        key = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(506) + string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9644), svID);
                                        break;
                                }
                                // The entry is created on first sight with its type cast directly
                                // from the raw byte, so svTypeT values must line up with these
                                // codes.
                                if (!m_fileStatus.svSummary.ContainsKey(key))
                                {
                                    CfileStatus.CsvStatus status = new CfileStatus.CsvStatus();
                                    status.type = (svTypeT) svType;
                                    m_fileStatus.svSummary.Add(key, status);
                                }
                                // The stored ID is the adjusted one for QZSS and IRNSS.
                                m_fileStatus.svSummary[key].id = svID;
                                // Each data block of the satellite is counted with its type, so
                                // one satellite can add several observations per epoch.
                                for (int block = 0; block < type27.meas[sv].header.nBlocks; block++)
                                {
                                    m_fileStatus.svSummary[key].updateObsCount(svType, type27.meas[sv].data[block]);
                                }
                                m_fileStatus.svSummary[key].updateTime(epochTimeOfWeek, epochWeek);
                            }
                            break;
                        }

                    case 28:
                        // The subtype is read from byte 4 of the shared buffer rather than from
                        // header.len2. This branch therefore depends on what the last readRecord
                        // left in m_buffer.
                        if (m_buffer[4] == 2)
                        {
                            CdatType28_2 type28_2 = (CdatType28_2) record;
                            m_fileStatus.glnTauC = type28_2.A0;
                            gpsTime.gpsWeek = type28_2.week;
                            gpsTime.secondsOfWeek = type28_2.towCollect;
                            glonassTime.dayNumber = type28_2.dayNumber;
                            // toe is scaled in 900-second steps. For example, 4 gives 3600 s of
                            // the GLONASS day.
                            glonassTime.secondsOfDay = type28_2.toe * 900;
                            // The GLONASS day and time are combined with the collection week and
                            // time to express the reference time as a GPS week and seconds.
                            GPSTime refTime = new CdateTime(glonassTime, gpsTime).getGPSTime();
                            m_fileStatus.glnRefWeek = refTime.gpsWeek;
                            m_fileStatus.glnRefTime = Convert.ToInt32(refTime.secondsOfWeek);
                            // The FDMA channel is stored at the array index given by satelliteID,
                            // so the ID must be within glnFreqNumber's bounds.
                            m_fileStatus.glnFreqNumber[type28_2.satelliteID] = (int) type28_2.fdmaChannel;
                        }
                        break;

                    case 29:
                        {
                            CdatType29 type29 = (CdatType29) record;
                            // Time of week is the receiver time minus the clock offset, in
                            // milliseconds, divided by 1000 and rounded. For example, 100000500 -
                            // 500 gives 100000.
                            int timeOfWeek = Convert.ToInt32((double) ((((float) type29.tmeasRCVR) - type29.clockOffset) / 1000.0));
                            m_fileStatus.updateTime(timeOfWeek, type29.gpsWeek);
                            // A zero solutionMode means no fix, so the station position is left
                            // unchanged.
                            if (type29.solutionMode != 0)
                            {
                                double phi = type29.latitude * Math.PI / 180.0;
                                double lambda = type29.longitude * Math.PI / 180.0;
                                double altitude = type29.altitude;
                                double x;
                                double y;
                                double z;
                                DradeRen.GeoMath.GeodeticToEcef(phi, lambda, altitude, out x, out y, out z);
                                m_fileStatus.stnX = Convert.ToDouble(Convert.ToInt64(x * 10000.0)) / 10000.0;
                                m_fileStatus.stnY = Convert.ToDouble(Convert.ToInt64(y * 10000.0)) / 10000.0;
                                m_fileStatus.stnZ = Convert.ToDouble(Convert.ToInt64(z * 10000.0)) / 10000.0;
                            }
                            break;
                        }

                    case 30:
                        if (record.header.len2 == 1)
                        {
                            CdatType30_1 type30_1 = (CdatType30_1) record;
                            m_fileStatus.rcvrType = type30_1.rxType;
                            m_fileStatus.rcvrSerialnumber = type30_1.asciiSerialNumber;
                            // Firmware version is split by 100 the same way as navVersion in the
                            // type 5 branch.
                            m_fileStatus.rcvrVersion = string.Format(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9612), type30_1.gpsFirmwareVer / 100, type30_1.gpsFirmwareVer % 100);
                        }
                        break;

                    case 32:
                        // Byte 4 of the buffer chooses between the two parameter sets: 4 stores
                        // ai0 to ai2 and a0 and a1, and 5 stores the QZSS set.
                        if (m_buffer[4] == 4)
                        {
                            CdatType32_4 type32_4 = (CdatType32_4) record;
                            m_fileStatus.ai0 = type32_4.ai0;
                            m_fileStatus.ai1 = type32_4.ai1;
                            m_fileStatus.ai2 = type32_4.ai2;
                            m_fileStatus.gala0 = type32_4.a0;
                            m_fileStatus.gala1 = type32_4.a1;
                            m_fileStatus.tot = Convert.ToInt32(type32_4.tot);
                            m_fileStatus.wnot = Convert.ToInt32(type32_4.wnot);
                        }
                        else if (m_buffer[4] == 5)
                        {
                            CdatType32_5 type32_5 = (CdatType32_5) record;
                            m_fileStatus.qzssAlpha0 = type32_5.alpha0;
                            m_fileStatus.qzssAlpha1 = type32_5.alpha1;
                            m_fileStatus.qzssAlpha2 = type32_5.alpha2;
                            m_fileStatus.qzssAlpha3 = type32_5.alpha3;
                            m_fileStatus.qzssBeta0 = type32_5.beta0;
                            m_fileStatus.qzssBeta1 = type32_5.beta1;
                            m_fileStatus.qzssBeta2 = type32_5.beta2;
                            m_fileStatus.qzssBeta3 = type32_5.beta3;
                            m_fileStatus.qzssA1 = type32_5.a1;
                            m_fileStatus.qzssA0 = type32_5.a0;
                            m_fileStatus.qzssTot = Convert.ToInt32(type32_5.tot);
                            m_fileStatus.qzssWN_t = Convert.ToInt32(type32_5.WN_t);
                        }
                        break;
                }
            }
            // The occupation still open when the file ends is closed out. The final rewind lets
            // normal reading start from byte 0 after a scan.
            m_fileStatus.finalOccupation();
            rewind();
        }

        /// <summary>
        /// End of stream counts as a warning. I/O and disposed-stream failures count as errors. On
        /// any failure the method returns false with aByte set to 0.
        /// </summary>
        protected bool readByte(out byte aByte)
        {
            try
            {
                aByte = m_inputStream.ReadByte();
            }
            catch (EndOfStreamException exception)
            {
                string errMessage = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9664)) + exception.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToWarningMessages(errMessage);
                aByte = 0;
                return false;
            }
            catch (IOException exception2)
            {
                string str2 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9530)) + exception2.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str2);
                aByte = 0;
                return false;
            }
            catch (ObjectDisposedException exception3)
            {
                string str3 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9530)) + exception3.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str3);
                aByte = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requests over 0x1000 bytes are thrown and immediately caught as a warning.
        /// BinaryReader.ReadBytes returns a shorter array at end of stream instead of throwing, so
        /// a short read still returns true. Callers must check bytes.Length. On failure, bytes is
        /// left unchanged.
        /// </summary>
        protected bool readBytes(int nBytes, ref byte[] bytes)
        {
            byte[] buffer;
            try
            {
                if (nBytes > 0x1000)
                {
                    throw new ArgumentOutOfRangeException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9712), m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9728)));
                }
                buffer = m_inputStream.ReadBytes(nBytes);
            }
            catch (EndOfStreamException exception)
            {
                string errMessage = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9664)) + exception.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToWarningMessages(errMessage);
                return false;
            }
            catch (IOException exception2)
            {
                string str2 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception2.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str2);
                return false;
            }
            catch (ObjectDisposedException exception3)
            {
                string str3 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception3.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str3);
                return false;
            }
            catch (ArgumentOutOfRangeException exception4)
            {
                string str4 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9664)) + exception4.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToWarningMessages(str4);
                return false;
            }
            bytes = buffer;
            return true;
        }

        /// <summary>
        /// Returns false with no message when the stream is already at its end, which requires a
        /// seekable stream. nBytes plus offset may not exceed 0x1000. Bytes actually read are
        /// copied into the caller's array from offset, and a short read copies fewer bytes yet
        /// returns true. The array must hold offset + nBytes bytes.
        /// </summary>
        protected bool readBytes(int nBytes, ref byte[] bytes, int offset)
        {
            try
            {
                if (m_inputStream.BaseStream.Position == m_inputStream.BaseStream.Length)
                {
                    return false;
                }
                if ((nBytes + offset) > 0x1000)
                {
                    throw new ArgumentOutOfRangeException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9820), m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9728)));
                }
                byte[] buffer = m_inputStream.ReadBytes(nBytes);
                for (int i = 0; i < buffer.Length; i++)
                {
                    bytes[i + offset] = buffer[i];
                }
            }
            catch (EndOfStreamException exception)
            {
                string errMessage = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9664)) + exception.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToWarningMessages(errMessage);
                return false;
            }
            catch (IOException exception2)
            {
                string str2 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception2.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str2);
                return false;
            }
            catch (ObjectDisposedException exception3)
            {
                string str3 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception3.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str3);
                return false;
            }
            catch (ArgumentOutOfRangeException exception4)
            {
                string str4 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9664)) + exception4.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToWarningMessages(str4);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves only the FileStream position, and only when it is seekable. Otherwise nothing
        /// changes, including haveInput. Subclasses may override it to reset their own state as
        /// well.
        /// </summary>
        protected virtual void rewind()
        {
            if (m_fileStream.CanSeek)
            {
                m_fileStream.Position = 0L;
                m_haveInput = true;
            }
        }

        /// <summary>
        /// Failures are recorded as errors and reported by returning false. Nothing is thrown to
        /// the caller for I/O or disposed-stream problems.
        /// </summary>
        protected bool write(byte aByte)
        {
            try
            {
                m_outputStream.Write(aByte);
            }
            catch (IOException exception)
            {
                string errMessage = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(errMessage);
                return false;
            }
            catch (ObjectDisposedException exception2)
            {
                string str2 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception2.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str2);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as the single-byte write, with a null array also caught and recorded as an error.
        /// </summary>
        protected bool write(byte[] bytes)
        {
            try
            {
                m_outputStream.Write(bytes);
            }
            catch (IOException exception)
            {
                string errMessage = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(errMessage);
                return false;
            }
            catch (ObjectDisposedException exception2)
            {
                string str2 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception2.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str2);
                return false;
            }
            catch (ArgumentNullException exception3)
            {
                string str3 = m_rm.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9776)) + exception3.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(810) + m_fileInfo.FullName + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(760);
                appendToErrorMessages(str3);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The setter accepts values from Jan01_1980 to Dec31_2079 inclusive. Anything outside that
        /// range is stored as invalidTime rather than rejected.
        /// </summary>
        public CdateTime currentEpoch
        {
            get
            {
                return m_currentEpoch;
            }
            set
            {
                if (value >= CdateTime.Jan01_1980)
                {
                    if (value <= CdateTime.Dec31_2079)
                    {
                        m_currentEpoch = value;
                    }
                    else
                    {
                        m_currentEpoch = (CdateTime) CdateTime.invalidTime;
                    }
                }
                else
                {
                    m_currentEpoch = (CdateTime) CdateTime.invalidTime;
                }
            }
        }

        public string errorMessages
        {
            get
            {
                return m_errorMessages;
            }
        }

        public FileInfo fileInfo
        {
            get
            {
                return m_fileInfo;
            }
        }

        public FileMode fileMode
        {
            get
            {
                return m_fileMode;
            }
        }

        public CfileStatus fileStatus
        {
            get
            {
                return m_fileStatus;
            }
        }

        public FileStream fileStream
        {
            get
            {
                return m_fileStream;
            }
        }

        public fileTypeT fileType
        {
            get
            {
                return m_fileType;
            }
            set
            {
                m_fileType = value;
            }
        }

        public bool haveInput
        {
            get
            {
                return m_haveInput;
            }
            set
            {
                m_haveInput = value;
            }
        }

        public BinaryReader inputStream
        {
            get
            {
                return m_inputStream;
            }
        }

        /// <summary>
        /// This is set without a range check. The shift helpers index m_buffer up to this count, so
        /// values above maxBufferSize make them throw IndexOutOfRangeException.
        /// </summary>
        public int nBytesInBuffer
        {
            get
            {
                return m_nBytesInBuffer;
            }
            set
            {
                m_nBytesInBuffer = value;
            }
        }

        /// <summary>
        /// The counters can be set independently of the message text, so the two may disagree after
        /// a direct set.
        /// </summary>
        public ulong numberErrors
        {
            get
            {
                return m_numberErrors;
            }
            set
            {
                m_numberErrors = value;
            }
        }

        public ulong numberWarnings
        {
            get
            {
                return m_numberWarnings;
            }
            set
            {
                m_numberWarnings = value;
            }
        }

        public BinaryWriter outputStream
        {
            get
            {
                return m_outputStream;
            }
        }

        public string warningMessages
        {
            get
            {
                return m_warningMessages;
            }
        }

        /// <summary>
        /// rt17File, rt27File and tcomFile all have the value 3, so comparisons and switches cannot
        /// tell them apart.
        /// </summary>
        public enum fileTypeT
        {
            datFile = 0,
            t00File = 1,
            t01File = 2,
            rt17File = 3,
            rt27File = 3,
            tcomFile = 3
        }
    }
}
