using System;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Reflection;
using DradeRen;
using DradeRen.Converters;
using DradeRen.Localization;

namespace brimeto.rinex
{
    /// <summary>
    /// The settings (both read from the application settings and modified by the GUI) required to convert a file from (binary) C-file to RINEX format.  Created by
    /// reading the Default instance of the Properties.Settings class defined using the property setting editor.
    /// </summary>
    [System.ComponentModel.DefaultProperty("agency")]
    public class CfileConversionInfo
    {
        #region internal constants
        /// <summary>Constant used to describe an unknown antenna</summary>
        public const int unknownAntenna = 0;
        /// <summary>Constant used to describe an unknown receiver</summary>
        public const int unknownReceiver = 255;
        #endregion
        #region private memebers
        // Category 0: files
        private System.IO.FileInfo mInFileinfo;
        private fileTypeT mInFileType;  
        private extTypeT mOutFileExt;
        private string mOutFilePath;
        private bool mOutFilePathIsGlobal;
        private string mOutFilePrefix;
        private verTypeT mOutFileVersion;
        private metGenTypeT m_metFileGeneration;

        // Category 1 Definition for Exterior Attributes: general RINEX header information
        private string mAgency;
        private string mObserver;
        private string mRunBy;

        // Category 2 Definition for Exterior Attributes:  Marker, etc...
        private string mMarkerNumber;
        private string mMarkerName;
        private double mMarkerApproxX;
        private double mMarkerApproxY;
        private double mMarkerApproxZ;

        /* Category 3: Exterior Attributes, Antenna information */
        private string mAntDisplayName;
        private string mAntSerialNumber;
        private int mAntennaNumber;
        private double mAntOffset;                      // the distance from the ARP to the L1 phase center

        /* Category 4: Exterior Attributes, Receiver information */
        private string mRcvrDisplayName;
        private string mRcvrSerialNumber;       // Serial number of receiver - if available in the C-file
        private string mRcvrVersion;
        private int mReceiverNumber;

        // Category 5: Conversion Control
        private bool mSuppressMarkerNumberRecs;         // Do not log Marker Number
        private bool mSuppressKinematicRecs;            // Do not log Dynamic RINEX records
        private bool mLogContinuousClock;               // clock offset correction fixed/continuous
        private bool mLogDoppler;                       // include doppler in the observation records
        private bool mLogSNR;                           // include SNR in the observation records
        private bool mTruncateMarkerNames;              // Truncate long marker names
        private bool mLogOnlyGPS;                       // Log only GPS derived information
        private bool mLogClockOffset;                   // log the receiver clock offset correction
        private bool mAntInitiallyMoving;               // the antenna is known to move at the beginning of the data
        private antCorrTypeT mAntCorrection;                // what the antenna correction is measured to.
        private markerTypeT mMarkerType;                    // marker type
    #endregion


        #region "exterior behavior"
        /// <summary>Enum used to define how the cfile.exe tool will generate a met output files</summary>
        public enum metGenTypeT
            : int
        {
            /// <summary>Notation to cfile.exe that no met file is to be created, regardless of input</summary>
            doNotCreate,
            /// <summary>Notation to cfile.exe that a met file is to be created, regardless of input</summary>
            alwaysCreate,
            /// <summary>Notation to cfile.exe that a file is to be created based upon input keywords</summary>
            createIfPresentInInput
        }

        /// <summary>
        /// Enum used to define what the C-file data is measured to when using cfile.exe to convert from C-file to RINEX.
        /// </summary>
        public enum antCorrTypeT
            : int
        {
            /// <summary>Notation to cfile.exe that the antenna correction is measured to the ARP</summary>
            measuredToARP = 1,
            /// <summary>Notation to cfile.exe that the antenna correction is measured to the APC</summary>
            measuredToAPC
        }

        /// <summary>
        /// Enum used to distinguish between the types of input files that can be converted into RINEX.
        /// </summary>
        public enum fileTypeT
            : int
        {
            /// <summary>Notation to cfile.exe that the input file is a binary C-file that has a .dat extension.</summary>
            datFile,
            /// <summary>Notation to cfile.exe that the input file has a .t00 extension.</summary>
            t00File,
            /// <summary>Notation to cfile.exe that the input file has a .t01 extension.</summary>
            t01File,
            /// <summary>Notation to cfile.exe that the input file is an RT17 file</summary>
            rt17File,
            /// <summary>Notation to cfile.exe that the input file is an RT27 file</summary>
            rt27File
        }

