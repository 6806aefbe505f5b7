/*
 * Represents one instant as an integer Modified Julian Day plus a double fraction of that day
 * counted from midnight. It converts that instant to and from GPS week and seconds, GLONASS
 * four-year day numbers, Julian Day, year with day of year, and year/month/day forms. Every
 * setTime overload writes both fields and every get method derives its result from them, so those
 * two fields are the state the conversions share, apart from a per-instance GLONASS block start
 * that the GLONASS members move in 1461-day steps. Calendar arithmetic counts from 1 January 1901
 * in four-year blocks with the leap year last, using cumulative month tables. Operators compare
 * and subtract instances by day and then fraction, and adding a double advances by days.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;

namespace brimeto.datetime
{
    /// <summary> 
    /// Date-Time functions and conversions. All arguments and returned values are preormalized. 
    /// </summary> 
    public class CdateTime
    {
        #region Constants

        /// <summary>
        /// Modified Julian Day numbers used as epochs: JAN_01_1901 is the origin of the four-year
        /// block arithmetic, and JAN_06_1980 is GPS week 0, second 0, as setTime(GPSTime) and
        /// getGPSTime use it.
        /// </summary>
        public const int JAN_01_1901 = 15385;
        public const int JAN_06_1980 = 44244;
        public const int JAN_01_2004 = 53005;
        public const int JAN_01_2008 = 54466;
        public const int JAN_01_2012 = 55927;
        public const double aTad = 1e-10;
        public const int daysIn1Year = 365;
        public const int daysIn4Years = 1461;
        /// <summary>
        /// Largest week number setTime(GPSTime) accepts; any larger week throws.
        /// </summary>
        public const int maxGPSWeek = 2560;
        public const double secondsInDay = 86400.0;
        public const double secondsInHalfWeek = 302400.0;
        public const double secondsInHour = 3600.0;
        public const double secondsInWeek = 604800.0;

        #endregion

        #region Public properties

        /// <summary>
        /// Shared instance for 31 December 2079 at midnight, built once when the type is
        /// initialized.
        /// </summary>
        public static CdateTime Dec31_2079
        {
            get
            {
                return m_Dec31_2079;
            }
        }

        /// <summary>
        /// Slides the stored block start in 1461-day steps until the current day lies in [start,
        /// start + 1461), then returns it, so reading this getter changes glonassRefDayOffset. For
        /// example, with the start at 53005 and the day at 54466, one step gives 54466 and an
        /// offset of 0.
        /// </summary>
        public int glonassRefDay
        {
            get
            {
                while (m_ModifiedJulianDay - glonassRefDayOffset < 0)
                {
                    glonassRefDayOffset -= daysIn4Years;
                }
                while (m_ModifiedJulianDay - glonassRefDayOffset >= daysIn4Years)
                {
                    glonassRefDayOffset += daysIn4Years;
                }

                return glonassRefDayOffset;
            }
        }

        /// <summary>
        /// Builds a new instance on each call for year 9999, January 1, midnight, through the plain
        /// integer setTime.
        /// </summary>
        public static CdateTime invalidTime
        {
            get
            {
                return new CdateTime(9999, 1, 1, 0, 0, 0.0);
            }
        }

        /// <summary>
        /// Returns a shared instance built from GPS week 0, second 0, so its day number is
        /// JAN_06_1980; callers get the same object each time.
        /// </summary>
        public static CdateTime Jan01_1980
        {
            get
            {
                return m_Jan01_1980;
            }
        }

        /// <summary>
        /// Leap seconds from GPS start time
        /// </summary>
        public int leapSeconds
        {
            get
            {
                // Thresholds are Modified Julian Day numbers, checked from the latest down, and
                // each one reached adds one to the count. A day from 57754 on gives 18, a day from
                // JAN_06_1980 through 44785 gives 0, and any earlier day throws with a localized
                // message.
                if (m_ModifiedJulianDay >= 57754) { return 18; }
                else if (m_ModifiedJulianDay >= 57204) { return 17; }
                else if (m_ModifiedJulianDay >= 56109) { return 16; }
                else if (m_ModifiedJulianDay >= 54832) { return 15; }
                else if (m_ModifiedJulianDay >= 53736) { return 14; }
                else if (m_ModifiedJulianDay >= 51179) { return 13; }
                else if (m_ModifiedJulianDay >= 50630) { return 12; }
                else if (m_ModifiedJulianDay >= 50083) { return 11; }
                else if (m_ModifiedJulianDay >= 49534) { return 10; }
                else if (m_ModifiedJulianDay >= 49169) { return 9; }
                else if (m_ModifiedJulianDay >= 48804) { return 8; }
                else if (m_ModifiedJulianDay >= 48257) { return 7; }
                else if (m_ModifiedJulianDay >= 47892) { return 6; }
                else if (m_ModifiedJulianDay >= 47161) { return 5; }
                else if (m_ModifiedJulianDay >= 46247) { return 4; }
                else if (m_ModifiedJulianDay >= 45516) { return 3; }
                else if (m_ModifiedJulianDay >= 45151) { return 2; }
                else if (m_ModifiedJulianDay >= 44786) { return 1; }
                else if (m_ModifiedJulianDay >= JAN_06_1980) { return 0; }
                else { throw new Exception(m_LocRM.GetString("MsgGPSTime_BeforeJan01_1980")); }
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Sets the current UTC time, to the millisecond.
        /// </summary>
        public CdateTime()
        {
            setTime();
        }

        public CdateTime(GLONASSTime glonassTime)
        {
            setTime(glonassTime);
        }

        public CdateTime(GPSTime gpstime)
        {
            setTime(gpstime);
        }

        public CdateTime(JD jd)
        {
            setTime(jd);
        }

        public CdateTime(MJD mjd)
        {
            setTime(mjd);
        }

        public CdateTime(YDOYHMS yearDoyHMS)
        {
            setTime(yearDoyHMS);
        }

        public CdateTime(YMDHMS yearMonthDayHMS)
        {
            setTime(yearMonthDayHMS);
        }

        /// <summary>
        /// The GPS time picks the four-year GLONASS block, and the GLONASS time gives the day and
        /// seconds; see setTime(GLONASSTime, GPSTime).
        /// </summary>
        public CdateTime(GLONASSTime glonassTime, GPSTime gpsTime)
        {
            setTime(glonassTime, gpsTime);
        }

        public CdateTime(int year, int month, int day, int hour, int min, double sec)
        {
            setTime(year, month, day, hour, min, sec);
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Months outside 1 to 12 are carried into the year first, so month 0 of 2020 becomes
        /// December 2019 and gives 31. The length is the difference between neighbouring cumulative
        /// table entries; for example, February of a leap year is 60 - 31 = 29.
        /// </summary>
        public static int daysInMonth(int year, int month)
        {
            while (month < 1)
            {
                month += 12;
                year--;
            }
            while (month > 12)
            {
                month -= 12;
                year++;
            }
            if (leapYear(year))
            {
                return (leapMonths[month] - leapMonths[month - 1]);
            }
            else
            {
                return (normalMonths[month] - normalMonths[month - 1]);
            }
        }

        /// <summary>
        /// The last cumulative table entry is the year length: 366 or 365.
        /// </summary>
        public static int daysInYear(int year)
        {
            if (leapYear(year))
            {
                return leapMonths[12];
            }
            else
            {
                return normalMonths[12];
            }
        }

        /// <summary>
        /// Equality is value-based through operator ==, so two instances with the same day and the
        /// exact same fraction are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((obj != null) && (obj is CdateTime) && (this == (CdateTime)obj));
        }

        public GLONASSTime getGLONASSTime()
        {
            GLONASSTime glonassTime;

            // dayNumber counts from 1 at the block start that glonassRefDay returns.
            glonassTime.dayNumber = m_ModifiedJulianDay - glonassRefDay + 1;
            // GLONASS seconds run 10800 seconds ahead of the stored day fraction, so a late
            // fraction spills past 86400 and is moved into the next day. A fraction of 0.95 gives
            // 82080 + 10800 = 92880, which becomes the next day at 6480 seconds.
            glonassTime.secondsOfDay = m_fracDayAfterNoon * secondsInDay + 10800.0;

            if (glonassTime.secondsOfDay >= secondsInDay)
            {
                ++glonassTime.dayNumber;
                glonassTime.secondsOfDay -= secondsInDay;
            }

            return glonassTime;
        }

        /// <summary>
        /// Runs the same block search as glonassRefDay, for mapping a GLONASS day number back to a
        /// Modified Julian Day. Because GLONASS time runs 10800 seconds ahead, GLONASS day 1 can
        /// begin while the stored day is still offset 1460, the last day of the previous block. In
        /// that case the start moves one block forward so that day 1 lands in the new block. The
        /// search updates glonassRefDayOffset.
        /// </summary>
        public int GetGloRefDay(int GloDay)
        {
            while (m_ModifiedJulianDay - glonassRefDayOffset < 0)
            {
                glonassRefDayOffset -= daysIn4Years;
            }
            while (m_ModifiedJulianDay - glonassRefDayOffset >= daysIn4Years)
            {
                glonassRefDayOffset += daysIn4Years;
            }

            // special case: the 1460 day.
            if (GloDay == 1 && glonassRefDayOffset + daysIn4Years - m_ModifiedJulianDay == 1)
            {
                glonassRefDayOffset += daysIn4Years;
            }

            return glonassRefDayOffset;
        }

        public GPSTime getGPSTime()
        {
            GPSTime gpsTime;

            // Whole weeks since JAN_06_1980 come from integer division, and the leftover days plus
            // the fraction become seconds: day 44251 with fraction 0.5 gives week 1 and 43200
            // seconds.
            gpsTime.gpsWeek = (m_ModifiedJulianDay - JAN_06_1980) / 7;
            gpsTime.secondsOfWeek = (m_ModifiedJulianDay - JAN_06_1980 - gpsTime.gpsWeek * 7 + m_fracDayAfterNoon) * secondsInDay;

            return gpsTime;
        }

        /// <summary>
        /// Hashes the same two fields that operator == compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ m_ModifiedJulianDay.GetHashCode()
                ^ m_fracDayAfterNoon.GetHashCode();
        }

        public JD getJD()
        {
            JD jd;

            // Julian Day is Modified Julian Day + 2400000.5. The whole 2400000 goes to the integer
            // part and the half day to the fraction, with a carry when the fraction reaches 1: a
            // fraction of 0.7 becomes 1.2, so jd gains a day and keeps 0.2.
            jd.jd = m_ModifiedJulianDay + 2400000;
            jd.fractionOfDay = m_fracDayAfterNoon + 0.5;

            if (jd.fractionOfDay >= 1.0)
            {
                ++jd.jd;
                jd.fractionOfDay -= 1.0;
            }

            return jd;
        }

        public MJD getMJD()
        {
            MJD mjd;

            // Returns the two stored fields unchanged.
            mjd.mjd = m_ModifiedJulianDay;
            mjd.fractionOfDay = m_fracDayAfterNoon;

            return mjd;
        }

        /// <summary>
        /// Converts the stored day to a year and day of year using four-year blocks counted from 1
        /// January 1901, and the fraction to hour, minute and second. The block arithmetic treats
        /// every fourth year as leap, which matches the Gregorian calendar from 1901 through 2099.
        /// </summary>
        public YDOYHMS getYDOYHMS()
        {
            YDOYHMS yearDayOfYearHMS = new YDOYHMS();
            int totalDays;
            int multOf4Yr;
            int normalDays;
            int normalYears;

            totalDays = m_ModifiedJulianDay - JAN_01_1901;

            multOf4Yr = totalDays / daysIn4Years;
            yearDayOfYearHMS.year = 1901 + 4 * multOf4Yr;

            normalDays = totalDays - daysIn4Years * multOf4Yr;
            // A block holds three 365-day years followed by a 366-day year, so normalDays / 365 is
            // 4 on the block's last day; subtracting normalDays / 1460 turns that into 3. For
            // example, offset 1460 gives 3 years and day of year 1460 - 1095 + 1 = 366.
            normalYears = normalDays / daysIn1Year - normalDays / (daysIn4Years - 1);

            yearDayOfYearHMS.year += normalYears;
            yearDayOfYearHMS.dayOfYear = normalDays - daysIn1Year * normalYears + 1;

            // Convert.ToInt32 rounds to the nearest integer, so hour or minute can come out one
            // too high, with negative minutes or seconds making up the difference before normalize
            // is called. A fraction of 0.99 gives hour 24, minute -14 and second -24, which still
            // total 85536 seconds.
            yearDayOfYearHMS.hour = Convert.ToInt32(m_fracDayAfterNoon * (double)(24));
            yearDayOfYearHMS.min = Convert.ToInt32(m_fracDayAfterNoon * (double)(1440) - (double)yearDayOfYearHMS.hour * (double)(60));
            yearDayOfYearHMS.sec = m_fracDayAfterNoon * secondsInDay - (double)yearDayOfYearHMS.hour * secondsInHour - (double)yearDayOfYearHMS.min * (double)(60);

            yearDayOfYearHMS.normalize();

            return yearDayOfYearHMS;
        }

        /// <summary>
        /// Uses the same year and time-of-day steps as getYDOYHMS, then splits the day of year into
        /// month and day.
        /// </summary>
        public YMDHMS getYMDHMS()
        {
            YMDHMS yearMonthDayHMS = new YMDHMS();
            int totalDays;
            int multOf4Yr;
            int normalDays;
            int normalYr;
            int yearDayOfYear;
            int ndx;
            int nextMonth;

            totalDays = m_ModifiedJulianDay - JAN_01_1901;


            multOf4Yr = totalDays / daysIn4Years;
            yearMonthDayHMS.year = 1901 + 4 * multOf4Yr;

            normalDays = totalDays - daysIn4Years * multOf4Yr;

            normalYr = normalDays / daysIn1Year - normalDays / (daysIn4Years - 1);

            yearMonthDayHMS.year += normalYr;

            yearDayOfYear = normalDays - daysIn1Year * normalYr + 1;

            yearMonthDayHMS.hour = Convert.ToInt32(m_fracDayAfterNoon * (double)(24));

            yearMonthDayHMS.min = Convert.ToInt32(m_fracDayAfterNoon * (double)(1440) - (double)yearMonthDayHMS.hour * (double)(60));
            yearMonthDayHMS.sec = m_fracDayAfterNoon * secondsInDay - (double)yearMonthDayHMS.hour * secondsInHour - (double)yearMonthDayHMS.min * 60;

            // Guesses the month by scaling the day of year to twelve parts and rounding, then
            // moves on one month if the day lies past the cumulative total for the guess. Day 45
            // of a common year gives 1.48, rounded to 1; 45 is past 31, so the result is month 2,
            // day 14. Day 31 gives 1.02, rounded to 1; 31 is not past 31, so the result is month
            // 1, day 31.
            ndx = Convert.ToInt32(yearDayOfYear * 12.0 / 365.0);
            nextMonth = 0;

            if (leapYear(yearMonthDayHMS.year))
            {
                if (yearDayOfYear > leapMonths[ndx])
                {
                    nextMonth = 1;
                }

                yearMonthDayHMS.month = ndx + nextMonth;

                yearMonthDayHMS.day = yearDayOfYear - leapMonths[ndx + nextMonth - 1];
            }
            else
            {
                if (yearDayOfYear > normalMonths[ndx])
                {
                    nextMonth = 1;
                }

                yearMonthDayHMS.month = ndx + nextMonth;

                yearMonthDayHMS.day = yearDayOfYear - normalMonths[ndx + nextMonth - 1];
            }

            yearMonthDayHMS.normalize();

            return yearMonthDayHMS;
        }

        /// <summary>
        /// Gregorian rule: divisible by 4 and not by 100, or divisible by 400.
        /// </summary>
        public static bool leapYear(int year)
        {
            return ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0);
        }

        /// <summary>
        /// Adds a possibly fractional number of days to the day fraction and builds a new instance
        /// through setTime(MJD). Any whole days still held in a fraction above 1.0 are then moved
        /// into the day count, so a fraction of 3.25 adds 3 days and leaves 0.25. The left operand
        /// is not changed.
        /// </summary>
        public static CdateTime operator +(CdateTime lhs, double days)
        {
            MJD lhsMJD;

            lhsMJD = lhs.getMJD();
            lhsMJD.fractionOfDay = lhsMJD.fractionOfDay + days;

            CdateTime result = new CdateTime(lhsMJD);

            if (result.m_fracDayAfterNoon > 1.0)
            {
                double wholeDays = Math.Floor(result.m_fracDayAfterNoon);
                result.m_ModifiedJulianDay += Convert.ToInt32(wholeDays);
                result.m_fracDayAfterNoon -= wholeDays;
            }

            return result;
        }

        /// <summary>
        /// The same reference, including both null, is equal, and exactly one null is unequal.
        /// Otherwise the day numbers and fractions must match exactly, with no tolerance on the
        /// double.
        /// </summary>
        public static bool operator ==(CdateTime lhs, CdateTime rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (object.ReferenceEquals(lhs, null) || object.ReferenceEquals(rhs, null))
            {
                return false;
            }

            if (lhs.m_ModifiedJulianDay == rhs.m_ModifiedJulianDay)
            {
                return (lhs.m_fracDayAfterNoon == rhs.m_fracDayAfterNoon);
            }
            return false;
        }

        /// <summary>
        /// Orders by day number first and uses the fraction only to break ties; the other
        /// comparison operators follow the same pattern.
        /// </summary>
        public static bool operator >(CdateTime lhs, CdateTime rhs)
        {
            if (lhs.m_ModifiedJulianDay > rhs.m_ModifiedJulianDay) { return true; }
            if (lhs.m_ModifiedJulianDay != rhs.m_ModifiedJulianDay) { return false; }
            if (lhs.m_fracDayAfterNoon > rhs.m_fracDayAfterNoon) { return true; }
            return false;
        }

        public static bool operator >=(CdateTime lhs, CdateTime rhs)
        {
            if (lhs.m_ModifiedJulianDay > rhs.m_ModifiedJulianDay) { return true; }
            if (lhs.m_ModifiedJulianDay != rhs.m_ModifiedJulianDay) { return false; }
            if (lhs.m_fracDayAfterNoon >= rhs.m_fracDayAfterNoon) { return true; }
            return false;
        }

        public static bool operator !=(CdateTime lhs, CdateTime rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator <(CdateTime lhs, CdateTime rhs)
        {
            if (lhs.m_ModifiedJulianDay < rhs.m_ModifiedJulianDay) { return true; }
            if (lhs.m_ModifiedJulianDay != rhs.m_ModifiedJulianDay) { return false; }
            if (lhs.m_fracDayAfterNoon < rhs.m_fracDayAfterNoon) { return true; }
            return false;
        }

        public static bool operator <=(CdateTime lhs, CdateTime rhs)
        {
            if (lhs.m_ModifiedJulianDay < rhs.m_ModifiedJulianDay) { return true; }
            if (lhs.m_ModifiedJulianDay != rhs.m_ModifiedJulianDay) { return false; }
            if (lhs.m_fracDayAfterNoon <= rhs.m_fracDayAfterNoon) { return true; }
            return false;
        }

        /// <summary>
        /// Returns the difference in days as a double, whole days plus the fraction difference: day
        /// 100 at 0.25 minus day 98 at 0.75 gives 2 - 0.5 = 1.5.
        /// </summary>
        public static double operator -(CdateTime lhs, CdateTime rhs)
        {
            return (double)(lhs.m_ModifiedJulianDay - rhs.m_ModifiedJulianDay)
                + lhs.m_fracDayAfterNoon - rhs.m_fracDayAfterNoon;
        }

        /// <summary>
        /// Reads the UTC clock once and copies its parts, so all fields come from the same instant.
        /// Milliseconds become the fractional part of the seconds before the YMDHMS overload
        /// computes the day.
        /// </summary>
        public void setTime()
        {
            YMDHMS timeYMDHMS;
            DateTime Now;
            double Sec;
            Now = DateTime.UtcNow;

            timeYMDHMS.year = Now.Year;
            timeYMDHMS.month = Now.Month;
            timeYMDHMS.day = Now.Day;
            timeYMDHMS.hour = Now.Hour;
            timeYMDHMS.min = Now.Minute;
            Sec = (double)Now.Second;

            timeYMDHMS.sec = Sec + (double)Now.Millisecond / (double)(1000);

            setTime(timeYMDHMS);
        }

        /// <summary>
        /// Maps a GLONASS day from 1 to 1461 onto the block starting at the glonassRefDayOffset the
        /// instance currently holds, without moving that start first; a new instance starts at
        /// JAN_01_2004. A day number or seconds value out of range throws
        /// ArgumentOutOfRangeException with a localized message.
        /// </summary>
        public void setTime(GLONASSTime glonassTime)
        {
            if (glonassTime.dayNumber < 1)
            {
                throw new ArgumentOutOfRangeException("MsgGloTime_InvalidDayNumber", m_LocRM.GetString("MsgGLOTime_DayNumMustBe_1to1461"));
            }
            if (glonassTime.dayNumber > 1461)
            {
                throw new ArgumentOutOfRangeException("MsgGloTime_InvalidDayNumber", m_LocRM.GetString("MsgGLOTime_DayNumMustBe_1to1461"));
            }
            if ((glonassTime.secondsOfDay < 0) || (glonassTime.secondsOfDay > 86400))
            {
                throw new ArgumentOutOfRangeException("MsgGloTime_InvalidDayNumber", m_LocRM.GetString("MsgGLOTime_SecondsMustBe_0to86400"));
            }

            m_ModifiedJulianDay = glonassRefDayOffset + (glonassTime.dayNumber - 1);

            // Removing the 10800-second lead can make the fraction negative, and the shortfall is
            // then borrowed from the previous day. Day 1 at 3600 seconds gives -7200 / 86400 =
            // -0.083, so the result is the day before the block start at fraction 0.917.
            m_fracDayAfterNoon = (glonassTime.secondsOfDay - 10800) / 86400;

            if (m_fracDayAfterNoon < 0)
            {
                m_ModifiedJulianDay--;
                m_fracDayAfterNoon++;
            }
        }

        /// <summary>
        /// Weeks run from 0 to maxGPSWeek and seconds from 0 to a full week inclusive; anything
        /// else throws ArgumentOutOfRangeException.
        /// </summary>
        public void setTime(GPSTime gpsTime)
        {
            if (gpsTime.gpsWeek < 0 || gpsTime.gpsWeek > maxGPSWeek)
            {
                throw new ArgumentOutOfRangeException("MSgGPSTime_CurrentTimeNotRight",
                    m_LocRM.GetString("MsgGPSTime_WeekMustBe_0toXXXX"));
            }
            if (gpsTime.secondsOfWeek < 0 || gpsTime.secondsOfWeek > secondsInWeek)
            {
                throw new ArgumentOutOfRangeException("MSgGPSTime_CurrentTimeNotRight",
                    m_LocRM.GetString("MsgGPSTime_WeekMustBe_0toXXXXXXX"));
            }

            // 44244 equals JAN_06_1980. Whole days inside the week go into the day number and the
            // remainder into the fraction: week 1 with 129600 seconds gives day 44244 + 7 + 1 =
            // 44252 and fraction 0.5. A seconds value of exactly 604800 lands on day 0 of the next
            // week.
            m_ModifiedJulianDay = gpsTime.gpsWeek * 7 + Convert.ToInt32(Math.Floor((double)(gpsTime.secondsOfWeek / secondsInDay))) + 44244;
            m_fracDayAfterNoon = gpsTime.secondsOfWeek % secondsInDay / secondsInDay;

        }

        public void setTime(JD jd)
        {
            jd.normalize();
            m_ModifiedJulianDay = jd.jd - 2400000;
            // Subtracting 2400000 and a half day splits the Julian Day into the integer Modified
            // Julian Day and a fraction, borrowing one day when the fraction goes negative; a
            // fraction of 0.2 becomes 0.7 on the previous day.
            m_fracDayAfterNoon = jd.fractionOfDay - 0.5;
            if (m_fracDayAfterNoon < 0)
            {
                --m_ModifiedJulianDay;
                ++m_fracDayAfterNoon;
            }
        }

        public void setTime(MJD mjd)
        {
            // normalize runs on the local copy of the struct, so the caller's value is not
            // changed.
            mjd.normalize();
            m_ModifiedJulianDay = mjd.mjd;
            m_fracDayAfterNoon = mjd.fractionOfDay;
        }

        public void setTime(YDOYHMS yearDoyHMS)
        {
            yearDoyHMS.normalize();
            // The day number is built from whole four-year blocks and whole years since 1901 plus
            // the day of year, added to 15385. For example, year 2004, day 1 gives 25 × 1461 + 3 ×
            // 365 + 0 + 15385 = 53005, the JAN_01_2004 constant. The fraction is the hours,
            // minutes and seconds taken as a part of 24 hours.
            m_ModifiedJulianDay = (yearDoyHMS.year - 1901) / 4 * daysIn4Years + (yearDoyHMS.year - 1901) % 4 * daysIn1Year + yearDoyHMS.dayOfYear - 1 + 15385;
            m_fracDayAfterNoon = ((yearDoyHMS.sec / (double)(60) + (double)yearDoyHMS.min) / (double)(60) + (double)yearDoyHMS.hour) / 24.0;
        }

        public void setTime(YMDHMS ymdhms)
        {
            int dayOfYear;

            ymdhms.normalize();

            if (leapYear(ymdhms.year))
            {
                // Cumulative days before the month plus the day gives the day of year, and leap
                // years use the table that includes 29 February.
                dayOfYear = leapMonths[ymdhms.month - 1] + ymdhms.day;
            }
            else
            {
                dayOfYear = normalMonths[ymdhms.month - 1] + ymdhms.day;
            }

            // Uses the same block formula as the day-of-year overload: 1 March 2008 has day of
            // year 61, giving 26 × 1461 + 3 × 365 + 60 + 15385 = 54526, which is 60 days after
            // JAN_01_2008.
            m_ModifiedJulianDay = (ymdhms.year - 1901) / 4 * daysIn4Years + (ymdhms.year - 1901) % 4 * daysIn1Year + dayOfYear - 1 + JAN_01_1901;
            m_fracDayAfterNoon = ((ymdhms.sec / (double)(60) + (double)ymdhms.min) / (double)(60) + (double)ymdhms.hour) / 24.0;
        }

        /// <summary>
        /// Order matters here. setTime(gpsTime) runs first so that the stored day comes from the
        /// GPS time; GetGloRefDay then picks the four-year block containing that day before the
        /// GLONASS day number and seconds overwrite both fields. The GPS time therefore only
        /// selects the block. A day number outside 1 to 1461 leaves the instance unchanged and
        /// throws nothing.
        /// </summary>
        public void setTime(GLONASSTime glonassTime, GPSTime gpsTime)
        {
            if (glonassTime.dayNumber > 0 && glonassTime.dayNumber < 1462)
            {
                if (glonassTime.secondsOfDay >= 0 || glonassTime.secondsOfDay <= secondsInDay)
                {
                    setTime(gpsTime);
                    m_ModifiedJulianDay = GetGloRefDay(glonassTime.dayNumber) + (glonassTime.dayNumber - 1);
                    m_fracDayAfterNoon = (glonassTime.secondsOfDay - 10800) / 86400;
                    if (m_fracDayAfterNoon < 0)
                    {
                        --m_ModifiedJulianDay;
                        ++m_fracDayAfterNoon;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the struct overloads, nothing is normalized. The month indexes the cumulative
        /// tables directly, and a day, hour or minute past its range simply adds on, so 32 January
        /// gives the same day number as 1 February.
        /// </summary>
        public void setTime(int year, int month, int day, int hour, int min, double sec)
        {
            int dayOfYear;
            if (leapYear(year))
            {
                dayOfYear = leapMonths[month - 1] + day;
            }
            else
            {
                dayOfYear = normalMonths[month - 1] + day;
            }
            m_ModifiedJulianDay = (year - 1901) / 4 * 1461 + (year - 1901) % 4 * 365 + dayOfYear - 1 + 15385;
            m_fracDayAfterNoon = ((sec / 60.0 + (double)min) / 60.0 + (double)hour) / 24.0;
        }

        /// <summary>
        /// Passes year, month, day, hour, minute and second, in that order, to a localized format
        /// pattern.
        /// </summary>
        public override string ToString()
        {
            YMDHMS ymdhms = getYMDHMS();
            return string.Format(m_LocRM.GetString("MsgGPSTime_CurrentDateTimeYMDHMS"), ymdhms.year, ymdhms.month, ymdhms.day, ymdhms.hour, ymdhms.min, ymdhms.sec);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Cumulative days before each month for indexes 0 to 11, with the year length at index 12.
        /// Static fields initialize in textual order, so these tables must stay above m_Dec31_2079,
        /// whose constructor reads them. m_LocRM is still null while the two shared instances are
        /// built, and only the throwing paths read it.
        /// </summary>
        protected static int[] leapMonths = { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335, 366 };
        protected static int[] normalMonths = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334, 365 };

        /// <summary>
        /// The GPS time for Dec 31, 2079.
        /// </summary>
        private static CdateTime m_Dec31_2079 = new CdateTime(new YMDHMS(2079, 12, 31, 0, 0, 0));

        /// <summary>
        /// Fraction of day for a CdateTime.
        /// </summary>
        private double m_fracDayAfterNoon;

        /// <summary>
        /// The GPS time for Jan 01, 1980.
        /// </summary>
        private static CdateTime m_Jan01_1980 = new CdateTime(new GPSTime(0, 0));

        /// <summary>
        /// Modified Julian day. i.e. number of days since Nov 17, 1858.
        /// </summary>
        private int m_ModifiedJulianDay = JAN_06_1980;

        /// <summary>
        /// Supplies localized message and format strings from a string table embedded in the
        /// executing assembly; it is public and static, so every instance shares it.
        /// </summary>
        public static ResourceManager m_LocRM = new ResourceManager("DradeRen.StringTable", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Per-instance start of the current four-year GLONASS block as a Modified Julian Day. It
        /// starts at JAN_01_2004 and is moved in 1461-day steps by glonassRefDay and GetGloRefDay.
        /// </summary>
        private int glonassRefDayOffset = JAN_01_2004;

        #endregion
       


    }
}
