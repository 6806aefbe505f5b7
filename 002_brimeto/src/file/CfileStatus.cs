/*
 * Collects summary state while the records of a receiver data file are read: the time span of all
 * records and of measurement records, a list of occupations split by motion state, per-satellite
 * observation counts, and receiver, antenna, station and broadcast-parameter values kept for later
 * output. Times are held as a GPS week plus seconds of week. int.MaxValue marks an unset start and
 * -1 marks an unset stop or current value, and each update method moves a stop forward only when
 * week*604800+seconds is larger. updateOccupation closes the current occupation whenever the
 * motion state changes and stamps it with the measurement time that updateMeasTime last stored.
 * initialOccupationIsRoving, checkSingleOccupationOnly and finalOccupation then reshape the
 * occupation list, and finalOccupation copies marker, antenna and position data from the first
 * static occupation into the station fields.
 */
using System;
using System.Collections.Generic;
using brimeto.file;
using brimeto.rinex;

namespace brimeto.file
{
    /// <summary>
    /// All methods share mutable instance state. The occupation methods read the measurement-time
    /// fields, so those fields hold whatever the most recent updateMeasTime call or direct property
    /// assignment left in them.
    /// </summary>
    public class CfileStatus
    {
        /// <summary>
        /// Start fields begin at int.MaxValue and stop and current fields at -1, so the first
        /// in-range call to updateTime or updateMeasTime sees them as unset. Collections start
        /// empty and a fresh Coccupation is ready to accumulate. Fields not listed here, such as
        /// the broadcast coefficients and the have flags, keep their default zero or false.
        /// </summary>
        public CfileStatus()
        {
            m_occupationList = new List<Coccupation>();
            m_recordSummary = new Dictionary<byte, int>();
            m_glnFreqNumber = new Dictionary<byte, int>();
            m_svSummary = new Dictionary<string, CfileStatus.CsvStatus>();
            m_currentOccupation = new Coccupation();
            m_rcvrSerialnumber = "";
            m_rcvrVersion = "www.gator5.com";
            m_currentTimeOfWeek = -1;
            m_currentWeek = -1;
            m_startWeek = int.MaxValue;
            m_startTimeOfWeek = int.MaxValue;
            m_glnRefWeek = -1;
            m_glnRefTime = -1;
            m_measStartTimeOfWeek = int.MaxValue;
            m_measStartWeek = int.MaxValue;
            m_measCurrentWeek = -1;
            m_measCurrentTimeOfWeek = -1;
            m_stopTimeOfWeek = -1;
            m_stopWeek = -1;
            m_measStopTimeOfWeek = -1;
            m_measStopWeek = -1;
            m_antSerialnumber = "";
            m_antType = "";
            m_stnID = "";
            m_stnName = "";

            // Default height code. finalOccupation overwrites it when a static occupation exists.
            m_heightCode = 'V';
        }
        /// <summary>
        /// Works out the week of a new seconds-of-week value from a known week and seconds, without
        /// changing any state. A jump of more than half a week (302400 s) is read as a week
        /// boundary crossing. For example, cur 604000, week 1500, new 200 gives 1501. cur 200, week
        /// 1500, new 604000 gives 1499.
        /// </summary>
        public int processWeek(int curTimeOfWeek, int curWeek, int newTimeOfWeek)
        {
            int result = curWeek;
            // Out-of-range weeks return -1 at once. Unlike updateTime, no week below 768 is
            // shifted here, so the caller passes the week in whatever form it already holds.
            if (curWeek <= 0 || curWeek >= 2560)
            {
                return -1;
            }
            // Going from late in the week to early in the week means the new time is in the
            // following week. The reverse jump means it is in the previous week. Differences of
            // 302400 or less keep curWeek.
            if (curTimeOfWeek - newTimeOfWeek > 302400)
            {
                result = curWeek + 1;
            }
            else if (newTimeOfWeek - curTimeOfWeek > 302400)
            {
                result = curWeek - 1;
            }
            return result;
        }
        /// <summary>
        /// Widens the span of all records and advances the current time. With an in-range week it
        /// sets the start once and moves the stop forward. With an out-of-range week only the
        /// seconds fields change. The current week and seconds then follow the latest time seen.
        /// </summary>
        public void updateTime(int gpsTimeOfWeek, int gpsWeek)
        {
            if (gpsWeek > 0 && gpsWeek < 2560)
            {
                // Weeks below 768 are shifted up by 1024, so week 100 becomes 1124. The shifted
                // value is what the start, stop and current fields receive from here on.
                if (gpsWeek < 768)
                {
                    gpsWeek += 1024;
                }
                // startWeek stays int.MaxValue until the first in-range week arrives, so this
                // block runs at most until one week is stored.
                if (startWeek == int.MaxValue)
                {
                    if (startTimeOfWeek == int.MaxValue)
                    {
                        startTimeOfWeek = gpsTimeOfWeek;
                        startWeek = gpsWeek;
                    }
                    else if (startTimeOfWeek - gpsTimeOfWeek > 302400)
                    {
                        // The start seconds were stored earlier by the out-of-range branch without
                        // a week. If they are more than half a week later than this time, they
                        // belong to the previous week. Example: earlier 604000, now 100 in week
                        // 1500 gives startWeek 1499.
                        startWeek = gpsWeek - 1;
                    }
                    else
                    {
                        // Start seconds recorded earlier are within half a week of this time, so
                        // they are taken to share this week.
                        startWeek = gpsWeek;
                    }
                }
                // The first in-range call seeds the stop with this time. The comparison below then
                // finds the two equal and changes nothing.
                if (stopTimeOfWeek == -1)
                {
                    stopWeek = gpsWeek;
                    stopTimeOfWeek = gpsTimeOfWeek;
                }

                // Compares absolute seconds since week zero, computed in double and truncated to
                // long. Example: week 1500, 100 s is 907,200,100, which beats week 1499, 604000 s
                // at 907,199,200. The stop moves 900 s later.
                if ((long)(gpsTimeOfWeek + gpsWeek * 604800d) > (long)(stopTimeOfWeek + stopWeek * 604800d))
                {
                    stopWeek = gpsWeek;
                    stopTimeOfWeek = gpsTimeOfWeek;
                }
            }
            else
            {
                // Without a usable week, only seconds are recorded. The start seconds are kept
                // from the first call, the stop seconds are overwritten on every call, and both
                // week fields stay untouched.
                if (startTimeOfWeek == int.MaxValue)
                {
                    startTimeOfWeek = gpsTimeOfWeek;
                }
                stopTimeOfWeek = gpsTimeOfWeek;
            }
            // Before any current week exists, or when the caller passes -1 as the week, the
            // seconds are taken as they are and the forward-only check is skipped. Any other
            // out-of-range week, such as 0, reaches the comparison below unadjusted.
            if (currentWeek == -1 || gpsWeek == -1)
            {
                if (gpsWeek != -1)
                {
                    currentWeek = gpsWeek;
                }
                currentTimeOfWeek = gpsTimeOfWeek;
                return;
            }
            // After that, the current time only moves forward, using the same absolute-seconds
            // comparison as the stop.
            if ((long)(gpsTimeOfWeek + gpsWeek * 604800d) > (long)(currentTimeOfWeek + currentWeek * 604800d))
            {
                currentWeek = gpsWeek;
                currentTimeOfWeek = gpsTimeOfWeek;
            }
        }
        /// <summary>
        /// Same start and stop handling as updateTime, applied to measurement records. The
        /// measurement current time is also set, but without a forward-only check: a later call
        /// with an earlier time moves it backwards.
        /// </summary>
        public void updateMeasTime(int measTimeOfWeek, int measWeek)
        {
            if (measWeek > 0 && measWeek < 2560)
            {
                if (measWeek < 768)
                {
                    measWeek += 1024;
                }
                if (measStartWeek == int.MaxValue)
                {
                    if (measStartTimeOfWeek == int.MaxValue)
                    {
                        measStartTimeOfWeek = measTimeOfWeek;
                        measStartWeek = measWeek;
                    }
                    else if (measStartTimeOfWeek - measTimeOfWeek > 302400)
                    {
                        // The stored start seconds belong to the week before this one. Example:
                        // 604000 stored earlier, then 50 in week 1600 gives measStartWeek 1599.
                        measStartWeek = measWeek - 1;
                    }
                }
                // The first in-range week seeds the measurement stop, as in updateTime.
                if (measStopTimeOfWeek == -1)
                {
                    measStopWeek = measWeek;
                    measStopTimeOfWeek = measTimeOfWeek;
                }

                // Advances the measurement stop only when week*604800+seconds is larger than the
                // stored stop.
                if ((long)(measTimeOfWeek + measWeek * 604800d) > (long)(measStopTimeOfWeek + measStopWeek * 604800d))
                {
                    measStopWeek = measWeek;
                    measStopTimeOfWeek = measTimeOfWeek;
                }
            }
            else
            {
                // With an out-of-range week only the seconds change. The start seconds are set
                // once and the stop seconds are overwritten each time.
                if (measStartTimeOfWeek == int.MaxValue)
                {
                    measStartTimeOfWeek = measTimeOfWeek;
                }
                measStopTimeOfWeek = measTimeOfWeek;
            }
            // The seconds are always stored, even when the week was rejected. The week is stored
            // only when it is in range, after any 1024 shift. A rejected week therefore leaves the
            // previous measCurrentWeek paired with the new seconds.
            measCurrentTimeOfWeek = measTimeOfWeek;
            if (measWeek > 0 && measWeek < 2560)
            {
                measCurrentWeek = measWeek;
            }
        }
        /// <summary>
        /// Called per epoch with the motion state. A change of state closes the current occupation,
        /// and the resulting occupation (new or continuing) is then stamped with
        /// measCurrentTimeOfWeek and measCurrentWeek.
        /// </summary>
        public void updateOccupation(motionStateT motion)
        {
            if (m_currentOccupation.valid && m_currentOccupation.motionState != motion)
            {
                // The current occupation is appended and replaced only when it does not equal, by
                // Coccupation.Equals, the last list entry. Otherwise the same object stays current
                // and keeps being updated, and the list does not grow.
                if (!(occupationList.Count > 0 && occupationList[occupationList.Count - 1].Equals(m_currentOccupation)))
                {
                    occupationList.Add(m_currentOccupation);
                    m_currentOccupation = new Coccupation();
                }
            }
            m_currentOccupation.motionState = motion;
            // The time comes from the measurement fields, not from a parameter, so the occupation
            // is stamped with whatever updateMeasTime last recorded.
            m_currentOccupation.updateTime(measCurrentTimeOfWeek, measCurrentWeek);
        }
        /// <summary>
        /// Makes the occupation sequence begin with a roving occupation. Each case handles one
        /// place where the first occupation can be: the list, an unstarted current occupation, or a
        /// valid static current occupation. A valid current occupation that is already roving is
        /// left alone.
        /// </summary>
        public void initialOccupationIsRoving()
        {
            if (occupationList.Count > 0)
            {
                // An empty roving Coccupation is put in front of a list that starts with a
                // non-roving entry. It gets no time stamp here.
                if (occupationList[0].motionState != motionStateT.motionRoving)
                {
                    Coccupation tmp = new Coccupation();
                    tmp.motionState = motionStateT.motionRoving;
                    occupationList.Insert(0, tmp);
                }
            }
            else if (!m_currentOccupation.valid)
            {
                // Nothing has been timed yet, so the current occupation simply takes the roving
                // state.
                m_currentOccupation.motionState = motionStateT.motionRoving;
            }
            else if (m_currentOccupation.motionState == motionStateT.motionStatic)
            {
                // A single static occupation is still open: a roving placeholder goes first, the
                // static one is closed after it, and a fresh current occupation starts.
                Coccupation tmp = new Coccupation();
                tmp.motionState = motionStateT.motionRoving;
                occupationList.Add(tmp);
                occupationList.Add(m_currentOccupation);
                m_currentOccupation = new Coccupation();
            }
        }