        /// <summary>
        /// Enum used to define the file extension for the RINEX output
        /// </summary>
        public enum extTypeT
            : int
        {
            /// <summary>File extentions used in RINEX to dump RINEX observation, nav, and meteorological files (short form)</summary>
            yyo_yyn_yym,
            /// <summary>File extentions used in RINEX to dump RINEX observation, nav, and meteorological files (long form)</summary>
            obs_nav_met
        }

        /// <summary>
        /// Enum used to define the RINEX version for the output files
        /// </summary>
        /// Only 2.10, 2.11, and 3.02 are defined.
        public enum verTypeT
            : int
        {
            /// <summary>Define RINEX version 2.10</summary>
            [Description("Version 2.10")]
            ver210 = 1,
            /// <summary>Define RINEX version 2.11</summary>
            [Description("Version 2.11")]
            ver211,
            /// <summary>Define RINEX version 3.02</summary>
            [Description("Version 3.02")]
            ver302
        }

        /// <summary>
        /// RINEX marker types shown in the grid by their Description text. The default constructor
        /// starts every instance at GEODETIC.
        /// </summary>
        public enum markerTypeT
            : int {
            /// <summary>
            /// Earth-fixed, high precision monumentation
            /// </summary>
            [Description("GEODETIC ------ Earth-fixed, high-precision monumentation")] GEODETIC,
            /// <summary>
            /// Earth-fixed, low precision monumentation
            /// </summary>
            [Description("NON_GEODETIC -- Earth-fixed, low-precision monumentation")] NON_GEODETIC,
            /// <summary>
            /// Orbiting space vehicle
            /// </summary>
            [Description("SPACEBORNE ---- Orbiting space vehicle")] SPACEBORNE,
            /// <summary>
            /// Aircraft, balloon, etc
            /// </summary>
            [Description("AIRBORNE ------ Aircraft, balloon, etc.")] AIRBORNE,
            /// <summary>
            /// Mobile water craft
            /// </summary>
            [Description("WATER_CRAFT --- Mobile water craft")] WATER_CRAFT,
            /// <summary>
            /// Mobile terrestrial vehicle
            /// </summary>
            [Description("GROUND_CRAFT -- Mobile terrestrial vehicle")] GROUND_CRAFT,
            /// <summary>
            /// "Fixed" on water surface
            /// </summary>
            [Description("FIXED_BUOY ---- \"Fixed\" on water surface")] FIXED_BUOY,
            /// <summary>
            /// Floating on water surface
            /// </summary>
            [Description("FLOATING_BUOY - Floating on water surface")] FLOATING_BUOY,
            /// <summary>
            /// Floating ice sheet, etc.
            /// </summary>
            [Description("FLOATING_ICE -- Floating ice sheet, etc.")] FLOATING_ICE,
            /// <summary>
            /// "Fixed" on a glacier
            /// </summary>
            [Description("GLACIER ------- \"Fixed\" on a glacier")] GLACIER,
            /// <summary>
            /// Rockets, shells, etc
            /// </summary>
            [Description("BALLISTIC ----- Rockets, shells, etc.")] BALLISTIC,
            /// <summary>
            /// Animal carrying a receiver
            /// </summary>
            [Description("ANIMAL -------- Animal carrying a receiver")] ANIMAL,
            /// <summary>
            /// Human being
            /// </summary>
            [Description("HUMAN --------- Human being")] HUMAN
        }
        #endregion


