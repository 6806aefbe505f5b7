/*
 * Holds one GPS broadcast ephemeris. It is filled from a type 21 data record by loadRecord and
 * rendered by ToString as an eight-line navigation message record, whose header layout depends on
 * the format version passed to the constructor. loadRecord works out the clock and ephemeris
 * reference weeks, converts the clock epoch to calendar fields, multiplies angle terms by π and
 * unpacks the packed ephemeris flag word into separate fields. ToString then writes those fields
 * back in a fixed order through WriteField. A few property setters clamp out-of-range values, but
 * loadRecord assigns the fields directly and skips those checks.
 */
using System;
using System.IO;
using brimeto.datetime;
using brimeto.@file;

namespace brimeto.rinex
{
    /// <summary>
    /// GPS broadcast ephemeris, loaded from a type 21 record and written as a navigation message record.
    /// </summary>
    public class CgpsEphemeris : CrinexEphemeris
    {
        // seconds in half a GPS week
        private const int HalfWeekSeconds = 302400;
        // fit interval in hours when the fit interval flag is clear
        private const double DefaultFitInterval = 4.0;
        /// <summary>
        /// Every numeric field is written this many characters wide with this many decimal places,
        /// which keeps the columns aligned across all eight lines.
        /// </summary>
        private const int FieldWidth = 19;
        private const int DecimalPlaces = 12;

        /// <summary>
        /// Indent written before each of the seven continuation lines; only ToString assigns it, to
        /// match the header layout it chose.
        /// </summary>
        private string m_lineStart;
        private double m_bigOmega;
        private double m_bigOmegaDot;
        private double m_cic;
        private double m_cis;
        private double m_clockBias;
        private double m_clockDrift;
        private double m_clockDriftRate;
        private double m_codeOnL2;
        private double m_crc;
        private double m_crs;
        private double m_cuc;
        private double m_cus;
        private double m_deltan;
        private double m_ecc;
        private double m_fitInterval;
        private double m_formatVersion;
        /// <summary>
        /// Holds the record's week exactly as collected, while m_toeWeek may be one higher after
        /// the half-week check.
        /// </summary>
        private double m_gpsWeek;
        private double m_i0;
        private double m_idot;
        private double m_iodc;
        private double m_iode;
        private double m_lilOmega;
        private double m_m0;
        private double m_pDataFlagL2;
        private ushort m_prnID;
        protected string m_satelliteSystem;
        private double m_spare1;
        private double m_spare2;
        private double m_sqrtA;
        /// <summary>
        /// Stores the accuracy index (0 to 15), not meters; svAccuracyMeters turns it into meters
        /// through the table.
        /// </summary>
        private double m_svAccuracy;
        private double m_svHealth;
        private double m_tgd;
        private ushort m_tocDay;
        private ushort m_tocHour;
        private ushort m_tocMin;
        private ushort m_tocMonth;
        private ushort m_tocSec;
        private ushort m_tocYear;
        private double m_toe;
        private double m_toeWeek;
        /// <summary>
        /// Set to the record's towCollect value, the time of week at which the record was
        /// collected.
        /// </summary>
        private double m_transmitTime;
        private static double[] m_svAccuracyTable;

        static CgpsEphemeris()
        {
            // user range accuracy in meters for each accuracy index 0 to 15
            m_svAccuracyTable = new double[] { 2.4, 3.4, 4.85, 6.85, 9.65, 13.65, 24.0, 48.0,
                                               96.0, 192.0, 384.0, 768.0, 1536.0, 3072.0, 6144.0, 6144.0 };
        }

        /// <summary>
        /// The version is compared against 3.02 in ToString to pick between the two header layouts.
        /// </summary>
        public CgpsEphemeris(float formatVersion)
        {
            m_formatVersion = formatVersion;
        }

        /// <summary>
        /// Fit interval in hours for the given issue of data, clock.
        /// </summary>
        private static double FitIntervalHours(int iodc)
        {
            // Ranges are tested top to bottom, and an IODC that matches none of them falls through
            // to 6 hours. For example, 250 lies in 248 to 255 and gives 14, while 300 matches
            // nothing and gives 6.
            if (iodc >= 240 && iodc <= 247)
                return 8.0;
            if ((iodc >= 248 && iodc <= 255) || iodc == 496)
                return 14.0;
            if (iodc >= 497 && iodc <= 503)
                return 26.0;
            if (iodc >= 504 && iodc <= 510)
                return 50.0;
            if (iodc == 511 || (iodc >= 752 && iodc <= 756))
                return 74.0;
            if (iodc >= 757 && iodc <= 763)
                return 98.0;
            if ((iodc >= 764 && iodc <= 767) || (iodc >= 1008 && iodc <= 1010))
                return 122.0;
            if (iodc >= 1011 && iodc <= 1020)
                return 146.0;
            return 6.0;
        }

