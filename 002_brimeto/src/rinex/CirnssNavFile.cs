using System;
using System.Windows.Forms;
using brimeto.file;

namespace brimeto.rinex
{
    /// <summary>
    /// This class will read/write the Receiver Independed Exchange(RINEX) format CNAV Irnss Navigation file 
    /// </summary>
	public class CirnssNavFile : CrinexFile
    {
        private double m_alpha0; //Irnss Ionospheric parameter aplha0 computed on SV
        private double m_alpha1; //Irnss Ionospheric parameter aplha1 computed on SV
        private double m_alpha2; //Irnss Ionospheric parameter aplha2 computed on SV
        private double m_alpha3; //Irnss Ionospheric parameter aplha3 computed on SV

        private double m_beta0; //Irnss Ionospheric parameter beta0 computed on SV
        private double m_beta1; //Irnss Ionospheric parameter beta1 computed on SV
        private double m_beta2; //Irnss Ionospheric parameter beta2 computed on SV
        private double m_beta3; //Irnss Ionospheric parameter beta3 computed on SV

        private CrecStruct[] m_headerRecs; //stores RINEX header records

        private ushort m_leapSec; //delta Leap Seconds

        //Used to keep track of the number of instances of this file type are still in scope
        private static uint m_numberNavFiles = (uint)0;

        private uint m_numberPRNBlocks;  //number of PRN blocks in file

        private long m_irnssWeek; //IRNSS week number

        private double m_utcA0; //UTC Parameter A0
        private double m_utcA1; //UTC Parameter A1

        private long m_irnssTime; //IRNSS time

        public CirnssNavFile() // parameterless constructor
		{
			initHeaderRecs();
		}
        public CirnssNavFile(string path, System.IO.FileMode mode) : base(path, mode)
        {
            initHeaderRecs();
            // no leap seconds until the file status gives them
            m_leapSec = 9999;
            m_numberNavFiles++;
        }
        //Destructor
        ~CirnssNavFile()
        {
            // The static count drops only when the garbage collector finalizes an instance. That
            // happens at a time the runtime chooses, not when a variable leaves scope.
            m_numberNavFiles--;
        }

        /// <summary>
        /// Member values double as indices into m_headerRecs. Their order is the order the records
        /// are appended to the header.
        /// </summary>
        public enum recType // Desired order of records in output RINEX file to conform to RINEX format
        {
            versionRec = 0,
            pgmRunByRec,
            commentRec,
            ionAlphaRec,//ionospheric parameters
            ionBetaRec,//ionospheric parameters
            deltaUTCRec,//UTC time information
            leapSecRec,//UTC parameters
            endHeaderRec
        }

        //Fill the header image with the predefined header records
        protected void generateHeaderRecs()
        {
            // Clearing first keeps a rebuild from appending a second copy of every record.
            m_rinexHeaderImage.clear(); //make sure the image is clear

            generateIrnssHeaderRecs();
        }

