/*
 * Turns a binary GLONASS ephemeris record of type CdatType28_2 into the text of one RINEX
 * navigation entry. loadRecord must run first: it checks the record's exact type and subtype,
 * turns its time fields into a calendar epoch and a time of frame, divides position, velocity and
 * acceleration by 1000, and stores the results in private fields. ToString then reads those fields
 * and writes an epoch line plus three continuation lines, picking the epoch-line layout from the
 * format version given to the constructor. The public properties read and write the same fields,
 * and only the epoch properties range-check what they receive.
 */
using brimeto.@datetime;
using brimeto.@file;

using System.IO;

namespace brimeto
{
    namespace rinex
    {
        using System;

        /// <summary>
        /// Converts a CDAT GLONASS ephemeris record to RINEX format
        /// </summary>

        public class CgloEphemerisEpoch : CrinexEphemeris
        {
            /// <summary>
            /// Only the format version is set here; every other field keeps its default until
            /// loadRecord succeeds or a property setter is called.
            /// </summary>
            public CgloEphemerisEpoch(float formatVersion)
            {
                // The float argument is widened to double and later compared against 3.02 to
                // choose the epoch-line layout in ToString.
                m_formatVersion = formatVersion;
            }

            /// <summary>
            /// Assigned at the start of every ToString call from the version-dependent branch, then
            /// written before each of the three continuation lines. Both branches set it, so it is
            /// always assigned before use within a call.
            /// </summary>
            private string m_separator;

            /// <summary>
            /// Acceleration components are the record values divided by 1000, written on the
            /// second, third and fourth output lines.
            /// </summary>
            private double m_accX;

            private double m_accY;

            private double m_accZ;

            /// <summary>
            /// Copied unchanged from the record's aod field and written last on the fourth output
            /// line.
            /// </summary>
            private double m_ageOfOperation;

            /// <summary>
            /// The six epoch fields come from the CdateTime conversion in loadRecord; the property
            /// setters clamp out-of-range values, but loadRecord assigns these fields directly, so
            /// those checks do not apply to loaded records.
            /// </summary>
            private ushort m_epochDay;

            private ushort m_epochHour;

            private ushort m_epochMin;

            private ushort m_epochMonth;

            private ushort m_epochSec;

            private ushort m_epochYear;

            /// <summary>
            /// Chooses between the two epoch-line layouts in ToString: values below 3.02 take the
            /// first branch.
            /// </summary>
            private double m_formatVersion;

            /// <summary>
            /// Taken from the record's fdmaChannel and written last on the third output line.
            /// </summary>
            private double m_freqNumber;

            /// <summary>
            /// Holds the record's towCollect, which is also the seconds-of-week value used to build
            /// the epoch.
            /// </summary>
            private double m_messageFrameTime;

            /// <summary>
            /// Position components are the record values divided by 1000; for example, a stored
            /// 19100000 becomes 19100.
            /// </summary>
            private double m_posX;

            private double m_posY;

            private double m_posZ;

            private string m_satellitePrefix;

            private ushort m_satelliteAlmanacNumber;

            /// <summary>
            /// Stored with the record's sign; ToString writes it negated.
            /// </summary>
            private double m_svClockBias;

            private double m_svHealth;

            private double m_svRelFreqBias;

            /// <summary>
            /// The record's tk moved back three hours and wrapped into the range 0 to 86399; see
            /// loadRecord for a worked example.
            /// </summary>
            private double m_timeOfFrame;

            private double m_velX;

            private double m_velY;