        public override bool loadRecord(CdatRecord datRecord)
        {
            // The exact runtime type comparison also rejects subclasses of CdatType21, and a
            // rejected record leaves every field unchanged.
            if (datRecord.GetType() != typeof(CdatType21))
                return false;

            CdatType21 record = (CdatType21)datRecord;

            m_satelliteSystem = "G";
            m_prnID = record.prn;

            // time of clock, in the week the record was collected unless it lies half a week or more ahead
            GPSTime clockTime = new GPSTime();
            clockTime.secondsOfWeek = record.toc;
            // A toc far behind the collection time must belong to the next week. Example: toc 10
            // and towCollect 604700 differ by 604690, which is at least 302400, so week + 1 is
            // used. A toc slightly ahead of towCollect gives a negative difference and keeps the
            // same week.
            clockTime.gpsWeek = record.towCollect - record.toc < HalfWeekSeconds ? record.week : record.week + 1;
            // The week and seconds pair is turned into calendar fields, so the header carries a
            // civil date rather than a week and second count.
            YMDHMS clockDate = new CdateTime(clockTime).getYMDHMS();

            m_tocYear = Convert.ToUInt16(clockDate.year);
            m_tocMonth = Convert.ToUInt16(clockDate.month);
            m_tocDay = Convert.ToUInt16(clockDate.day);
            m_tocHour = Convert.ToUInt16(clockDate.hour);
            m_tocMin = Convert.ToUInt16(clockDate.min);
            m_tocSec = Convert.ToUInt16(clockDate.sec);

            m_clockBias = record.af0;
            m_clockDrift = record.af1;
            m_clockDriftRate = record.af2;
            m_iode = record.iode;
            m_crs = record.crs;
            // Multiplying by π converts a value in semicircles to radians; crs, crc, ecc, sqrtA,
            // toe and the clock terms are copied without scaling.
            m_deltan = record.deltan * Math.PI;
            m_m0 = record.msub0 * Math.PI;
            m_cuc = record.cucSC * Math.PI;
            m_ecc = record.eccent;
            m_cus = record.cusSC * Math.PI;
            m_sqrtA = record.sqrta;
            m_toe = record.toe;
            // The same half-week rule decides the week of toe independently of toc, so the two
            // reference weeks can differ.
            m_toeWeek = record.towCollect - record.toe < HalfWeekSeconds ? record.week : record.week + 1;
            m_cic = record.cicSC * Math.PI;
            m_bigOmega = record.bigomega0 * Math.PI;
            m_cis = record.cisSC * Math.PI;
            m_i0 = record.isub0 * Math.PI;
            m_crc = record.crc;
            m_lilOmega = record.lilomega * Math.PI;
            m_bigOmegaDot = record.bigomegaDot * Math.PI;
            m_idot = record.idot * Math.PI;
            // Flag word layout as read here: bit 0 is the L2 P data flag, bits 1 to 2 the code on
            // L2, bits 4 to 9 health, bit 10 the fit interval flag and bits 11 to 14 the accuracy
            // index. Example: flags 5123 gives P flag 1, code 1, health 0, fit flag 1 and accuracy
            // index 2.
            m_codeOnL2 = Convert.ToDouble((record.ephemerisFlags >> 1) & 3);
            m_gpsWeek = record.week;
            m_pDataFlagL2 = Convert.ToDouble(record.ephemerisFlags & 1);
            m_svAccuracy = Convert.ToDouble((record.ephemerisFlags >> 11) & 15);
            m_svHealth = Convert.ToDouble((record.ephemerisFlags >> 4) & 63);
            m_tgd = record.tGD;
            m_iodc = record.iodc;
            m_transmitTime = record.towCollect;
            // The default is set first so a clear fit interval flag leaves 4 hours; only a set
            // flag replaces it with the IODC-based value below.
            m_fitInterval = DefaultFitInterval;
            m_spare1 = 0.0;
            m_spare2 = 0.0;

            int fitIntervalFlag = (record.ephemerisFlags >> 10) & 1;
            if (fitIntervalFlag > 0)
                m_fitInterval = FitIntervalHours(Convert.ToInt32(record.iodc));

            return true;
        }

        private static void WriteField(TextWriter writer, double value)
        {
            // Hands the value, width and decimal places to fortranDFormat and writes whatever
            // string it returns without any separator, so spacing comes entirely from the fixed
            // width.
            writer.Write(fortranDFormat(value, FieldWidth, DecimalPlaces));
        }

