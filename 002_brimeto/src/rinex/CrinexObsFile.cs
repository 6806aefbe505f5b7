/*
 * Holds the state of an observation file built on CrinexFile and prepares it for header work. The
 * constructor allocates the record array, the lists and the dictionaries, seeds the marker
 * strings, the times and three counters, then calls loadDefaults and increments a counter shared
 * by every instance. refSVlist removes observation-type codes starting with 'D', either from a
 * flat list when m_formatVersion is below 3 or from per-system lists otherwise, unless
 * m_SUVEchoSOH is set. Single-line static helpers wrap field access, header edits and string
 * operations so the other header pieces can call them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using brimeto.datetime;

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        /// <summary>
        /// Fixed at 32 entries by the constructor; each entry is read through
        /// getNumberOfSatellites, getWaveLenFactor and getSatellites.
        /// </summary>
        private ConeWaveLenRec[] CRinEX_WAVE_LEN;
        private double m_MaxClockOffsetChange;
        private double m_MaxComponentMeasureChange;
        private double m_spinRate;
        private string m_marker_name;
        private string m_check;
        private double m_delta_tolerance;
        private double m_max_large_component_gap;
        private double m_max_small_component_gap;
        private ushort m_hdr_nobs;
        private ushort m_last_obs;
        private CdateTime m_lodt;
        private string m_mark_type;
        private Dictionary<byte, int> m_RXC_SV_Dict;
        private CrecStruct[] m_hdr_rec;
        private CdateTime m_lo_clk_dt;
        private string m_pgmrunby;
        private ushort m_hdr_clk_digits;
        private bool m_multMark;
        private bool m_L5Included;
        private bool m_SUVEchoSOH;
        private bool m_UMEchoSOH;
        private bool m_bhnc;
        private string m_vehicle;
        private string m_vsl;
        private string m_vss;
        private ushort m_hdr_blocking;
        private uint m_msPerEpoch;
        /// <summary>
        /// Static, so one value is shared by all instances; each constructor call adds one to it,
        /// and nothing shown here resets it.
        /// </summary>
        private static uint m_blkCount;
        private ushort m_changed_block;
        private ushort m_list_nobs;
        private ushort m_autoPrecisionClkWithGap;
        private string m_AutoCompNum;
        private string m_AutoGapNum;
        private float m_hdr_advanced_clk;
        /// <summary>
        /// Per-system lists of observation-type codes, keyed by a single char; refSVlist reads and
        /// edits these only when m_formatVersion is 3 or above.
        /// </summary>
        private Dictionary<char, List<string>> GPS_SV_DICT;
        /// <summary>
        /// Flat list of observation-type codes that refSVlist uses when m_formatVersion is below 3.
        /// </summary>
        private List<string> m_lSVlist;
        private ushort m_BlkRecSVsCount;
        private string m_magStrClockOffset;
        private string m_magStrSpaceDiffRover;
        private string m_magStrTimeDiffRover;
        /// <summary>
        /// Keyed by a string, and emptied through clearDictionary; dictionaryCount gives its
        /// current size.
        /// </summary>
        private Dictionary<string, CobsCountForPRN> m_rCurEpochSV;
        private string m_observer;
        private string m_agency;
        private string m_receiverNumber;
        private string m_receiverType;
        private string m_receiverVersion;
        private string m_antennaNumber;
        private string m_antennaType;
        private double m_approxX;
        private double m_approxY;
        private double m_approxZ;
        private double m_antennaDeltaH;
        private double m_antennaDeltaE;
        private double m_antennaDeltaN;
        private float m_interval;
        private CdateTime m_firstObsTime;
        private CdateTime m_lastObsTime;
        private string m_firstObsTimeSystem;
        private string m_lastObsTimeSystem;
        private ushort m_numberOfSatellites;
        private string m_markerNumber;
        private bool m_writeLeapSeconds;
        private ushort m_leapSeconds;
        private ushort m_rcvClockOffsApplied;
        private ushort m_defWaveLenFactorL1;
        private ushort m_defWaveLenFactorL2;
        private ushort m_numWaveLenRecords;
        private ushort m_numWaveLenPRN;
        private ushort m_nextSat;
        private uint m_numberObsEpochs;
        private bool m_logSNR;
        private bool m_logOnlyGPS;
        private bool m_logContinuousClock;

        public CrinexObsFile(string path, System.IO.FileMode mode)
            : base(path, mode)
        {
            // Sized by constants.maxObsHeaderRecTypes, so the number of header record types this
            // object can hold is fixed when it is built.
            m_hdr_rec = new CrecStruct[constants.maxObsHeaderRecTypes];
            CRinEX_WAVE_LEN = new ConeWaveLenRec[32];
            m_lSVlist = new List<string>();
            GPS_SV_DICT = new Dictionary<char, List<string>>();
            m_rCurEpochSV = new Dictionary<string, CobsCountForPRN>();
            m_RXC_SV_Dict = new Dictionary<byte, int>();
            m_marker_name = "";
            m_markerNumber = "";
            m_mark_type = "";
            // Both times start as CdateTime.invalidTime, the same value getInvalidTime returns, so
            // a later comparison can tell whether either time was ever assigned.
            m_firstObsTime = CdateTime.invalidTime;
            m_lastObsTime = CdateTime.invalidTime;
            // These three are set before loadDefaults runs, so any value loadDefaults assigns to
            // them replaces these starting values.
            m_leapSeconds = 9999;
            m_rcvClockOffsApplied = 9999;
            m_numberOfSatellites = 9999;
            loadDefaults();
            // Counted only after loadDefaults returns, so a constructor that throws earlier leaves
            // the shared count unchanged.
            m_blkCount++;
        }

        /// <summary>
        /// Marks an observation type of the file's status to be named as in version 2.
        /// </summary>
        private void setObsCountExceptMissing(CobsType obsType, bool version2)
        {
            obsType.version2 = version2;
        }

        /// <summary>
        /// NoInlining stops the JIT from merging this method into its callers, so it keeps its own
        /// stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void refSVlist()
        {
            // The first pass only detects whether a 'D' entry exists; the removal pass runs only
            // if one is found and m_SUVEchoSOH is false. An empty string in any list throws
            // IndexOutOfRangeException at sv[0].
            bool hasDoppler = false;

            if (m_formatVersion < 3d)
            {
                foreach (string sv in m_lSVlist)
                {
                    if (sv[0] == 'D')
                    {
                        hasDoppler = true;
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<char, List<string>> entry in GPS_SV_DICT)
                {
                    foreach (string sv in entry.Value)
                    {
                        if (sv[0] == 'D')
                        {
                            hasDoppler = true;
                        }
                    }
                }
            }

            // This check runs after the scan, so with the flag set the scan result is discarded
            // and nothing is removed.
            if (m_SUVEchoSOH)
            {
                return;
            }

            if (!hasDoppler)
            {
                return;
            }

            // The removal pass chooses the flat list or the dictionary by the same m_formatVersion
            // test as the scan, so it edits the collection that was scanned.
            if (m_formatVersion < 3d)
            {
                // Matches are gathered first because removing from a List while a foreach walks it
                // throws InvalidOperationException.
                List<string> m_lSVlistCopy = new List<string>();
                foreach (string sv in m_lSVlist)
                {
                    if (sv[0] == 'D')
                    {
                        m_lSVlistCopy.Add(sv);
                    }
                }

                foreach (string sv in m_lSVlistCopy)
                {
                    // Remove drops the first equal string per call, and every match was copied
                    // once, so duplicates all go. Example: ["C1","D1","L1","D1"] gives the copy
                    // ["D1","D1"], two removals, and then ["C1","L1"].
                    m_lSVlist.Remove(sv);
                }
            }
            else
            {
                // Only the list inside each entry changes, never the dictionary itself, so
                // enumerating GPS_SV_DICT stays valid. The lists are edited in place, so any other
                // holder of the same list objects sees the removals.
                foreach (KeyValuePair<char, List<string>> entry in GPS_SV_DICT)
                {
                    // A fresh collector for each system keeps removals per list. Example: 'G'
                    // holding ["C1C","D1C","L1C"] becomes ["C1C","L1C"].
                    List<string> toRemove = new List<string>();
                    foreach (string sv in entry.Value)
                    {
                        if (sv[0] == 'D')
                        {
                            toRemove.Add(sv);
                        }
                    }

                    foreach (string sv in toRemove)
                    {
                        entry.Value.Remove(sv);
                    }
                }
            }
        }

        // One-line forms of the calls the header pieces make.
        private static void setFirst60(CheaderRecord a, string b) { a.first60 = b; }
        private static string getFirst60(CheaderRecord a) { return a.first60; }
        private static void setLabel(CheaderRecord a, string b) { a.label = b; }
        private static string getRecID(CrecStruct a) { return a.recID; }
        private static void setRecID(CrecStruct a, string b) { a.recID = b; }
        private static void setRequired(CrecStruct a, bool b) { a.required = b; }
        private static void appendRecord(CrinexHeader a, CheaderRecord b) { a.appendRecord(b); }
        private static void appendComment(CrinexHeader a, string b) { a.appendComment(b); }
        private static int recordCount(CrinexHeader a) { return a.count; }
        private static void clearHeader(CrinexHeader a) { a.clear(); }
        /// <summary>
        /// Formats with the given provider; a placeholder index beyond the length of c throws
        /// FormatException.
        /// </summary>
        private static string formatText(IFormatProvider a, string b, object[] c) { return string.Format(a, b, c); }
        /// <summary>
        /// string.Concat(object, object) treats a null argument as an empty string.
        /// </summary>
        private static string concatText(object a, object b) { return string.Concat(a, b); }
        private static object svCodeName(svCode a) { return Convert.ToString(a); }
        /// <summary>
        /// Throws IndexOutOfRangeException when b is negative or not less than the length of a.
        /// </summary>
        private static char charAt(string a, int b) { return a[b]; }
        private static int textLength(string a) { return a.Length; }
        /// <summary>
        /// Math.Min keeps Substring within range. Example: ("ABCDEFGH", 4) gives "ABCD", while
        /// ("AB", 4) gives "AB" unchanged. A negative b still throws.
        /// </summary>
        private static string truncateText(string a, int b) { return a.Substring(0, Math.Min(a.Length, b)); }
        private static int listCount(List<string> a) { return a.Count; }
        /// <summary>
        /// List.Sort with no comparer orders strings by the default comparer for the current
        /// culture.
        /// </summary>
        private static void sortList(List<string> a) { a.Sort(); }
        private static void clearList(List<string> a) { a.Clear(); }
        private static int dictionaryCount(Dictionary<string, CobsCountForPRN> a) { return a.Count; }
        private static void clearDictionary(Dictionary<string, CobsCountForPRN> a) { a.Clear(); }
        /// <summary>
        /// An overload on the key type, so the same name empties both dictionaries the constructor
        /// creates.
        /// </summary>
        private static void clearDictionary(Dictionary<byte, int> a) { a.Clear(); }
        private static ushort getPrn(CobsCountForPRN a) { return a.Prn; }
        private static void setPrn(CobsCountForPRN a, ushort b) { a.Prn = b; }
        private static char getSatSystem(CobsCountForPRN a) { return a.SatSystem; }
        private static int getNumberOfSatellites(ConeWaveLenRec a) { return a.numberOfSatellites; }
        private static ushort getWaveLenFactor(ConeWaveLenRec a) { return a.waveLenFactor; }
        private static object getSatellites(ConeWaveLenRec a) { return a.satellites; }
        private static YMDHMS getYMDHMS(CdateTime a) { return a.getYMDHMS(); }
        private static CdateTime getInvalidTime() { return CdateTime.invalidTime; }
        private static bool notEqual(CdateTime a, CdateTime b) { return a != b; }
        private static CfileConversionInfo.verTypeT getOutFileVersion(CfileConversionInfo a) { return a.outFileVersion; }
        /// <summary>
        /// Several getters return object, so their results fit the object[] argument of formatText
        /// without a cast.
        /// </summary>
        private static object getMarkerName(CfileConversionInfo a) { return a.markerName; }
        private static bool getTruncateMarkerNames(CfileConversionInfo a) { return a.truncateMarkerNames; }
        private static object getMarkerNumber(CfileConversionInfo a) { return a.markerNumber; }
        private static CfileConversionInfo.markerTypeT getMarkerType(CfileConversionInfo a) { return a.markerType; }
        private static object getObserver(CfileConversionInfo a) { return a.observer; }
        private static object getAgency(CfileConversionInfo a) { return a.agency; }
        private static object getRcvrSerialNumber(CfileConversionInfo a) { return a.rcvrSerialNumber; }
        private static string getRcvrDisplayName(CfileConversionInfo a) { return a.rcvrDisplayName; }
        private static object getRcvrType(CfileConversionInfo a) { return a.rcvrType; }
        private static object getRcvrVersion(CfileConversionInfo a) { return a.rcvrVersion; }
        private static object getAntSerialNumber(CfileConversionInfo a) { return a.antSerialNumber; }
        private static double getMarkerApproxX(CfileConversionInfo a) { return a.markerApproxX; }
        private static double getMarkerApproxY(CfileConversionInfo a) { return a.markerApproxY; }
        private static double getMarkerApproxZ(CfileConversionInfo a) { return a.markerApproxZ; }
        private static double getAntOffset(CfileConversionInfo a) { return a.antOffset; }
        private static bool getLogDoppler(CfileConversionInfo a) { return a.logDoppler; }
        private static bool getLogSNR(CfileConversionInfo a) { return a.logSNR; }
        private static bool getLogClockOffset(CfileConversionInfo a) { return a.logClockOffset; }
        private static bool getLogContinuousClock(CfileConversionInfo a) { return a.logContinuousClock; }
        private static bool getLogOnlyGPS(CfileConversionInfo a) { return a.logOnlyGPS; }
        private static object getRunBy(CfileConversionInfo a) { return a.runBy; }
    }
}