        #region Exterior Behavior
        /// <summary>
        /// The class's default constructor.  Reads the application settings and applies known defaults.
        /// </summary>
        public CfileConversionInfo()
        {
            // category 0: input/output file info
            // input info
            mInFileinfo = null;
            mInFileType = fileTypeT.datFile;
            // output info
            mOutFileVersion = (verTypeT)brimeto.convertToRinex.Properties.Settings.Default.OutputFileVersion;
            // This is an unchecked cast: 0 gives yyo_yyn_yym, 1 gives obs_nav_met, and any other
            // integer is kept as an unnamed value.
            mOutFileExt = (extTypeT)(brimeto.convertToRinex.Properties.Settings.Default.OutputFileExt);
            this.outFilePathIsGlobal = brimeto.convertToRinex.Properties.Settings.Default.OutputFolderIsGlobal;
            mOutFilePath = System.String.Empty;
            // The field is cleared first and then assigned through the property, which currently
            // stores the settings value unchanged.
            this.outFilePath = brimeto.convertToRinex.Properties.Settings.Default.OutputFolder;
            mOutFilePrefix = System.String.Empty;
            // This is not read from the settings. Every new instance starts with
            // createIfPresentInInput, whatever was chosen before.
            m_metFileGeneration = metGenTypeT.createIfPresentInInput;   // met file only if keywords are present in the input

            // Category 1:  Exterior Attributes, general RINEX header information
            observer = brimeto.convertToRinex.Properties.Settings.Default.Observer;
            this.rcvrDisplayName = System.String.Empty;
            this.rcvrSerialNumber = System.String.Empty;
            this.rcvrVersion = System.String.Empty;
            // 255 marks the receiver as unknown, matching the unknownReceiver constant.
            mReceiverNumber = unknownReceiver;

            // Category 2:  Exterior Attributes, marker, etc.....
            runBy = brimeto.convertToRinex.Properties.Settings.Default.RunBy;
            mMarkerType = markerTypeT.GEODETIC;
            mMarkerName = System.String.Empty;
            mMarkerApproxX = 0;
            mMarkerApproxY = 0;
            mMarkerApproxZ = 0;
            mMarkerNumber = System.String.Empty;
            
            // Category 3:  Exterior attributes, antenna info
            this.antDisplayName = System.String.Empty;
            this.antSerialNumber = System.String.Empty;
            this.antennaType = System.String.Empty;
            // 0 marks the antenna as unknown, matching the unknownAntenna constant.
            mAntennaNumber = unknownAntenna;

            agency = brimeto.convertToRinex.Properties.Settings.Default.Agency;
            // This repeats the assignment made through antSerialNumber above. Both leave the
            // serial number empty.
            mAntSerialNumber = System.String.Empty;

            // Category 5: Conversion Control
            suppressMarkerNumberRecs = brimeto.convertToRinex.Properties.Settings.Default.SuppressMarkerNumberRecs;
            suppressKinematicRecs = brimeto.convertToRinex.Properties.Settings.Default.SuppressKinematicRecs;
            // This sets the field directly rather than the logContinuousClock property, so the
            // setter's rule that continuous clock forces clock offset on is not applied. The
            // stored settings pair is taken as is, even continuous = true with offset = false.
            mLogContinuousClock = brimeto.convertToRinex.Properties.Settings.Default.LogContinuousClock;
            logDoppler = brimeto.convertToRinex.Properties.Settings.Default.LogDoppler;
            logSNR = brimeto.convertToRinex.Properties.Settings.Default.LogSNR;
            truncateMarkerNames = brimeto.convertToRinex.Properties.Settings.Default.TruncateMarkerNames;
            logOnlyGPS = brimeto.convertToRinex.Properties.Settings.Default.LogOnlyGPS;
            // This is also a direct field write, so a stored false here does not clear
            // mLogContinuousClock as the logClockOffset setter would.
            mLogClockOffset = brimeto.convertToRinex.Properties.Settings.Default.LogClockOffset;

            antInitiallyMoving = brimeto.convertToRinex.Properties.Settings.Default.AntennaInMotion;
            antOffset = 0;
            // This is an unchecked cast. measuredToARP is 1 and measuredToAPC is 2, so a stored 0
            // is not a named value.
            mAntCorrection = (antCorrTypeT)(brimeto.convertToRinex.Properties.Settings.Default.AntennaCorrection);
        }