        /// <summary>
        /// Empties the occupation list when it holds only one static occupation, or a static
        /// occupation followed by a roving one, and the measurement span falls inside those
        /// occupations. Lists with zero or three or more entries are left as they are.
        /// </summary>
        public void checkSingleOccupationOnly()
        {
            if (occupationList.Count <= 0 || occupationList.Count >= 3)
            {
                return;
            }
            brimeto.datetime.CdateTime startOfAnalysis;
            // The analysis start comes from measStartWeek and measStartTimeOfWeek. It becomes
            // CdateTime.invalidTime when the first occupation is not static, the week is outside
            // 1..2559, or the seconds are outside 0..604799.
            if (occupationList[0].motionState != motionStateT.motionStatic)
            {
                startOfAnalysis = brimeto.datetime.CdateTime.invalidTime;
            }
            else if (measStartWeek <= 0 || measStartWeek >= 2560)
            {
                startOfAnalysis = brimeto.datetime.CdateTime.invalidTime;
            }
            else if (measStartTimeOfWeek < 0 || measStartTimeOfWeek >= 604800)
            {
                startOfAnalysis = brimeto.datetime.CdateTime.invalidTime;
            }
            else
            {
                brimeto.datetime.GPSTime gps = new brimeto.datetime.GPSTime();
                gps.gpsWeek = measStartWeek;
                gps.secondsOfWeek = measStartTimeOfWeek;
                startOfAnalysis = new brimeto.datetime.CdateTime(gps);
            }
            // With a roving second entry, both ends are checked: the start against the first
            // occupation's start and the end, built from measStopWeek and measStopTimeOfWeek with
            // the same range checks, against the second occupation's stop.
            if (occupationList.Count > 1 && occupationList[1].motionState == motionStateT.motionRoving)
            {
                brimeto.datetime.CdateTime endOfAnalysis;
                if (measStopWeek <= 0 || measStopWeek >= 2560)
                {
                    endOfAnalysis = brimeto.datetime.CdateTime.invalidTime;
                }
                else if (measStopTimeOfWeek < 0 || measStopTimeOfWeek >= 604800)
                {
                    endOfAnalysis = brimeto.datetime.CdateTime.invalidTime;
                }
                else
                {
                    brimeto.datetime.GPSTime gps = new brimeto.datetime.GPSTime();
                    gps.gpsWeek = measStopWeek;
                    gps.secondsOfWeek = measStopTimeOfWeek;
                    endOfAnalysis = new brimeto.datetime.CdateTime(gps);
                }
                // The list is cleared only when both bounds lie inside the two occupations. The
                // result of comparing an invalidTime value is left to CdateTime's operators.
                if (startOfAnalysis >= occupationList[0].timeStart && endOfAnalysis <= occupationList[1].timeStop)
                {
                    occupationList.Clear();
                }
            }
            else if (startOfAnalysis >= occupationList[0].timeStart)
            {
                // One entry, or a second entry that is not roving: only the start bound is
                // checked.
                occupationList.Clear();
            }
        }
        /// <summary>
        /// Closes the occupation list and fills the station fields from the first static occupation
        /// in list order. If no entry is static, the station fields keep their previous values.
        /// </summary>
        public void finalOccupation()
        {
            // With an empty list nothing happens, not even appending a valid current occupation.
            // Occupations are recorded only once the list already has an entry.
            if (occupationList.Count <= 0)
            {
                return;
            }
            // The open current occupation is appended, and a fresh one replaces it so a repeat
            // call does not append the same object again.
            if (m_currentOccupation.valid)
            {
                occupationList.Add(m_currentOccupation);
                m_currentOccupation = new Coccupation();
            }
            // Only the first static occupation is used, because the loop breaks after copying it.
            foreach (Coccupation i in occupationList)
            {
                if (i.motionState != motionStateT.motionStatic)
                {
                    continue;
                }
                m_stnName = i.markerName;
                m_stnID = i.markerNumber;
                m_antHeight = i.antennaHt;
                m_heightCode = i.antennaHtCode;
                m_stnX = i.approxX;
                m_stnY = i.approxY;
                m_stnZ = i.approxZ;
                break;
            }
        }

