using System;
using System.IO;
using brimeto.file;

namespace brimeto.rinex
{
    /// <summary>
    /// File containing compass navigation ephemerias data.
    /// </summary>
    public class CcompassNavFile : CrinexFile
    {
        public static uint numberNavFiles { get; set; }     // number of files in the sequence

        // The following define the header values
        public ushort leapSec { get; set; }
        public double alpha0 { get; set; }
        public double alpha1 { get; set; }
        public double alpha2 { get; set; }
        public double alpha3 { get; set; }
        public double beta0 { get; set; }
        public double beta1 { get; set; }
        public double beta2 { get; set; }
        public double beta3 { get; set; }
        public double utcA0 { get; set; }
        public double utcA1 { get; set; }
        public long utcRefTime { get; set; }
        public long utcRefWeek { get; set; }

        private double m_a0;
        private double m_a1;

        public CrecStruct[] headerRecs { get; set; } // the array of header records
        
        public uint numberPRNBlocks { get; set; }   // number of PRN blocks

        /// <summary>
        /// These values are used as indices into headerRecs, so they must stay 0 to 7 with no gaps.
        /// </summary>
        public enum recType
        {
            versionRec = 0,                                     // VERSION record
            pgmRunByRec = 1,                                    // PGM RUN BY RFC field
            commentRec = 2,                                     // COMMENT field
            ionAlphaRec = 3,                                    // alpha ION parameters
            ionBetaRec = 4,                                     // beta ION parameters
            deltaUTCRec = 5,                                    // delta UTC offset parameters
            leapSecRec = 6,                                     // leap second record
            endHeaderRec = 7                                    // END OF HEADER
        };

