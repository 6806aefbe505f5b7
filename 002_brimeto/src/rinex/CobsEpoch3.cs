/*
 * Turns one type 17 or type 27 record into a RINEX 3 epoch. loadData rebuilds m_satList, the epoch
 * time and the flag. ToString then writes them out. Each satellite is given an empty observation
 * slot for every type its system lists in m_obsTypeDict. setObs fills only those slots, so the
 * header's types decide which observations reach the output. With a continuous clock,
 * whole-millisecond clock steps are counted across epochs. They are taken out of the epoch time
 * and, as codeShift, out of every pseudorange. Call loadData before ToString, once per epoch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using brimeto.datetime;
using brimeto.file;

namespace brimeto.rinex
{
    /// <summary>
    /// Converts an epoch of observations to RINEX 3.02 and later. The observation types are kept
    /// per satellite system, as in the header's SYS / # / OBS TYPES records, and each satellite
    /// gets one line holding its system's observations in that order.
    /// </summary>
    public class CobsEpoch3 : CobsEpoch
    {
        /// <summary>
        /// Maps a system code such as 'G' or 'R' to the texts of its observation types. newSatObs
        /// builds each satellite's slots from this list.
        /// </summary>
        protected Dictionary<char, List<string>> m_obsTypeDict;
        /// <summary>
        /// Maps each signal type to the CsignalMap that turns an SNR into the one-digit signal
        /// strength indicator. Every obsSigTypeT that loadData can choose needs an entry here, or
        /// the indexer throws.
        /// </summary>
        protected Dictionary<obsSigTypeT, CsignalMap> m_mapSignal;

        public CobsEpoch3(float inVersionRINEX, Dictionary<char, List<string>> obsTypeDict,
                          bool logOnlyGPS, bool continuousClock, bool logClockOffset, List<Coccupation> occupationList)
            : base(logOnlyGPS, continuousClock, logClockOffset, occupationList)
        {
            m_verRINEX = inVersionRINEX;
            m_obsTypeDict = obsTypeDict;

            // the same signal to noise maps as the version 2 epoch
            m_mapSignal = new Dictionary<obsSigTypeT, CsignalMap>();
            // def is the fallback for type 27 block types other than 0, 1 and 2.
            m_mapSignal.Add(obsSigTypeT.def, new CsignalMap(true, 1, 5, 50));
            m_mapSignal.Add(obsSigTypeT.L1, new CsignalMap(true, 33, 40, 60));
            m_mapSignal.Add(obsSigTypeT.L2, new CsignalMap(true, 3, 15, 45));
            m_mapSignal.Add(obsSigTypeT.L5, new CsignalMap(true, 1, 5, 50));
            m_mapSignal.Add(obsSigTypeT.L1glo, new CsignalMap(true, 33, 40, 55));
            m_mapSignal.Add(obsSigTypeT.L2glo, new CsignalMap(true, 3, 15, 45));
            // Must follow the assignment of m_obsTypeDict, which haveSNRobs reads. SNR logging
            // therefore depends on the requested types alone.
            m_logSNR = haveSNRobs();
        }

        /// <summary>
        /// Returns true when a signal strength ('S') type is requested for any system.
        /// </summary>
        protected override bool haveSNRobs()
        {
            foreach (List<string> obsTypes in m_obsTypeDict.Values)
            {
                foreach (string obsType in obsTypes)
                {
                    // The length test keeps an empty type text from throwing on obsType[0].
                    if (obsType.Length > 0 && obsType[0] == 'S')
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A satellite with one empty observation set per type of its system.
        /// </summary>
        private CsatObsAtEpoch newSatObs(char satCode, ushort satNum)
        {
            List<string> obsTypes;
            // A system with no listed types gets an empty list. setObs then drops all of its
            // observations, but the satellite is still listed.
            if (!m_obsTypeDict.TryGetValue(satCode, out obsTypes))
                obsTypes = new List<string>();
            CsatObsAtEpoch satObs = new CsatObsAtEpoch(obsTypes);
            satObs.satCode = satCode;
            satObs.satNum = satNum;
            return satObs;
        }

        private Dictionary<int, CslipCount> slipTable(char satCode)
        {
            // Any other code, 'G' included, uses the GPS table.
            switch (satCode)
            {
                case 'R': return m_gloSlip;
                case 'S': return m_geoSlip;
                case 'E': return m_galSlip;
                case 'C': return m_bdsSlip;
                case 'J': return m_qzssSlip;
                default: return m_gpsSlip;
            }
        }

        /// <summary>
        /// Stores an observation when its type is one of the satellite's types.
        /// </summary>
        private void setObs(CsatObsAtEpoch satObs, CobsType type, double observation, ushort lli, ushort sigStrength)
        {
            CobsSet obsSet;
            // A type the satellite's system does not list is ignored, so no slot is added for it.
            if (!satObs.obsList.TryGetValue(type.ToString(), out obsSet))
                return;
            obsSet.obsPresent = true;
            obsSet.LLI = lli;
            obsSet.sigStrength = sigStrength;
            obsSet.type = type;
            obsSet.observation = observation;
        }

        /// <summary>
        /// Takes the receiver clock offset and the epoch time of a record; with a continuous clock
        /// the clock steps of whole milliseconds are counted and taken out of the time.
        /// </summary>
        private void loadEpochTime(double clockOffset, int week, double tmeasRCVR)
        {
            if (m_logClockOffest || m_continuousClock || m_rolloverProcessing)
            {
                // Rounds the offset to 6 decimals: 0.1234567 becomes 123457 and then 0.123457.
                // Convert.ToInt32 rounds halves to even and throws OverflowException once
                // clockOffset*1e6 leaves the int range, about ±2147.
                double recvClockOffset = Convert.ToDouble(Convert.ToInt32(clockOffset * 1e6)) / 1e6;
                // 9999 marks that there is no previous offset, so the first epoch counts no step.
                if ((m_continuousClock || m_rolloverProcessing) && m_rcvrClockOffset < 9999)
                {
                    // Both counts take the same step between the previous and the current offset.
                    m_clockRolloverCount += receiverTimeStepMilliseconds(recvClockOffset, m_rcvrClockOffset);
                    m_clockRolloverCountPhase += receiverTimeStepMilliseconds(recvClockOffset, m_rcvrClockOffset);
                }
                m_rcvrClockOffset = recvClockOffset;
            }

            GPSTime gpsTime = new GPSTime();
            gpsTime.gpsWeek = week;
            // tmeasRCVR and the count are in milliseconds. For example, 345600000 with a count of
            // 2 gives 345599.998 s of the week.
            gpsTime.secondsOfWeek = (tmeasRCVR - m_clockRolloverCount) / 1000.0;
            m_epochTime.setTime(gpsTime);
            // 0 marks a normal epoch. This replaces the 9999 that loadData sets before loading.
            m_epochFlag = 0;
        }

        /// <summary>
        /// Loads a single epoch of GPS and SBAS observations from a type 17 record.
        /// </summary>
        public override bool loadData(CdatType17 pSource)
        {
            // Cleared first so that a rejected record leaves an empty epoch with the 9999 markers.
            m_satList.Clear();
            m_epochFlag = 9999;
            m_numSat = 9999;

            // An exact type test, so a subclass of CdatType17 is refused.
            if (pSource.GetType() != typeof(CdatType17))
                return false;

            loadEpochTime(pSource.clockOffset, pSource.gpsWeek, pSource.tmeasRCVR);
            // The range equal to the counted clock steps. It is zero without a continuous clock,
            // even though the epoch time is still corrected when rollover processing is on.
            double codeShift = m_continuousClock ? millisecondMeters * m_clockRolloverCount : 0.0;

            for (int i = 0; i < pSource.nMeasurementSets; i++)
            {
                CdatType17.measT svMeas = pSource.svMeas[i];
                // PRNs up to 32 are GPS, higher ones SBAS
                CsatObsAtEpoch satObs = newSatObs(svMeas.prn <= 32 ? 'G' : 'S', svMeas.prn);
                if (m_logOnlyGPS && satObs.satCode != 'G')
                    continue;

                // Bit 0 marks a second band. Bits 1 and 2 give the loss of lock per band. Bit 4
                // marks a valid first-band phase, and bits 5 and 6 mark valid L2 and L1 code.
                bool haveL2 = (svMeas.flags1 & 1) > 0;
                ushort lliL1 = (ushort)((svMeas.flags1 & 2) > 0 ? 1 : 0);
                // as in the version 2 epoch, bit 4 is always set on the second band
                ushort lliL2 = (ushort)(((svMeas.flags1 & 4) > 0 ? 1 : 0) | 4);
                bool phaseValidL1 = (svMeas.flags1 & 16) > 0;
                bool codeValidL2 = (svMeas.flags1 & 32) > 0;
                bool codeValidL1 = (svMeas.flags1 & 64) > 0;
                // the second band's attribute as the file status counts it: X for civil code, else D
                obsAttributeV3 attributeL2 = (svMeas.flags2 & 6) == 0 ? obsAttributeV3.X : obsAttributeV3.D;
                bool phaseFlagged = (svMeas.flags2 & 16) > 0;
                // SBAS satellites also use the GPS L1 and L2 maps.
                ushort ssiL1 = m_mapSignal[obsSigTypeT.L1].mapSNR(svMeas.snCountsL1);
                ushort ssiL2 = m_mapSignal[obsSigTypeT.L2].mapSNR(svMeas.snCountsL2);

                if (codeValidL1)
                {
                    // Code and Doppler share the L1 LLI and strength. The SNR slot holds the raw
                    // counts with no flags.
                    setObs(satObs, new CobsType(obsTypeV3.C, obsBandV3.B1, obsAttributeV3.C), svMeas.pseudorange - codeShift, lliL1, ssiL1);
                    setObs(satObs, new CobsType(obsTypeV3.D, obsBandV3.B1, obsAttributeV3.C), svMeas.doppler, lliL1, ssiL1);
                    if (m_logSNR)
                        setObs(satObs, new CobsType(obsTypeV3.S, obsBandV3.B1, obsAttributeV3.C), svMeas.snCountsL1, 0, 0);
                }
                if (phaseValidL1 && !phaseFlagged)
                    setObs(satObs, new CobsType(obsTypeV3.L, obsBandV3.B1, obsAttributeV3.C), -(svMeas.phaseL1 - svMeas.phaseBiasL1), lliL1, ssiL1);
                if (haveL2)
                {
                    if (codeValidL2)
                        setObs(satObs, new CobsType(obsTypeV3.C, obsBandV3.E2, attributeL2), svMeas.pseudorange + svMeas.pCodeL2minusCcodeL1 - codeShift, lliL2, ssiL2);
                    // Unlike L1, L2 phase needs no valid bit, only the absence of the flag bit in
                    // flags2.
                    if (!phaseFlagged)
                        setObs(satObs, new CobsType(obsTypeV3.L, obsBandV3.E2, attributeL2), -(svMeas.phaseL2 - svMeas.phaseBiasL2), lliL2, ssiL2);
                    if (m_logSNR)
                        setObs(satObs, new CobsType(obsTypeV3.S, obsBandV3.E2, attributeL2), svMeas.snCountsL2, 0, 0);
                }
                m_satList.Add(satObs);
            }

            // Counts the satellites actually listed, after any were filtered out.
            m_numSat = Convert.ToUInt16(m_satList.Count);
            return true;
        }

        /// <summary>
        /// Loads a single epoch of observations of all systems from a type 27 record.
        /// </summary>
        public override bool loadData(CdatType27 pSource)
        {
            m_satList.Clear();
            m_epochFlag = 9999;
            m_numSat = 9999;

            if (pSource.GetType() != typeof(CdatType27))
                return false;

            loadEpochTime(pSource.epochHeader.clockOffset, pSource.epochHeader.week, pSource.epochHeader.tmeasRCVR);
            double codeShift = m_continuousClock ? millisecondMeters * m_clockRolloverCount : 0.0;

            for (int svIndex = 0; svIndex < pSource.epochHeader.nSVs; svIndex++)
            {
                CdatType27.measHeaderT svHeader = pSource.meas[svIndex].header;
                char satCode;
                // Any other svType is skipped and never listed.
                switch (svHeader.svType)
                {
                    case 0: satCode = 'G'; break;
                    case 1: satCode = 'S'; break;
                    case 2: satCode = 'R'; break;
                    case 3: satCode = 'E'; break;
                    case 4: satCode = 'J'; break;
                    case 10: satCode = 'C'; break;
                    default: continue;
                }
                if (m_logOnlyGPS && satCode != 'G')
                    continue;

                CsatObsAtEpoch satObs = newSatObs(satCode, svHeader.svID);
                Dictionary<int, CslipCount> slips = slipTable(satCode);
                // A satellite number missing from its system's slip table is left out of the epoch
                // entirely.
                if (!slips.ContainsKey(satObs.satNum))
                    continue;

                for (int m = 0; m < svHeader.nBlocks; m++)
                {
                    CdatType27.measBlockT svBlock = pSource.meas[svIndex].data[m];
                    // Bits 0 to 2 mark valid phase, code and Doppler. Bit 3 marks a cycle slip and
                    // bit 5 marks phase lock.
                    bool phaseValid = (svBlock.flags & 1) > 0;
                    bool codeValid = (svBlock.flags & 2) > 0;
                    bool dopplerValid = (svBlock.flags & 4) > 0;
                    bool cycleSlip = (svBlock.flags & 8) > 0;
                    bool phaseLocked = (svBlock.flags & 32) > 0;

                    obsSigTypeT sigType = obsSigTypeT.def;
                    // GLONASS uses its own maps for bands 1 and 2.
                    if (svBlock.blockType == 0)
                        sigType = satCode == 'R' ? obsSigTypeT.L1glo : obsSigTypeT.L1;
                    else if (svBlock.blockType == 1)
                        sigType = satCode == 'R' ? obsSigTypeT.L2glo : obsSigTypeT.L2;
                    else if (svBlock.blockType == 2)
                        sigType = obsSigTypeT.L5;
                    // The SNR comes in tenths: 455 becomes 45.5 before mapping.
                    ushort ssi = m_mapSignal[sigType].mapSNR(svBlock.snr / 10d);

                    CobsType oType;
                    if (codeValid)
                    {
                        // lossOfLockV2 is asked once per observation type, so each type keeps its
                        // own slip state in the satellite's counter.
                        oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.C, svBlock.blockType, svBlock.trackType);
                        setObs(satObs, oType, svBlock.range - codeShift,
                               slips[satObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip), ssi);
                    }
                    // Phase needs both the valid and the locked bits.
                    if (phaseValid && phaseLocked)
                    {
                        oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.L, svBlock.blockType, svBlock.trackType);
                        // the phase bias is removed on the first band only, as in the version 2 epoch
                        double phase = svBlock.blockType == 0 ? -(svBlock.phase - svBlock.phaseBias) : -svBlock.phase;
                        setObs(satObs, oType, phase,
                               slips[satObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip), ssi);
                    }
                    if (dopplerValid)
                    {
                        oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.D, svBlock.blockType, svBlock.trackType);
                        setObs(satObs, oType, svBlock.doppler,
                               slips[satObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip), ssi);
                    }
                    // SNR is logged once any measurement of the block is valid, even if its phase
                    // is unlocked.
                    if (m_logSNR && (codeValid || phaseValid || dopplerValid))
                    {
                        oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.S, svBlock.blockType, svBlock.trackType);
                        setObs(satObs, oType, svBlock.snr / 10d, 0, 0);
                    }
                }
                m_satList.Add(satObs);
            }

            m_numSat = Convert.ToUInt16(m_satList.Count);
            return true;
        }

        /// <summary>
        /// The RINEX 3 text of this epoch: the epoch record, then one line per satellite, or for an
        /// event the special records that follow it.
        /// </summary>
        public override string ToString()
        {
            // m_provider fixes the number format of every field written here.
            StringWriter outputEpoch = new StringWriter(m_provider);
            YMDHMS time = m_epochTime.getYMDHMS();

            // Sorting by system and then number fixes the line order.
            m_satList.Sort(CsatObsAtEpoch.CompareBySatCodeNum);

            // events 2 to 4 may carry no time; the time fields are then blank
            if (time.year == 9999 || (m_epochFlag >= 2 && m_epochFlag <= 4))
                outputEpoch.Write(">{0}", new string(' ', 28));
            else
                outputEpoch.Write("> {0:0000} {1:00} {2:00} {3:00} {4:00}{5,11:F7}",
                                  time.year, time.month, time.day, time.hour, time.min, time.sec);
            // An epoch that was never loaded (flag 9999) prints flag 0.
            outputEpoch.Write("  {0,1}", m_epochFlag == 9999 ? 0 : m_epochFlag);

            // Flags 2 to 5 give the count and the special records instead of satellite lines.
            // Clearing the header afterwards keeps its records from being written twice.
            if (m_epochFlag >= 2 && m_epochFlag <= 5)
            {
                outputEpoch.WriteLine("{0,3}", epochHeader.count);
                if (epochHeader.count > 0)
                {
                    outputEpoch.Write(epochHeader.ToString());
                    epochHeader.clear();
                }
                return outputEpoch.ToString();
            }

            outputEpoch.Write("{0,3}", m_satList.Count);
            // The offset is kept in milliseconds and written in seconds. For example, 0.123457 ms
            // prints as 0.000123457000, and any magnitude up to 9e-10 s is left out.
            if (m_logClockOffest && m_rcvrClockOffset != 9999
                && Math.Abs(m_rcvrClockOffset / 1000.0) > 9e-10)
                outputEpoch.Write("{0}{1,15:F12}", new string(' ', 6), m_rcvrClockOffset / 1000.0);
            outputEpoch.WriteLine();

            foreach (CsatObsAtEpoch satObs in m_satList)
            {
                // QZSS satellites 193 and up are numbered from 1
                int satNum = satObs.satCode == 'J' && satObs.satNum > 192 ? satObs.satNum - 192 : satObs.satNum;
                StringWriter line = new StringWriter(m_provider);
                // Only the last two digits are written, so SBAS PRN 120 prints as S20.
                line.Write("{0}{1:00}", satObs.satCode, satNum % 100);
                foreach (CobsSet obsSet in satObs.obsList.Values)
                {
                    if (!obsSet.obsPresent)
                    {
                        // Sixteen blanks fill the 14-wide value plus the LLI and strength columns.
                        line.Write(new string(' ', 16));
                        continue;
                    }
                    line.Write("{0,14:F3}", obsSet.observation);
                    // 0 and 9999 both print as a blank.
                    line.Write(obsSet.LLI == 0 || obsSet.LLI == 9999 ? " " : obsSet.LLI.ToString());
                    line.Write(obsSet.sigStrength == 0 || obsSet.sigStrength == 9999 ? " " : obsSet.sigStrength.ToString());
                }
                // TrimEnd drops the blanks of absent observations at the end of the line.
                outputEpoch.WriteLine(line.ToString().TrimEnd());
            }

            return outputEpoch.ToString();
        }
    }
}