            private double m_velZ;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool loadRecord(CdatRecord datRecord)
            {
                // GetType().Equals matches only the exact CdatType28_2 type, so a subclass of it
                // is rejected just like any other record type.
                if (datRecord.GetType().Equals(typeof(CdatType28_2)))
                {
                    GPSTime gpstime = new GPSTime();
                    GLONASSTime glotime = new GLONASSTime();
                    CdatType28_2 glorecord = (CdatType28_2)datRecord;

                    // A CdatType28_2 whose subType is not 2 is refused and returns false before
                    // any field is touched, so earlier loaded values stay in place.
                    if (glorecord.subType != 2)
                    {
                        return false;
                    }
                    else
                    {
                        m_satelliteAlmanacNumber = glorecord.satelliteID;

                        // Shifts the frame time back by 10800 s (three hours). A negative result
                        // is wrapped by adding one day: tk = 3600 gives -7200, then 79200.
                        m_timeOfFrame = glorecord.tk - 10800d;
                        if (m_timeOfFrame < 0)
                        {
                            m_timeOfFrame = m_timeOfFrame + 86400;
                        }

                        // The GPS week and seconds of week come from the collection time, while
                        // the GLONASS day number and seconds of day come from the ephemeris time;
                        // CdateTime receives both and its calendar breakdown becomes the epoch.
                        gpstime.gpsWeek = glorecord.week;
                        gpstime.secondsOfWeek = glorecord.towCollect;
                        glotime.dayNumber = glorecord.dayNumber;
                        // toe is counted in 900-second steps, so toe = 4 gives 3600 s, which is
                        // 01:00 of that day.
                        glotime.secondsOfDay = glorecord.toe * 900;

                        YMDHMS hms = new CdateTime(glotime, gpstime).getYMDHMS();

                        // Convert.ToUInt16 throws OverflowException if a calendar component is
                        // negative or above 65535, so a bad conversion ends loadRecord with an
                        // exception instead of returning false.
                        m_epochYear = Convert.ToUInt16(hms.year);
                        m_epochMonth = Convert.ToUInt16(hms.month);
                        m_epochDay = Convert.ToUInt16(hms.day);
                        m_epochHour = Convert.ToUInt16(hms.hour);
                        m_epochMin = Convert.ToUInt16(hms.min);
                        m_epochSec = Convert.ToUInt16(hms.sec);

                        m_svClockBias = glorecord.a0;
                        m_svRelFreqBias = glorecord.a1;
                        m_messageFrameTime = glorecord.towCollect;
                        // Each coordinate triple is divided by 1000 in the same way before
                        // storage, and ToString writes these stored values without further
                        // scaling.
                        m_posX = glorecord.xPos / 1000;
                        m_velX = glorecord.xVel / 1000;
                        m_accX = glorecord.xAcc / 1000;
                        m_svHealth = glorecord.health;
                        m_posY = glorecord.yPos / 1000;
                        m_velY = glorecord.yVel / 1000;
                        m_accY = glorecord.yAcc / 1000;
                        m_freqNumber = glorecord.fdmaChannel;
                        m_posZ = glorecord.zPos / 1000;
                        m_velZ = glorecord.zVel / 1000;
                        m_accZ = glorecord.zAcc / 1000;
                        m_ageOfOperation = glorecord.aod;

                        // Reaching here means every field written by ToString except the satellite
                        // prefix has been overwritten from this record.
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // Writes through the base class's shared format provider, so number formatting
                // does not depend on the current thread culture.
                StringWriter sw = new StringWriter(CrinexEphemeris.m_provider);

                // Versions below 3.02 get the first layout, which writes the almanac number, a
                // two-digit year (2019 becomes 19), then month, day, hour, minute and second, each
                // through a format string looked up by the number shown.
                if (m_formatVersion < 3.02)
                {
                    m_separator = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9254);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9264), m_satelliteAlmanacNumber);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochYear % 100);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochMonth);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochDay);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochHour);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochMin);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9302), m_epochSec);
                }
                else
                {
                    // Versions 3.02 and above get the second layout, which writes the satellite
                    // prefix, then the almanac number and the full four-digit year, then the
                    // remaining epoch parts.
                    m_separator = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9322);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9334), m_satellitePrefix);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9352), m_satelliteAlmanacNumber);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9372), m_epochYear);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochMonth);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochDay);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochHour);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochMin);
                    sw.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2((int)9282), m_epochSec);
                }

                // The clock bias is negated on output, so a stored 1.5e-5 is written as -1.5e-5;
                // the relative frequency bias and the time of frame follow unchanged on the same
                // line.
                sw.Write(fortranDFormat(-m_svClockBias, 19, 12));
                sw.Write(fortranDFormat(m_svRelFreqBias, 19, 12));
                sw.Write(fortranDFormat(m_timeOfFrame, 19, 12));
                // This WriteLine ends the epoch line; each of the three lines below starts with
                // the separator and holds four values, all going through fortranDFormat with the
                // same 19 and 12 arguments.
                sw.WriteLine();

                sw.Write(m_separator);
                sw.Write(fortranDFormat(m_posX, 19, 12));
                sw.Write(fortranDFormat(m_velX, 19, 12));
                sw.Write(fortranDFormat(m_accX, 19, 12));
                // The health value is written as the fourth value of the X line, so the order of
                // these four calls fixes where a reader finds each value.
                sw.Write(fortranDFormat(m_svHealth, 19, 12));
                sw.WriteLine();

                sw.Write(m_separator);
                sw.Write(fortranDFormat(m_posY, 19, 12));
                sw.Write(fortranDFormat(m_velY, 19, 12));
                sw.Write(fortranDFormat(m_accY, 19, 12));
                // The frequency number takes the fourth slot of the Y line.
                sw.Write(fortranDFormat(m_freqNumber, 19, 12));
                sw.WriteLine();

                sw.Write(m_separator);
                sw.Write(fortranDFormat(m_posZ, 19, 12));
                sw.Write(fortranDFormat(m_velZ, 19, 12));
                sw.Write(fortranDFormat(m_accZ, 19, 12));
                // The age of operation takes the fourth slot of the Z line.
                sw.Write(fortranDFormat(m_ageOfOperation, 19, 12));
                sw.WriteLine();

                // The returned text ends with a line break after the Z line, so consecutive
                // entries can be concatenated directly.
                return sw.ToString();
            }

            /// <summary>
            /// The plain accessors below only read or write their backing field, with no scaling
            /// and no checks; values set through them appear unchanged in the next ToString output.
            /// </summary>
            public double accX
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_accX;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_accX = value;
                }
            }

            public double accY
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_accY;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_accY = value;
                }
            }

            public double accZ
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_accZ;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_accZ = value;
                }
            }

            public double ageOfOperation
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_ageOfOperation;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_ageOfOperation = value;
                }
            }

            public ushort epochDay
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_epochDay;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // Any day outside 1 to 31 is replaced by 1, so setting 0 or 32 stores 1; the
                    // check does not depend on the month, so 31 is accepted for every month.
                    if (value > 31 | value < 1)
                    {
                        m_epochDay = 1;
                    }
                    else
                    {
                        m_epochDay = value;
                    }
                }
            }

            public ushort epochHour
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_epochHour;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // An hour of 24 or more is stored as 0, so 25 becomes 0 without moving the day
                    // forward.
                    if (value >= 24)
                    {
                        m_epochHour = 0;
                    }
                    else
                    {
                        m_epochHour = value;
                    }
                }
            }

            public ushort epochMin
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_epochMin;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // A minute of 60 or more becomes 0, without carrying into the hour.
                    if (value >= 60)
                    {
                        m_epochMin = 0;
                    }
                    else
                    {
                        m_epochMin = value;
                    }
                }
            }

            public ushort epochMonth
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_epochMonth;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // A month outside 1 to 12 is replaced by 1; for example, 0 and 13 both store
                    // January.
                    if (value < 1 || value > 12)
                    {
                        m_epochMonth = 1;
                    }
                    else
                    {
                        m_epochMonth = value;
                    }
                }
            }

            public ushort epochSec
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_epochSec;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // Seconds of 60 or more become 0, so a leap second value of 60 cannot be
                    // stored through this setter.
                    if (value >= 60)
                    {
                        m_epochSec = 0;
                    }
                    else
                    {
                        m_epochSec = value;
                    }
                }
            }

            public ushort epochYear
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_epochYear;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // Years before 1980 or after 2079 are stored as 9999 instead of being
                    // rejected: 1979 gives 9999, 2079 is kept as is. In the first ToString layout
                    // that placeholder prints as 99.
                    if (value < 1980)
                    {
                        m_epochYear = 9999;
                    }
                    else if (value > 2079)
                    {
                        m_epochYear = 9999;
                    }
                    else
                    {
                        m_epochYear = value;
                    }
                }
            }

            public double freqNumber
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_freqNumber;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_freqNumber = value;
                }
            }

            public double messageFrameTime
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_messageFrameTime;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_messageFrameTime = value;
                }
            }

            public double posX
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_posX;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_posX = value;
                }
            }

            public double posY
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_posY;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_posY = value;
                }
            }

            public double posZ
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_posZ;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_posZ = value;
                }
            }

            /// <summary>
            /// No range check: any ushort is accepted and written as the first value of the epoch
            /// line.
            /// </summary>
            public ushort satelliteAlmanacNumber
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_satelliteAlmanacNumber;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_satelliteAlmanacNumber = value;
                }
            }

            /// <summary>
            /// The value set here is the one ToString negates before writing.
            /// </summary>
            public double svClockBias
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_svClockBias;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_svClockBias = value;
                }
            }

            public double svHealth
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_svHealth;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_svHealth = value;
                }
            }

            public double svRelFreqBias
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_svRelFreqBias;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_svRelFreqBias = value;
                }
            }

            public double velX
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_velX;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_velX = value;
                }
            }

            public double velY
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_velY;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_velY = value;
                }
            }

            public double velZ
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_velZ;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_velZ = value;
                }
            }
        }
    }
}