        public override string ToString()
        {
            // Building on m_provider makes number formatting follow that provider instead of the
            // current thread culture.
            StringWriter writer = new StringWriter(m_provider);

            // Versions below 3.02 get a PRN without a system letter, a two-digit year and a
            // three-space indent; later versions get the letter, a four-digit year and a
            // four-space indent.
            if (m_formatVersion < 3.02f)
            {
                m_lineStart = "   ";
                // PRN 5 is written as " 5", right-aligned in two characters.
                writer.Write("{0,2:D}", m_prnID);
                // Only the last two digits of the year are kept, so 2019 becomes "19". A
                // placeholder year of 9999 set through tocYear would print as "99".
                writer.Write(" {0,2:D2}", m_tocYear % 100);
                writer.Write(" {0,2:D2}", m_tocMonth);
                writer.Write(" {0,2:D2}", m_tocDay);
                writer.Write(" {0,2:D2}", m_tocHour);
                writer.Write(" {0,2:D2}", m_tocMin);
                // Whole seconds are printed with one decimal, so 30 becomes "30.0" padded to four
                // characters.
                writer.Write(" {0,4:F1}", m_tocSec);
            }
            else
            {
                m_lineStart = "    ";
                writer.Write("{0}", m_satelliteSystem);
                // Zero padding joins the letter and number, so PRN 5 becomes "G05".
                writer.Write("{0:D2}", m_prnID);
                writer.Write(" {0:D4}", m_tocYear);
                writer.Write(" {0,2:D2}", m_tocMonth);
                writer.Write(" {0,2:D2}", m_tocDay);
                writer.Write(" {0,2:D2}", m_tocHour);
                writer.Write(" {0,2:D2}", m_tocMin);
                writer.Write(" {0,2:D2}", m_tocSec);
            }

            // The header line carries only three numeric fields; each continuation line below
            // carries four.
            WriteField(writer, m_clockBias);
            WriteField(writer, m_clockDrift);
            WriteField(writer, m_clockDriftRate);
            writer.WriteLine();

            writer.Write(m_lineStart);
            WriteField(writer, m_iode);
            WriteField(writer, m_crs);
            WriteField(writer, m_deltan);
            WriteField(writer, m_m0);
            writer.WriteLine();

            writer.Write(m_lineStart);
            WriteField(writer, m_cuc);
            WriteField(writer, m_ecc);
            WriteField(writer, m_cus);
            WriteField(writer, m_sqrtA);
            writer.WriteLine();

            writer.Write(m_lineStart);
            WriteField(writer, m_toe);
            WriteField(writer, m_cic);
            WriteField(writer, m_bigOmega);
            WriteField(writer, m_cis);
            writer.WriteLine();

            writer.Write(m_lineStart);
            WriteField(writer, m_i0);
            WriteField(writer, m_crc);
            WriteField(writer, m_lilOmega);
            WriteField(writer, m_bigOmegaDot);
            writer.WriteLine();

            writer.Write(m_lineStart);
            WriteField(writer, m_idot);
            WriteField(writer, m_codeOnL2);
            WriteField(writer, m_toeWeek);
            WriteField(writer, m_pDataFlagL2);
            writer.WriteLine();

            writer.Write(m_lineStart);
            // The accuracy is written in meters from the table, not as the stored index; index 2
            // prints 4.85.
            WriteField(writer, svAccuracyMeters);
            WriteField(writer, m_svHealth);
            WriteField(writer, m_tgd);
            WriteField(writer, m_iodc);
            writer.WriteLine();

            writer.Write(m_lineStart);
            WriteField(writer, m_transmitTime);
            // Holds 4 unless loadRecord found the fit interval flag set, in which case it holds
            // the IODC-based hours.
            WriteField(writer, m_fitInterval);
            WriteField(writer, m_spare1);
            WriteField(writer, m_spare2);
            writer.WriteLine();

            return writer.ToString();
        }

        public double bigOmega
        {
            get { return m_bigOmega; }
            set { m_bigOmega = value; }
        }

        public double bigOmegaDot
        {
            get { return m_bigOmegaDot; }
            set { m_bigOmegaDot = value; }
        }

        public double cic
        {
            get { return m_cic; }
            set { m_cic = value; }
        }

        public double cis
        {
            get { return m_cis; }
            set { m_cis = value; }
        }

        public double clockBias
        {
            get { return m_clockBias; }
            set { m_clockBias = value; }
        }

        public double clockDrift
        {
            get { return m_clockDrift; }
            set { m_clockDrift = value; }
        }

        public double clockDriftRate
        {
            get { return m_clockDriftRate; }
            set { m_clockDriftRate = value; }
        }

        public double codeOnL2
        {
            get { return m_codeOnL2; }
            set { m_codeOnL2 = value; }
        }

        public double crc
        {
            get { return m_crc; }
            set { m_crc = value; }
        }

        public double crs
        {
            get { return m_crs; }
            set { m_crs = value; }
        }