        /// <summary>
        /// Constructor generated from a clone of the current instance.
        /// </summary>
        /// <param name="clone">The instance that is used to generate a clone.</param>
        public CfileConversionInfo(CfileConversionInfo clone)
        {
            // Copies the clone by reading each public property through its getter and writing it
            // through this instance's setter, so only state reachable through properties is
            // copied. Private fields with no property of their own are set through the property
            // that shows them, such as mAntennaNumber through antennaType.
            System.Reflection.PropertyInfo[] properties = clone.GetType().GetProperties();

            for (int i = 0; i < properties.Length; ++i)
            {
                System.Reflection.PropertyInfo info = properties[i];
                // Values are copied by reference, so a FileInfo or string copied here is the same
                // object in both instances.
                object val = clone.GetType().InvokeMember(info.Name, BindingFlags.GetProperty, null, clone, null);
                // The logContinuousClock and logClockOffset setters change each other's field. The
                // copied pair therefore depends on which of the two is written last. For example,
                // writing logContinuousClock = true after logClockOffset = false leaves both true.
                clone.GetType().InvokeMember(info.Name, BindingFlags.SetProperty, null, this, new object[] { val });
            }
        }

        /// <summary>
        /// Gets the IGS antenna name and dome (from an input antenna type including possibly serial number)
        /// </summary>
        /// <param name="AntennaName">An antenna name including possibly serial number</param>
        /// <returns>The IGS antenna name and dome</returns>
        public string GetIGSAntNameAndDome(string AntennaName)
        {
            // Builds one fixed-width string from the antenna name field and the dome field taken
            // from AntennaName.
            StringBuilder sb;
            StringBuilder field;
            string antName;
            string Dome;

            // get existing site file info into a builder object
            field = new StringBuilder(512);
            sb = new StringBuilder(512);
            // The interop works on a StringBuilder, so the input is copied into one. A null
            // AntennaName appends nothing, leaving sb empty.
            sb.Append(AntennaName);

            // Get ant name for actual antenna
            AntennaReceiverInterop.GetAntennaAttribute(sb, 27, field);
            // The same field builder is reused for the dome below, so the name must be copied into
            // a string before the second GetField call.
            antName = field.ToString();


            // Get Dome 
            AntennaReceiverInterop.GetAntennaAttribute(sb, 28, field);
            Dome = field.ToString();


            // Combine antenna name and dome into single 20-character string

            // Find out # of blank space needed to combine them
            int padding = 20 - (antName.Length + Dome.Length);
            // If name and dome together exceed 20 characters, padding is negative and the loop
            // does not run. The result is then longer than 20 characters and nothing is truncated.
            for (int i=0; i < padding; ++i)
            {
                antName += ' ';
            }

            return antName + Dome;

        }

        /// <summary>
        /// Gets the IGS receiver name to be used in the RINEX file.
        /// </summary>
        /// <param name="ReceiverName">The receiver type and possibly firmware version number</param>
        /// <returns>The receiver name to use with IGS</returns>
        public string GetIGSRxName(string ReceiverName)
        {
            // Looks up the IGS receiver name for ReceiverName through GetReceiverEntryByName.
            StringBuilder sb;
            AntennaReceiverInterop.ReceiverEntry IGSEntry;


            // get existing site file info into a builder object
            sb = new StringBuilder(512);
            sb.Append(ReceiverName);


            // set up the IGS entry for the receiver info
            IGSEntry = new AntennaReceiverInterop.ReceiverEntry();
            // The string fields are preset to 20 blanks and the numeric fields to zero before the
            // lookup, so the entry passed by ref starts fully initialised.
            IGSEntry.Name = new string(' ', 20);
            IGSEntry.ShortName = new string(' ', 20);
            IGSEntry.Values = new double[10];
            IGSEntry.Description = new string(' ', 20);
            IGSEntry.Attributes = 0;
            IGSEntry.Id = 0;
            IGSEntry.Code = 0;
            IGSEntry.Category = 0;
            
            AntennaReceiverInterop.GetReceiverEntryByName(sb, ref IGSEntry);

            // Only the IGS name is used from the entry. The other fields filled by the lookup are
            // dropped.
            return IGSEntry.Name;


        }

        #endregion

        #region RinexData

        ///<summary>
        /// The file descriptor of an input file
        ///</summary>
        [Browsable(true)]
        [LocalizedCategory("strCat0FileSettings")]
        [LocalizedDisplayName("strInputFileInfo")]
        [ReadOnly(true)]
        public System.IO.FileInfo inFileinfo
        {
            get { return mInFileinfo; }
            set { mInFileinfo = value; }
        }

