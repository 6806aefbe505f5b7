using System;
using brimeto.file;

namespace brimeto.rinex
{
    /// <summary>
    /// RINEX navigation file for QZSS ephemerides.
    /// </summary>
    public class CqzssNavFile : CrinexFile
    {
        private double m_alpha0;
        private double m_alpha1;
        private double m_alpha2;
        private double m_alpha3;
        private double m_beta0;
        private double m_beta1;
        private double m_beta2;
        private double m_beta3;

        private CrecStruct[] m_headerRecs;
        private ushort m_leapSec;
        private static uint m_numberNavFiles = 0;
        private uint m_numberPRNBlocks;
        private long m_Tot;
        private double m_utcA0;
        private double m_utcA1;
        private long m_WN_t;

        public CqzssNavFile(string path, System.IO.FileMode mode) : base(path, mode)
        {
            m_headerRecs = new CrecStruct[constants.maxQzssNavHeaderRecTypes];
            initHeaderRecs();
            m_numberNavFiles++;
        }

        /// <summary>
        /// The static file count is decremented when an instance is finalized; the count is shared
        /// by all instances.
        /// </summary>
        ~CqzssNavFile()
        {
            m_numberNavFiles--;
        }

        /// <summary>
        /// Rebuilds the header from scratch; clearing first keeps a second call from appending a
        /// duplicate set of records after the first.
        /// </summary>
        protected void generateHeaderRecs()
        {
            // Discard any records already in the header image
            if (rinexHeaderImage.count > 0)
            {
                rinexHeaderImage.clear();
            }

            fillHeaderImage();
        }

        /// <summary>
        /// Records are appended in RINEX header order: version, program, comment, ionosphere alpha,
        /// ionosphere beta, time correction, optional leap seconds, then end of header. The end
        /// record must stay last.
        /// </summary>
        private void fillHeaderImage()
        {
            CheaderRecord versionRec, pgmRunByRec, commentRec, ionAlphaRec, ionBetaRec,
                deltaUTCRec, leapSecRec, endHeaderRec;

            m_rinexFileType = rinexProperties.CNavT;
            m_satSystem = rinexProperties.QZSS;
            // These three overwrite the IDs set in initHeaderRecs, so the alpha, beta and UTC
            // records are labelled here rather than there; this runs on every header build, so
            // those earlier IDs never reach the output.
            m_headerRecs[3].recID = rinexProperties.IONOSPHERERECORD;
            m_headerRecs[4].recID = rinexProperties.IONOSPHERERECORD;
            m_headerRecs[5].recID = rinexProperties.TIMESYSTEMCORR;

            // first Version/type rec
            versionRec = new CheaderRecord();
            versionRec.label = m_headerRecs[0].recID;
            versionRec.first60 =
                string.Format(CrinexFile.m_provider,
                rinexProperties.hdr1Format, m_formatVersion,
                m_rinexFileType, m_satSystem);
            rinexHeaderImage.appendRecord(versionRec);

            // then Pgm/Run rec
            pgmRunByRec = new CheaderRecord();
            pgmRunByRec.label = m_headerRecs[1].recID;
            pgmRunByRec.first60 =
                string.Format(CrinexFile.m_provider,
                rinexProperties.hdr2Format,
                m_rinexProgram, m_programRunBy, m_dateFileCreated);
            rinexHeaderImage.appendRecord(pgmRunByRec);

            // write to bottom line
            commentRec = new CheaderRecord();
            commentRec.label = m_headerRecs[2].recID;
            // A 59-dash line fills the comment record's text field as a visual separator.
            commentRec.first60 = new string('-', 59);
            rinexHeaderImage.appendRecord(commentRec);

            // ion a0-a3
            ionAlphaRec = new CheaderRecord();
            ionAlphaRec.label = m_headerRecs[3].recID;
            ionAlphaRec.first60 =
                string.Format(CrinexFile.m_provider,
                rinexProperties.ionAlphaFormat,
                fortranDFormat(m_alpha0, 12, 4),
                fortranDFormat(m_alpha1, 12, 4),
                fortranDFormat(m_alpha2, 12, 4),
                fortranDFormat(m_alpha3, 12, 4));
            rinexHeaderImage.appendRecord(ionAlphaRec);

            // ion b0-b3
            ionBetaRec = new CheaderRecord();
            ionBetaRec.label = m_headerRecs[4].recID;
            ionBetaRec.first60 =
                string.Format(CrinexFile.m_provider,
                rinexProperties.ionBetaFormat,
                fortranDFormat(m_beta0, 12, 4),
                fortranDFormat(m_beta1, 12, 4),
                fortranDFormat(m_beta2, 12, 4),
                fortranDFormat(m_beta3, 12, 4));
            rinexHeaderImage.appendRecord(ionBetaRec);

            // Delta UTC A0A1 and Tot, WN
            deltaUTCRec = new CheaderRecord();
            deltaUTCRec.label = m_headerRecs[5].recID;
            deltaUTCRec.first60 =
                string.Format(CrinexFile.m_provider,
                rinexProperties.deltaUTCFormat,
                fortranDFormat(m_utcA0, 17, 10),
                fortranDFormat(m_utcA1, 16, 9),
                m_Tot, m_WN_t);
            rinexHeaderImage.appendRecord(deltaUTCRec);

            // A leap-second value of 9999 leaves the LEAP SECONDS record out of the header
            // entirely; every other value, including 0, writes it.
            if (m_leapSec != 9999)
            {
                // leap sec
                leapSecRec = new CheaderRecord();
                leapSecRec.label = m_headerRecs[6].recID;
                leapSecRec.first60 =
                    string.Format(CrinexFile.m_provider,
                    rinexProperties.leapSecFormat,
                    m_leapSec);
                rinexHeaderImage.appendRecord(leapSecRec);
            }

            // header ending record
            endHeaderRec = new CheaderRecord();
            endHeaderRec.label = m_headerRecs[7].recID;
            endHeaderRec.first60 =
                string.Format(CrinexFile.m_provider,
                rinexProperties.endHeaderFormat,
                rinexProperties.endHeaderText);
            rinexHeaderImage.appendRecord(endHeaderRec);
        }

