/*
 * Fills the header fields of an observation file from a file status record and conversion
 * settings. loadStatusInfo copies the station, receiver and antenna values, picks a satellite
 * system label, builds the first and last observation times and the leap seconds, then picks a
 * satellite summary loader by output version before calling loadConversionInfo. Both loaders fill
 * m_rCurEpochSV with one CobsCountForPRN per summary entry and gather each satellite's obsCount
 * keys without duplicates. The combined loader keeps them in one sorted list (m_lSVlist); the
 * per-system loader groups them by satellite system in GPS_SV_DICT. sortObsTypes re-sorts
 * whichever of the two collections matches m_formatVersion.
 */
using System;
using System.Collections.Generic;

namespace brimeto.rinex {
    public partial class CrinexObsFile : CrinexFile {

        public override void loadStatusInfo(brimeto.file.CfileStatus fileStatus, CfileConversionInfo conversionInfo) {

            datetime.GPSTime resStart = new datetime.GPSTime();
            int satSystemCount;

            m_marker_name = fileStatus.stnName;
            m_markerNumber = fileStatus.stnID;
            m_receiverNumber = fileStatus.rcvrSerialnumber;
            // Receiver and antenna types come from looked-up strings, not from fileStatus.
            m_receiverType = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4892);
            m_receiverVersion = fileStatus.rcvrVersion;
            m_antennaNumber = fileStatus.antSerialnumber;
            m_antennaType = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4910);
            m_approxX = fileStatus.stnX;
            m_approxY = fileStatus.stnY;
            m_approxZ = fileStatus.stnZ;
            m_antennaDeltaH = fileStatus.antHeight;
            m_antennaDeltaE = 0.0;
            m_antennaDeltaN = 0.0;
            m_defWaveLenFactorL1 = 1;
            m_defWaveLenFactorL2 = 1;

            // Only GPS, GLONASS, Geo and Galileo are counted, so QZSS or COMPASS never makes the
            // label Mixed. For example, GPS plus QZSS gives a count of 1, skips the GLONASS, Geo
            // and Galileo branches, and gets the QZSS label. With no system flags set, the final
            // branch gives the GPS label.
            satSystemCount = 0;
            if (fileStatus.haveGPS)
                satSystemCount++;
            if (fileStatus.haveGLONASS)
                satSystemCount++;
            if (fileStatus.haveGeo)
                satSystemCount++;
            if (fileStatus.haveGalileo)
                satSystemCount++;