        public CcompassNavFile(string path, FileMode mode) : base(path, mode)
        {
            headerRecs = new CrecStruct[constants.maxComNavHeaderRecTypes];
            initializeHdrRecInformation();
            // no ionospheric/UTC data and no leap seconds until the file status gives them
            utcRefTime = -9999;
            leapSec = 9999;
            numberNavFiles++;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CcompassNavFile()
        {
            // The count is shared by all instances and is decremented when the finalizer runs,
            // which may happen long after the last use.
            CcompassNavFile.numberNavFiles--;
        }
        #region Protected Methods

        /// <summary>
        /// The standard header record fields including those defined in 
        /// this class generated here.
        /// </summary>
        protected void generateHeaderRecs()
        {
            // Clearing first means a second call rebuilds the header instead of appending a
            // duplicate set of records.
            if (rinexHeaderImage.count > 0)
                rinexHeaderImage.clear();
            
            // Generate the header records.
            generateInitialRecs();
        }

        /// <summary>
        /// Generate the header records.
        /// </summary>
        private void generateInitialRecs()
        {
            CheaderRecord headerRec;

            m_rinexFileType = "NAVIGATION DATA";
            m_satSystem = "C  ";
            // These labels replace the ION ALPHA, ION BETA and DELTA-UTC labels set by
            // initializeHdrRecInformation.
            headerRecs[(int)recType.ionAlphaRec].recID = "IONOSPHERIC CORR";
            headerRecs[(int)recType.ionBetaRec].recID = "IONOSPHERIC CORR";
            headerRecs[(int)recType.deltaUTCRec].recID = "TIME SYSTEM CORR";

            // Output the standard initial two header records.
            headerRec = new CheaderRecord();
            headerRec.label = headerRecs[(int)recType.versionRec].recID;
            // Three 20-wide left-aligned columns fill the 60-character data area in front of the
            // label.
            headerRec.first60 = String.Format(m_provider, "{0,-20}{1,-20}{2,-20}",
                m_formatVersion, m_rinexFileType, m_satSystem);
            this.rinexHeaderImage.appendRecord(headerRec);

            //   now output program run by record 
            headerRec = new CheaderRecord();
            headerRec.label = headerRecs[(int)recType.pgmRunByRec].recID;
            headerRec.first60 = String.Format(m_provider, "{0,-20}{1,-20}{2,-20}",
                m_rinexProgram, m_programRunBy, m_dateFileCreated);
            this.rinexHeaderImage.appendRecord(headerRec);

            //   output a comment separator line
            headerRec = new CheaderRecord();
            headerRec.label = headerRecs[(int)recType.commentRec].recID;
            // 59 dashes leave the 60th column blank.
            headerRec.first60 = new string('-', 59);
            this.rinexHeaderImage.appendRecord(headerRec);

            //   now output delta-UTC:  A0, A1, T, W header records
            if (utcRefTime != -9999)
            {
                headerRec = new CheaderRecord();
                headerRec.label = headerRecs[(int)recType.deltaUTCRec].recID;
                // Two 19-wide Fortran D-format fields with 12 digits, then two 9-wide integers: 19
                // + 19 + 9 + 9 = 56 characters.
                headerRec.first60 = String.Format(m_provider, 
                    "{0,19}{1,19}{2,9}{3,9}",
                    CrinexFile.fortranDFormat(this.utcA0, 19, 12),
                    CrinexFile.fortranDFormat(this.utcA1, 19, 12),
                    this.utcRefTime,
                    this.utcRefWeek);

                this.rinexHeaderImage.appendRecord(headerRec);
            }

            // now output leap seconds
            if (this.leapSec != 9999)
            {
                headerRec = new CheaderRecord();
                headerRec.label = headerRecs[(int)recType.leapSecRec].recID;
                // The value written is leapSec minus 14, so a receiver value of 18 is written as
                // 4. The subtraction runs on int after promotion from ushort, so a value below 14
                // prints as a negative number.
                headerRec.first60 = String.Format(m_provider, "{0,6}", this.leapSec - 14);
                this.rinexHeaderImage.appendRecord(headerRec);
            }

            //   output end of header rec
            headerRec = new CheaderRecord();
            headerRec.label = headerRecs[(int)recType.endHeaderRec].recID;
            // Padding to 60 keeps the data area at its fixed width.
            headerRec.first60 = String.Format(m_provider, "{0,-60}", "END OF HEADER");
            this.rinexHeaderImage.appendRecord(headerRec);
        }

        /// <summary>
        /// Initialize the header record information.
        /// </summary>
        private void initializeHdrRecInformation()
        {
            m_satSystem = Convert.ToString(svCode.COMPASS) + "";

            // headerRecs must already hold at least 8 slots, one per recType value; otherwise this
            // loop throws.
            for (int i = 0; i < 8; i++)
                headerRecs[i] = new CrecStruct();

            // first configure the valid header record identifiers
            headerRecs[(int)recType.versionRec].recID = "RINEX VERSION / TYPE";
            headerRecs[(int)recType.pgmRunByRec].recID = "PGM / RUN BY / DATE";
            headerRecs[(int)recType.commentRec].recID = "COMMENT";
            headerRecs[(int)recType.ionAlphaRec].recID = "ION ALPHA";
            headerRecs[(int)recType.ionBetaRec].recID = "ION BETA";
            headerRecs[(int)recType.deltaUTCRec].recID = "DELTA-UTC: A0,A1,T,W";
            headerRecs[(int)recType.leapSecRec].recID = "LEAP SECONDS";
            headerRecs[(int)recType.endHeaderRec].recID = "END OF HEADER";

            // now configure whether or not a record is required or not
            headerRecs[(int)recType.versionRec].required = true;
            headerRecs[(int)recType.pgmRunByRec].required = true;
            headerRecs[(int)recType.commentRec].required = false;
            headerRecs[(int)recType.ionAlphaRec].required = false;
            headerRecs[(int)recType.ionBetaRec].required = false;
            headerRecs[(int)recType.deltaUTCRec].required = false;
            headerRecs[(int)recType.leapSecRec].required = false;
            headerRecs[(int)recType.endHeaderRec].required = true;
        }

        /// <summary>
        /// Load the state information specific to this class, but which will be 
        /// necessary for generating rinex header and record output.
        /// </summary>
        /// <param name="conversionInfo">state information</param>
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            // first ensure that the formatVersion is set correctly.
            if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
            {
                m_formatVersion = 3.02f;
            }
            m_programRunBy = conversionInfo.runBy;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Load the state information specific to this class, but which will be 
        /// necessary for generating rinex header and record output.
        /// </summary>
        /// <param name="conversionInfo">state information</param>
        /// <param name="fileStatus">The binary distribution file status information</param>
        public override void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo)
        {
            // Without ionospheric and UTC data every header value keeps what it held before, so
            // the checks in generateInitialRecs decide which records are written.
            if (fileStatus.haveIonoUTC)
            {
                alpha0 = fileStatus.alpha0;
                alpha1 = fileStatus.alpha1;
                alpha2 = fileStatus.alpha2;
                alpha3 = fileStatus.alpha3;
                beta0 = fileStatus.beta0;
                beta1 = fileStatus.beta1;
                beta2 = fileStatus.beta2;
                beta3 = fileStatus.beta3;
                // Throws OverflowException if deltaTLeapSeconds is negative or above 65535.
                leapSec = Convert.ToUInt16(fileStatus.deltaTLeapSeconds);
                utcA0 = fileStatus.a0;
                utcA1 = fileStatus.a1;
                m_a0 = fileStatus.a0;
                m_a1 = fileStatus.a1;
                utcRefTime = fileStatus.t0UTC;
                utcRefWeek = fileStatus.weekUTC;
            }
            // Runs whether or not the ionospheric data was present, so the version and run-by
            // fields are always loaded.
            loadConversionInfo(conversionInfo);
        }

        /// <summary>
        /// Write the header image to the output stream.
        /// </summary>
        public void writeHeaderImage()
        {
            // The header is built only once. Later calls write the cached image again, so status
            // loaded after the first write does not reach the header.
            if (m_rinexHeaderImage.count == 0)
                generateHeaderRecs();     // load the header images

            m_rinexHeaderImage.writeHeaderImage(m_outputStream);               // write the header to the output stream
        }

        /// <summary>
        /// Write a single PRN block.
        /// </summary>
        /// <param name="eph">the ephemeris record information</param>
        public void writePRNBlock(brimeto.rinex.CcompassEphemerisEpoch eph)
        {
            this.m_outputStream.Write(eph.ToString());
        }
        #endregion
    }
}
