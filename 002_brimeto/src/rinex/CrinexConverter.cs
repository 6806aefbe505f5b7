/*
 * Converts one receiver data file into a set of RINEX output files. A client builds a
 * CrinexConverter with status and progress callbacks, gets per-file settings from the static
 * defaults with fileConversionInfo, fills marker, receiver and antenna fields with scanFile, then
 * passes the settings and the returned status to convert. convert creates the output files, writes
 * headers for those the scan status enables, opens the reader for the input type and hands each
 * record to processRecord. processRecord dispatches by record type to the observation, event, met,
 * tilt and ephemeris writers. The output files, the shared epoch writer, the GPS ephemeris table
 * and the record 27 flag are instance fields that convert sets up before processRecord reads them.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using brimeto.@file;
using brimeto.datetime;

namespace brimeto.rinex
{
    //
    // This file contains the CrinexConverter class. This class is the interface to the conversion engine
    // used by client applications.
    //
    public class CrinexConverter
	{
        private bool haveOut17EphData;
        /// <summary>
        /// Tilt output file; convert creates it and processRecord writes record 16 tilt data to it
        /// when logTilt is set.
        /// </summary>
        private CrinexAuxFile auxOutFile;
        private bool logTilt;                   // true if auxiliary (tilt) output is written in this conversion
        /// <summary>
        /// Navigation output file for record 28 subtype 11 ephemerides, written as PRN blocks.
        /// </summary>
        private CcompassNavFile compOutFile;
        /// <summary>
        /// Replaced by a new, empty table at the start of each convert, so ephemerides are compared
        /// for repeats only within one input file; an entry is replaced when a record with a
        /// different IODC arrives.
        /// </summary>
        private Hashtable prnList;              // hash table of PRNs with ephemerides in the current file. Hashed by PRN ID and gives CgpsEphemeris object.
        /// <summary>
        /// Shared by every instance and created by the static constructor, so it exists before any
        /// client reads fileConversionDefaults; fileConversionInfo builds each file's settings from
        /// it.
        /// </summary>
        private static CfileConversionInfo conversionDefaults;
        /// <summary>
        /// Navigation output file for record 28 subtype 4 ephemerides.
        /// </summary>
        private CgalileoNavFile galOutFile;
		/// <summary>
		/// Output file for geo broadcast data from record 25 subtypes 0 and 2.
		/// </summary>
		private CgeoBroadcastFile geoOutFile;
		/// <summary>
		/// Navigation output file for record 28 subtype 1 ephemerides.
		/// </summary>
		private CgeostationaryNavFile geoEphOutFile;
        /// <summary>
        /// Navigation output file for record 28 subtype 2 ephemerides that pass the week and day
        /// number range check.
        /// </summary>
        private CglonassNavFile gloOutFile;
        /// <summary>
        /// convert resets it to false before each input loop, so the rule holds per input file;
        /// record 17 epochs that precede the first record 27 are still written.
        /// </summary>
        private bool haveRt27Data;              // true once a record 27 epoch has been processed; record 17 epochs are then ignored
        /// <summary>
        /// Navigation output file for record 28 subtype 13 ephemerides.
        /// </summary>
        private CirnssNavFile irnssOutFile;
        /// <summary>
        /// Static, yet every constructor call assigns it anew. The static arpHeight reads it for
        /// its warnings, so an instance must be constructed before arpHeight can report an invalid
        /// code or antenna.
        /// </summary>
        public static ResourceManager m_LocRM;
        /// <summary>
        /// Met output file, written from record 16 subtype 254 and record 20 subtype 0 when logMet
        /// is set.
        /// </summary>
        private CrinexMetFile metOutFile;
        /// <summary>
        /// True when met output is written in this conversion; convert sets it from the met
        /// generation setting and the scan status, and processRecord checks it before writing any
        /// met epoch.
        /// </summary>
        private bool logMet;
        /// <summary>
        /// GPS navigation output file, written from record 21 ephemerides.
        /// </summary>
        private CrinexNavFile outFile;
        /// <summary>
        /// The one epoch writer shared by all observation and event records of a conversion. Its
        /// epochTime also supplies the GPS week to sensor, met and event records whose own week is
        /// 0. Its concrete class depends on the output format version.
        /// </summary>
        private CobsEpoch outObsEpoch;
        /// <summary>
        /// Observation output file; unlike the other output files, its status and header are loaded
        /// and written in every conversion.
        /// </summary>
        private CrinexObsFile outObsFile;
		/// <summary>
		/// May be null; m_progressCallback checks it before each call.
		/// </summary>
		private progressDelegate progressCallback;
        private CqzssNavFile qzssOutFile;
        public delegate void progressDelegate();  // callback delegate for progress update
        /// <summary>
        /// May be null; statusMessageReport checks it before each call.
        /// </summary>
        private statusMessageReportDelegate statusReportCallback;
        public delegate void statusMessageReportDelegate(string msg);  // callback delegate for status messages

        /// <summary>
        /// Shows a warning of the conversion engine and its caption; a message box unless the
        /// client application (the command line) hands in another.
        /// </summary>
        public static Action<string, string> warningReport = delegate(string text, string caption)
        {
            // The message box is modal, so the conversion waits here until the user closes it.
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        };

        /// <summary>
        /// The default conversion settings for all instances of this class and therefore all conversions.
        /// </summary>
        public static CfileConversionInfo fileConversionDefaults
        {
            get
            {
                return conversionDefaults;
            }
            set
            {
                // fileConversionInfo calls made after this assignment build their settings from
                // the object assigned here.
                conversionDefaults = value;
            }
        }

        /// <summary>
        /// Get the company from the assembly for About box display
        /// </summary>
        public static string AssemblyCompany
        {
            get
            {
                // Reads the company attribute of this assembly; an assembly without one gives an
                // empty string instead of an error.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                else
                {
                    return ((AssemblyCompanyAttribute)attributes[0]).Company;
                }
            }
        }
        /// <summary>
        /// Get the title from the assembly
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // Reached when the title attribute is absent or has an empty title. CodeBase is a
                // URI, and GetFileNameWithoutExtension keeps only its last segment without the
                // extension.
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// Get the version from the assembly
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                // Gives the four-part assembly version, such as 1.2.0.0.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Runs once before the class is first used, so the defaults object exists before any
        /// conversion settings are derived from it.
        /// </summary>
        static CrinexConverter()
        {
            conversionDefaults = new CfileConversionInfo();
        }

        //
        // constructor the client application calls to setup the conversion engine.  The client application supplies a callback for status
        // messages and a callback with signature of the delegate progressDelegate (no parameters/no return value) to receive notification
        // of progress during the conversion. Progress notifications are placed from within the CrinexConverter.convert function as it walks
        // through the data file.
        //
        public CrinexConverter(statusMessageReportDelegate statusMessageReport, progressDelegate progress)
		{
			// record callbacks
			// ---------------------
			progressCallback = progress;
            statusReportCallback = statusMessageReport;

            // The resource set is looked up by this base name in the executing assembly. All
            // localized messages of the converter, including those in static arpHeight, are read
            // through it.
            m_LocRM = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Forwards a message only when a status callback was supplied, so passing null to the
        /// constructor silences status output.
        /// </summary>
        private void statusMessageReport(string message)
        {
            if (statusReportCallback != null)
            {
                statusReportCallback(message);
            }
        }

        /// <summary>
        /// returns the antenna height reduced to the antenna reference point, rounded to 0.1 mm. Invalid height codes and
        /// antennas without a known measurement method are reported to the user and leave the height unchanged.
        /// </summary>
        public static double arpHeight(int antType, double antHeight, char antHeightCode)
        {
            double arp = 0d;
            double trueHeight = 0d;
            double offset = 0d;
            int method;

            // The accepted codes are R, S, V and the digits 0 to 9. Any other character, including
            // lowercase r, s or v, is reported and the height passes through unreduced.
            if ("RSV0123456789".IndexOf(antHeightCode) == -1)
            {
                warningReport(string.Format(m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.msg045"), antHeightCode.ToString()),
                              m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.cnsl029"));
                arp = antHeight;
            }
            else if (antHeightCode == 'R')
            {
                arp = antHeight;            // already measured to the reference point
            }
            else if (!CrinexFile.getAntenna(antType).HasRINEXMethod)
            {
                // Without a RINEX measurement method the antenna cannot be reduced, so the height
                // passes through after the warning.
                warningReport(string.Format(m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.msg046"), antType),
                              m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.cnsl029"));
                arp = antHeight;
            }
            else
            {
                // offset is the true vertical height that the antenna's RINEX method gives for a
                // zero measurement. Subtracting it from the true height of the actual measurement
                // gives the height above the reference point.
                method = CrinexFile.getAntenna(antType).RINEXMethod;
                offset = CrinexFile.getAntenna(antType).GetTrueVerticalHeight(method, 0d);
                // Code V means the measurement is already a true vertical height, so it enters the
                // subtraction unchanged.
                trueHeight = antHeight;
                if (antHeightCode == 'S')
                {
                    // Code S converts the measurement with method 0.
                    method = 0;
                    trueHeight = CrinexFile.getAntenna(antType).GetTrueVerticalHeight(method, antHeight);
                }
                else if (antHeightCode != 'V')
                {
                    // A digit code is itself the method number; for example '3' becomes the string
                    // "3" and then method 3.
                    method = Convert.ToInt32(Convert.ToString(antHeightCode));
                    trueHeight = CrinexFile.getAntenna(antType).GetTrueVerticalHeight(method, antHeight);
                }
                // For example, if the RINEX method maps a zero measurement to 0.0500 and the
                // measured height to 1.5500, the reduced height is 1.5000.
                arp = trueHeight - offset;
            }

            // Scales to tenths of a millimetre, rounds with Convert.ToInt32 (halfway values go to
            // the even neighbour) and scales back: 1.23456 becomes 12345.6, then 12346, then
            // 1.2346. This step also rounds the heights passed through unreduced above.
            return Convert.ToDouble(Convert.ToInt32(arp * 10000d)) / 10000d;
        }

        /// <summary>
        /// The conversion settings of one input file: a copy of the defaults with the type of
        /// reader by the file's extension, the output folder, name and extension.
        /// </summary>
        public static CfileConversionInfo fileConversionInfo(string fileName)
        {
            // The settings start from the current defaults; the fields set below override them for
            // this file.
            CfileConversionInfo cinfo = new CfileConversionInfo(conversionDefaults);
            cinfo.inFileinfo = new FileInfo(fileName);

            // Determine file type from extension.
            string ext = cinfo.inFileinfo.Extension;
            // Extension includes the leading dot, and the comparisons ignore case. The first group
            // that matches decides the reader type.
            if (ext.Equals(StringTable.Get(12532), StringComparison.OrdinalIgnoreCase) ||
                ext.Equals(StringTable.Get(12544), StringComparison.OrdinalIgnoreCase))
            {
                cinfo.inFileType = CfileConversionInfo.fileTypeT.datFile;
            }
            else if (ext.Equals(StringTable.Get(12556), StringComparison.OrdinalIgnoreCase))
            {
                cinfo.inFileType = CfileConversionInfo.fileTypeT.t00File;
            }
            else if (ext.Equals(StringTable.Get(12568), StringComparison.OrdinalIgnoreCase) ||
                     ext.Equals(StringTable.Get(12580), StringComparison.OrdinalIgnoreCase) ||
                     ext.Equals(StringTable.Get(12592), StringComparison.OrdinalIgnoreCase))
            {
                cinfo.inFileType = CfileConversionInfo.fileTypeT.t01File;
            }
            else if (ext.Equals(StringTable.Get(12604), StringComparison.OrdinalIgnoreCase) ||
                     ext.Equals(StringTable.Get(12618), StringComparison.OrdinalIgnoreCase))
            {
                cinfo.inFileType = CfileConversionInfo.fileTypeT.rt17File;
            }
            else if (ext.Equals(StringTable.Get(12630), StringComparison.OrdinalIgnoreCase) ||
                     ext.Equals(StringTable.Get(12644), StringComparison.OrdinalIgnoreCase) ||
                     ext.Equals(StringTable.Get(12656), StringComparison.OrdinalIgnoreCase) ||
                     ext.Equals(StringTable.Get(12668), StringComparison.OrdinalIgnoreCase))
            {
                cinfo.inFileType = CfileConversionInfo.fileTypeT.rt27File;
            }
            else
            {
                // Any extension not matched above, including a file without an extension, falls
                // back to the dat reader.
                cinfo.inFileType = CfileConversionInfo.fileTypeT.datFile;
            }

            // With a global output path the folder from the defaults is kept; otherwise the output
            // goes into the input file's folder.
            if (!conversionDefaults.outFilePathIsGlobal)
                cinfo.outFilePath = Path.GetDirectoryName(fileName);
            // All output names share the input name without its extension as prefix; convert
            // appends the extensions.
            cinfo.outFilePrefix = Path.GetFileNameWithoutExtension(fileName);
            // This extension type makes convert append the extensions with the letter suffix.
            cinfo.outFileExt = DradeRen.ExtensionTypeConverter.GetName(CfileConversionInfo.extTypeT.yyo_yyn_yym);
            return cinfo;
        }

        /// <summary>
        /// Scans the input file of cinfo with the reader of its type and sets the marker, receiver
        /// and antenna of cinfo from what the scan found. Returns the status of the file, or null
        /// when its type has no reader.
        /// </summary>
        public CfileStatus scanFile(CfileConversionInfo cinfo)
        {
            string msg;
            CbrimetoFile inFileObj;

            // The reader class follows the type that fileConversionInfo chose from the extension;
            // record 17 and record 27 files share one reader.
            switch (cinfo.inFileType)
            {
                case CfileConversionInfo.fileTypeT.datFile:
                    inFileObj = new CdatFile(cinfo.inFileinfo, FileMode.Open);
                    break;

                case CfileConversionInfo.fileTypeT.t01File:
                    inFileObj = new Ct01File(cinfo.inFileinfo, FileMode.Open);
                    break;

                case CfileConversionInfo.fileTypeT.t00File:
                    inFileObj = new Ct00File(cinfo.inFileinfo, FileMode.Open);
                    break;

                case CfileConversionInfo.fileTypeT.rt17File:
                case CfileConversionInfo.fileTypeT.rt27File:
                    inFileObj = new CtcomFile(cinfo.inFileinfo, FileMode.Open);
                    break;

                // This is reached only for a file type that has no reader case. It logs the
                // type, shows a warning and gives no status.
                default:
                    msg = m_LocRM.GetString(StringTable.Get(12680)) + cinfo.inFileType.ToString();
                    statusMessageReport(msg);
                    statusMessageReport(StringTable.Get(11218));
                    warningReport(msg, m_LocRM.GetString(StringTable.Get(12728)));
                    return null;
            }

            // Use the start of the file name as station.
            CfileStatus status = (CfileStatus)inFileObj.fileStatus;
            // The station ID and name are set to the first four characters of the input file name
            // in upper case, so abcd1230.dat gives ABCD.
            string stationName = inFileObj.fileInfo.Name.Substring(0, 4).ToUpper();
            status.stnID = stationName;
            status.stnName = stationName;

            msg = m_LocRM.GetString(StringTable.Get(12786)) + cinfo.inFileinfo.Name + StringTable.Get(12812);
            statusMessageReport(msg);

            // No progress notices are sent during the scan; the status messages before and after
            // it are the only feedback.
            inFileObj.performScan();

            // The status is read again after performScan so it holds what the scan found.
            status = (CfileStatus)inFileObj.fileStatus;

            msg = StringTable.Get(12822);
            msg = msg + m_LocRM.GetString(StringTable.Get(12828)) + StringTable.Get(11218);
            statusMessageReport(msg);

            // Set default marker name based on the file info.
            cinfo.markerApproxX  = status.stnX;
            cinfo.markerApproxY  = status.stnY;
            cinfo.markerApproxZ  = status.stnZ;
            cinfo.markerName     = status.stnName;
            cinfo.markerNumber   = status.stnID;
            cinfo.rcvrSerialNumber = status.rcvrSerialnumber;

            // A receiver type of 0 or less counts as unknown and takes the name of receiver table
            // entry 255.
            if (0 < status.rcvrType)
                cinfo.rcvrType     = CrinexFile.getReceiver(status.rcvrType).Name;
            else
                cinfo.rcvrType     = CrinexFile.getReceiver(255).Name;

            cinfo.rcvrDisplayName = cinfo.rcvrType;
            cinfo.rcvrVersion     = status.rcvrVersion;

            // An empty antenna type string selects antenna entry 0 and leaves the antenna display
            // name as it was. Otherwise the scanned type looks up both the antenna name and its
            // RINEX name.
            if (status.antType.Length > 0)
            {
                cinfo.antennaType    = CrinexFile.getAntenna(status.antType).Name;
                cinfo.antDisplayName = CrinexFile.getAntenna(status.antType).RINEXName;
            }
            else
            {
                cinfo.antennaType    = CrinexFile.getAntenna(0).Name;
            }
            cinfo.antSerialNumber = status.antSerialnumber;

            // Entry 0 keeps the scanned height as measured. Any other antenna is reduced to the
            // reference point with the scanned height code, which is why the correction type below
            // is measured-to-ARP.
            if (cinfo.antennaType == CrinexFile.getAntenna(0).Name)
                cinfo.antOffset = status.antHeight;
            else
                cinfo.antOffset = CrinexConverter.arpHeight(CrinexFile.getAntennaID(cinfo.antennaType), status.antHeight, status.heightCode);

            cinfo.antCorrection = new DradeRen.AntennaCorrectionTypeConverter().GetName(CfileConversionInfo.antCorrTypeT.measuredToARP);

            // Static occupations get the same reduction. Their code becomes R, so a later
            // arpHeight call on them passes the height through.
            foreach (brimeto.@file.Coccupation occ in status.occupationList)
            {
                if (brimeto.@file.motionStateT.motionStatic == occ.motionState)
                {
                    occ.antennaHt = CrinexConverter.arpHeight(CrinexFile.getAntennaID(cinfo.antennaType), occ.antennaHt, occ.antennaHtCode);
                    occ.antennaHtCode = 'R';
                }
            }
            
            // Need to de-allocate memory in ctrinexfile.performscan.
            inFileObj.Dispose();

            // The returned status carries the reduced occupation heights and is the fileStatus
            // that convert takes.
            return status;
        }

        /// <summary>
        /// converts the input file described by file into the output files of the conversion. The fileStatus structure holds the
        /// details of the input file gathered before the conversion. An unsupported input file type is reported to the user.
        /// </summary>
        public void convert(CfileConversionInfo file, CfileStatus fileStatus)
		{
			string startMsg, endMsg, errorMsg;
            string navFileName, obsFileName, gloFileName, galFileName, qzssFileName, compFileName;
            string metFileName, auxFileName, geoEphFileName, geoFileName, irnssFileName;
            string fileSuffix;
            string programName;
			CdateTime startTime;
			GPSTime startGps = new GPSTime();
            long progressStep, nextProgress;

			//
			// log start of file conversion
			//
            startMsg = m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.msg044") + file.inFileinfo.Name + "...";
            statusMessageReport(startMsg);

			//
			// set up output file names for this file
			//
            navFileName = file.outFilePath + "\\" + file.outFilePrefix;
            // Each output name starts as folder, backslash and prefix; the branches below append
            // extensions according to the extension type.
            obsFileName = file.outFilePath + "\\" + file.outFilePrefix;
            gloFileName = file.outFilePath + "\\" + file.outFilePrefix;
            galFileName = file.outFilePath + "\\" + file.outFilePrefix;
            qzssFileName = file.outFilePath + "\\" + file.outFilePrefix;
            compFileName = file.outFilePath + "\\" + file.outFilePrefix;
            metFileName = file.outFilePath + "\\" + file.outFilePrefix;
            auxFileName = file.outFilePath + "\\" + file.outFilePrefix;
            geoEphFileName = file.outFilePath + "\\" + file.outFilePrefix;
            geoFileName = file.outFilePath + "\\" + file.outFilePrefix;
            irnssFileName = file.outFilePath + "\\" + file.outFilePrefix;

            // Runs before the epoch writer is built from the occupation list, so the writer sees
            // the first occupation already marked as roving.
            if (file.antInitiallyMoving)
            {
                fileStatus.initialOccupationIsRoving();
            }

            // Met output is on when the setting forces it, or when it asks for output only if
            // present and the scan found met data.
            logMet = file.metFileGeneration == CfileConversionInfo.metGenTypeT.alwaysCreate
                     || (file.metFileGeneration == CfileConversionInfo.metGenTypeT.createIfPresentInInput && fileStatus.haveMetData);
            // There is no separate setting for tilt: it follows the met generation setting but
            // tests the scanned tilt flag.
            logTilt = file.metFileGeneration == CfileConversionInfo.metGenTypeT.alwaysCreate
                      || (file.metFileGeneration == CfileConversionInfo.metGenTypeT.createIfPresentInInput && fileStatus.haveTiltData);

            if (DradeRen.ExtensionTypeConverter.GetExtensionType(file.outFileExt) == CfileConversionInfo.extTypeT.yyo_yyn_yym)
            {
                // int.MaxValue in either start field marks an unknown start, which gives a default
                // CdateTime instead of one built from GPS week and seconds.
                if (fileStatus.startWeek == int.MaxValue || fileStatus.startTimeOfWeek == int.MaxValue)
                {
                    startTime = new CdateTime();
                }
                else
                {
                    startGps.gpsWeek = fileStatus.startWeek;
                    startGps.secondsOfWeek = fileStatus.startTimeOfWeek;
                    startTime = new CdateTime(startGps);
                }
                startTime.getYMDHMS();

                // The suffix is fixed at "a", so the short and obs_nav_met naming schemes
                // differ only by this trailing letter. Any other extension type leaves the names
                // without an extension.
                fileSuffix = "a";
                // For example, prefix ABCD in folder out gives out\ABCD.rxa for GPS navigation and
                // out\ABCD.iaa for observations.
                navFileName += string.Format(".rx{0}", fileSuffix);
                obsFileName += string.Format(".ia{0}", fileSuffix);
                gloFileName += string.Format(".4y{0}", fileSuffix);
                galFileName += string.Format(".ye{0}", fileSuffix);
                qzssFileName += string.Format(".qz{0}", fileSuffix);
                compFileName += string.Format(".cp{0}", fileSuffix);
                metFileName += string.Format(".ma{0}", fileSuffix);
                auxFileName += string.Format(".xa{0}", fileSuffix);
                geoEphFileName += string.Format(".gx.Out.27h{0}", fileSuffix);
                irnssFileName += string.Format(".i{0}", fileSuffix);
                geoFileName += string.Format(".oa{0}", fileSuffix);
            }
            else if (DradeRen.ExtensionTypeConverter.GetExtensionType(file.outFileExt) == CfileConversionInfo.extTypeT.obs_nav_met)
            {
                // Same extensions as above without the trailing suffix letter, such as
                // out\ABCD.rx.
                navFileName += ".rx";
                obsFileName += ".ia";
                gloFileName += ".4y";
                galFileName += ".ye";
                qzssFileName += ".qz";
                compFileName += ".cp";
                metFileName += ".ma";
                auxFileName += ".xa";
                geoEphFileName += ".gx.Out.27h";
                geoFileName += ".oa";
                irnssFileName += ".i";
            }

            //
            // create all output files
            //
            outFile = new CrinexNavFile(navFileName, FileMode.Create);
            // Every output file is constructed here with FileMode.Create, including those for
            // systems the scan did not find; such files get no status, header or data but are
            // still closed at the end.
            outObsFile = new CrinexObsFile(obsFileName, FileMode.Create);
            gloOutFile = new CglonassNavFile(gloFileName, FileMode.Create);
            galOutFile = new CgalileoNavFile(galFileName, FileMode.Create);
            qzssOutFile = new CqzssNavFile(qzssFileName, FileMode.Create);
            compOutFile = new CcompassNavFile(compFileName, FileMode.Create);
            metOutFile = new CrinexMetFile(metFileName, FileMode.Create);
            auxOutFile = new CrinexAuxFile(auxFileName, FileMode.Create);
            geoEphOutFile = new CgeostationaryNavFile(geoEphFileName, FileMode.Create);
            geoOutFile = new CgeoBroadcastFile(geoFileName, FileMode.Create);
            irnssOutFile = new CirnssNavFile(irnssFileName, FileMode.Create);

            // Observer agency and name go only into the observation file.
            outObsFile.observerAgency = file.agency;
            outObsFile.observerName = file.observer;

            programName = "rinexConverter";
            if (AssemblyVersion.Length > 0)
            {
                programName = string.Format("{0}", new object[] { programName });
            }

            // Every output file receives the same program name for its header.
            outObsFile.rinexProgram = programName;
            irnssOutFile.rinexProgram = programName;
            compOutFile.rinexProgram = programName;
            qzssOutFile.rinexProgram = programName;
            galOutFile.rinexProgram = programName;
            outFile.rinexProgram = programName;
            gloOutFile.rinexProgram = programName;
            geoOutFile.rinexProgram = programName;
            geoEphOutFile.rinexProgram = programName;
            auxOutFile.rinexProgram = programName;
            metOutFile.rinexProgram = programName;

            //
            // load the input file status into the output files in use
            //
            if (fileStatus.haveGPS)
                outFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveGLONASS)
                gloOutFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveGalileo)
                galOutFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveQZSS)
                qzssOutFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveIRNSS)
                irnssOutFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveCOMPASS)
                compOutFile.loadStatusInfo(fileStatus, file);
            if (logMet)
                metOutFile.loadStatusInfo(fileStatus, file);
            if (logTilt)
                auxOutFile.loadStatusInfo(fileStatus, file);
            // The observation file is loaded here and given a header in every conversion; the
            // other files depend on the scan flags or on logMet and logTilt. Every load in this
            // block runs before any header is written.
            outObsFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveGeo)
                geoEphOutFile.loadStatusInfo(fileStatus, file);
            if (fileStatus.haveGeoRawData)
                geoOutFile.loadStatusInfo(fileStatus, file);

            //
            // write the headers of the output files in use
            //
            if (fileStatus.haveGPS)
                outFile.writeHeaderImage();
            if (fileStatus.haveGLONASS)
                gloOutFile.writeHeaderImage();
            if (fileStatus.haveGalileo)
                galOutFile.writeHeaderImage();
            if (fileStatus.haveQZSS)
                qzssOutFile.writeHeaderImage();
            if (fileStatus.haveIRNSS)
                irnssOutFile.writeHeaderImage();
            if (fileStatus.haveCOMPASS)
                compOutFile.writeHeaderImage();
            if (logMet)
                metOutFile.writeHeaderImage();
            if (logTilt)
                auxOutFile.writeHeaderImage();
            // Written without a condition, unlike the other headers.
            outObsFile.writeHeaderImage();
            if (fileStatus.haveGeo)
                geoEphOutFile.writeHeaderImage();
            if (fileStatus.haveGeoRawData)
                geoOutFile.writeHeaderImage();

            //
            // progress is reported in 10% steps of the input file
            //
            progressStep = file.inFileinfo.Length / 10L;
            // The first progress notice fires once the stream position passes a tenth of the file
            // length, then after each further tenth; a 1000-byte file notifies after positions
            // 100, 200 and so on. A file under 10 bytes gives a step of 0, so a notice can fire on
            // every record.
            nextProgress = progressStep;
            // A new table per conversion, so GPS ephemerides of an earlier file never hold back
            // those of this one.
            prnList = new Hashtable();

            // Format versions below 3.02 use the list-based epoch writer (obsOEM6_v3). From 3.02
            // on the dictionary-based one (CobsEpoch3) is used.
            if (outObsFile.formatVersion < 3.02f)
            {
                // The epoch writer receives the occupation list before the input branches below
                // clear or check that list.
                outObsEpoch = new DradeRen.obsOEM6_v3(outObsFile.formatVersion, outObsFile.obsTypeList,
                                             file.logOnlyGPS, file.logContinuousClock, file.logClockOffset, fileStatus.occupationList);
            }
            else
            {
                outObsEpoch = new CobsEpoch3(outObsFile.formatVersion, outObsFile.obsTypeDict,
                                             file.logOnlyGPS, file.logContinuousClock, file.logClockOffset, fileStatus.occupationList);
            }

            //
            // process all records in the file
            //
            if (file.inFileType == CfileConversionInfo.fileTypeT.datFile)
            {
                CdatRecord rec = new CdatUnknown();
                CdatFile inFile = new CdatFile(file.inFileinfo, FileMode.Open);
                // Reset for each input file, so record 17 epochs are accepted until a record 27
                // appears in this input.
                haveRt27Data = false;
                // The reader's status is seeded with the scanned start, current and stop week and
                // time before any record is read; the other input branches do the same.
                inFile.fileStatus.startTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.startWeek = fileStatus.startWeek;
                inFile.fileStatus.currentTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.currentWeek = fileStatus.startWeek;
                inFile.fileStatus.stopTimeOfWeek = fileStatus.stopTimeOfWeek;
                inFile.fileStatus.stopWeek = fileStatus.stopWeek;
                // suppressKinematicRecs empties the occupation list; otherwise
                // checkSingleOccupationOnly is applied. The record 17 and 27 branch does neither.
                if (file.suppressKinematicRecs)
                    fileStatus.occupationList.Clear();
                else
                    fileStatus.checkSingleOccupationOnly();

                // readRecord hands back the next record through the ref parameter, and the loop
                // ends when it returns false.
                while (inFile.readRecord(ref rec))
                {
                    // Progress is tested before each record is processed, against the position of
                    // the underlying stream.
                    if (inFile.inputStream.BaseStream.Position > nextProgress)
                    {
                        m_progressCallback();
                        nextProgress += progressStep;
                    }
                    processRecord(ref rec);
                }
            }
            else if (file.inFileType == CfileConversionInfo.fileTypeT.rt17File
                     || file.inFileType == CfileConversionInfo.fileTypeT.rt27File)
            {
                CdatRecord rec = new CdatUnknown();
                // Both record 17 and record 27 inputs are read by this reader; the kinematic
                // suppression setting is not applied here.
                CtcomFile inFile = new CtcomFile(file.inFileinfo, FileMode.Open);
                haveRt27Data = false;
                inFile.fileStatus.startTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.startWeek = fileStatus.startWeek;
                inFile.fileStatus.currentTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.currentWeek = fileStatus.startWeek;
                inFile.fileStatus.stopTimeOfWeek = fileStatus.stopTimeOfWeek;
                inFile.fileStatus.stopWeek = fileStatus.stopWeek;

                // The cast to CbrimetoFile selects that type's readRecord for this reader.
                while (((CbrimetoFile)inFile).readRecord(ref rec))
                {
                    if (inFile.inputStream.BaseStream.Position > nextProgress)
                    {
                        m_progressCallback();
                        nextProgress += progressStep;
                    }
                    processRecord(ref rec);
                }
                inFile.Dispose();
            }
            else if (file.inFileType == CfileConversionInfo.fileTypeT.t00File)
            {
                CdatRecord rec = new CdatUnknown();
                // The T00 branch matches the dat branch except for the reader class and the
                // Dispose after the loop.
                Ct00File inFile = new Ct00File(file.inFileinfo, FileMode.Open);
                haveRt27Data = false;
                inFile.fileStatus.startTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.startWeek = fileStatus.startWeek;
                inFile.fileStatus.currentTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.currentWeek = fileStatus.startWeek;
                inFile.fileStatus.stopTimeOfWeek = fileStatus.stopTimeOfWeek;
                inFile.fileStatus.stopWeek = fileStatus.stopWeek;
                if (file.suppressKinematicRecs)
                    fileStatus.occupationList.Clear();
                else
                    fileStatus.checkSingleOccupationOnly();

                while (inFile.readRecord(ref rec))
                {
                    if (inFile.inputStream.BaseStream.Position > nextProgress)
                    {
                        m_progressCallback();
                        nextProgress += progressStep;
                    }
                    processRecord(ref rec);
                }
                inFile.Dispose();
            }
            else if (file.inFileType == CfileConversionInfo.fileTypeT.t01File)
            {
                CdatRecord rec = new CdatUnknown();
                // The T01 branch matches the T00 branch except for the reader class.
                Ct01File inFile = new Ct01File(file.inFileinfo, FileMode.Open);
                haveRt27Data = false;
                inFile.fileStatus.startTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.startWeek = fileStatus.startWeek;
                inFile.fileStatus.currentTimeOfWeek = fileStatus.startTimeOfWeek;
                inFile.fileStatus.currentWeek = fileStatus.startWeek;
                inFile.fileStatus.stopTimeOfWeek = fileStatus.stopTimeOfWeek;
                inFile.fileStatus.stopWeek = fileStatus.stopWeek;
                if (file.suppressKinematicRecs)
                    fileStatus.occupationList.Clear();
                else
                    fileStatus.checkSingleOccupationOnly();

                while (inFile.readRecord(ref rec))
                {
                    if (inFile.inputStream.BaseStream.Position > nextProgress)
                    {
                        m_progressCallback();
                        nextProgress += progressStep;
                    }
                    processRecord(ref rec);
                }
                inFile.Dispose();
            }
            else
            {
                // unsupported input file type
                errorMsg = m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.msg043") + file.inFileType.ToString();
                statusMessageReport(errorMsg);
                statusMessageReport("\r\n");
                warningReport(errorMsg, m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.cnsl028"));
                return;
            }

            //
            // close all output files
            //
            outFile.Close();
            // Every output file is closed here, including those that got no header because their
            // system was absent.
            outObsFile.Close();
            gloOutFile.Close();
            galOutFile.Close();
            qzssOutFile.Close();
            irnssOutFile.Close();
            compOutFile.Close();
            metOutFile.Close();
            auxOutFile.Close();
            geoEphOutFile.Close();
            geoOutFile.Close();

            // The end message follows the closing of the files, so the status callback reports
            // completion only after the files are closed.
            endMsg = m_LocRM.GetString("brimeto.rinex.sGRQsr7wLJ1JOepsBl.cnsl027") + "\r\n";
            statusMessageReport(endMsg);
		}

        /// <summary>
        /// processes a single input record and writes its data to the matching output file
        /// </summary>
        private void processRecord(ref CdatRecord record)
        {
            // Dispatches on the record type in the header and, for several types, on the subtype
            // in len2 or on the record class. Record types without a case are skipped.
            switch (record.header.recordType)
            {
                case 16:
                    {
                        // sensor data (met and tilt)
                        if (record.header.len2 == 254)
                        {
                            CdatType16_254 sensor = (CdatType16_254)record;
                            // A zero week is filled from the current observation epoch, for both
                            // the met and the tilt timestamps.
                            if (sensor.gpsWeek == 0)
                            {
                                GPSTime epochGps = outObsEpoch.epochTime.getGPSTime();
                                sensor.gpsWeek = epochGps.gpsWeek;
                                sensor.tiltGPSWeek = epochGps.gpsWeek;
                            }
                            // The met and tilt parts of one record go to separate files, each only
                            // when the record has that part and the conversion enabled it; when
                            // loadData returns false, that part is dropped.
                            if (sensor.haveMet && logMet)
                            {
                                CmetEpoch met = new CmetEpoch();
                                if (met.loadData(sensor))
                                {
                                    metOutFile.writeEpoch(met);
                                }
                            }
                            if (sensor.haveTilt && logTilt)
                            {
                                CauxEpoch aux = new CauxEpoch();
                                if (aux.loadData(sensor))
                                {
                                    auxOutFile.writeEpoch(aux);
                                }
                            }
                        }
                        break;
                    }

                case 17:
                    {
                        // observation epoch; ignored once record 27 epochs have been seen
                        if (!haveRt27Data)
                        {
                            // 9999 only marks that no flag was saved. The flag is restored only
                            // for a new occupation with header sequence 1, and in that case the
                            // else branch has already saved the real flag.
                            ushort savedFlag = 9999;
                            CdatType17 d = (CdatType17)record;
                            GPSTime obsTime = new GPSTime();
                            obsTime.gpsWeek = d.gpsWeek;
                            // tmeasRCVR is in milliseconds; 345600500 ms becomes 345600.5 seconds
                            // of week.
                            obsTime.secondsOfWeek = d.tmeasRCVR / 1000d;
                            // A true result starts the occupation handling: with header sequence 0
                            // the occupation epoch is written before the observations, with
                            // sequence 1 after them, with the saved flag restored.
                            bool newOccupation = outObsEpoch.walkOccupations(new CdateTime(obsTime));
                            if (newOccupation && outObsEpoch.epochHeaderSequence == 0)
                            {
                                outObsFile.writeEpoch(outObsEpoch);
                            }
                            else
                            {
                                savedFlag = outObsEpoch.epochFlag;
                            }
                            // The epoch goes to the observation file only when loadData returns
                            // true.
                            if (outObsEpoch.loadData(d))
                            {
                                outObsFile.writeEpoch(outObsEpoch);
                            }
                            if (newOccupation && outObsEpoch.epochHeaderSequence == 1)
                            {
                                outObsEpoch.epochFlag = savedFlag;
                                outObsFile.writeEpoch(outObsEpoch);
                            }
                        }
                        break;
                    }

                case 19:
                    {
                        switch (record.header.len2)
                        {
                            case 0:
                                {
                                    // Subtype 0 carries no port, so the event is loaded with port
                                    // 2.
                                    CdatType19_0 t = (CdatType19_0)record;
                                    GPSTime eventTime = new GPSTime();
                                    eventTime.secondsOfWeek = t.gpsTime;
                                    eventTime.gpsWeek = t.gpsWeek;
                                    // A zero week is taken from the current epoch when its time is
                                    // valid. If the week is still 0, the event is dropped.
                                    if (eventTime.gpsWeek == 0 && outObsEpoch.epochTime != CdateTime.invalidTime)
                                    {
                                        eventTime.gpsWeek = outObsEpoch.epochTime.getGPSTime().gpsWeek;
                                    }
                                    if (eventTime.gpsWeek > 0)
                                    {
                                        // The mark event is loaded first and the event time
                                        // second, and each is written when loadEvent returns true;
                                        // all three subtypes use this order.
                                        if (outObsEpoch.loadEvent(2, t.markID))
                                        {
                                            outObsFile.writeEpoch(outObsEpoch);
                                        }
                                        if (outObsEpoch.loadEvent(ref eventTime))
                                        {
                                            outObsFile.writeEpoch(outObsEpoch);
                                        }
                                    }
                                    break;
                                }
                            case 6:
                                {
                                    CdatType19_6 eventE = (CdatType19_6)record;
                                    GPSTime eventTime = new GPSTime();
                                    eventTime.secondsOfWeek = eventE.gpsTime;
                                    eventTime.gpsWeek = eventE.gpsWeek;
                                    // Only subtype 6 is range checked: weeks 0 to 2560 and seconds
                                    // 0 to 604800, the length of a GPS week (7 × 86400 s). Events
                                    // outside these ranges are dropped.
                                    if (eventTime.gpsWeek >= 0 && eventTime.gpsWeek <= 2560
                                        && eventTime.secondsOfWeek >= 0d && eventTime.secondsOfWeek <= 604800d)
                                    {
                                        if (eventTime.gpsWeek == 0 && outObsEpoch.epochTime != CdateTime.invalidTime)
                                        {
                                            eventTime.gpsWeek = outObsEpoch.epochTime.getGPSTime().gpsWeek;
                                        }
                                        if (eventTime.gpsWeek > 0)
                                        {
                                            if (outObsEpoch.loadEvent(eventE.port, eventE.markID))
                                            {
                                                outObsFile.writeEpoch(outObsEpoch);
                                            }
                                            if (outObsEpoch.loadEvent(ref eventTime))
                                            {
                                                outObsFile.writeEpoch(outObsEpoch);
                                            }
                                        }
                                    }
                                    break;
                                }
                            case 7:
                                {
                                    // Subtype 7 is handled like subtype 6, with the port from the
                                    // record, but without the range check.
                                    CdatType19_7 eventF = (CdatType19_7)record;
                                    GPSTime eventTime = new GPSTime();
                                    eventTime.secondsOfWeek = eventF.gpsTime;
                                    eventTime.gpsWeek = eventF.gpsWeek;
                                    if (eventTime.gpsWeek == 0 && outObsEpoch.epochTime != CdateTime.invalidTime)
                                    {
                                        eventTime.gpsWeek = outObsEpoch.epochTime.getGPSTime().gpsWeek;
                                    }
                                    if (eventTime.gpsWeek > 0)
                                    {
                                        if (outObsEpoch.loadEvent(eventF.port, eventF.markID))
                                        {
                                            outObsFile.writeEpoch(outObsEpoch);
                                        }
                                        if (outObsEpoch.loadEvent(ref eventTime))
                                        {
                                            outObsFile.writeEpoch(outObsEpoch);
                                        }
                                    }
                                    break;
                                }
                        }
                        break;
                    }

                case 20:
                    {
                        // met sensor data
                        if (record.header.len2 == 0 && logMet)
                        {
                            // Subtype 0 feeds only the met file, and only when logMet is set; a
                            // zero week is taken from the current observation epoch time.
                            CdatType20_0 metRec = (CdatType20_0)record;
                            if (metRec.gpsWeek == 0)
                            {
                                metRec.gpsWeek = outObsEpoch.epochTime.getGPSTime().gpsWeek;
                            }
                            CmetEpoch met = new CmetEpoch();
                            if (met.loadData(metRec))
                            {
                                metOutFile.writeEpoch(met);
                            }
                        }
                        break;
                    }

                case 21:
                    {
                        // GPS ephemeris, written when new or when the IODC changed
                        CdatType21 ephData = (CdatType21)record;
                        // The observation file's format version is also passed to every ephemeris
                        // object built in this method.
                        CgpsEphemeris gps = new CgpsEphemeris(outObsFile.formatVersion);
                        if (gps.loadRecord(ephData))
                        {
                            if (!prnList.ContainsKey(gps.prnID))
                            {
                                prnList[gps.prnID] = gps;
                                outFile.writePRNBlock(gps);
                            }
                            else
                            {
                                CgpsEphemeris oldGps = (CgpsEphemeris)prnList[gps.prnID];
                                if (oldGps.iodc != gps.iodc)
                                {
                                    prnList[gps.prnID] = gps;
                                    outFile.writePRNBlock(gps);
                                }
                            }
                        }
                        break;
                    }

                case 25:
                    {
                        // geo broadcast data
                        if (record.header.len2 == 0)
                        {
                            // Subtypes 0 and 2 both go to the geo broadcast file; other subtypes
                            // of record 25 are ignored.
                            CdatType25_0 geoIonoRaw = (CdatType25_0)record;
                            CgeoBroadcastEpoch geoData = new CgeoBroadcastEpoch();
                            if (geoData.loadData(geoIonoRaw))
                            {
                                geoOutFile.writeEpoch(geoData);
                            }
                        }
                        else if (record.header.len2 == 2)
                        {
                            CdatType25_2 geoIonoQZSS = (CdatType25_2)record;
                            CgeoBroadcastEpoch geoData = new CgeoBroadcastEpoch();
                            if (geoData.loadData(geoIonoQZSS))
                            {
                                geoOutFile.writeEpoch(geoData);
                            }
                        }
                        break;
                    }

                case 27:
                    {
                        // observation epoch
                        ushort savedFlag = 9999;
                        // Handled like record 17, with the week and millisecond time taken from
                        // the epoch header.
                        CdatType27 rt27 = (CdatType27)record;
                        GPSTime obsTime = new GPSTime();
                        obsTime.gpsWeek = rt27.epochHeader.week;
                        obsTime.secondsOfWeek = rt27.epochHeader.tmeasRCVR / 1000d;
                        bool newOccupation = outObsEpoch.walkOccupations(new CdateTime(obsTime));
                        if (newOccupation && outObsEpoch.epochHeaderSequence == 0)
                        {
                            outObsFile.writeEpoch(outObsEpoch);
                        }
                        else
                        {
                            savedFlag = outObsEpoch.epochFlag;
                        }
                        // Set before loadData, so record 17 epochs are ignored from here on even
                        // if this epoch fails to load.
                        haveRt27Data = true;
                        if (outObsEpoch.loadData(rt27))
                        {
                            outObsFile.writeEpoch(outObsEpoch);
                        }
                        if (newOccupation && outObsEpoch.epochHeaderSequence == 1)
                        {
                            outObsEpoch.epochFlag = savedFlag;
                            outObsFile.writeEpoch(outObsEpoch);
                        }
                        break;
                    }

                case 28:
                    {
                        // navigation data of the satellite systems
                        if (record.GetType().Equals(typeof(CdatType28_1)))
                        {
                            // Subtypes are chosen by the exact class of the record, not by len2,
                            // so a subclass of these classes matches none of the branches.
                            CdatType28_1 geoNav = (CdatType28_1)record;
                            CgeoEphemerisEpoch geoEphData = new CgeoEphemerisEpoch(outObsFile.formatVersion);
                            if (geoEphData.loadRecord(geoNav))
                            {
                                geoEphOutFile.writeEphemEpoch(geoEphData);
                            }
                        }
                        else if (record.GetType().Equals(typeof(CdatType28_2)))
                        {
                            CdatType28_2 gloda = (CdatType28_2)record;
                            CgloEphemerisEpoch gloEph = new CgloEphemerisEpoch(outObsFile.formatVersion);
                            // GLONASS ephemerides are kept only with week 1 to 2559 and day number
                            // 1 to 1461; others are dropped before loading.
                            if (gloda.week > 0 && gloda.week < 2560 && gloda.dayNumber > 0 && gloda.dayNumber < 1462)
                            {
                                if (gloEph.loadRecord(gloda))
                                {
                                    gloOutFile.writeEphemEpoch(gloEph);
                                }
                            }
                        }
                        else if (record.GetType().Equals(typeof(CdatType28_4)))
                        {
                            CdatType28_4 galfnav = (CdatType28_4)record;
                            CgalEphemerisEpoch galEph = new CgalEphemerisEpoch(outObsFile.formatVersion);
                            if (galEph.loadRecord(galfnav))
                            {
                                galOutFile.writeEphemEpoch(galEph);
                            }
                        }
                        else if (record.GetType().Equals(typeof(CdatType28_5)))
                        {
                            CdatType28_5 qzssNav = (CdatType28_5)record;
                            CqzssEphemerisEpoch qzssEph = new CqzssEphemerisEpoch(outObsFile.formatVersion);
                            if (qzssEph.loadRecord(qzssNav))
                            {
                                // Unlike GPS, QZSS, the subtype 11 and IRNSS ephemerides are
                                // written for every record that loads, with no check for repeats.
                                qzssOutFile.writePRNBlock(qzssEph);
                            }
                        }
                        else if (record.GetType().Equals(typeof(CdatType28_11)))
                        {
                            CdatType28_11 bdsNav = (CdatType28_11)record;
                            CcompassEphemerisEpoch compEph = new CcompassEphemerisEpoch(outObsFile.formatVersion);
                            if (compEph.loadRecord(bdsNav))
                            {
                                compOutFile.writePRNBlock(compEph);
                            }
                        }
                        else if (record.GetType().Equals(typeof(CdatType28_13)))
                        {
                            CdatType28_13 irnvmg = (CdatType28_13)record;
                            CirnssEphemerisEpoch irnssEph = new CirnssEphemerisEpoch(outObsFile.formatVersion);
                            if (irnssEph.loadRecord(irnvmg))
                            {
                                irnssOutFile.writePRNBlock(irnssEph);
                            }
                        }
                        break;
                    }

                default:
                    // just skip records we don't do anything with
                    break;
            }
        }

		/// <summary>
		/// drives progress display from constructor provided callback
		/// </summary>
		private void m_progressCallback()
		{
			// Application.DoEvents runs only when a callback was supplied. It processes pending
			// window messages on the calling thread, so a form there can repaint and respond while
			// the conversion loop runs.
			if (progressCallback != null) { progressCallback(); Application.DoEvents(); }
		}
	}
}