        /// <summary>
        ///  Defines the file type of the input file
        /// </summary>
        [LocalizedCategory("strCat0FileSettings"), Localizable(true)]
        [LocalizedDisplayName("strInputFileType")]
        [Browsable(true), ReadOnly(true)]
        public fileTypeT inFileType
        {
            get { return mInFileType; }
            set { mInFileType = value; }
        }


        /// <summary>
        ///  Defines the output path to the file
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat0FileSettings")]
        [LocalizedDisplayName("strOutputFilePath")]
        [ReadOnly(false)]
        public string outFilePath
        {
            get { return mOutFilePath; }
            set { mOutFilePath = value; }
        }

        /// <summary>
        /// Indicates whether or not the output file path is the path that is used for every file in the batch
        /// </summary>
        public bool outFilePathIsGlobal
        {
            // This has no grid attributes, unlike the other output settings. It is set from
            // OutputFolderIsGlobal in the default constructor.
            get { return mOutFilePathIsGlobal; }
            set { mOutFilePathIsGlobal = value; }
        }

        /// <summary>
        /// Specifies an output file name prefix
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat0FileSettings")]
        [LocalizedDisplayName("strOutFilePrefix")]
        [ReadOnly(false)]
        public string outFilePrefix
        {
            get { return mOutFilePrefix; }
            set { mOutFilePrefix = value; }
        }

        /// <summary>
        ///  Defines the output file version to use for generating the file
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat0FileSettings")]
        [LocalizedDisplayName("strOutFileVersion")]
        [TypeConverter(typeof(verTypeConv))]
        [ReadOnly(false)]
        public verTypeT outFileVersion
        {
            get { return mOutFileVersion; }
            set { mOutFileVersion = value; }
        }

        /// <summary>
        /// Defines the output extensions to use for the output file
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat0FileSettings")]
        [LocalizedDisplayName("strOutFileExt")]
        [TypeConverter(typeof(ExtensionTypeConverter))]
        [ReadOnly(false)]
        public string outFileExt
        {
            // The extension is stored as extTypeT but shown in the grid as a string, through
            // OutputFileExtConverter in both directions.
            get { return ExtensionTypeConverter.GetName(mOutFileExt); }
            set { mOutFileExt = ExtensionTypeConverter.GetExtensionType(value); }
        }

        /// <summary>
        /// Defines whether or not meteorological files are generated by cfile.exe or not at all (or only if keywords present in C-file)
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat0FileSettings")]
        [LocalizedDisplayName("strMetFileGeneration")]
        [TypeConverter(typeof(metGenTypeConv))]
        [ReadOnly(false)]
        public metGenTypeT metFileGeneration
        {
            get { return m_metFileGeneration; }
            set { m_metFileGeneration = value; }
        }
        #endregion  //RinexData

        #region RinexHeaderData
        //
        // Category 1: Exterior Attributes, general RINEX header information
        //
        // Here are the attribute input winforms control fields 
        //   1) Agency
        //   2) Observer
        //   3) Run by
        [Browsable(true)]
        [LocalizedCategory("strCat1RinexHeaderSettings")]
        [LocalizedDisplayName("strAgency")]
        [ReadOnly(false)]
        public string agency
        {
            get { return mAgency; }
            set { mAgency = value; }
        }
        /// <summary>
        /// The observer name is loaded from the Observer setting by the default constructor.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat1RinexHeaderSettings")]
        [LocalizedDisplayName("strObserverName")]
        [ReadOnly(false)]
        public string observer
        {
            get { return mObserver; }
            set { mObserver = value; }
        }
        /// <summary>
        /// The run-by name is loaded from the RunBy setting by the default constructor.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat1RinexHeaderSettings")]
        [LocalizedDisplayName("strRunBy")]
        [ReadOnly(false)]
        public string runBy
        {
            get { return mRunBy; }
            set { mRunBy = value; }
        }



        //
        // Category 2: Exterior Attributes, Marker, etc...
        //
        // Here are the attribute input winforms control fields
        //   1) Marker Name
        //   2) Marker Number
        //   3) Marker ApproxX
        //   4) Marker ApproxY
        //   5) Marker ApproxZ
        [Browsable(true)]
        [LocalizedCategory("strCat2RinexHeaderSettings")]
        [LocalizedDisplayName("strMarkerName")]
        [ReadOnly(false)]
        public string markerName
        {
            get { return mMarkerName; }
            set { mMarkerName = value; }
        }

