/*
 * Holds one satellite's broadcast ephemeris, using the system letter "I". loadRecord fills it from
 * a binary CdatType28_13 record and ToString writes it out as a RINEX navigation block. loadRecord
 * works out which week the clock epoch falls in and turns that epoch into calendar fields. It also
 * multiplies the angular terms by π and unpacks a packed flags word into health, accuracy index,
 * L2 code and fit-interval values. ToString reads everything back through the properties and
 * writes eight lines, picking a 2.x or 3.x first-line layout from the format version given to the
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using brimeto.@file;
using brimeto.datetime;

namespace brimeto.rinex
{
    /// <summary>
    /// Every field starts at zero, so an epoch that never went through loadRecord still prints,
    /// with month, day and year shown as zero rather than the 1, 1 and 9999 their setters would
    /// force.
    /// </summary>
    public class CirnssEphemerisEpoch : CrinexEphemeris
    {
        /// <summary>
        /// ToString sets this to three or four spaces on each call before writing the continuation
        /// lines, so between calls it only reflects the last layout produced.
        /// </summary>
        private string m_lineIndent;
        /// <summary>
        /// System letter written before the satellite number in the 3.x layout; loadRecord sets it
        /// to the same value it starts with.
        /// </summary>
        private string m_prnString = "I";
        /// <summary>
        /// Held as a double but set from a float; the 0.0 left by the parameterless constructor
        /// makes ToString use the 2.x layout.
        /// </summary>
        private double m_formatVersion = 0.0;

        // user range accuracy in metres for each accuracy index 0 to 15
        private static double[] svAccuracyTable = { 2.4, 3.4, 4.85, 6.85, 9.65, 13.65, 24.0, 48.0,
                                                    96.0, 192.0, 384.0, 768.0, 1536.0, 3072.0, 6144.0, 6144.0 };

        //
        // coefficients needed to calculate satellite position
        //
        private double m_bigOmega = 0.0;
        private double m_bigOmegaDot = 0.0;
        private double m_cic = 0.0;
        private double m_cis = 0.0;
        private double m_clockBias = 0.0;
        private double m_clockDrift = 0.0;
        private double m_clockDriftRate = 0.0;
        private double m_codeOnL2 = 0.0;
        private double m_crc = 0.0;
        private double m_crs = 0.0;
        private double m_cuc = 0.0;
        private double m_cus = 0.0;
        private double m_deltan = 0.0;
        private double m_ecc = 0.0;
        private double m_fitInterval = 0.0;
        private double m_gpsWeek = 0.0;
        private double m_i0 = 0.0;
        private double m_idot = 0.0;
        private double m_iodc = 0.0;
        private double m_iode = 0.0;
        private double m_lilOmega = 0.0;
        private double m_m0 = 0.0;
        private double m_pDataFlagL2 = 0.0;
        private ushort m_prnID = 0;
        private double m_spare1 = 0.0;
        private double m_spare2 = 0.0;
        private double m_sqrtA = 0.0;
        /// <summary>
        /// Holds the accuracy index, not metres; svAccuracyMeters uses it as an index into
        /// svAccuracyTable, so it must stay within 0..15 for that getter to work.
        /// </summary>
        private double m_svAccuracy = 0.0;
        private double m_svHealth = 0.0;
        private double m_tgd = 0.0;
        private ushort m_tocDay = 0;
        private ushort m_tocHour = 0;
        private ushort m_tocMin = 0;
        private ushort m_tocMonth = 0;
        private ushort m_tocSec = 0;
        private ushort m_tocYear = 0;
        private double m_toe = 0.0;
        private double m_toeWeek = 0.0;
        private double m_transmitTime = 0.0;

        /// <summary>
        /// Stores the version that ToString compares with 3.02f; passing 3.02f itself selects the
        /// 3.x layout, because both sides of that comparison widen the same float value to double.
        /// </summary>
        public CirnssEphemerisEpoch(float formatVersion)
        {
            m_formatVersion = formatVersion;
        }

        /// <summary>
        /// Leaves the format version at 0.0, so ToString writes the 2.x layout.
        /// </summary>
        public CirnssEphemerisEpoch()
        {
        }

        //
        // properties
        //

        public double bigOmega
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_bigOmega; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_bigOmega = value; }
        }
        public double bigOmegaDot
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_bigOmegaDot; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_bigOmegaDot = value; }
        }
        public double cic
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_cic; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_cic = value; }
        }
        public double cis
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_cis; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_cis = value; }
        }
        public double clockBias
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_clockBias; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_clockBias = value; }
        }
        public double clockDrift
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_clockDrift; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_clockDrift = value; }
        }
        public double clockDriftRate
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_clockDriftRate; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_clockDriftRate = value; }
        }
        public double codeOnL2
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_codeOnL2; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_codeOnL2 = value; }
        }
        public double crc
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_crc; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_crc = value; }
        }
        public double crs
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_crs; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_crs = value; }
        }
        public double cuc
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_cuc; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_cuc = value; }
        }
        public double cus
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_cus; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_cus = value; }
        }
        public double deltan
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_deltan; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_deltan = value; }
        }
        public double ecc
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_ecc; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_ecc = value; }
        }
        public double fitInterval
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_fitInterval; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_fitInterval = value; }
        }
        public double gpsWeek
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_gpsWeek; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_gpsWeek = value; }
        }
        public double i0
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_i0; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_i0 = value; }
        }
        public double idot
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_idot; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_idot = value; }
        }
        public double iodc
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_iodc; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_iodc = value; }
        }
        public double iode
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_iode; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_iode = value; }
        }
        public double lilOmega
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_lilOmega; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_lilOmega = value; }
        }
        public double m0
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_m0; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_m0 = value; }
        }
        public double pDataFlagL2
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_pDataFlagL2; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_pDataFlagL2 = value; }
        }

        public ushort prnID
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_prnID; }

            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // Numbers 0 to 32 are kept and anything larger is stored as 0 rather than raising
                // an error; loadRecord writes m_prnID directly, so loaded records skip this check.
                if (value <= 32) // this is 1-based
                {
                    m_prnID = value;
                }
                else
                {
                    m_prnID = 0;
                }
            }
        }

        public double spare1
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_spare1; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_spare1 = value; }
        }
        public double spare2
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_spare2; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_spare2 = value; }
        }
        public double sqrtA
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_sqrtA; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_sqrtA = value; }
        }
        public double svAccuracy
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_svAccuracy; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_svAccuracy = value; }
        }
        public double svAccuracyMeters
        {
            
            // Convert.ToUInt32 rounds the stored index to a whole number, e.g. 3.0 gives 6.85 m; a
            // negative index throws OverflowException and one above 15 throws
            // IndexOutOfRangeException.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return svAccuracyTable[Convert.ToUInt32(m_svAccuracy)]; }
            
            // The setter stores the index of the metres given, so reading the property back goes
            // through the table again.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_svAccuracy = accuracyIndex(svAccuracyTable, value); }
        }
        public double svHealth
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_svHealth; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_svHealth = value; }
        }
        public double tgd
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tgd; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_tgd = value; }
        }

        public ushort tocDay
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tocDay; }

            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // Days outside 1..31 become 1; the check ignores the month, so 31 is accepted for
                // any month.
                if (value >= 1 && value <= 31)  // this is 1-based
                {
                    m_tocDay = value;
                }
                else
                {
                    m_tocDay = 1;
                }
            }
        }

        public ushort tocHour
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tocHour; }

            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // Hours of 24 or more are replaced by 0 instead of being rejected.
                if (value < 24)
                {
                    m_tocHour = value;
                }
                else
                {
                    m_tocHour = 0;
                }
            }
        }

        public ushort tocMin
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tocMin; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
			// Minutes of 60 or more are replaced by 0.
			if (value < 60)
            {
                m_tocMin = value;
            }
				else
            {
                m_tocMin = 0;
            }
        }
        }

        public ushort tocMonth
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tocMonth; }

            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // Months outside 1..12 become 1.
                if (value <= 12 && value >= 1)
                {
                    m_tocMonth = value;
                }
                else
                {
                    m_tocMonth = 1;
                }
            }
        }

        public ushort tocSec
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tocSec; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // Values of 60 or more become 0, so a seconds value of 60 cannot be stored through
                // this setter.
                if (value < 60)
            {
                m_tocSec = value;
            }
                else
                {
                    m_tocSec = 0;
                }
        }
        }

        public ushort tocYear
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_tocYear; }

                
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // Years outside 1980..2079 are replaced by 9999, which ToString prints as 99 in
                // the 2.x layout and 9999 in the 3.x layout.
                if ((value >= 1980) && (value <= 2079))
                {
                    m_tocYear = value;
                }
                else
                {
                    m_tocYear = 9999;
                }
            }
        }
        public double toe
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_toe; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_toe = value; }
        }
        public double toeWeek
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_toeWeek; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_toeWeek = value; }
        }
        public double transmitTime
        {
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return m_transmitTime; }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set { m_transmitTime = value; }
        }

        // curve fit interval in hours, derived from the IODC
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
private static double fitIntervalHours(int iodc)
        {
            // Ranges are tested in order and none overlap, so at most one matches. Example: IODC
            // 250 falls in 248..255 and gives 12, IODC 1015 gives 146, and an IODC in no range,
            // such as 0 or 600, falls through to 6.
            if (iodc >= 240 && iodc <= 247)
            {
                return 8;
            }
            // The single values 496 and 511 are matched beside ranges that are not next to them,
            // so each must be tested explicitly.
            if ((iodc >= 248 && iodc <= 255) || iodc == 496)
            {
                return 12;
            }
            if (iodc >= 497 && iodc <= 503)
            {
                return 26;
            }
            if (iodc >= 504 && iodc <= 510)
            {
                return 50;
            }
            if (iodc == 511 || (iodc >= 752 && iodc <= 756))
            {
                return 74;
            }
            if (iodc >= 757 && iodc <= 763)
            {
                return 98;
            }
            if ((iodc >= 764 && iodc <= 767) || (iodc >= 1008 && iodc <= 1010))
            {
                return 122;
            }
            if (iodc >= 1011 && iodc <= 1020)
            {
                return 146;
            }
            return 6;
        }

        #region CrinexEphemeris Members

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public override bool loadRecord(CdatRecord datRecord)
        {
            // Only a record whose runtime type is exactly CdatType28_13 is accepted, since
            // GetType().Equals rejects subclasses; any other record returns false and leaves every
            // field unchanged.
            if (datRecord.GetType().Equals(typeof(CdatType28_13)))
            {
                CdatType28_13 cirnssRecord;
                cirnssRecord = (CdatType28_13)datRecord;

                this.m_prnString = "I";
                // Assigned straight to the field, so the prnID setter and its 0..32 check are
                // bypassed.
                this.m_prnID = cirnssRecord.satelliteID;

                // The clock epoch is built from toc as seconds of week, plus a week number that
                // may be advanced just below.
                GPSTime gpsTime = new GPSTime();
                gpsTime.secondsOfWeek = cirnssRecord.toc;

                // If the transmit time is at least half a week (302400 s) past toc, toc is taken
                // to lie in the next week. Example: week 2000, tow 600000, toc 100 gives a
                // difference of 599900, so the epoch uses week 2001.
                if (((long)cirnssRecord.tow - cirnssRecord.toc) >= 302400)
                {
                    gpsTime.gpsWeek = cirnssRecord.week + 1;
                }
                else
                {
                    gpsTime.gpsWeek = cirnssRecord.week;
                }

                // Turns week and seconds into calendar fields; the direct field writes below skip
                // the toc setters' range checks, and each Convert.ToUInt16 throws
                // OverflowException for a value outside 0..65535.
                YMDHMS toc = new CdateTime(gpsTime).getYMDHMS();

                this.m_tocYear  = Convert.ToUInt16(toc.year);
                this.m_tocMonth = Convert.ToUInt16(toc.month);
                this.m_tocDay = Convert.ToUInt16(toc.day);
                this.m_tocHour  = Convert.ToUInt16(toc.hour);
                this.m_tocMin   = Convert.ToUInt16(toc.min);
                this.m_tocSec   = Convert.ToUInt16(toc.sec);

                this.clockBias      = cirnssRecord.af0;
                this.clockDrift     = cirnssRecord.af1;
                this.clockDriftRate = cirnssRecord.af2;

                this.iode = cirnssRecord.iode;

                // crs, crc, ecc and sqrtA are copied unchanged, while the angle and angle-rate
                // terms are multiplied by π, which turns semicircles into radians.
                this.crs = cirnssRecord.crs;
                this.deltan = cirnssRecord.deltan * Math.PI;
                this.m0 = cirnssRecord.msub0 * Math.PI;
                this.cuc = cirnssRecord.cuc * Math.PI;
                this.ecc = cirnssRecord.eccent;
                this.cus = cirnssRecord.cus * Math.PI;
                this.sqrtA = cirnssRecord.sqrta;

                this.toe = cirnssRecord.toe;

                // Applies the same half-week test as the clock epoch, written with the opposite
                // comparison, so toeWeek and the week used for toc always advance together.
                this.toeWeek = ((long)cirnssRecord.tow - cirnssRecord.toc) < 302400 ? (double)cirnssRecord.week : (double)(cirnssRecord.week + 1);

                this.cic = cirnssRecord.cic * Math.PI;
                this.bigOmega = cirnssRecord.omegasub0 * Math.PI;
                this.cis = cirnssRecord.cis * Math.PI;
                this.i0 = cirnssRecord.isub0 * Math.PI;
                this.crc = cirnssRecord.crc;
                this.lilOmega = cirnssRecord.omega * Math.PI;
                this.bigOmegaDot = cirnssRecord.omegadot * Math.PI;
                this.idot = cirnssRecord.idot * Math.PI;

                // Bit layout read below: bit 0 is the L2 P data flag, bits 1–2 the L2 code, bits
                // 4–9 health, bit 10 the fit-interval selector and bits 11–14 the accuracy index.
                int flags = cirnssRecord.flags;

                this.codeOnL2 = Convert.ToDouble((flags >> 1) & 0x03);
                // gpsWeek keeps the record's week unchanged, so it can be one less than toeWeek.
                this.gpsWeek = cirnssRecord.week;
                this.pDataFlagL2 = Convert.ToDouble(flags & 0x01);

                // Four bits give 0..15, exactly the indices of svAccuracyTable, so
                // svAccuracyMeters can read any value loaded here; e.g. bits 11–14 equal to 5
                // store index 5, later printed as 13.65 m.
                double userSvAccuracy = Convert.ToDouble((flags >> 11) & 0x0000000F);

                this.svAccuracy = userSvAccuracy;

                // Six bits, so health ranges from 0 to 63.
                this.svHealth = Convert.ToDouble((flags >> 4) & 0x0000003F);
                this.tgd = cirnssRecord.tgd1;

                this.iodc = cirnssRecord.iodc;

                this.transmitTime = cirnssRecord.tow;

                // The 4-hour default stays unless bit 10 of flags is set; both spare values are
                // always zero after a load.
                this.fitInterval = 4;
                this.spare1 = 0;
                this.spare2 = 0;

                int toggle = ((flags >> 10) & 0x0001);

                // With bit 10 set, the interval comes from the IODC through fitIntervalHours, e.g.
                // IODC 500 gives 26 hours and an IODC in none of its ranges gives 6.
                switch (toggle)
                {
                    case 0:
                        break;
                    
                    default:
                    {
                        this.fitInterval = fitIntervalHours(Convert.ToInt32(cirnssRecord.iodc));
                        break;
                    }
                }

                return true;
            }

            return false;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
public override string ToString()
        {
            // Builds the whole record in memory and returns it; the only field it changes is
            // m_lineIndent.
            StringWriter strWriter = new StringWriter(CrinexEphemeris.m_provider);

            // Below 3.02 the first line has no system letter, a two-digit year and a three-space
            // indent on later lines; from 3.02 on it has the letter, a four-digit year and four
            // spaces.
            if (m_formatVersion < 3.02f)
            {
                m_lineIndent = "   ";

                // The satellite number printed is prnID minus 192, e.g. 193 prints as 01, and the
                // year keeps its last two digits, so 2024 prints as 24.
                strWriter.Write("{0:D2} ", prnID - 192);
                strWriter.Write("{0:D2} ", tocYear % 100);
                strWriter.Write("{0:D2} ", tocMonth);
                strWriter.Write("{0:D2} ", tocDay);
                strWriter.Write("{0:D2} ", tocHour);
                strWriter.Write("{0:D2} ", tocMin);
                strWriter.Write("{0:D2} ", tocSec);
            }
            else
            {
                m_lineIndent = "    ";

                strWriter.Write("{0}", m_prnString);
                strWriter.Write("{0:D2} ", prnID - 192);
                strWriter.Write("{0:D4} ", tocYear);
                strWriter.Write("{0:D2} ", tocMonth);
                strWriter.Write("{0:D2} ", tocDay);
                strWriter.Write("{0:D2} ", tocHour);
                strWriter.Write("{0:D2} ", tocMin);
                strWriter.Write("{0:D2} ", tocSec);
            }

            // Every numeric value goes through fortranDFormat with the arguments 19 and 12; the
            // first line ends with the three clock terms after the epoch.
            strWriter.Write(CrinexEphemeris.fortranDFormat(clockBias, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(clockDrift, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(clockDriftRate, 19, 12));
            strWriter.WriteLine();

            // Each continuation line starts with the indent chosen above and holds four values,
            // giving seven lines after the first.
            strWriter.Write(m_lineIndent);
            strWriter.Write(CrinexEphemeris.fortranDFormat(iode, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(crs, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(deltan, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(m0, 19, 12));
            strWriter.WriteLine();

            strWriter.Write(m_lineIndent);
            strWriter.Write(CrinexEphemeris.fortranDFormat(cuc, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(ecc, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(cus, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(sqrtA, 19, 12));
            strWriter.WriteLine();

            strWriter.Write(m_lineIndent);
            strWriter.Write(CrinexEphemeris.fortranDFormat(toe, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(cic, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(bigOmega, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(cis, 19, 12));
            strWriter.WriteLine();

            strWriter.Write(m_lineIndent);
            strWriter.Write(CrinexEphemeris.fortranDFormat(i0, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(crc, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(lilOmega, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(bigOmegaDot, 19, 12));
            strWriter.WriteLine();

            strWriter.Write(m_lineIndent);
            strWriter.Write(CrinexEphemeris.fortranDFormat(idot, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(codeOnL2, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(toeWeek, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(pDataFlagL2, 19, 12));
            strWriter.WriteLine();

            strWriter.Write(m_lineIndent);
            // Prints the accuracy in metres looked up from the stored index, not the index itself;
            // iodc is written as a floating value like the rest.
            strWriter.Write(CrinexEphemeris.fortranDFormat(svAccuracyMeters, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(svHealth, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(tgd, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(iodc, 19, 12));
            strWriter.WriteLine();

            strWriter.Write(m_lineIndent);
            // The last line ends with the two spare values, which loadRecord sets to zero.
            strWriter.Write(CrinexEphemeris.fortranDFormat(transmitTime, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(fitInterval, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(spare1, 19, 12));
            strWriter.Write(CrinexEphemeris.fortranDFormat(spare2, 19, 12));
            strWriter.WriteLine();

            return strWriter.ToString();
        }

        #endregion
    }
}