        /// <summary>
        /// Fills all eight slots of m_headerRecs, so the array must already hold at least eight
        /// elements; each slot index matches a recType value.
        /// </summary>
        private void initHeaderRecs()
        {
            m_satSystem = Convert.ToString(svCode.QZSS) + rinexProperties.SATSYSTEMISS;

            // Slots are created fresh here; fillHeaderImage dereferences indices 0 to 7 and would
            // fail on any slot left null.
            for (int i = 0; i < 8; i++)
            {
                m_headerRecs[i] = new CrecStruct();
            }

            m_headerRecs[0].recID = rinexProperties.RINEXVERSIONTYPE;
            m_headerRecs[0].required = true;

            m_headerRecs[1].recID = rinexProperties.PGMRUNBY;
            m_headerRecs[1].required = true;

            m_headerRecs[2].recID = rinexProperties.COMMENT;
            m_headerRecs[2].required = false;

            m_headerRecs[3].recID = rinexProperties.IONOSPHERECOPPA;
            m_headerRecs[3].required = false;

            m_headerRecs[4].recID = rinexProperties.IONOSPHERELAMBDA;
            m_headerRecs[4].required = false;

            m_headerRecs[5].recID = rinexProperties.TOTIonoRecord;
            m_headerRecs[5].required = false;

            // This second assignment to index 5 replaces the ID set just above, so only this one
            // survives, until fillHeaderImage overwrites it again.
            m_headerRecs[5].recID = rinexProperties.DELTAUTCCOPPAA0A1;
            m_headerRecs[5].required = false;

            m_headerRecs[6].recID = rinexProperties.LEAPSECONDS;
            m_headerRecs[6].required = false;

            m_headerRecs[7].recID = rinexProperties.ENDOFHEADER;
            m_headerRecs[7].required = true;
        }

        /// <summary>
        /// Takes the run-by name from the conversion info and, for RINEX 3.02
        /// output, sets the format version to 3.02.
        /// </summary>
        /// <param name="conversionInfo"></param>
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            m_programRunBy = conversionInfo.runBy;
            // Any other requested version leaves m_formatVersion unchanged.
            if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
                m_formatVersion = 3.02f;
        }