        /// <summary>
        /// The station fields below may be set directly, but finalOccupation overwrites name, ID,
        /// antenna height, height code and X/Y/Z from the first static occupation.
        /// </summary>
        public string stnID
        {
            get { return m_stnID; }
            set { m_stnID = value; }
        }

        public string stnName
        {
            get { return m_stnName; }
            set { m_stnName = value; }
        }

        public double stnX
        {
            get { return m_stnX; }
            set { m_stnX = value; }
        }

        public double stnY
        {
            get { return m_stnY; }
            set { m_stnY = value; }
        }

        public double stnZ
        {
            get { return m_stnZ; }
            set { m_stnZ = value; }
        }

        public double measInterval
        {
            get { return m_measInterval; }
            set { m_measInterval = value; }
        }

        public double antHeight
        {
            get { return m_antHeight; }
            set { m_antHeight = value; }
        }

        /// <summary>
        /// updateOccupation reads this value. Assigning it directly changes the time the next
        /// occupation update records.
        /// </summary>
        public int measCurrentTimeOfWeek
        {
            get { return m_measCurrentTimeOfWeek; }
            set { m_measCurrentTimeOfWeek = value; }
        }

        public int measCurrentWeek
        {
            get { return m_measCurrentWeek; }
            set { m_measCurrentWeek = value; }
        }

