using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using brimeto.@file;
using brimeto.datetime;

namespace brimeto.rinex
{
    // Container class for the CAUX dat records. these are collected together at a single epoch.
    // and output to the Rinex CAUX file.
    public class CauxEpoch
    {
        // reference date is Jan 1 1980; that's the start of GPS. Epoch times outside
        // this range are treated as invalid.
        private static CdateTime maxTime;
        private static CdateTime minTime;

        private List<CauxSet> m_auxList;
        private CdateTime m_epochTime;
        private static NumberFormatInfo ni;
        // factor applied to the tilt values: 100 gives centidegrees, 174.53... gives tenth milliradians
        private static double tiltConversion;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CauxEpoch()
        {
            maxTime = new CdateTime(2079, 12, 31, 23, 59, 59.999);
            minTime = new CdateTime(1980, 1, 1, 0, 0, 0.0);
            ni = new NumberFormatInfo();
            tiltConversion = 174.53292519943295;
        }

        // report the tilt in centidegrees
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void forceCentidegrees()
        {
            // The factor is static, so switching units affects every epoch converted afterwards,
            // not ones already loaded.
            tiltConversion = 100.0;
        }
        // report the tilt in tenths of a milliradian
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void forceTenthmilliradians()
        {
            tiltConversion = 174.53292519943295;
        }

        // create this class
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CauxEpoch()
        {
            m_auxList = new List<CauxSet>(); // create the dynamic list (value references)
            m_epochTime = CdateTime.invalidTime; // not a substantive time yet
        }

        // input a hardware-specific dat (here a CdatType16_254)
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean loadData(CdatType16_254 dat)
        {
            // The list is emptied before the tilt check, so a dat without tilt leaves an empty
            // epoch rather than stale values from the previous load.
            m_auxList.Clear();
            if (!dat.haveTilt)
                return false;

            GPSTime epochDate = new GPSTime();
            epochDate.gpsWeek = dat.tiltGPSWeek;
            epochDate.secondsOfWeek = dat.tiltTimeOfWeek;
            // The time is set on the existing CdateTime rather than through the epochTime setter,
            // so the 1980 to 2079 range check is not applied here.
            m_epochTime.setTime(epochDate);

            CauxSet tiltEastValue = new CauxSet();
            // Degrees are scaled by the chosen factor: 100 per degree for centidegrees, or
            // 1000*pi/180*10 = 174.533 per degree for tenths of a milliradian, so 0.5 degrees
            // becomes 50.00 or 87.27.
            tiltEastValue.observation = dat.tiltEast * tiltConversion;
            tiltEastValue.m_type = auxTypeT.TE;
            tiltEastValue.m_obsPresent = true;
            m_auxList.Add(tiltEastValue);

            CauxSet tiltNorthValue = new CauxSet();
            tiltNorthValue.observation = dat.tiltNorth * tiltConversion;
            tiltNorthValue.m_type = auxTypeT.TN;
            tiltNorthValue.m_obsPresent = true;
            m_auxList.Add(tiltNorthValue);

            CauxSet tempValue = new CauxSet();
            // The raw temperature is in hundredths of a degree, so 2345 becomes 23.45.
            tempValue.observation = System.Convert.ToDouble(dat.tiltTemp) * 0.01;
            tempValue.m_type = auxTypeT.TT;
            tempValue.m_obsPresent = true;
            m_auxList.Add(tempValue);

            return true;
        }

        // return a human readable instantiation of this class
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            // The writer uses its own NumberFormatInfo so values are written with a dot decimal
            // separator whatever the machine culture.
            StringWriter sr = new StringWriter(ni);
            YMDHMS time0 = m_epochTime.getYMDHMS();
            // The year is written as two digits, which is unambiguous only because valid epochs
            // lie within 1980 to 2079.
            sr.Write("{0:00} ", time0.year % 100);
            sr.Write("{0:00} ", time0.month);
            sr.Write("{0:00} ", time0.day);
            sr.Write("{0:00} ", time0.hour);
            sr.Write("{0:00} ", time0.min);
            // Seconds are truncated, not rounded, so 59.999 prints as 59 and never rolls into the
            // next minute.
            sr.Write("{0:00} ", (int)time0.sec);
            foreach (CauxSet set in m_auxList)
            {
                // Only observations marked present are written, so a line can have fewer columns
                // than the list has entries.
                if (set.obsPresent)
                    sr.Write("{0:#0.00} ", set.observation);
            }
            sr.WriteLine();
            return sr.ToString();
        }

        // auxList is public member because CAUX output file will loop across all aux sources
        public List<CauxSet> auxList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_auxList;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_auxList = value;
            }
        }

        // epoch observation time; a time outside the valid range makes the epoch invalid
        public CdateTime epochTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_epochTime;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Out-of-range times become invalidTime instead of being rejected, so callers test
                // the stored time rather than catching an error.
                if (value >= minTime && value <= maxTime)
                    m_epochTime = value;
                else
                    m_epochTime = CdateTime.invalidTime;
            }
        }

        public static string tiltUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The two factors are 100 and about 174.5, so 150 cleanly splits them; any other
                // factor set later would be labelled by which side of 150 it falls.
                if (tiltConversion > 150.0)
                    return "tenth milliradians East, North";
                else
                    return "centidegrees East, North";
            }
        }
    }
}