        private void generateIrnssHeaderRecs()
        {
            CheaderRecord versionRec = new CheaderRecord();
            // This overwrites the type and system strings before the version line is formatted.
            // The values set in initHeaderRecs therefore never appear in that line.
            m_rinexFileType = "N: RoadNavData";
            m_satSystem = "I: IRNSS";
            // These three assignments replace the descriptors set in initHeaderRecs. The ion
            // alpha, ion beta and delta-UTC records therefore carry these labels in the image.
            // m_headerRecs must already be filled by initHeaderRecs, or these index reads fail.
            m_headerRecs[Convert.ToUInt16(recType.ionAlphaRec)].recID = "IONOSPHERIC CORR";
            m_headerRecs[Convert.ToUInt16(recType.ionBetaRec)].recID = "IONOSPHERIC CORR";
            m_headerRecs[Convert.ToUInt16(recType.deltaUTCRec)].recID = "TIME SYSTEM CORR";
            versionRec.label = m_headerRecs[Convert.ToUInt16(recType.versionRec)].recID;
            // The version is left-aligned in 9 columns after two spaces, so 3.02 prints as "3.02"
            // followed by 5 spaces. The type and system fields are each padded to 20.
            versionRec.first60 = string.Format(CrinexFile.m_provider, 
                "  {0,-9}         {1,-20}{2,-20}RINEX VERSION / TYPE", 
                m_formatVersion, m_rinexFileType, m_satSystem
                ); //version_record
            m_rinexHeaderImage.appendRecord(versionRec);

            CheaderRecord pgmRunByRec = new CheaderRecord();
            pgmRunByRec.label = m_headerRecs[Convert.ToUInt16(recType.pgmRunByRec)].recID;
            pgmRunByRec.first60 = string.Format(CrinexFile.m_provider, 
                "{0,-20}{1,-20}{2,-20}PGM / RUN BY / DATE", m_rinexProgram, m_programRunBy, m_dateFileCreated);
            m_rinexHeaderImage.appendRecord(pgmRunByRec);

            CheaderRecord cmntRec = new CheaderRecord();
            cmntRec.label = m_headerRecs[Convert.ToUInt16(recType.commentRec)].recID;
            // A comment line of 59 dashes, used as a visual separator.
            cmntRec.first60 = new String('-', 59);
            m_rinexHeaderImage.appendRecord(cmntRec);

            CheaderRecord ionAlphaRec = new CheaderRecord();
            ionAlphaRec.label = m_headerRecs[Convert.ToUInt16(recType.ionAlphaRec)].recID;
            // Four 12-wide fields fill 48 columns, and 4 spaces bring this to 52 before the label.
            // The exponent form comes from fortranDFormat with 4 fractional digits.
            ionAlphaRec.first60 = string.Format(CrinexFile.m_provider, "{0,12}{1,12}{2,12}{3,12}    ION ALPHA", 
                fortranDFormat(m_alpha0, 12,  4), fortranDFormat(m_alpha1, 12, 4),
                fortranDFormat(m_alpha2, 12, 4), fortranDFormat(m_alpha3, 12,  4));
            m_rinexHeaderImage.appendRecord(ionAlphaRec);

            CheaderRecord ionBetaRec = new CheaderRecord();
            ionBetaRec.label = m_headerRecs[Convert.ToUInt16(recType.ionBetaRec)].recID;
            // Same 12-wide, 4-digit layout as the alpha line, so the beta columns line up under
            // the alpha columns.
            ionBetaRec.first60 = string.Format(CrinexFile.m_provider, "{0,12}{1,12}{2,12}{3,12}    ION BETA", 
                fortranDFormat(m_beta0, 12, 4), fortranDFormat(m_beta1, 12,  4),
                fortranDFormat(m_beta2, 12, 4), fortranDFormat(m_beta3, 12, 4));
            m_rinexHeaderImage.appendRecord(ionBetaRec);

            CheaderRecord deltaUTCRec = new CheaderRecord();
            deltaUTCRec.label = m_headerRecs[Convert.ToUInt16(recType.deltaUTCRec)].recID;
            // Widths 19+19+9+9 give 56 columns, plus one space gives 57 before the label. A0 is
            // formatted at 17 wide with 10 digits and A1 at 16 wide with 9, each right-aligned
            // inside its 19.
            deltaUTCRec.first60 = string.Format(CrinexFile.m_provider, "{0,19}{1,19}{2,9}{3,9} DELTA-UTC: A0,A1,T,W", 
                fortranDFormat(m_utcA0, 17, 10), fortranDFormat(m_utcA1, 16, 9), 
                m_irnssTime, m_irnssWeek);
            m_rinexHeaderImage.appendRecord(deltaUTCRec);

            // A leap-second value of 9999 is treated as "no value", so the LEAP SECONDS line is
            // left out of the header. Any other value, including 0, is written.
            if (m_leapSec != 9999)  
            {
                CheaderRecord leapSecRec = new CheaderRecord();
                leapSecRec.label = m_headerRecs[Convert.ToUInt16(recType.leapSecRec)].recID;
                // A 6-wide right-aligned count plus 54 spaces fills the 60 data columns ahead of
                // the label. For example, 18 becomes four spaces followed by "18".
                leapSecRec.first60 = string.Format(CrinexFile.m_provider, "{0,6}                                                      LEAP SECONDS", 
                    m_leapSec);
                m_rinexHeaderImage.appendRecord(leapSecRec);
            }

            CheaderRecord endHeaderRec = new CheaderRecord();
            endHeaderRec.label = m_headerRecs[Convert.ToUInt16(recType.endHeaderRec)].recID;
            // An empty argument padded to 60 yields 60 blanks, so the label starts in column 61.
            endHeaderRec.first60 = string.Format(CrinexFile.m_provider, "{0,60}END OF HEADER", "");
            m_rinexHeaderImage.appendRecord(endHeaderRec);
        }

