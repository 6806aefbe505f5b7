/*
 * Base class for one epoch of receiver observations bound for RINEX output; concrete subclasses
 * fill it from two binary record types through loadData. It keeps the epoch time, flag, satellite
 * count, clock offset and satellite list, with property setters that turn out-of-range values into
 * sentinels. It also keeps per-constellation cycle-slip counters keyed by PRN, which
 * initializeData rebuilds. walkOccupations and the loadEvent methods clear the satellite list, set
 * RINEX event flags and append comments or header records to the epoch header, so one epoch object
 * can carry either observations or an event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using brimeto.datetime;
using brimeto.file;

namespace brimeto.rinex
{
    public abstract class CobsEpoch
    {
        /// <summary>
        /// Carrier cycles per millisecond, i.e. the carrier frequency in Hz divided by 1000, for
        /// example 1575.42 MHz × 1 ms = 1.57542e6 cycles for GPS L1.
        /// </summary>
        protected const double millisecondCyclesGloL1 = 1.602e6;
        protected const double millisecondCyclesGloL2 = 1.246e6;
        protected const double millisecondCyclesGpsL1 = 1.57542e6;
        protected const double millisecondCyclesGpsL2 = 1.2276e6;
        protected const double millisecondCyclesGpsL5 = 1.17645e6;
        /// <summary>
        /// Per-channel GLONASS frequency step in cycles per millisecond (562.5 kHz × 1 ms for L1).
        /// </summary>
        protected const double millisecondDeltaFGloL1 = 562.5;
        protected const double millisecondDeltaFGloL2 = 437.5;
        /// <summary>
        /// Distance light travels in one millisecond, in meters (299792458 m/s ÷ 1000).
        /// </summary>
        protected const double millisecondMeters = 299792.458;

        /// <summary>
        /// Slip counters per PRN for each constellation; initializeData replaces every entry with a
        /// fresh CslipCount.
        /// </summary>
        protected Dictionary<int, CslipCount> m_bdsSlip;
        /// <summary>
        /// Count of millisecond clock jumps; loadEvent subtracts it from the event time as count /
        /// 1000 seconds.
        /// </summary>
        protected int m_clockRolloverCount;
        protected int m_clockRolloverCountPhase;
        protected bool m_continuousClock;

        /// <summary>
        /// Index into m_occupationList of the next occupation still waiting to start; only
        /// walkOccupations advances it.
        /// </summary>
        protected int m_currentOccupation;
        protected ushort m_epochFlag;
        protected CrinexHeader m_epochHeader;
        /// <summary>
        /// Set by walkOccupations to 1 when an occupation starts at a different time than the one
        /// before it, otherwise 0.
        /// </summary>
        protected ushort m_epochHeaderSequence;

        protected CdateTime m_epochTime;
        protected Dictionary<int, CslipCount> m_galSlip;
        protected Dictionary<int, CslipCount> m_geoSlip;
        protected Dictionary<int, CslipCount> m_gloSlip;
        protected Dictionary<int, CslipCount> m_gpsSlip;

        protected bool m_logClockOffest;

        protected bool m_logOnlyGPS;
        protected bool m_logSNR;
        protected ushort m_numSat;
        protected List<Coccupation> m_occupationList;
        /// <summary>
        /// Culture-independent format provider, so header numbers always use '.' as the decimal
        /// separator.
        /// </summary>
        protected static NumberFormatInfo m_provider;
        protected Dictionary<int, CslipCount> m_qzssSlip;
        protected double m_rcvrClockOffset;
        protected bool m_rolloverProcessing;
        protected List<CsatObsAtEpoch> m_satList;
        protected float m_verRINEX;

        public abstract bool loadData(CdatType17 dat);

        public abstract bool loadData(CdatType27 dat);

        protected abstract bool haveSNRobs();

        /// <summary>
        /// Default state: every 9999 value is a sentinel for "not yet set", and RINEX version 2.11
        /// is assumed.
        /// </summary>
        public CobsEpoch()
        {
            m_epochHeader = new CrinexHeader();
            m_satList = new List<CsatObsAtEpoch>();
            m_gpsSlip = new Dictionary<int, CslipCount>();
            m_gloSlip = new Dictionary<int, CslipCount>();
            m_geoSlip = new Dictionary<int, CslipCount>();
            m_galSlip = new Dictionary<int, CslipCount>();
            m_bdsSlip = new Dictionary<int, CslipCount>();
            m_qzssSlip = new Dictionary<int, CslipCount>();
            m_epochTime = CdateTime.invalidTime;
            m_epochFlag = 9999;
            m_numSat = 9999;
            m_verRINEX = 2.11f;
            m_rcvrClockOffset = 9999.0;
            m_continuousClock = true;
            m_occupationList = new List<Coccupation>();

            initializeData();
        }

        protected CobsEpoch(bool _logOnlyGPS, bool _continuousClock, bool _logClockOffset)
        {
            m_epochHeader = new CrinexHeader();
            m_logOnlyGPS = _logOnlyGPS;
            m_continuousClock = _continuousClock;
            m_satList = new List<CsatObsAtEpoch>();
            m_gpsSlip = new Dictionary<int, CslipCount>();
            m_gloSlip = new Dictionary<int, CslipCount>();
            m_geoSlip = new Dictionary<int, CslipCount>();
            m_galSlip = new Dictionary<int, CslipCount>();
            m_bdsSlip = new Dictionary<int, CslipCount>();
            m_qzssSlip = new Dictionary<int, CslipCount>();
            m_epochTime = CdateTime.invalidTime;
            m_epochFlag = 9999;
            m_numSat = 9999;
            m_verRINEX = 2.11f;
            m_rcvrClockOffset = 9999.0;
            m_logClockOffest = _logClockOffset;
            m_occupationList = new List<Coccupation>();

            initializeData();
        }

        /// <summary>
        /// Runs the same setup as the other constructors, then stores the caller's occupation list
        /// itself in place of the new empty one. Because only the reference is kept, the caller's
        /// list and this epoch share one list.
        /// </summary>
        protected CobsEpoch(bool _logOnlyGPS, bool _continuousClock, bool _logClockOffset, List<Coccupation> _occupationList)
        {
            m_epochHeader = new CrinexHeader();
            m_logOnlyGPS = _logOnlyGPS;
            m_continuousClock = _continuousClock;
            m_satList = new List<CsatObsAtEpoch>();
            m_gpsSlip = new Dictionary<int, CslipCount>();
            m_gloSlip = new Dictionary<int, CslipCount>();
            m_geoSlip = new Dictionary<int, CslipCount>();
            m_galSlip = new Dictionary<int, CslipCount>();
            m_bdsSlip = new Dictionary<int, CslipCount>();
            m_qzssSlip = new Dictionary<int, CslipCount>();
            m_epochTime = CdateTime.invalidTime;
            m_epochFlag = 9999;
            m_numSat = 9999;
            m_verRINEX = 2.11f;
            m_rcvrClockOffset = 9999.0;
            m_logClockOffest = _logClockOffset;
            m_occupationList = new List<Coccupation>();

            initializeData();

            m_logOnlyGPS = _logOnlyGPS;
            m_continuousClock = _continuousClock;
            m_logClockOffest = _logClockOffset;
            m_occupationList = _occupationList;
        }

        public void appendCommentToEpochHeader(string input)
        {
            epochHeader.appendComment(input);
        }

        /// <summary>
        /// Called by each constructor and usable later as a reset. Rebuilds the slip tables for GPS
        /// 1–32, GLONASS 1–24, SBAS 120–158, Galileo 1–52, BeiDou 1–35 and QZSS 193–197, so any
        /// slip history held before is discarded.
        /// </summary>
        public void initializeData()
        {
            m_satList.Clear();

            int gpsPRN;
            m_gpsSlip.Clear();
            for (gpsPRN = 1; gpsPRN <= 32; gpsPRN++)
                m_gpsSlip.Add(gpsPRN, new CslipCount());

            int gloPRN;
            m_gloSlip.Clear();
            for (gloPRN = 1; gloPRN <= 24; gloPRN++)
                m_gloSlip.Add(gloPRN, new CslipCount());

            int geoPRN;
            m_geoSlip.Clear();
            for (geoPRN = 120; geoPRN <= 158; geoPRN++)
                m_geoSlip.Add(geoPRN, new CslipCount());

            int galPRN;
            m_galSlip.Clear();
            for (galPRN = 1; galPRN <= 52; galPRN++)
                m_galSlip.Add(galPRN, new CslipCount());

            int bdsPRN;
            m_bdsSlip.Clear();
            for (bdsPRN = 1; bdsPRN <= 35; bdsPRN++)
                m_bdsSlip.Add(bdsPRN, new CslipCount());

            int qzssPRN;
            m_qzssSlip.Clear();
            for (qzssPRN = 193; qzssPRN <= 197; qzssPRN++)
                m_qzssSlip.Add(qzssPRN, new CslipCount());
        }

        /// <summary>
        /// Turns this epoch into an event with flag 5 and no satellites. The ref time loses the
        /// millisecond rollovers before it is stored, so the caller sees the changed time too; with
        /// a count of 3, 0.003 s is subtracted from secondsOfWeek.
        /// </summary>
        public bool loadEvent(ref GPSTime gpsTime)
        {
            m_satList.Clear();
            m_epochFlag = 5;
            m_numSat = 0;
            gpsTime.secondsOfWeek = gpsTime.secondsOfWeek - m_clockRolloverCount / 1000.0;
            m_epochTime.setTime(gpsTime);
            return true;
        }

        /// <summary>
        /// Marks the epoch as flag 4, a header-only event. The comment puts the mark number in N
        /// with three digits and the port in M with two, so mark 7 on port 2 gives "COBS.MARK
        /// N=007, M=02".
        /// </summary>
        public bool loadEvent(int portID, int markID)
        {
            string eventMark = string.Format("COBS.MARK N={0:d3}, M={1:d2}", markID, portID);
            epochHeader.appendComment(eventMark);
            m_epochFlag = 4;
            m_satList.Clear();
            return true;
        }

        public bool loadEventComment(int port, int markID, string comment)
        {
            // The mark number fills N and the port fills M, the same as in loadEvent.
            string input = string.Format("COBS.MARK N={0:d3}, M={1:d2} {2}", markID, port, comment);
            epochHeader.appendComment(input);
            return true;
        }

        /// <summary>
        /// Rounds the offset difference half away from zero, so a step of 2.5 gives 3, -2.5 gives
        /// -3 and 0.4 gives 0.
        /// </summary>
        protected static int receiverTimeStepMilliseconds(double newOffset, double oldOffset)
        {
            // round receierClockStep to an integer because GPS time steps 
            // are integral multiples of 1 ms.
            double receierClockStep = newOffset - oldOffset;
            if (receierClockStep < 0)
                return Convert.ToInt32(-Math.Floor(-receierClockStep + 0.5));
            else
                return Convert.ToInt32(Math.Floor(receierClockStep + 0.5));
        }

        /// <summary>
        /// An index at or past the end appends input unchecked and returns true. Otherwise the
        /// existing element is overwritten field by field: an unsupported system code becomes ' '
        /// and an out-of-range number becomes 9999, and either case returns false. For example, 'R'
        /// with number 30 keeps 'R', stores 9999 and reports rejection.
        /// </summary>
        public bool setSatListElement(CsatObsAtEpoch input, int i)
        {
            bool rejected = false;
            if (i >= m_satList.Count)
            {
                m_satList.Add(input);
                return true;
            }

            if (input.satCode == 'G' || input.satCode == 'R' || input.satCode == 'S' ||
                input.satCode == 'E' || input.satCode == ' ')
            {
                m_satList[i].satCode = input.satCode;
            }
            else
            {
                m_satList[i].satCode = ' ';
                rejected = true;
            }

            // The number is checked against the input's code, not the stored one, so an
            // unsupported code always falls through to 9999.
            if ((input.satCode == 'G' || input.satCode == ' ') && input.satNum <= 32)
            {
                m_satList[i].satNum = input.satNum;
            }
            else if (input.satCode == 'R' && input.satNum <= 24)
            {
                m_satList[i].satNum = input.satNum;
            }
            else if (input.satCode == 'S' && input.satNum <= 158)
            {
                m_satList[i].satNum = input.satNum;
            }
            else if (input.satCode == 'E' && input.satNum <= 52)
            {
                m_satList[i].satNum = input.satNum;
            }
            else
            {
                m_satList[i].satNum = 9999;
                rejected = true;
            }

            // The existing element's observation dictionary is emptied and refilled with the same
            // CobsSet values held by input.
            m_satList[i].obsList.Clear();
            foreach (KeyValuePair<string, CobsSet> aSet in input.obsList)
                m_satList[i].obsList.Add(aSet.Key, aSet.Value);
            return !rejected;
        }

        private bool isValidObsSet(CobsSet obsSet)
        {
            return obsSet.type.isValid && obsSet.LLI <= 7 && obsSet.sigStrength <= 9;
        }

        /// <summary>
        /// Starts at most one occupation per call, and only once the epoch time reaches that
        /// occupation's start. A static start emits flag 3 plus marker and position header records.
        /// A roving start emits flag 2 and a comment. The index moves forward only when an
        /// occupation starts, so any other motion state, or an epoch before the start time, leaves
        /// it unchanged and returns false.
        /// </summary>
        public bool walkOccupations(CdateTime curEpochTime)
        {
            bool result = false;
            if (m_occupationList.Count > 0 && m_currentOccupation < m_occupationList.Count)
            {
                Coccupation occupation = m_occupationList[m_currentOccupation];
                // A first occupation with no start time starts at the first epoch walked.
                if (m_currentOccupation == 0 && occupation.timeStart == CdateTime.invalidTime)
                    occupation.timeStart = curEpochTime;

                if (occupation.motionState == motionStateT.motionStatic)
                {
                    if (curEpochTime >= occupation.timeStart)
                    {
                        m_satList.Clear();
                        m_epochFlag = 3;
                        // Sequence 1 tells the writer this occupation starts at a new time.
                        // Consecutive occupations that share a start time get 0.
                        if (m_currentOccupation > 0 &&
                            occupation.timeStart != m_occupationList[m_currentOccupation - 1].timeStart)
                            m_epochHeaderSequence = 1;
                        else
                            m_epochHeaderSequence = 0;

                        epochHeader.appendComment("Static occupation start");

                        CheaderRecord aRecord;

                        aRecord = new CheaderRecord();
                        aRecord.label = "MARKER NAME";
                        aRecord.first60 = string.Format(m_provider, "{0}", occupation.markerName);
                        epochHeader.appendRecord(aRecord);

                        aRecord = new CheaderRecord();
                        aRecord.label = "MARKER NUMBER";
                        aRecord.first60 = string.Format(m_provider, "{0}", occupation.markerNumber);
                        epochHeader.appendRecord(aRecord);

                        aRecord = new CheaderRecord();
                        aRecord.label = "APPROX POSITION XYZ";
                        // Each coordinate is right-aligned in 14 characters with 4 decimals, the
                        // fixed-width layout a RINEX header line needs.
                        aRecord.first60 = string.Format(m_provider, "{0,14:F4} {1,14:F4} {2,14:F4}",
                            occupation.approxX,
                            occupation.approxY,
                            occupation.approxZ);
                        epochHeader.appendRecord(aRecord);

                        aRecord = new CheaderRecord();
                        aRecord.label = "ANTENNA: DELTA H/E/N";
                        aRecord.first60 = string.Format(m_provider, "{0,14:F4} {1,14:F4} {2,14:F4}",
                            occupation.antennaHt,
                            0.0, 0.0); // for now, not store H/E/N
                        epochHeader.appendRecord(aRecord);

                        result = true;
                    }
                }
                else if (occupation.motionState == motionStateT.motionRoving)
                {
                    if (curEpochTime >= occupation.timeStart)
                    {
                        m_satList.Clear();
                        m_epochFlag = 2;
                        if (m_currentOccupation > 0 &&
                            occupation.timeStart != m_occupationList[m_currentOccupation - 1].timeStart)
                            m_epochHeaderSequence = 1;
                        else
                            m_epochHeaderSequence = 0;

                        epochHeader.appendComment("Roving occupation start");

                        result = true;
                    }
                }
            }

            if (result)
                m_currentOccupation++;
            return result;
        }

        public int clockRolloverCount
        {
            get { return m_clockRolloverCount; }
            set { m_clockRolloverCount = value; }
        }

        public int clockRolloverCountPhase
        {
            get { return m_clockRolloverCountPhase; }
            set { m_clockRolloverCountPhase = value; }
        }

        public ushort epochFlag
        {
            get { return m_epochFlag; }
            // Only flags 0–6 are kept; 7 or more becomes the 9999 sentinel.
            set { m_epochFlag = (value < 7) ? value : (ushort)9999; }
        }

        public CrinexHeader epochHeader
        {
            get { return m_epochHeader; }
            set { m_epochHeader = value; }
        }

        public ushort epochHeaderSequence
        {
            get { return m_epochHeaderSequence; }
            set { m_epochHeaderSequence = value; }
        }

        public CdateTime epochTime
        {
            get { return m_epochTime; }
            set
            {
                // Times outside 1980–2079 are stored as the invalid time rather than rejected.
                m_epochTime = (value >= CdateTime.Jan01_1980 && value <= CdateTime.Dec31_2079)
                    ? value : CdateTime.invalidTime;
            }
        }

        public ushort numSat
        {
            get { return m_numSat; }
            // Counts above 999 would not fit RINEX's three-digit field and become 9999.
            set { m_numSat = (value <= 999) ? value : (ushort)9999; }
        }

        public double rcvrClockOffset
        {
            get { return m_rcvrClockOffset; }
            // Offsets of 100000 or more in magnitude become 9999999.0, which differs from the
            // 9999.0 the constructors start with.
            set { m_rcvrClockOffset = (Math.Abs(value) < 100000.0) ? value : 9999999.0; }
        }

        public List<CsatObsAtEpoch> satList
        {
            get { return m_satList; }
            set { m_satList = value; }
        }

        /// <summary>
        /// Runs once before the first use of the class, so m_provider is ready for every instance.
        /// </summary>
        static CobsEpoch()
        {
            m_provider = new NumberFormatInfo();
        }
    }
}