        /// <summary>
        /// int.MaxValue means no measurement start has been seen yet. checkSingleOccupationOnly
        /// treats any value outside 0..604799 as invalid.
        /// </summary>
        public int measStartTimeOfWeek
        {
            get { return m_measStartTimeOfWeek; }
            set { m_measStartTimeOfWeek = value; }
        }

        /// <summary>
        /// Stays int.MaxValue until updateMeasTime receives a week in 1..2559.
        /// checkSingleOccupationOnly treats values outside that range as invalid.
        /// </summary>
        public int measStartWeek
        {
            get { return m_measStartWeek; }
            set { m_measStartWeek = value; }
        }

        /// <summary>
        /// -1 means unset. updateMeasTime seeds the stop on its first in-range week and afterwards
        /// only moves it forward.
        /// </summary>
        public int measStopTimeOfWeek
        {
            get { return m_measStopTimeOfWeek; }
            set { m_measStopTimeOfWeek = value; }
        }

        public int measStopWeek
        {
            get { return m_measStopWeek; }
            set { m_measStopWeek = value; }
        }

        public string antSerialnumber
        {
            get { return m_antSerialnumber; }
            set { m_antSerialnumber = value; }
        }

        public string antType
        {
            get { return m_antType; }
            set { m_antType = value; }
        }

        /// <summary>
        /// Replacing this object changes which occupation updateOccupation,
        /// initialOccupationIsRoving and finalOccupation act on.
        /// </summary>
        public Coccupation currentOccupation
        {
            get { return m_currentOccupation; }
            set { m_currentOccupation = value; }
        }

        /// <summary>
        /// The getter only returns the list reference. Callers can still change its contents, and
        /// the occupation methods here add, insert and clear entries in place.
        /// </summary>
        public List<Coccupation> occupationList
        {
            get { return m_occupationList; }
        }

        /// <summary>
        /// -1 until updateTime first runs. After that it is forward-only, except when the week
        /// passed is -1.
        /// </summary>
        public int currentTimeOfWeek
        {
            get { return m_currentTimeOfWeek; }
            set { m_currentTimeOfWeek = value; }
        }

        public int currentWeek
        {
            get { return m_currentWeek; }
            set { m_currentWeek = value; }
        }

        public double alpha0
        {
            get { return m_alpha0; }
            set { m_alpha0 = value; }
        }

        public double alpha1
        {
            get { return m_alpha1; }
            set { m_alpha1 = value; }
        }

        public double alpha2
        {
            get { return m_alpha2; }
            set { m_alpha2 = value; }
        }

        public double alpha3
        {
            get { return m_alpha3; }
            set { m_alpha3 = value; }
        }

        public double ai0
        {
            get { return m_ai0; }
            set { m_ai0 = value; }
        }

        public double ai1
        {
            get { return m_ai1; }
            set { m_ai1 = value; }
        }

        public double ai2
        {
            get { return m_ai2; }
            set { m_ai2 = value; }
        }

        public double a0
        {
            get { return m_a0; }
            set { m_a0 = value; }
        }

        public double a1
        {
            get { return m_a1; }
            set { m_a1 = value; }
        }

        public double beta0
        {
            get { return m_beta0; }
            set { m_beta0 = value; }
        }

        public double beta1
        {
            get { return m_beta1; }
            set { m_beta1 = value; }
        }

        public double beta2
        {
            get { return m_beta2; }
            set { m_beta2 = value; }
        }

        public double beta3
        {
            get { return m_beta3; }
            set { m_beta3 = value; }
        }

        public double gala0
        {
            get { return m_gala0; }
            set { m_gala0 = value; }
        }

        public double gala1
        {
            get { return m_gala1; }
            set { m_gala1 = value; }
        }
        /// <summary>
        /// -1 until updateTime first receives an in-range week. The seconds part is also
        /// overwritten by calls with out-of-range weeks.
        /// </summary>
        public int stopTimeOfWeek
        {
            get { return m_stopTimeOfWeek; }
            set { m_stopTimeOfWeek = value; }
        }

        public int stopWeek
        {
            get { return m_stopWeek; }
            set { m_stopWeek = value; }
        }

        /// <summary>
        /// int.MaxValue until the first updateTime call, which sets it whether or not the week is
        /// valid.
        /// </summary>
        public int startTimeOfWeek
        {
            get { return m_startTimeOfWeek; }
            set { m_startTimeOfWeek = value; }
        }

        /// <summary>
        /// Remains int.MaxValue until an in-range week arrives, even if startTimeOfWeek is already
        /// set.
        /// </summary>
        public int startWeek
        {
            get { return m_startWeek; }
            set { m_startWeek = value; }
        }


        public double glnTauC
        {
            get { return m_glnTauC; }
            set { m_glnTauC = value; }
        }