        //Set up the satellite system and the descriptors of all 8 header records
        private void initHeaderRecs()
        {
            m_satSystem = Convert.ToString(svCode.IRNSS) + " NAV DATA";

            // The array needs one slot per recType member (8). The enum values are used directly
            // as indices 0 to 7.
            m_headerRecs = new CrecStruct[8];
            m_headerRecs[Convert.ToUInt16(recType.versionRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.versionRec)].recID = "RINEX VERSION / TYPE";
            m_headerRecs[Convert.ToUInt16(recType.versionRec)].required = true;

            m_headerRecs[Convert.ToUInt16(recType.pgmRunByRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.pgmRunByRec)].recID = "PGM / RUN BY / DATE";
            m_headerRecs[Convert.ToUInt16(recType.pgmRunByRec)].required = true;
            m_headerRecs[Convert.ToUInt16(recType.commentRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.commentRec)].recID = "COMMENT";
            m_headerRecs[Convert.ToUInt16(recType.commentRec)].required = false;
            m_headerRecs[Convert.ToUInt16(recType.ionAlphaRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.ionAlphaRec)].recID = "ION ALPHA";
            m_headerRecs[Convert.ToUInt16(recType.ionAlphaRec)].required = false;
            m_headerRecs[Convert.ToUInt16(recType.ionBetaRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.ionBetaRec)].recID = "ION BETA";
            m_headerRecs[Convert.ToUInt16(recType.ionBetaRec)].required = false;
            m_headerRecs[Convert.ToUInt16(recType.deltaUTCRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.deltaUTCRec)].recID = "DELTA-UTC: A0,A1,T,W";
            m_headerRecs[Convert.ToUInt16(recType.deltaUTCRec)].required = false;
            m_headerRecs[Convert.ToUInt16(recType.leapSecRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.leapSecRec)].recID = "LEAP SECONDS";
            m_headerRecs[Convert.ToUInt16(recType.leapSecRec)].required = false;
            m_headerRecs[Convert.ToUInt16(recType.endHeaderRec)] = new CrecStruct();
            m_headerRecs[Convert.ToUInt16(recType.endHeaderRec)].recID = "END OF HEADER";
            m_headerRecs[Convert.ToUInt16(recType.endHeaderRec)].required = true;
        }

        public double alpha0
        {
            get  
            {
                return m_alpha0;
            }
            set 
            {
                m_alpha0 = value;
            }
        }
        public double alpha1
        {
            get  
            {
                return m_alpha1;
            }
            set 
            {
                m_alpha1 = value;
            }
        }
        public double alpha2 
        {
            get 
            {
                return m_alpha2;
            }
            set 
            {
                m_alpha2 = value;
            }
        }
        public double alpha3 
        {
            get 
            {
                return m_alpha3;
            }
            set 
            {
                m_alpha3 = value;
            }
        }