        /// <summary>
        /// This is not loaded from the settings. Each new instance starts at GEODETIC.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat2RinexHeaderSettings")]
        [LocalizedDisplayName("strMarkerType")]
        [ReadOnly(false)]
        public markerTypeT markerType
        {
            get { return mMarkerType; }
            set { mMarkerType = value; }
        }

        /// <summary>
        /// The approximate marker position is not loaded from the settings. X, Y and Z all start at
        /// 0.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat2RinexHeaderSettings")]
        [LocalizedDisplayName("strMarkerApproxX")]
        [ReadOnly(false)]
        public double markerApproxX
        {
            get { return mMarkerApproxX; }
            set { mMarkerApproxX = value; }
        }
        [Browsable(true)]
        [LocalizedCategory("strCat2RinexHeaderSettings")]
        [LocalizedDisplayName("strMarkerApproxY")]
        [ReadOnly(false)]
        public double markerApproxY
        {
            get { return mMarkerApproxY; }
            set { mMarkerApproxY = value; }
        }
        [Browsable(true)]
        [LocalizedCategory("strCat2RinexHeaderSettings")]
        [LocalizedDisplayName("strMarkerApproxZ")]
        [ReadOnly(false)]
        public double markerApproxZ
        {
            get { return mMarkerApproxZ; }
            set { mMarkerApproxZ = value; }
        }
        [Browsable(true)]
        [LocalizedCategory("strCat2RinexHeaderSettings")]
        [LocalizedDisplayName("strMarkerNumber")]
        [ReadOnly(false)]
        public string markerNumber
        {
            get { return mMarkerNumber; }
            set { mMarkerNumber = value; }
        }

        #endregion

        #region AntennaData
        // Category 3: Exterior Attributes, Antenna info
        //
        // Here are the attribute input winforms control fields
        //   1) Antenna Type -- TypeConverter required
        //   2) Antenna Serial Number
        //   3) Antenna Correction to APC or ARP
        //

