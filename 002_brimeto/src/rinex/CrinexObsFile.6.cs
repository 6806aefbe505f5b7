using System;
using System.Collections.Generic;

namespace brimeto.rinex {
    public partial class CrinexObsFile : CrinexFile {

        /// <summary>
        /// Copies station, receiver and antenna values from the recording status, sets the header
        /// times and system, then fills the per-satellite summary for the chosen format version.
        /// </summary>
        public override void loadStatusInfo(brimeto.file.CfileStatus fileStatus, CfileConversionInfo conversionInfo) {

            datetime.GPSTime resStart = new datetime.GPSTime();
            int satSystemCount;

            aSDrepnk9q = fileStatus.markerName;
            kCsrP5sb50 = fileStatus.markerNumber;
            Q8IDjnBBZj = fileStatus.observer;
            W0QDModHKO = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4892);
            RjTDF0Bjok = fileStatus.agency;
            OpkrqTnl2b = fileStatus.recvType;
            U6BrYRvV3j = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4910);
            DrcrGANhPg = fileStatus.antennaDeltaH;
            EsprllBHL1 = fileStatus.antennaDeltaE;
            B4qr35m1YK = fileStatus.sumOfeachSignalStrength;
            oeyrO3lfBe = fileStatus.levelingSecond;
            ppirHlam68 = 0.0;
            AK9rdnMpTy = 0.0;
            pPRr9ToOOW = 1;
            ui3r1WY4NJ = 1;

            satSystemCount = 0;
            if (fileStatus.hasGPS)
                satSystemCount++;
            if (fileStatus.hasGLONASS)
                satSystemCount++;
            if (fileStatus.hasSBAS)
                satSystemCount++;
            if (fileStatus.hasGalileo)
                satSystemCount++;