        public double beta0 
        {
            get 
            {
                return m_beta0;
            }
            set 
            {
                m_beta0 = value;
            }
        }
        public double beta1 
        {
            get 
            {
                return m_beta1;
            }
            set 
            {
                m_beta1 = value;
            }
        }
        public double beta2 
        {
            get 
            {
                return m_beta2;
            }
            set 
            {
                m_beta2 = value;
            }
        }
        public double beta3 
        {
            get  
            {
                return m_beta3;
            }
            set  
            {
                m_beta3 = value;
            }
        }
        public CrecStruct[] headerRecs 
        {
            get  
            {
                return m_headerRecs;
            }
            set 
            {
                m_headerRecs = value;
            }
        }
        public ushort leapSec 
        {
            get 
            {
                return m_leapSec;
            }
            set 
            {
                m_leapSec = value;
            }
        }

        //Number of Nav files currently in scope in this application
        public static uint numberNavFiles
        {
            get 
            {
                return m_numberNavFiles;
            }
            set
            {
                m_numberNavFiles = value;
            }
        }

        //Number of PRN sets in this file
        public uint numberPRNBlocks
        {
            get  
            {
                return m_numberPRNBlocks;
            }
            set 
            {
                m_numberPRNBlocks = value;
            }
        }
        public double utcA0
        {
            get 
            {
                return m_utcA0;
            }
            set 
            {
                m_utcA0 = value;
            }
        }
        public double utcA1 
        {
            get 
            {
                return m_utcA1;
            }
            set
            {
                m_utcA1 = value;
            }
        }

        /// <summary>
        /// Load instance variables with matching data from the conversionInfo parameter object.
        /// </summary>
        /// <param name="conversionInfo">provides information on conversion</param>
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            // Only version 3.02 sets m_formatVersion here. Any other choice leaves whatever value
            // the field already holds.
            if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
                m_formatVersion = 3.02f;

            // The cast requires runBy to hold a string (or null); any other type throws
            // InvalidCastException.
            m_programRunBy = (string)conversionInfo.runBy;
        }

        /// <summary>
        /// Loads the RINEX navigation variables from the brimeto log file structure
        /// </summary>
        /// <param name="fileStatus">contains the a record from the brimeto file</param>
        /// <param name="conversionInfo">parameter object has config settings used for conversion</param>
        public override void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo)
        {
            // Without iono/UTC data, every field keeps its previous value: zeros on a fresh
            // instance. The header is then still written with zero parameters and without the
            // leap-second line.
            if (fileStatus.haveIonoUTC)
            {
                m_alpha0 = fileStatus.irnssAlpha0;
                m_alpha1 = fileStatus.irnssAlpha1;
                m_alpha2 = fileStatus.irnssAlpha2;
                m_alpha3 = fileStatus.irnssAlpha3;

                m_beta0 = fileStatus.irnssBeta0;
                m_beta1 = fileStatus.irnssBeta1;
                m_beta2 = fileStatus.irnssBeta2;
                m_beta3 = fileStatus.irnssBeta3;

                // Convert.ToUInt16 throws OverflowException if the source value is outside 0 to
                // 65535, for example a negative count.
                m_leapSec = Convert.ToUInt16(fileStatus.deltaTLeapSeconds);

                m_utcA0 = fileStatus.irnssA0;
                m_utcA1 = fileStatus.irnssA1;
                //IRNSS time in file
                m_irnssTime = (long)fileStatus.irnssTot;
                m_irnssWeek = (long)fileStatus.irnssWN_t;
            }

            // Runs whether or not iono/UTC data was present, so version and run-by are always
            // refreshed.
            loadConversionInfo(conversionInfo);
        }

        //  Write the header information to the file
        public void writeHeaderImage()
        {
            // The image is built only when empty. Parameters loaded after the first write do not
            // reach the header unless the image is cleared.
            if (m_rinexHeaderImage.count <= 0)
            {
                generateHeaderRecs(); //setup the header data
            }

            m_rinexHeaderImage.writeHeaderImage(m_outputStream);	// write the header data to the file
        }

        public void writePRNBlock(CirnssEphemerisEpoch eph)
        {
            // The ephemeris text is written as-is. writeHeaderImage must run first so that END OF
            // HEADER comes before any PRN block.
            m_outputStream.Write(eph.ToString());
        }
    }
}