        /// <summary>
        /// Copies the QZSS ionosphere and UTC parameters and the leap seconds from the
        /// file status when it holds them, then loads the conversion info.
        /// </summary>
        /// <param name="fileStatus"></param>
        /// <param name="conversionInfo"></param>
        public override void loadStatusInfo(brimeto.file.CfileStatus fileStatus, CfileConversionInfo conversionInfo)
        {
            // Without iono/UTC data in the status, every header value keeps whatever it held
            // before, which for a new object is 0 for the doubles and 0 for the leap seconds, so
            // the leap-second record is still written.
            if (fileStatus.haveIonoUTC)
            {
                m_alpha0 = fileStatus.qzssAlpha0;
                m_alpha1 = fileStatus.qzssAlpha1;
                m_alpha2 = fileStatus.qzssAlpha2;
                m_alpha3 = fileStatus.qzssAlpha3;
                m_beta0 = fileStatus.qzssBeta0;
                m_beta1 = fileStatus.qzssBeta1;
                m_beta2 = fileStatus.qzssBeta2;
                m_beta3 = fileStatus.qzssBeta3;
                // Convert.ToUInt16 throws OverflowException when the status holds a negative value
                // or one above 65535.
                m_leapSec = Convert.ToUInt16(fileStatus.deltaTLeapSeconds);
                m_utcA0 = fileStatus.qzssA0;
                m_utcA1 = fileStatus.qzssA1;
                m_Tot = fileStatus.qzssTot;
                m_WN_t = fileStatus.qzssWN_t;
            }

            // Conversion info is loaded even when no iono/UTC data is present, so the run-by name
            // and version are always taken.
            loadConversionInfo(conversionInfo);
        }

        /// <summary>
        /// Writes the header image to the output stream, generating the header
        /// records first when the image is empty.
        /// </summary>
        public void writeHeaderImage()
        {
            // The header is generated only once; after that the existing image is written as is,
            // so changes to alpha, beta or UTC values made later do not reach it unless
            // generateHeaderRecs is called again.
            if (m_rinexHeaderImage.count == 0)
            {
                generateHeaderRecs();
            }
            m_rinexHeaderImage.writeHeaderImage(m_outputStream);
        }

        /// <summary>
        /// Writes one ephemeris epoch to the output stream.
        /// </summary>
        /// <param name="eph"></param>
        public void writePRNBlock(CqzssEphemerisEpoch eph)
        {
            // Each epoch writes its own text form; no separator or line end is added here.
            m_outputStream.Write(eph.ToString());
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

        /// <summary>
        /// Exposes the array itself, so callers that change its elements change the records this
        /// instance uses.
        /// </summary>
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

        /// <summary>
        /// Static and settable, so any caller can reset the count that the finalizer decrements;
        /// being unsigned, a decrement at 0 wraps to uint.MaxValue.
        /// </summary>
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
        /// Header record types, in the order of the header records.
        /// </summary>
        public enum recType : int
        {
            versionRec = 0,
            pgmRunByRec = 1,
            commentRec = 2,
            ionAlphaRec = 3,
            ionBetaRec = 4,
            deltaUTCRec = 5,
            leapSecRec = 6,
            endHeaderRec = 7,
        }
    }

    /// <summary>
    /// Header labels and formats of the QZSS navigation file; the labels and formats are those
    /// of the other navigation writers.
    /// </summary>
    public static class rinexProperties
    {
        public const string CNavT = "N";
        public const string QZSS = "J (QZSS)";
        public const string SATSYSTEMISS = " NAVIGATION DATA";
        public const string RINEXVERSIONTYPE = "RINEX VERSION / TYPE";
        public const string PGMRUNBY = "PGM / RUN BY / DATE";
        public const string COMMENT = "COMMENT";
        public const string IONOSPHERECOPPA = "ION ALPHA";
        public const string IONOSPHERELAMBDA = "ION BETA";
        public const string TOTIonoRecord = "DELTA-UTC: A0,A1,T,W";
        public const string DELTAUTCCOPPAA0A1 = "DELTA-UTC: A0,A1,T,W";
        public const string LEAPSECONDS = "LEAP SECONDS";
        public const string ENDOFHEADER = "END OF HEADER";
        public const string IONOSPHERERECORD = "IONOSPHERIC CORR";
        public const string TIMESYSTEMCORR = "TIME SYSTEM CORR";
        public const string hdr1Format = "{0,9:f2}           {1,-20}{2,-20}";
        public const string hdr2Format = "{0,-20:s}{1,-20:s}{2,-20:s}";
        public const string ionAlphaFormat = "QZSA {0}{1}{2}{3}";
        public const string ionBetaFormat = "QZSB {0}{1}{2}{3}";
        public const string deltaUTCFormat = "QZUT {0}{1}{2,7}{3,5}";
        public const string leapSecFormat = "{0,6}";
        public const string endHeaderFormat = "{0,-60}";
        public const string endHeaderText = "";
    }
}
