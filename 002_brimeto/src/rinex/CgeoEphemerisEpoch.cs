using System;

using brimeto.file;
using brimeto.datetime;

namespace brimeto.rinex
{
    public class CgeoEphemerisEpoch : CrinexEphemeris
    {
        public CgeoEphemerisEpoch(float formatVersion)
        {
            m_rinexVersion = formatVersion;
        }

        /// <summary>
        /// Returns false and leaves the fields unchanged unless the record is exactly a
        /// CdatType28_1 with subType 1.
        /// </summary>
        public override bool loadRecord(CdatRecord datRecord)
        {
            // This compares exact runtime types, so a class derived from CdatType28_1 is also
            // rejected.
            if (datRecord.GetType().Equals(typeof(brimeto.file.CdatType28_1)) == false)
                return false;

            CdatType28_1 locDatRecord = (CdatType28_1)datRecord;

            if (locDatRecord.subType != 1)
                return false;

            // Fields are assigned directly here, so the range checks in the property setters do
            // not apply.
            m_satelliteNumber = locDatRecord.satelliteID;

            // The reference time is given as a GPS week plus seconds of week (toe), and it becomes
            // the calendar epoch on the first line.
            GPSTime gpsTime = new GPSTime();
            gpsTime.gpsWeek = locDatRecord.week;
            gpsTime.secondsOfWeek = locDatRecord.toe;
            YMDHMS time = new brimeto.datetime.CdateTime(gpsTime).getYMDHMS();

            // Convert.ToUInt16 throws OverflowException if a component is negative or above 65535.
            m_epochYear = Convert.ToUInt16(time.year);
            m_epochMonth = Convert.ToUInt16(time.month);
            m_epochDay = Convert.ToUInt16(time.day);
            m_epochHour = Convert.ToUInt16(time.hour);
            m_epochMin = Convert.ToUInt16(time.min);
            m_epochSec = Convert.ToUInt16(time.sec);

            m_svClockBias = (double)locDatRecord.af0;
            m_svRelFreqBias = (double)locDatRecord.af1;
            m_timeOfEphemeris = (double)locDatRecord.toe;

            // Dividing by 1000 converts metres to kilometres, for example 20000000.0 m becomes
            // 20000.0 km. Velocities and accelerations are scaled the same way.
            m_posX = (double)locDatRecord.xPos / (double)1000.0;
            m_velX = (double)locDatRecord.xVel / (double)1000.0;
            m_accX = (double)locDatRecord.xAcc / (double)1000.0;

            m_posY = (double)locDatRecord.yPos / (double)1000.0;
            m_velY = (double)locDatRecord.yVel / (double)1000.0;
            m_accY = (double)locDatRecord.yAcc / (double)1000.0;

            m_accuracyCode = (double)locDatRecord.ura;

            m_posZ = (double)locDatRecord.zPos / (double)1000.0;
            m_velZ = (double)locDatRecord.zVel / (double)1000.0;
            m_accZ = (double)locDatRecord.zAcc / (double)1000.0;

            return true;
        }

        /// <summary>
        /// Builds four text lines: the epoch with the clock terms, then one line each for X, Y and
        /// Z with position, velocity and acceleration, followed by health, the accuracy code and
        /// IODN in turn.
        /// </summary>
        public override string ToString()
        {
            System.IO.StringWriter writer = new System.IO.StringWriter(m_provider);

            // Older layouts use a two-digit year, a space-padded satellite number and seconds with
            // one decimal; 3.02 and later use a system letter, a zero-padded number and a
            // four-digit year. A stored satellite number of 105 with year 2019 prints as " 5  19"
            // in the older layout and as the system letter followed by "05 2019" in the newer one.
            if (m_rinexVersion < 3.02f)
            {
                // This also sets the indent used for the three continuation lines, so it must run
                // before they are written.
                m_lineIndent = "   ";
                // Stored satellite numbers carry an offset of 100, which is removed here.
                writer.Write("{0,2}", satelliteNumber - 100);
                writer.Write(" {0,3}", epochYear % 100);
                writer.Write(" {0,3}", epochMonth);
                writer.Write(" {0,3}", epochDay);
                writer.Write(" {0,3}", epochHour);
                writer.Write(" {0,3}", epochMin);
                writer.Write("{0,5:F1}", epochSec);
            }
            else
            {
                // The newer layout indents continuation lines by four spaces instead of three, so
                // they line up under the wider first-line header.
                m_lineIndent = "    ";
                writer.Write("{0}", m_satelliteSystem);
                writer.Write("{0:D2}", satelliteNumber - 100);
                writer.Write(" {0,4}", epochYear);
                writer.Write(" {0,3}", epochMonth);
                writer.Write(" {0,3}", epochDay);
                writer.Write(" {0,3}", epochHour);
                writer.Write(" {0,3}", epochMin);
                writer.Write(" {0,3}", epochSec);
            }

            // Every value is written as a 19-character field with 12 digits after the point. The
            // order of fields on each line is fixed by the file layout.
            writer.Write(fortranDFormat(svClockBias, 19, 12));
            writer.Write(fortranDFormat(svRelFreqBias, 19, 12));
            writer.Write(fortranDFormat(m_timeOfEphemeris, 19, 12));
            writer.WriteLine();

            writer.Write(m_lineIndent);
            writer.Write(fortranDFormat(posX, 19, 12));
            writer.Write(fortranDFormat(velX, 19, 12));
            writer.Write(fortranDFormat(accX, 19, 12));
            writer.Write(fortranDFormat(m_health, 19, 12));
            writer.WriteLine();

            writer.Write(m_lineIndent);
            writer.Write(fortranDFormat(posY, 19, 12));
            writer.Write(fortranDFormat(velY, 19, 12));
            writer.Write(fortranDFormat(accY, 19, 12));
            writer.Write(fortranDFormat(accuracyCode, 19, 12));
            writer.WriteLine();

            writer.Write(m_lineIndent);
            writer.Write(fortranDFormat(posZ, 19, 12));
            writer.Write(fortranDFormat(velZ, 19, 12));
            writer.Write(fortranDFormat(accZ, 19, 12));
            writer.Write(fortranDFormat(IODN, 19, 12));
            writer.WriteLine();

            return writer.ToString();
        }