            // More than one system among GPS, GLONASS, SBAS and Galileo gives the mixed code; with
            // none of them set, the code falls through to GPS.
            if (satSystemCount > 1)
                m_satSystem = svCode.Mixed.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4936);
            else if (fileStatus.hasGLONASS)
                m_satSystem = svCode.GLONASS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4954);
            else if (fileStatus.hasSBAS)
                m_satSystem = svCode.GEO.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4976);
            else if (fileStatus.hasGalileo)
                m_satSystem = svCode.GALILEO.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4992);
            else if (fileStatus.hasGalileo)
                m_satSystem = svCode.QZSS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5014);
            else if (fileStatus.hasGalileo)
                m_satSystem = svCode.COMPASS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5030);
            else
                m_satSystem = svCode.GPS.ToString() + DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4076);

            // int.MaxValue means no epoch was read, so the week falls back to the header week;
            // seconds of week are still taken from the epoch field.
            resStart.gpsWeek = fileStatus.firstEpochGpsWeek != int.MaxValue ? fileStatus.firstEpochGpsWeek : fileStatus.headerFirstGpsWeek;
            resStart.secondsOfWeek = fileStatus.firstEpochSecondsOfWeek;
            ayfr70WPmd = new datetime.CdateTime(resStart);

            // The time system follows the first matching system in the order GPS, GLONASS,
            // Galileo; with only SBAS, or no system, the field is left unchanged.
            if (fileStatus.hasGPS)
                t6era0SeVB = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5052);
            else if (fileStatus.hasGLONASS)
                t6era0SeVB = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5062);
            else if (fileStatus.hasGalileo)
                t6era0SeVB = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5072);

            // resStart is reused for the last observation time; this works because the first
            // CdateTime was already built from it above.
            resStart.gpsWeek = fileStatus.lastEpochGpsWeek != int.MaxValue ? fileStatus.lastEpochGpsWeek : fileStatus.headerLastGpsWeek;
            resStart.secondsOfWeek = fileStatus.lastEpochSecondsOfWeek;
            // A week and seconds of week both equal to -1 mean no last time is known, so loading
            // stops here before the header can get an end time.
            if (resStart.gpsWeek == -1 && resStart.secondsOfWeek == -1.0)
                throw new Exception(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5082));
            FQOrxRBZMN = new datetime.CdateTime(resStart);

            if (fileStatus.hasGPS)
                uXMrgBD3oV = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5052);
            else if (fileStatus.hasGLONASS)
                uXMrgBD3oV = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5062);
            else if (fileStatus.hasGalileo)
                uXMrgBD3oV = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5072);

            // The year of the first observation time must fit in a UInt16, or Convert throws.
            xx1rIjrClK = Convert.ToUInt16(ayfr70WPmd.year);

            // The ver302 path builds observation types per satellite system; every other version
            // builds one shared list of observation types.
            if (conversionInfo.verType == CfileConversionInfo.verTypeT.ver302)
                loadSvSummaryPerSystem(fileStatus);
            else
                loadSvSummary(fileStatus);

            initConverting(conversionInfo);
        }

        /// <summary>
        /// Rebuilds the per-satellite counts and one sorted list holding each observation type
        /// once, across all satellites.
        /// </summary>
        private void loadSvSummary(brimeto.file.CfileStatus a) {
            // Convert.ToUInt16 throws if there are more than 65535 satellites.
            FEsr8Rd9to = Convert.ToUInt16(a.svSummary.Count);
            AwcD4Gpw7L.Clear();
            GTIDfxvPE6.Clear();
            foreach (var item in a.svSummary) {
                CobsCountForPRN cobsCountForPrn = new CobsCountForPRN();
                // A type outside this switch leaves the constellation letter at its default.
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
                    // Every observation type found is marked through setObsCountExceptMissing
                    // before it enters the shared type list.
                    setObsCountExceptMissing(prnObsCount.Key, true);
                }
                cobsCountForPrn.setPrnObsCount = item.Value.obsCount;
                foreach (var prnObsCount in cobsCountForPrn.prnObsCount) {
                    // Skips a type already in the list, so each type appears only once; the list
                    // is sorted after all satellites are read.
                    if (GTIDfxvPE6.Contains(prnObsCount.Key))
                        continue;
                    GTIDfxvPE6.Add(prnObsCount.Key);
                }
                // Add throws on a duplicate key, but keys come from the status dictionary, so they
                // are unique.
                AwcD4Gpw7L.Add(item.Key, cobsCountForPrn);
            }
            GTIDfxvPE6.Sort();
            U9mDobuFpr = (float)a.obsIntervalInSec;
        }

        /// <summary>
        /// Like loadSvSummary, but keeps a separate sorted list of observation types for each
        /// satellite system and also takes the GLONASS frequency numbers.
        /// </summary>
        private void loadSvSummaryPerSystem(brimeto.file.CfileStatus a) {
            FEsr8Rd9to = Convert.ToUInt16(a.svSummary.Count);
            AwcD4Gpw7L.Clear();
            ThZDt6wAJi.Clear();
            um7rUg98WU.Clear();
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
                    // Creates a system's list on the first type seen for that system, so a
                    // satellite with no observations adds no entry.
                    if (!ThZDt6wAJi.ContainsKey(cobsCountForPrn.GetSatSystem()))
                        ThZDt6wAJi.Add(cobsCountForPrn.GetSatSystem(), new List<string>());

                    if (ThZDt6wAJi[cobsCountForPrn.GetSatSystem()].Contains(prnObsCount.Key))
                        continue;
                    ThZDt6wAJi[cobsCountForPrn.GetSatSystem()].Add(prnObsCount.Key);
                }
                AwcD4Gpw7L.Add(item.Key, cobsCountForPrn);
            }
            foreach (var item in ThZDt6wAJi)
            {
                item.Value.Sort();
            }
            U9mDobuFpr = (float)a.obsIntervalInSec;
            um7rUg98WU = a.glnFreqNumber;
        }

        /// <summary>
        /// Below format 3.0 only the shared list is sorted; from 3.0 on, each per-system list is
        /// sorted.
        /// </summary>
        private void sortObsTypes() {
            if (m_formatVersion < 3.0)
            {
                GTIDfxvPE6.Sort();
            }
            else
            {
                foreach (var item in ThZDt6wAJi)
                {
                    item.Value.Sort();
                }
            }
        }
    }
}