        public int glnRefTime
        {
            get { return m_glnRefTime; }
            set { m_glnRefTime = value; }
        }

        public int glnRefWeek
        {
            get { return m_glnRefWeek; }
            set { m_glnRefWeek = value; }
        }
        /// <summary>
        /// Replacing the dictionary through the setter drops every entry collected in the previous
        /// one.
        /// </summary>
        public Dictionary<byte, int> glnFreqNumber
        {
            get { return m_glnFreqNumber; }
            set { m_glnFreqNumber = value; }
        }
        /// <summary>
        /// Per-satellite status keyed by a string. Each CsvStatus keeps its own time span and
        /// observation counts.
        /// </summary>
        public Dictionary<string, CfileStatus.CsvStatus> svSummary
        {
            get { return m_svSummary; }
            set { m_svSummary = value; }
        }
        /// <summary>
        /// Counts keyed by a byte. The setter swaps the whole dictionary.
        /// </summary>
        public Dictionary<byte, int> recordSummary
        {
            get { return m_recordSummary; }
            set { m_recordSummary = value; }
        }

        public double ionoReportTime
        {
            get { return m_ionoReportTime; }
            set { m_ionoReportTime = value; }
        }

        public bool haveGLONASS
        {
            get { return m_haveGLONASS; }
            set { m_haveGLONASS = value; }
        }

        public bool haveGPS
        {
            get { return m_haveGPS; }
            set { m_haveGPS = value; }
        }

        public bool haveCOMPASS
        {
            get { return m_haveCOMPASS; }
            set { m_haveCOMPASS = value; }
        }

        public bool haveGeo
        {
            get { return m_haveGeo; }
            set { m_haveGeo = value; }
        }

        public bool haveGeoRawData
        {
            get { return m_haveGeoRawData; }
            set { m_haveGeoRawData = value; }
        }

        public bool haveIonoUTC
        {
            get { return m_haveIonoUTC; }
            set { m_haveIonoUTC = value; }
        }

        /// <summary>
        /// Backed by its own field. haveGALILEO is a separate flag, and setting one does not change
        /// the other.
        /// </summary>
        public bool haveGalileo
        {
            get { return m_haveGalileo; }
            set { m_haveGalileo = value; }
        }

        public bool haveTiltData
        {
            get { return m_haveTiltData; }
            set { m_haveTiltData = value; }
        }

        public bool haveMetData
        {
            get { return m_haveMetData; }
            set { m_haveMetData = value; }
        }

        public bool haveQZSS
        {
            get { return m_haveQZSS; }
            set { m_haveQZSS = value; }
        }

        public bool haveIRNSS
        {
            get { return m_haveIRNSS; }
            set { m_haveIRNSS = value; }
        }

        public bool haveGALILEO
        {
            get { return m_haveGALILEO; }
            set { m_haveGALILEO = value; }
        }

        public int deltaTLeapSeconds
        {
            get { return m_deltaTLeapSeconds; }
            set { m_deltaTLeapSeconds = value; }
        }

        public int deltaTLeapSecondsF
        {
            get { return m_deltaTLeapSecondsF; }
            set { m_deltaTLeapSecondsF = value; }
        }

        public string rcvrSerialnumber
        {
            get { return m_rcvrSerialnumber; }
            set { m_rcvrSerialnumber = value; }
        }

        public int rcvrType
        {
            get { return m_rcvrType; }
            set { m_rcvrType = value; }
        }

        public string rcvrVersion
        {
            get { return m_rcvrVersion; }
            set { m_rcvrVersion = value; }
        }

        public int weekUTC
        {
            get { return m_weekUTC; }
            set { m_weekUTC = value; }
        }

        public int weeknsubLSF
        {
            get { return m_weeknsubLSF; }
            set { m_weeknsubLSF = value; }
        }

        public int t0UTC
        {
            get { return m_t0UTC; }
            set { m_t0UTC = value; }
        }

        public int wnot
        {
            get { return m_wnot; }
            set { m_wnot = value; }
        }

        public int tot
        {
            get { return m_tot; }
            set { m_tot = value; }
        }

        public int irnssTot
        {
            get { return m_irnssTot; }
            set { m_irnssTot = value; }
        }

        public int irnssWN_t
        {
            get { return m_irnssWN_t; }
            set { m_irnssWN_t = value; }
        }

        public double irnssA0
        {
            get { return m_irnssA0; }
            set { m_irnssA0 = value; }
        }

        public double irnssA1
        {
            get { return m_irnssA1; }
            set { m_irnssA1 = value; }
        }

        public double irnssBeta0
        {
            get { return m_irnssBeta0; }
            set { m_irnssBeta0 = value; }
        }

        public double irnssBeta1
        {
            get { return m_irnssBeta1; }
            set { m_irnssBeta1 = value; }
        }

        public double irnssBeta2
        {
            get { return m_irnssBeta2; }
            set { m_irnssBeta2 = value; }
        }

        public double irnssBeta3
        {
            get { return m_irnssBeta3; }
            set { m_irnssBeta3 = value; }
        }

        public double irnssAlpha0
        {
            get { return m_irnssAlpha0; }
            set { m_irnssAlpha0 = value; }
        }

        public double irnssAlpha1
        {
            get { return m_irnssAlpha1; }
            set { m_irnssAlpha1 = value; }
        }

        public double irnssAlpha2
        {
            get { return m_irnssAlpha2; }
            set { m_irnssAlpha2 = value; }
        }

        public double irnssAlpha3
        {
            get { return m_irnssAlpha3; }
            set { m_irnssAlpha3 = value; }
        }