        public double cuc
        {
            get { return m_cuc; }
            set { m_cuc = value; }
        }

        public double cus
        {
            get { return m_cus; }
            set { m_cus = value; }
        }

        public double deltan
        {
            get { return m_deltan; }
            set { m_deltan = value; }
        }

        public double ecc
        {
            get { return m_ecc; }
            set { m_ecc = value; }
        }

        public double fitInterval
        {
            get { return m_fitInterval; }
            set { m_fitInterval = value; }
        }

        public double formatVersion
        {
            get { return m_formatVersion; }
            set { m_formatVersion = value; }
        }

        public double gpsWeek
        {
            get { return m_gpsWeek; }
            set { m_gpsWeek = value; }
        }

        public double i0
        {
            get { return m_i0; }
            set { m_i0 = value; }
        }

        public double idot
        {
            get { return m_idot; }
            set { m_idot = value; }
        }

        public double iodc
        {
            get { return m_iodc; }
            set { m_iodc = value; }
        }

        public double iode
        {
            get { return m_iode; }
            set { m_iode = value; }
        }

        public double lilOmega
        {
            get { return m_lilOmega; }
            set { m_lilOmega = value; }
        }

        public double m0
        {
            get { return m_m0; }
            set { m_m0 = value; }
        }

        public double pDataFlagL2
        {
            get { return m_pDataFlagL2; }
            set { m_pDataFlagL2 = value; }
        }

        public ushort prnID
        {
            get { return m_prnID; }
            set
            {
                // PRN values above 32 are stored as 0 rather than being rejected, while 0 itself
                // passes through unchanged.
                if (value > 32)
                    m_prnID = 0;
                else
                    m_prnID = value;
            }
        }

        public double spare1
        {
            get { return m_spare1; }
            set { m_spare1 = value; }
        }

        public double spare2
        {
            get { return m_spare2; }
            set { m_spare2 = value; }
        }

        public double sqrtA
        {
            get { return m_sqrtA; }
            set { m_sqrtA = value; }
        }

        public double svAccuracy
        {
            get { return m_svAccuracy; }
            set { m_svAccuracy = value; }
        }

        public double svAccuracyMeters
        {
            // The stored index selects a table entry, so it must be between 0 and 15; the four-bit
            // mask in loadRecord always produces a value in that range.
            get { return m_svAccuracyTable[Convert.ToUInt32(m_svAccuracy)]; }
            // Stores whatever index accuracyIndex returns for the given meters, so reading the
            // property back gives that index's table value rather than the exact input.
            set { m_svAccuracy = accuracyIndex(m_svAccuracyTable, value); }
        }

        public double svHealth
        {
            get { return m_svHealth; }
            set { m_svHealth = value; }
        }

        public double tgd
        {
            get { return m_tgd; }
            set { m_tgd = value; }
        }

        public ushort tocDay
        {
            get { return m_tocDay; }
            set
            {
                // Days outside 1 to 31 become 1. There is no per-month check, so 31 is accepted
                // for any month.
                if (value < 1 || value > 31)
                    m_tocDay = 1;
                else
                    m_tocDay = value;
            }
        }

        public ushort tocHour
        {
            get { return m_tocHour; }
            set
            {
                // Hours of 24 or more are stored as 0.
                if (value >= 24)
                    m_tocHour = 0;
                else
                    m_tocHour = value;
            }
        }

        public ushort tocMin
        {
            get { return m_tocMin; }
            set
            {
                // Minutes of 60 or more are stored as 0.
                if (value >= 60)
                    m_tocMin = 0;
                else
                    m_tocMin = value;
            }
        }

        public ushort tocMonth
        {
            get { return m_tocMonth; }
            set
            {
                // Months outside 1 to 12 become 1.
                if (value < 1 || value > 12)
                    m_tocMonth = 1;
                else
                    m_tocMonth = value;
            }
        }

        public ushort tocSec
        {
            get { return m_tocSec; }
            set
            {
                // Seconds below 60 are kept and anything else becomes 0, the same rule as tocMin
                // with the branches written the other way round.
                if (value < 60)
                    m_tocSec = value;
                else
                    m_tocSec = 0;
            }
        }

        public ushort tocYear
        {
            get { return m_tocYear; }
            set
            {
                // Years outside 1980 to 2079 are stored as the placeholder 9999 rather than being
                // clamped to the nearest bound.
                if (value < 1980 || value > 2079)
                    m_tocYear = 9999;
                else
                    m_tocYear = value;
            }
        }

        public double toe
        {
            get { return m_toe; }
            set { m_toe = value; }
        }

        public double toeWeek
        {
            get { return m_toeWeek; }
            set { m_toeWeek = value; }
        }

        public double transmitTime
        {
            get { return m_transmitTime; }
            set { m_transmitTime = value; }
        }
    }
}