            if (satSystemCount > 1)
                m_satSystem = svCode.Mixed.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4936);
            else if (fileStatus.haveGLONASS)
                m_satSystem = svCode.GLONASS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4954);
            else if (fileStatus.haveGeo)
                m_satSystem = svCode.GEO.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4976);
            else if (fileStatus.haveGalileo)
                m_satSystem = svCode.GALILEO.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4992);
            else if (fileStatus.haveQZSS)
                m_satSystem = svCode.QZSS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5014);
            else if (fileStatus.haveCOMPASS)
                m_satSystem = svCode.COMPASS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5030);
            else
                m_satSystem = svCode.GPS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4076);

            // A measStartWeek of int.MaxValue falls back to startWeek, but the seconds always come
            // from measStartTimeOfWeek.
            resStart.gpsWeek = fileStatus.measStartWeek != int.MaxValue ? fileStatus.measStartWeek : fileStatus.startWeek;
            resStart.secondsOfWeek = fileStatus.measStartTimeOfWeek;
            m_firstObsTime = new datetime.CdateTime(resStart);

            // If none of GPS, GLONASS or Galileo is set, m_firstObsTimeSystem keeps its previous
            // value. The same three labels are used for the last time below.
            if (fileStatus.haveGPS)
                m_firstObsTimeSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5052);
            else if (fileStatus.haveGLONASS)
                m_firstObsTimeSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5062);
            else if (fileStatus.haveGalileo)
                m_firstObsTimeSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5072);

            // resStart is reused for the stop time, with the same int.MaxValue fallback as the
            // start week.
            resStart.gpsWeek = fileStatus.measStopWeek != int.MaxValue ? fileStatus.measStopWeek : fileStatus.stopWeek;
            resStart.secondsOfWeek = fileStatus.measStopTimeOfWeek;
            // Throws only when both the chosen week is -1 and the seconds are -1.0. The start time
            // has no such check.
            if (resStart.gpsWeek == -1 && resStart.secondsOfWeek == -1.0)
                throw new Exception(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5082));
            m_lastObsTime = new datetime.CdateTime(resStart);

            if (fileStatus.haveGPS)
                m_lastObsTimeSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5052);
            else if (fileStatus.haveGLONASS)
                m_lastObsTimeSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5062);
            else if (fileStatus.haveGalileo)
                m_lastObsTimeSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5072);

            // Convert.ToUInt16 throws OverflowException when the leap seconds are negative or
            // above 65535.
            m_leapSeconds = Convert.ToUInt16(fileStatus.deltaTLeapSeconds);

            // Only ver302 output groups the obsCount keys per system; every other version uses the
            // single combined list.
            if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
                loadSvSummaryPerSystem(fileStatus);
            else
                loadSvSummary(fileStatus);

            loadConversionInfo(conversionInfo);
        }

        private void loadSvSummary(brimeto.file.CfileStatus a) {
            // The satellite count is the number of summary entries; more than 65535 entries
            // overflows.
            m_numberOfSatellites = Convert.ToUInt16(a.svSummary.Count);
            // Clearing first stops a repeated call from adding to entries from an earlier load.
            m_rCurEpochSV.Clear();
            m_lSVlist.Clear();
            foreach (var item in a.svSummary) {
                CobsCountForPRN cobsCountForPrn = new CobsCountForPRN();
                // A type not listed here leaves the constellation letter unset.
                switch (item.Value.type) {
                    case brimeto.file.svTypeT.GPS:
                        cobsCountForPrn.setPrnConstellation = 'G';
                        break;
                    case brimeto.file.svTypeT.SBAS:
                        cobsCountForPrn.setPrnConstellation = 'S';
                        break;
                    case brimeto.file.svTypeT.GLONASS:
                        cobsCountForPrn.setPrnConstellation = 'R';
                        break;
                    case brimeto.file.svTypeT.Galileo:
                        cobsCountForPrn.setPrnConstellation = 'E';
                        break;
                    case brimeto.file.svTypeT.QZSS:
                        cobsCountForPrn.setPrnConstellation = 'J';
                        break;
                    case brimeto.file.svTypeT.COMPASS:
                        cobsCountForPrn.setPrnConstellation = 'C';
                        break;
                }
                cobsCountForPrn.setPrnNum = Convert.ToUInt16(item.Value.id);
                foreach (var prnObsCount in item.Value.obsCount) {
                    // Each obsCount key is reported to setObsCountExceptMissing once per satellite
                    // that has it, so a shared key is passed many times.
                    setObsCountExceptMissing(prnObsCount.Key, true);
                }
                cobsCountForPrn.setPrnObsCount = item.Value.obsCount;
                foreach (var prnObsCount in cobsCountForPrn.prnObsCount) {
                    // The Contains check does a linear search, so a key shared by several
                    // satellites is added only once.
                    if (m_lSVlist.Contains(prnObsCount.Key))
                        continue;
                    m_lSVlist.Add(prnObsCount.Key);
                }
                m_rCurEpochSV.Add(item.Key, cobsCountForPrn);
            }
            // Sorting happens once, after all satellites have been merged.
            m_lSVlist.Sort();
            m_interval = (float)a.measInterval;
        }

        private void loadSvSummaryPerSystem(brimeto.file.CfileStatus a) {
            m_numberOfSatellites = Convert.ToUInt16(a.svSummary.Count);
            m_rCurEpochSV.Clear();
            // The per-system path leaves m_lSVlist untouched and does not call
            // setObsCountExceptMissing.
            GPS_SV_DICT.Clear();
            m_RXC_SV_Dict.Clear();
            foreach (var item in a.svSummary)
            {
                CobsCountForPRN cobsCountForPrn = new CobsCountForPRN();
                switch (item.Value.type)
                {
                    case brimeto.file.svTypeT.GPS:
                        cobsCountForPrn.setPrnConstellation = 'G';
                        break;
                    case brimeto.file.svTypeT.SBAS:
                        cobsCountForPrn.setPrnConstellation = 'S';
                        break;
                    case brimeto.file.svTypeT.GLONASS:
                        cobsCountForPrn.setPrnConstellation = 'R';
                        break;
                    case brimeto.file.svTypeT.Galileo:
                        cobsCountForPrn.setPrnConstellation = 'E';
                        break;
                    case brimeto.file.svTypeT.QZSS:
                        cobsCountForPrn.setPrnConstellation = 'J';
                        break;
                    case brimeto.file.svTypeT.COMPASS:
                        cobsCountForPrn.setPrnConstellation = 'C';
                        break;
                }
                cobsCountForPrn.setPrnNum = Convert.ToUInt16(item.Value.id);
                cobsCountForPrn.setPrnObsCount = item.Value.obsCount;
                foreach (var prnObsCount in cobsCountForPrn.prnObsCount)
                {
                    // A satellite system's list is created the first time one of its satellites
                    // has an obsCount key.
                    if (!GPS_SV_DICT.ContainsKey(cobsCountForPrn.GetSatSystem()))
                        GPS_SV_DICT.Add(cobsCountForPrn.GetSatSystem(), new List<string>());

                    // Keys are deduplicated within each system, so one key can appear under
                    // several systems.
                    if (GPS_SV_DICT[cobsCountForPrn.GetSatSystem()].Contains(prnObsCount.Key))
                        continue;
                    GPS_SV_DICT[cobsCountForPrn.GetSatSystem()].Add(prnObsCount.Key);
                }
                m_rCurEpochSV.Add(item.Key, cobsCountForPrn);
            }
            // Each system's list is sorted on its own after all satellites are grouped.
            foreach (var item in GPS_SV_DICT)
            {
                item.Value.Sort();
            }
            m_interval = (float)a.measInterval;
            // The Dictionary copy constructor copies the GLONASS frequency numbers into a new map,
            // and throws ArgumentNullException if glnFreqNumber is null.
            m_RXC_SV_Dict = new Dictionary<byte, int>(a.glnFreqNumber);
        }

        private void sortObsTypes() {
            // Versions below 3.0 use the single combined list; 3.0 and above use the per-system
            // lists.
            if (m_formatVersion < 3.0)
            {
                m_lSVlist.Sort();
            }
            else
            {
                foreach (var item in GPS_SV_DICT)
                {
                    item.Value.Sort();
                }
            }
        }
    }
}