        public int qzssTot
        {
            get { return m_qzssTot; }
            set { m_qzssTot = value; }
        }

        public int qzssWN_t
        {
            get { return m_qzssWN_t; }
            set { m_qzssWN_t = value; }
        }

        public double qzssAlpha0
        {
            get { return m_qzssAlpha0; }
            set { m_qzssAlpha0 = value; }
        }

        public double qzssAlpha1
        {
            get { return m_qzssAlpha1; }
            set { m_qzssAlpha1 = value; }
        }

        public double qzssAlpha2
        {
            get { return m_qzssAlpha2; }
            set { m_qzssAlpha2 = value; }
        }

        public double qzssAlpha3
        {
            get { return m_qzssAlpha3; }
            set { m_qzssAlpha3 = value; }
        }

        public double qzssBeta0
        {
            get { return m_qzssBeta0; }
            set { m_qzssBeta0 = value; }
        }

        public double qzssBeta1
        {
            get { return m_qzssBeta1; }
            set { m_qzssBeta1 = value; }
        }

        public double qzssBeta2
        {
            get { return m_qzssBeta2; }
            set { m_qzssBeta2 = value; }
        }

        public double qzssBeta3
        {
            get { return m_qzssBeta3; }
            set { m_qzssBeta3 = value; }
        }

        public double qzssA0
        {
            get { return m_qzssA0; }
            set { m_qzssA0 = value; }
        }

        public double qzssA1
        {
            get { return m_qzssA1; }
            set { m_qzssA1 = value; }
        }

        /// <summary>
        /// Starts as 'V'. finalOccupation replaces it with the antenna height code of the first
        /// static occupation.
        /// </summary>
        public char heightCode
        {
            get { return m_heightCode; }
            set { m_heightCode = value; }
        }

        private double m_a0;
        private double m_a1;
        private double m_ai0;
        private double m_ai1;
        private double m_ai2;
        private double m_alpha0;
        private double m_alpha1;
        private double m_alpha2;
        private double m_alpha3;
        private double m_antHeight;
        private string m_antSerialnumber;
        private string m_antType;
        private double m_beta0;
        private double m_beta1;
        private double m_beta2;
        private double m_beta3;
        /// <summary>
        /// The occupation still being extended. It is replaced by a fresh Coccupation whenever it
        /// is moved into m_occupationList.
        /// </summary>
        private Coccupation m_currentOccupation;
        private int m_currentTimeOfWeek;
        private int m_currentWeek;
        private int m_deltaTLeapSeconds;
        private int m_deltaTLeapSecondsF;
        private double m_gala0;
        private double m_gala1;
        private Dictionary<byte, int> m_glnFreqNumber;
        private int m_glnRefTime;
        private int m_glnRefWeek;
        private double m_glnTauC;
        private bool m_haveCOMPASS;
        private bool m_haveGalileo;
        private bool m_haveGALILEO;
        private bool m_haveGeo;
        private bool m_haveGeoRawData;
        private bool m_haveGLONASS;
        private bool m_haveGPS;
        private bool m_haveIonoUTC;
        private bool m_haveIRNSS;
        private bool m_haveMetData;
        private bool m_haveQZSS;
        private bool m_haveTiltData;
        private char m_heightCode;
        private double m_ionoReportTime;
        private double m_irnssA0;
        private double m_irnssA1;
        private double m_irnssAlpha0;
        private double m_irnssAlpha1;
        private double m_irnssAlpha2;
        private double m_irnssAlpha3;
        private double m_irnssBeta0;
        private double m_irnssBeta1;
        private double m_irnssBeta2;
        private double m_irnssBeta3;
        private int m_irnssTot;
        private int m_irnssWN_t;
        private int m_measCurrentTimeOfWeek;
        private int m_measCurrentWeek;
        private double m_measInterval;
        private int m_measStartTimeOfWeek;
        private int m_measStartWeek;
        private int m_measStopTimeOfWeek;
        private int m_measStopWeek;
        /// <summary>
        /// Created once in the constructor and never reassigned. The list is mutated in place.
        /// </summary>
        private List<Coccupation> m_occupationList;
        private double m_qzssA0;
        private double m_qzssA1;
        private double m_qzssAlpha0;
        private double m_qzssAlpha1;
        private double m_qzssAlpha2;
        private double m_qzssAlpha3;
        private double m_qzssBeta0;
        private double m_qzssBeta1;
        private double m_qzssBeta2;
        private double m_qzssBeta3;
        private int m_qzssTot;
        private int m_qzssWN_t;
        private string m_rcvrSerialnumber;
        private int m_rcvrType;
        private string m_rcvrVersion;
        private Dictionary<byte, int> m_recordSummary;
        private int m_startTimeOfWeek;
        private int m_startWeek;
        private string m_stnID;
        private string m_stnName;
        private double m_stnX;
        private double m_stnY;
        private double m_stnZ;
        private int m_stopTimeOfWeek;
        private int m_stopWeek;
        private Dictionary<string, CfileStatus.CsvStatus> m_svSummary;
        private int m_t0UTC;
        private int m_tot;
        private int m_weeknsubLSF;
        private int m_weekUTC;
        private int m_wnot;

        /// <summary>
        /// Per-satellite record: the GPS week/seconds span seen for one satellite, plus how many
        /// observations of each CobsType were counted.
        /// </summary>
        public class CsvStatus
        {
            /// <summary>
            /// Same sentinels as the outer class: int.MaxValue for an unset start and -1 for an
            /// unset stop. Counts start empty.
            /// </summary>
            public CsvStatus()
            {
                startTime = int.MaxValue;
                startWeek = int.MaxValue;
                stopTime = -1;
                stopWeek = -1;
                obsCount = new Dictionary<CobsType, ulong>();
            }