        /**
         * Property:
         * satelliteNumber
         */
        public ushort satelliteNumber
        {
            set
            {
                // Values above 32 are stored as 0 instead of being rejected.
                if (value > 32)
                    m_satelliteNumber = 0;
                else
                    m_satelliteNumber = value;
            }
            get
            {
                return m_satelliteNumber;
            }
        }

        /**
         * Property:
         * epochYear
         */
        public ushort epochYear
        {
            set
            {
                // Years outside 1980 to 2079 are stored as 9999.
                if ((value < 1980) || (value > 2079))
                    m_epochYear = 9999;
                else
                    m_epochYear = value;
            }
            get
            {
                return m_epochYear;
            }
        }

        /**
         * Property:
         * epochMonth
         */
        public ushort epochMonth
        {
            set
            {
                // An out-of-range month becomes 1, and day, hour, minute and second below also
                // fall back to a default rather than throwing.
                if ((value < 1) || (value > 12))
                    m_epochMonth = 1;
                else
                    m_epochMonth = value;
            }
            get
            {
                return m_epochMonth;
            }
        }

        /**
         * Property:
         * epochDay
         */
        public ushort epochDay
        {
            set
            {
                if ((value < 1) || (value > 31))
                    m_epochDay = 1;
                else
                    m_epochDay = value;
            }
            get
            {
                return m_epochDay;
            }
        }

        /**
         * Property:
         * epochHour
         */
        public ushort epochHour
        {
            set
            {
                if (value >= 24)
                    m_epochHour = 0;
                else
                    m_epochHour = value;
            }
            get
            {
                return m_epochHour;
            }
        }

        /**
         * Property:
         * epochMin
         */
        public ushort epochMin
        {
            set
            {
                if (value >= 60)
                    m_epochMin = 0;
                else
                    m_epochMin = value;
            }
            get
            {
                return m_epochMin;
            }
        }

        /**
         * Property:
         * epochSec
         */
        public ushort epochSec
        {
            set
            {
                if (value >= 60)
                    m_epochSec = 0;
                else
                    m_epochSec = value;
            }
            get
            {
                return m_epochSec;
            }
        }

        /**
         * Property:
         * svClockBias
         */
        public double svClockBias
        {
            set { m_svClockBias = value; }
            get { return m_svClockBias; }
        }

        /**
         * Property:
         * svRelFreqBias
         */
        public double svRelFreqBias
        {
            set { m_svRelFreqBias = value; }
            get { return m_svRelFreqBias; }
        }

        /**
         * Property:
         * IODN
         */
        public double IODN
        {
            set { m_IODN = value; }
            get { return m_IODN; }
        }

        /**
         * Property:
         * posX
         */
        public double posX
        {
            set { m_posX = value; }
            get { return m_posX; }
        }

        /**
         * Property:
         * posY
         */
        public double posY
        {
            set { m_posY = value; }
            get { return m_posY; }
        }

        /**
         * Property:
         * posZ
         */
        public double posZ
        {
            set { m_posZ = value; }
            get { return m_posZ; }
        }

        /**
         * Property:
         * velX
         */
        public double velX
        {
            set { m_velX = value; }
            get { return m_velX; }
        }

        /**
         * Property:
         * velY
         */
        public double velY
        {
            set { m_velY = value; }
            get { return m_velY; }
        }

        /**
         * Property:
         * velZ
         */
        public double velZ
        {
            set { m_velZ = value; }
            get { return m_velZ; }
        }

        /**
         * Property:
         * accX
         */
        public double accX
        {
            set { m_accX = value; }
            get { return m_accX; }
        }

        /**
         * Property:
         * accY
         */
        public double accY
        {
            set { m_accY = value; }
            get { return m_accY; }
        }

        /**
         * Property:
         * accZ
         */
        public double accZ
        {
            set { m_accZ = value; }
            get { return m_accZ; }
        }

        /**
         * Property:
         * accuracyCode
         */
        public double accuracyCode
        {
            set { m_accuracyCode = value; }
            get { return m_accuracyCode; }
        }

        /// ********
        /// PRIVATE DATA
        /// *********

        private string m_lineIndent, m_satelliteSystem;

        private double m_accuracyCode, m_accX, m_accY, m_accZ, m_rinexVersion, m_IODN,
            m_timeOfEphemeris, m_posX, m_posY, m_posZ, m_svClockBias, m_health, m_svRelFreqBias,
            m_velX, m_velY, m_velZ;

        private ushort m_epochDay, m_epochHour, m_epochMin, m_epochMonth, m_epochSec, m_epochYear,
            m_satelliteNumber;
    }
}
