using System;

namespace brimeto.datetime
{
    /// <summary>
    /// Holds Julian Date value as two integer parts. This class operates on doubles to create two integer
    /// parts useful to avoid times in the past 200 years or future
    /// Julian Date Rule (JD)
    /// jd = julday(year,month,day); // at noon=0.00 hr{
    /// fraction = (hour + min/60.0 + sec/3600.0)/24.0; // used to add fractional day as amount since noon
    /// </summary>
    public struct JD
    {
        /// <summary>
        /// date in julian date to the nearest day
        /// </summary>
        public int jd;
        /// <summary>
        /// portion of day that has passed since noon, value is between 0.0 and 1.0
        /// </summary>
        public double fractionOfDay;

        /// <summary>
        /// normalize system forces the jd to jd + floor(fractionOfDay)
        /// fractionOfDay then expressed as clock time fractional jd - int part jd
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void normalize()
        {
            // Only a value outside [0, 1) is split, so a fraction already in range leaves jd
            // unchanged. NaN fails both tests and is left as it is.
            double aInt;
            if (fractionOfDay >= 1.0)
            {
                aInt = floorValue(fractionOfDay);
                jd += toInt(aInt);
                fractionOfDay -= aInt;
            }
            else if (fractionOfDay < 0.0)
            {
                // Floor rounds toward negative infinity, so a negative fraction borrows whole
                // days. For example, -0.25 gives aInt -1, so jd drops by one and the fraction
                // becomes 0.75.
                aInt = floorValue(fractionOfDay);
                jd += toInt(aInt);
                fractionOfDay -= aInt;
            }
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double floorValue(double a)
        {
            return Math.Floor(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int toInt(double a)
        {
            // The argument is already a whole number from Math.Floor, so this conversion does no
            // rounding. A value beyond the int range throws OverflowException.
            return Convert.ToInt32(a);
        }
    }

    /// <summary>
    /// holds Modified Julian Date value as two integer parts. This class operates on doubles to create two integer
    /// parts useful to avoid times in the past 200 years or future
    /// Modified Julian Date Rule (MJD)
    /// mjd = MJDday(year,month,day); // at midnight=0.00 hr{
    /// fractionOfDay = (hour + min/60.0 + sec/3600.0)/24.0; // used to add fractional day as amount since midnight
    /// </summary>
    public struct MJD
    {
        /// <summary>
        /// Modified date in julian date to the nearest day
        /// </summary>
        public int mjd;
        /// <summary>
        /// portion of date that has passed since midnight, value is between 0.0 and 1.0
        /// </summary>
        public double fractionOfDay;

        /// <summary>
        /// normalize system forces the mjd to mjd + floor(fractionOfDay)
        /// fractionOfDay then expressed as clock time fractional mjd - int part mjd
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void normalize()
        {
            double aInt;
            if (fractionOfDay >= 1.0)
            {
                aInt = floorValue(fractionOfDay);
                mjd += toInt(aInt);
                fractionOfDay -= aInt;
            }
            else if (fractionOfDay < 0.0)
            {
                // The same borrowing applies here. For example, an mjd of 100 with a fraction of
                // -1.5 becomes 98 with 0.5.
                aInt = floorValue(fractionOfDay);
                mjd += toInt(aInt);
                fractionOfDay -= aInt;
            }
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double floorValue(double a)
        {
            return Math.Floor(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int toInt(double a)
        {
            return Convert.ToInt32(a);
        }
    }

    /// <summary>
    /// struct to hold time as year day of year hour min. sec.
    /// </summary>
	public struct YDOYHMS
    {
        public int year;
        public int dayOfYear;
        public int hour;
        public int min;
        public double sec;
        /// <summary>
        /// Forces time value into normalized format with values within range
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void normalize()
        {
            // Each field is carried at most one unit per call. A part more than one unit outside
            // its range, such as sec 130, stays out of range (min+1, sec 70).
            if (sec < 0.0)
            {
                // Seconds within 1E-10 of zero are set to exactly zero. Otherwise rounding noise
                // such as -1e-12 would borrow a minute and leave sec at 59.999....
                if (absValue(sec) < 1E-10)
                {
                    sec = 0.0;
                }
                else
                {
                    min--;
                    sec += 60.0;
                }
            }
            else if (sec >= 60.0)
            {
                min++;
                sec -= 60.0;
            }

            // The fields are carried from seconds upward, so a borrow from the seconds step can
            // push min out of range here.
            if (min < 0)
            {
                hour--;
                min += 60;
            }
            else if (min > 59)
            {
                hour++;
                min -= 60;
            }

            if (hour < 0)
            {
                hour += 24;
                dayOfYear--;
            }
            else if (hour > 23)
            {
                hour -= 24;
                dayOfYear++;
            }

            if (dayOfYear < 1)
            {
                // The year is decremented first, so the length of the previous year is added. For
                // example, day 0 of a year becomes the last day of the year before, day 365 or
                // 366.
                year--;
                dayOfYear += daysInYear(year);
            }
            else if (dayOfYear > daysInYear(year))
            {
                // The current year's length is subtracted before the year advances. For example,
                // day 367 of a leap year becomes day 1 of the next year.
                dayOfYear -= daysInYear(year);
                year++;
            }
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double absValue(double a)
        {
            return Math.Abs(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int daysInYear(int year)
        {
            return CdateTime.daysInYear(year);
        }
    }

    /// <summary>
    /// struct to hold time as year month day hour min. sec.
    /// </summary>
	public struct YMDHMS
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int min;
        public double sec;

		public YMDHMS(int year, int month, int day, int hour, int min, double sec)
        {
            this.year = year;
            this.month = month;
            this.day = day;
            this.hour = hour;
            this.min = min;
            this.sec = sec;
        }

        /// <summary>
        /// Forces time value into normalized format with values within range
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void normalize()
        {
            // Tiny negative seconds are snapped to zero for the same reason as in YDOYHMS. A
            // larger negative value borrows one minute.
            if (sec < 0.0)
            {
                if (absValue(sec) < 1E-10)
                {
                    sec = 0.0;
                }
                else
                {
                    min--;
                    sec += 60.0;
                }
            }
            else if (sec >= 60.0)
            {
                min++;
                sec -= 60.0;
            }

            if (min < 0)
            {
                hour--;
                min += 60;
            }
            else if (min > 59)
            {
                hour++;
                min -= 60;
            }

            if (hour < 0)
            {
                hour += 24;
                day--;
            }
            else if (hour > 23)
            {
                hour -= 24;
                day++;
            }

            if (day < 1)
            {
                // The month is decremented before its length is looked up, so day 0 becomes the
                // last day of the previous month.
                month--;
                day += daysInMonth(year, month);
            }
            else if (day > daysInMonth(year, month))
            {
                // The length of the current month is taken before the month advances. For example,
                // 31 April 2021 becomes 1 May.
                day -= daysInMonth(year, month);
                month++;
            }

            // This step runs after the day step, so a month that the day carry pushed to 0 or 13
            // is wrapped into the neighbouring year here.
            if (month < 1)
            {
                year--;
                month += 12;
            }
            else if (month > 12)
            {
                month -= 12;
                year++;
            }
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double absValue(double a)
        {
            return Math.Abs(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int daysInMonth(int year, int month)
        {
            return CdateTime.daysInMonth(year, month);
        }
    }
}