            private static CobsType obsTypeFactory(byte svType, obsTypeV3 obsType, byte blockType, byte trackType)
            {
                obsBandV3 mainBand = obsBandV3.X;
                obsAttributeV3 mainAttribute = obsAttributeV3.none;

                switch (blockType)
                {
                    case 0:
                        mainBand = obsBandV3.B1;
                        switch (trackType)
                        {
                            case 0:
                                mainAttribute = svType == 3 ? obsAttributeV3.X : obsAttributeV3.C;
                                break;
                            case 1:
                                mainAttribute = obsAttributeV3.P;
                                break;
                            case 9:
                                mainAttribute = obsAttributeV3.Y;
                                break;
                            case 10:
                                mainAttribute = obsAttributeV3.M;
                                break;
                            case 19:
                                mainAttribute = obsAttributeV3.W;
                                break;
                            case 21:
                                mainAttribute = obsAttributeV3.C;
                                break;
                            case 22:
                                mainAttribute = obsAttributeV3.B;
                                break;
                        }
                        break;
                    case 1:
                        mainBand = obsBandV3.E2;
                        switch (trackType)
                        {
                            case 0:
                                mainAttribute = obsAttributeV3.C;
                                break;
                            case 1:
                                mainAttribute = obsAttributeV3.P;
                                break;
                            case 2:
                                mainAttribute = obsAttributeV3.D;
                                break;
                            case 3:
                                mainAttribute = obsAttributeV3.S;
                                break;
                            case 4:
                                mainAttribute = obsAttributeV3.L;
                                break;
                            case 5:
                                mainAttribute = obsAttributeV3.X;
                                break;
                            case 9:
                                mainAttribute = obsAttributeV3.Y;
                                break;
                            case 10:
                                mainAttribute = obsAttributeV3.M;
                                break;
                            case 18:
                                mainAttribute = obsAttributeV3.W;
                                break;
                        }
                        break;
                    case 2:
                        mainBand = obsBandV3.E5a;
                        switch (trackType)
                        {
                            case 6:
                            case 13:
                                mainAttribute = obsAttributeV3.I;
                                break;
                            case 7:
                            case 12:
                                mainAttribute = obsAttributeV3.Q;
                                break;
                            case 8:
                            case 11:
                                mainAttribute = obsAttributeV3.X;
                                break;
                        }
                        break;
                    case 3:
                        mainBand = obsBandV3.E5b;
                        switch (trackType)
                        {
                            case 11:
                                mainAttribute = obsAttributeV3.X;
                                break;
                            case 12:
                                mainAttribute = obsAttributeV3.Q;
                                break;
                            case 13:
                                mainAttribute = obsAttributeV3.I;
                                break;
                        }
                        break;
                    case 4:
                        mainBand = obsBandV3.E5ab;
                        switch (trackType)
                        {
                            case 14:
                                mainAttribute = obsAttributeV3.X;
                                break;
                            case 15:
                                mainAttribute = obsAttributeV3.Q;
                                break;
                            case 16:
                                mainAttribute = obsAttributeV3.I;
                                break;
                        }
                        break;
                    case 5:
                        mainBand = obsBandV3.E6;
                        switch (trackType)
                        {
                            case 36:
                                mainAttribute = obsAttributeV3.X;
                                break;
                            case 37:
                                mainAttribute = obsAttributeV3.C;
                                break;
                            case 38:
                                mainAttribute = obsAttributeV3.B;
                                break;
                        }
                        break;
                    case 6:
                        mainBand = obsBandV3.B1;
                        break;
                    case 7:
                        mainBand = obsBandV3.B3;
                        break;
                    case 8:
                        mainBand = obsBandV3.E1;
                        break;
                    case 9:
                        mainBand = obsBandV3.G3;
                        switch (trackType)
                        {
                            case 32:
                                mainAttribute = obsAttributeV3.X;
                                break;
                            case 33:
                                mainAttribute = obsAttributeV3.Q;
                                break;
                            case 34:
                                mainAttribute = obsAttributeV3.I;
                                break;
                        }
                        break;
                }

                return new CobsType(obsType, mainBand, mainAttribute);
            }