        [Browsable(true)]
        [ReadOnly(false)]
        [LocalizedCategory("strCat3AntennaSettings")]
        [LocalizedDisplayName("strAntHeaderName")]
        public string antDisplayName
        {
            get { return mAntDisplayName; }
            set { mAntDisplayName = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [Description("")]
        [LocalizedCategory("strCat3AntennaSettings")]
        [LocalizedDisplayName("strAntennaType")]
        [TypeConverter(typeof(AntennaNameConverter))]
        public string antennaType
        {
            // The antenna is kept by its number in the antenna list; a name that is not in the
            // list gives the unknown antenna.
            get { return CrinexFile.getAntenna(mAntennaNumber).Name; }
            set { mAntennaNumber = CrinexFile.getAntennaID(value); }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [LocalizedCategory("strCat3AntennaSettings")]
        [LocalizedDisplayName("strAntennaSerialNumber")]
        public string antSerialNumber
        {
            get { return mAntSerialNumber; }
            set { mAntSerialNumber = value; }
        }

        /// <summary>
        /// This is not loaded from the settings and starts at 0 in every new instance.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("strCat3AntennaSettings")]
        [LocalizedDisplayName("strAntennaOffset")]
        [ReadOnly(false)]
        public double antOffset
        {
            get
            {
                return mAntOffset;
            }
            set
            {
                mAntOffset = value;
            }
        }

        [Browsable(true)]
        [LocalizedCategory("strCat3AntennaSettings")]
        [LocalizedDisplayName("strAntennaMeaPoint")]
        [ReadOnly(false)]
        [TypeConverter(typeof(AntennaCorrectionTypeConverter))]
        public string antCorrection
        {
            get {
                AntennaCorrectionTypeConverter Conv = new AntennaCorrectionTypeConverter();

                // The antenna correction is stored as antCorrTypeT and mapped to and from its
                // display string by a new AntennaCorrectionTypeConverter on each get and set.
                return (string)Conv.GetName(mAntCorrection);

                }
            set { mAntCorrection = (new AntennaCorrectionTypeConverter()).GetCorrectionType(value); }
        }
        #endregion


        #region Receiver Data
        // Category 4: Exterior Attributes, Receiver info
        // Here are the attribute input winforms control fields
        //   1) Receiver Type name
        //   2) Serial Number
        //   3) Firmware Version

        [Browsable(true)]
        [ReadOnly(false)]
        [LocalizedCategory("strCat4ReceiverSettings")]
        [LocalizedDisplayName("strReceiverSN")]
        public string rcvrSerialNumber
        {
            get { return mRcvrSerialNumber; }
            set { mRcvrSerialNumber = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [Description("")]
        [LocalizedCategory("strCat4ReceiverSettings")]
        [LocalizedDisplayName("strReceiverType")]
        [TypeConverter(typeof(ReceiverNameConverter))]
        public string rcvrType
        {
            // The receiver is kept by its number in the receiver list; a name that is not in the
            // list gives the unknown receiver.
            get { return CrinexFile.getReceiver(mReceiverNumber).Name; }
            set
            {
                mReceiverNumber = unknownReceiver;
                foreach (int receiverID in CrinexFile.receiverList)
                {
                    if (CrinexFile.getReceiver(receiverID).Name == value)
                        mReceiverNumber = receiverID;
                }
            }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [LocalizedCategory("strCat4ReceiverSettings")]
        [LocalizedDisplayName("strReceiverName")]
        public string rcvrDisplayName
        {
            get { return mRcvrDisplayName; }
            set { mRcvrDisplayName = value; }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [LocalizedCategory("strCat4ReceiverSettings")]
        [LocalizedDisplayName("strReceiverVersion")]
        public string rcvrVersion
        {
            get { return mRcvrVersion; }
            set { mRcvrVersion = value; }
        }

        // Category 5: Conversion Control

        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strSuppressMarketNumRec")]
        [ReadOnly(false)]
        public bool suppressMarkerNumberRecs
        {
            get
            {
                return mSuppressMarkerNumberRecs;
            }
            set
            {
                mSuppressMarkerNumberRecs = value;
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strSuppressKinematicRec")]
        [ReadOnly(false)]
        public bool suppressKinematicRecs
        {
            get
            {
                return mSuppressKinematicRecs;
            }
            set
            {
                mSuppressKinematicRecs = value;
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strLogContinClock")]
        [ReadOnly(false)]
        public bool logContinuousClock
        {
            get { return mLogContinuousClock; }
            set { 
                    // Turning continuous clock on also turns clock offset logging on, because a
                    // continuous clock implies the offset is logged. Turning it off leaves
                    // mLogClockOffset unchanged.
                    if (value)
                    {
                        mLogContinuousClock = value;
                        mLogClockOffset = true;
                    }
                    else
                        mLogContinuousClock = value;
                }
        }

        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strLogDoppler")]
        [ReadOnly(false)]
        public bool logDoppler
        {
            get { return mLogDoppler; }
            set { mLogDoppler = value; }
        }
        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strLogSNR")]
        [ReadOnly(false)]
        public bool logSNR
        {
            get { return mLogSNR; }
            set { mLogSNR = value; }
        }
        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strTruncMarkerName")]
        [ReadOnly(false)]
        public bool truncateMarkerNames
        {
            get { return mTruncateMarkerNames; }
            set { mTruncateMarkerNames = value; }
        }
        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strLogGPSOnly")]
        [ReadOnly(false)]
        public bool logOnlyGPS
        {
            get { return mLogOnlyGPS; }
            set { mLogOnlyGPS = value; }
        }
        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strLogClockOffset")]
        [ReadOnly(false)]
        public bool logClockOffset
        {
            get { return mLogClockOffset; }
            set
            {
                mLogClockOffset = value;
                // Turning clock offset logging off also turns continuous clock off, keeping the
                // rule that continuous implies offset. Turning it on leaves mLogContinuousClock
                // unchanged.
                if (value == false)
                {
                    mLogContinuousClock = false;
                }
            }
        }
        /// <summary>
        /// This is loaded from the AntennaInMotion setting, whose name differs from this property's
        /// name.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("strCat5ConversionControlSettings")]
        [LocalizedDisplayName("strAntInitialMoving")]
        [ReadOnly(false)]
        public bool antInitiallyMoving
        {
            get { return mAntInitiallyMoving; }
            set { mAntInitiallyMoving = value; }
        }
        #endregion

    }
}