            /// <summary>
            /// Counts observation types for one measurement block from bits of meas.flags, with the
            /// band and attribute chosen by CobsType.obsTypeFactory from svType, blockType and
            /// trackType. Example: flags 37 (bits 1, 4 and 32) adds one each to the L, D and S
            /// keys, and none to C because bit 2 is clear.
            /// </summary>
            public void updateObsCount(byte svType, CdatType27.measBlockT meas)
            {
                byte blockType = meas.blockType;
                byte trackType = meas.trackType;
                CobsType ot;

                // Bit 1 and bit 32 gate L together. Bit 2 gates C, bit 4 gates D, and any of bits
                // 1, 2 or 4 gates S.
                bool valid_caflag = (meas.flags & 1) > 0;
                bool half_cycle_ambiguity = (meas.flags & 2) > 0;
                bool parity = (meas.flags & 4) > 0;
                bool valid_caflag_l2 = (meas.flags & 32) > 0;

                // Each counter is created at 1 the first time its key appears and incremented
                // afterwards. Keys match only when CobsType's own equality says they are equal.
                if (half_cycle_ambiguity)
                {
                    ot = CobsType.obsTypeFactory(svType, obsTypeV3.C, blockType, trackType);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }
                }
                if (valid_caflag && valid_caflag_l2)
                {
                    ot = CobsType.obsTypeFactory(svType, obsTypeV3.L, blockType, trackType);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }
                }
                if (parity)
                {
                    ot = CobsType.obsTypeFactory(svType, obsTypeV3.D, blockType, trackType);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }
                }
                // The S count rises once per block when at least one of the three lower bits is
                // set, so it can exceed any single one of the other counts.
                if (half_cycle_ambiguity || valid_caflag || parity)
                {
                    ot = CobsType.obsTypeFactory(svType, obsTypeV3.S, blockType, trackType);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }
                }
            }

            /// <summary>
            /// Counts observation types for one measurement using fixed bands. B1 gets C, D and S
            /// when bit 64 of flags1 is set, and L when bit 16 is set and bit 16 of flags2 is
            /// clear. E2 gets C, S and possibly L when bits 1 and 32 of flags1 are both set.
            /// </summary>
            public void updateObsCount(CdatType17.measT meas)
            {
                bool valid_caflag = (meas.flags1 & 1) > 0;
                bool onLock = (meas.flags1 & 16) > 0;
                bool l2Valid = (meas.flags1 & 32) > 0;
                bool l1Valid = (meas.flags1 & 64) > 0;
                // True only when bits 2 and 4 of flags2 are both clear, which selects attribute X
                // for the E2 keys. Example: flags2 4 gives attribute D.
                bool l2xType = (meas.flags2 & 6) == 0;
                bool noPhase = (meas.flags2 & 16) > 0;
                CobsType ot;

                if (l1Valid)
                {
                    ot = new CobsType(obsTypeV3.C, obsBandV3.B1, obsAttributeV3.C);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }

                    ot = new CobsType(obsTypeV3.D, obsBandV3.B1, obsAttributeV3.C);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }

                    ot = new CobsType(obsTypeV3.S, obsBandV3.B1, obsAttributeV3.C);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }
                }
                // Bit 16 of flags2 suppresses every L count, on both B1 and E2.
                if (onLock && !noPhase)
                {
                    ot = new CobsType(obsTypeV3.L, obsBandV3.B1, obsAttributeV3.C);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }
                }
                // Example: flags1 113 (64+32+16+1) with flags2 0 adds seven counts: C, D, S and L
                // on B1 with attribute C, then C, S and L on E2 with attribute X.
                if (valid_caflag && l2Valid)
                {
                    ot = new CobsType(obsTypeV3.C, obsBandV3.E2, l2xType ? obsAttributeV3.X : obsAttributeV3.D);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }

                    ot = new CobsType(obsTypeV3.S, obsBandV3.E2, l2xType ? obsAttributeV3.X : obsAttributeV3.D);
                    if (obsCount.ContainsKey(ot))
                    {
                        obsCount[ot]++;
                    }
                    else
                    {
                        obsCount[ot] = 1;
                    }

                    // The E2 L count uses the same attribute as the E2 C and S counts. Bit 16 of
                    // flags2 blocks it, as it does the B1 L count.
                    if (!noPhase)
                    {
                        ot = new CobsType(obsTypeV3.L, obsBandV3.E2, l2xType ? obsAttributeV3.X : obsAttributeV3.D);
                        if (obsCount.ContainsKey(ot))
                        {
                            obsCount[ot]++;
                        }
                        else
                        {
                            obsCount[ot] = 1;
                        }
                    }
                }
            }
            /// <summary>
            /// Tracks this satellite's span in the same way updateMeasTime does for the file, with
            /// weeks below 768 shifted by 1024. There is no current time. Out-of-range weeks update
            /// only the seconds fields.
            /// </summary>
            public void updateTime(int gpsTimeOfWeek, int gpsWeek)
            {
                if (gpsWeek > 0 && gpsWeek < 2560)
                {
                    if (gpsWeek < 768)
                    {
                        gpsWeek += 1024;
                    }
                    if (startWeek == int.MaxValue)
                    {
                        if (startTime == int.MaxValue)
                        {
                            startTime = gpsTimeOfWeek;
                            startWeek = gpsWeek;
                        }
                        else if (startTime - gpsTimeOfWeek > 302400)
                        {
                            // The stored start seconds lie more than half a week after this time,
                            // so the start is placed one week earlier.
                            startWeek = gpsWeek - 1;
                        }
                    }
                    if (stopWeek == -1)
                    {
                        stopTime = gpsTimeOfWeek;
                        stopWeek = gpsWeek;
                    }
                    // The stop moves only to a later absolute time, with week*604800+seconds
                    // compared as long.
                    if (((long)(gpsTimeOfWeek + gpsWeek * 604800d)) > ((long)(stopTime + stopWeek * 604800d)))
                    {
                        stopWeek = gpsWeek;
                        stopTime = gpsTimeOfWeek;
                    }
                }
                else
                {
                    if (startTime == int.MaxValue)
                    {
                        startTime = gpsTimeOfWeek;
                    }
                    stopTime = gpsTimeOfWeek;
                }
            }

            /// <summary>
            /// Public fields that callers may read or write directly. startTime and startWeek use
            /// int.MaxValue, and stopTime and stopWeek use -1, until updateTime fills them.
            /// </summary>
            public int startTime;
            public int startWeek;
            public int stopTime;
            public int stopWeek;
            /// <summary>
            /// Counts per observation type. Merging of entries depends on CobsType's equality and
            /// hashing.
            /// </summary>
            public Dictionary<CobsType, ulong> obsCount;
            /// <summary>
            /// Neither id nor type is assigned in this class. Their values come from whoever
            /// creates or fills the entry.
            /// </summary>
            public int id;
            public svTypeT type;
        }
    }

}
