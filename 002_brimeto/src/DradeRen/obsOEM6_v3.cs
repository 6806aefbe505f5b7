/*
 * Turns decoded receiver measurement datagrams into one epoch of RINEX observation text.
 * Construction stores the requested observation type list, builds the signal-strength maps, and
 * decides from that list whether SNR observations are wanted. Each loadData call clears the
 * satellite list and advances the receiver clock offset and the rollover counters. It then sets
 * the epoch time and fills per-satellite CobsSet entries, but only for observation types present
 * as keys in each satellite's obsList. ToString sorts the satellites and writes the epoch line,
 * the satellite list with an optional clock offset, and the observation lines from whatever the
 * last loadData left. The stored clock offset and the rollover counters persist across calls, so
 * each load builds on the one before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using brimeto.rinex;
using brimeto.datetime;
using brimeto.file;

namespace DradeRen
{
    /// <summary>
    /// Converts an epoch of obs data to RINEX format.
    /// </summary>
    class obsOEM6_v3 : CobsEpoch
    {
        /// <summary>
        /// Requested observation type strings; each is handed to every new CsatObsAtEpoch and
        /// scanned for a leading 'S' to set m_logSNR.
        /// </summary>
        protected List<string> obsRecordType;
        /// <summary>
        /// Per-signal CsignalMap used to turn raw signal-to-noise values into the sigStrength
        /// digit; lookups use the indexer, so every signal type the load methods pick must have an
        /// entry here.
        /// </summary>
        protected Dictionary<obsSigTypeT, CsignalMap> mapSignal;

        /// <summary>
        /// Constructs an object that stores and converts a single 
        /// epoch of measurements to RINEX format.
        /// </summary>
        /// <param name="obsHeadingRecordType">The list string containing
        /// the measurement types requested in this data set.</param>
        public obsOEM6_v3(List<string> obsHeadingRecordType)
                : base()
        {
            // Both collections must exist before setSignalMap runs, because it calls Clear on each
            // of them.
            obsRecordType = new List<string>();
            mapSignal = new Dictionary<obsSigTypeT, CsignalMap>();
            // Runs before the caller's list is stored, since setSignalMap clears obsRecordType;
            // the caller's list would be emptied if the order were swapped.
            setSignalMap();

            // Stores the caller's list by reference, so later changes to that list change the
            // requested types seen here.
            obsRecordType = obsHeadingRecordType;
            // Must follow the assignment above, because haveSNRobs reads obsRecordType; called any
            // earlier, it would scan the list that setSignalMap just cleared and always yield
            // false.
            m_logSNR = haveSNRobs();
        }

        /// <summary>
        /// Constructs an object that stores and converts a single 
        /// epoch of measurements to RINEX format.
        /// </summary>
        /// <param name="inVersionRINEX">The desired RINEX version for output.</param>
        /// <param name="obsHeadingRecordType">The list string containing
        /// the measurement types requested in this data set.</param>
        /// <param name="rollOverProc">Process measurements that do not ride-thru
        /// receiver clock rollover.</param>
        /// <param name="logClockOff">Log the receiver clock offset.</param>
        /// <param name="contClock">Enable processing of continuous receiver clock data.</param>
        public obsOEM6_v3(float inVersionRINEX, List<string> obsHeadingRecordType
                , bool rollOverProc, bool logClockOff, bool contClock)
                : base(rollOverProc, logClockOff, contClock)
        {
            // Same setup order as the first constructor; this overload also passes the rollover,
            // clock-offset and continuous-clock switches to the base class.
            obsRecordType = new List<string>();
            mapSignal = new Dictionary<obsSigTypeT, CsignalMap>();
            setSignalMap();

            // The RINEX version is read in the CdatType27 loader, where GPS L2 blocks of some
            // track types are skipped below version 2.11; the first constructor leaves this at the
            // base value.
            m_verRINEX = inVersionRINEX;
            // Assigned after setSignalMap for the same reason as in the other constructors.
            obsRecordType = obsHeadingRecordType;
            m_logSNR = haveSNRobs();
        }

        /// <summary>
        /// Constructs an object that stores and converts a single 
        /// epoch of measurements to RINEX format.
        /// </summary>
        /// <param name="inVersionRINEX">The desired RINEX version for output.</param>
        /// <param name="obsHeadingRecordType">The list string containing
        /// the measurement types requested in this data set.</param>
        /// <param name="rollOverProc">Process measurements that do not ride-thru
        /// receiver clock rollover.</param>
        /// <param name="logClockOff">Log the receiver clock offset.</param>
        /// <param name="contClock">Enable processing of continuous receiver clock data.</param>
        /// <param name="satExclude">A list of satellites to exclude.</param>
        public obsOEM6_v3(float inVersionRINEX, List<string> obsHeadingRecordType
                , bool rollOverProc, bool logClockOff, bool contClock
                , List<Coccupation> satExclude)
                : base(rollOverProc, logClockOff, contClock, satExclude)
        {
            // Identical setup to the previous overload; the exclusion list is only handed to the
            // base constructor.
            obsRecordType = new List<string>();
            mapSignal = new Dictionary<obsSigTypeT, CsignalMap>();
            setSignalMap();

            // Stored before the list assignment; neither step depends on the other.
            m_verRINEX = inVersionRINEX;
            obsRecordType = obsHeadingRecordType;
            // Recomputed from the list just stored, so SNR logging follows the caller's requested
            // types.
            m_logSNR = haveSNRobs();
        }

        /// <summary>
        /// Returns true when at least one requested observation type
        /// is a signal strength ('S') observation.
        /// </summary>
        protected override bool haveSNRobs()
        {
            // Stops at the first match, so the result is true as soon as any entry starts with
            // 'S', e.g. a list {"C1C","L1C","S1C"} yields true at the third entry.
            foreach (string header in obsRecordType)
            {
                // Reads the first character of each entry, so every entry must be non-empty; an
                // empty list yields false.
                if ('S' == header[0])
                    return true;
            }
            // Without an 'S' type, both loaders skip every SNR observation.
            return false;
        }

        /// <summary>
        /// Initializes the maps per the OEM6 and SNR value maps.
        /// </summary>
        /// <seealso cref="CsignalMap"/>
        public void setSignalMap()
        {
            // Calls the base initialization first, then empties both collections; calling this
            // after construction also empties the list the caller supplied, because obsRecordType
            // shares that reference.
            initializeData();
            obsRecordType.Clear();
            // Clearing first is required because Dictionary.Add throws on a key that is already
            // present, so a second call would otherwise fail at the first Add.
            mapSignal.Clear();

            // The default entry is selected only when a load path leaves sigType at
            // obsSigTypeT.def.
            mapSignal.Add(obsSigTypeT.def,
                new CsignalMap(true, 1, 5, 50));
            mapSignal.Add(obsSigTypeT.L1,
                new CsignalMap(true, 33, 40, 60));
            // The three L2 variants share the same map arguments, so any of them maps a given SNR
            // value to the same digit.
            mapSignal.Add(obsSigTypeT.L2,
                new CsignalMap(true, 3, 15, 45));
            mapSignal.Add(obsSigTypeT.L2sqr,
                new CsignalMap(true, 3, 15, 45));
            mapSignal.Add(obsSigTypeT.L2enc,
                new CsignalMap(true, 3, 15, 45));
            // The L5 entry uses the same arguments as the default entry.
            mapSignal.Add(obsSigTypeT.L5,
                new CsignalMap(true, 1, 5, 50));
            // GLONASS bands get their own entries; the CdatType27 loader switches to them when the
            // satellite code is 'R'.
            mapSignal.Add(obsSigTypeT.L1glo,
                new CsignalMap(true, 33, 40, 55));
            mapSignal.Add(obsSigTypeT.L2glo,
                new CsignalMap(true, 3, 15, 45));
        }

        /// <summary>
        /// Loads a single epoch of observations from a CdatType17 datagram.
        /// </summary>
        /// <param name="pSource">A reference to a CdatType17 object that contains
        /// the measurements of one epoch.</param>
        /// <returns>true, data loaded; false, datagram contains message not desired.</returns>
        /// <seealso cref="CsatObsAtEpoch"/>
        /// <seealso cref="CobsType"/>
        public override bool loadData(CdatType17 pSource)
        {
            // The loader rebuilds the epoch from one CdatType17 datagram, handling GPS and SBAS
            // satellites with L1 and optional L2 observations.
            GPSTime gpsTime = new GPSTime();
            double recvClockOffset = 0;
            int i = 0;

            CobsType oType = default(CobsType);
            CdatType17.measT svMeas;
            CsatObsAtEpoch aSatObs = default(CsatObsAtEpoch);
            CobsSet obsSet;

            // Per-satellite flags, decoded from bit fields of flags1 and flags2 on every pass of
            // the loop.
            bool haveL2 = false;
            bool cycleSlip = false;
            bool cycleSlip2 = false;
            bool phaseValidL1 = false;
            bool codeValidL2 = false;
            bool codeValidL1 = false;
            bool civilCodeL2 = false;
            bool phaseFlagged = false;

            // Clears the list and sets the 9999 sentinels first, so a rejected datagram leaves an
            // empty list, and ToString writes neither a flag nor a satellite count for it.
            m_satList.Clear();
            m_epochFlag = 9999;
            m_numSat = 9999;

            // Compares the exact runtime type, so an instance of a class derived from CdatType17
            // is rejected with false.
            if (pSource.GetType() != typeof(CdatType17))
                return false;

            // Clock work is done only when a feature that needs the offset is enabled; otherwise
            // the rollover counters stay unchanged.
            if (m_logClockOffest || m_continuousClock || m_rolloverProcessing)
            {
                // Rounds the offset to six decimals through an int: 0.1234567 becomes 123456.7,
                // then 123457, then 0.123457.
                recvClockOffset = Convert.ToDouble(Convert.ToInt32(pSource.clockOffset * 1e6)) / 1e6;

                // A stored offset of 9999 or more means no previous epoch, so the first datagram
                // only records its offset and adds no step.
                if ((m_continuousClock || m_rolloverProcessing) && m_rcvrClockOffset < 9999)
                {
                    // The same step is added to both counters here; they are kept separately
                    // because the code path uses m_clockRolloverCount and the phase path of the
                    // other loader uses m_clockRolloverCountPhase.
                    m_clockRolloverCount += receiverTimeStepMilliseconds(recvClockOffset, m_rcvrClockOffset);
                    m_clockRolloverCountPhase += receiverTimeStepMilliseconds(recvClockOffset, m_rcvrClockOffset);
                }

                // Saved for the next call's step computation and for the clock offset field
                // written by ToString.
                m_rcvrClockOffset = recvClockOffset;
            }

            gpsTime.gpsWeek = pSource.gpsWeek;
            // The accumulated rollover count is removed from the receiver time before dividing by
            // 1000: tmeasRCVR 345600000 with a count of 2 gives 345599.998 seconds of week.
            gpsTime.secondsOfWeek = (pSource.tmeasRCVR - m_clockRolloverCount) / 1000.0;
            m_epochTime.setTime(gpsTime);
            // Flag 0 marks a normal epoch, so ToString writes the satellite and observation lines.
            m_epochFlag = 0;

            // Every measurement set is added below, so this count matches the list length after
            // the loop.
            m_numSat = pSource.nMeasurementSets;

            for (i = 0; i < pSource.nMeasurementSets; i++)
            {
                svMeas = pSource.svMeas[i];

                // Each satellite starts from an obsList built from the requested types; only keys
                // found there are filled in below.
                aSatObs = new CsatObsAtEpoch(obsRecordType);
                aSatObs.satNum = svMeas.prn;

                // PRNs up to 32 are labelled GPS and all higher numbers SBAS, e.g. 5 gives 'G' and
                // 133 gives 'S'.
                if (aSatObs.satNum <= 32)
                    aSatObs.satCode = 'G';
                else
                    aSatObs.satCode = 'S';

                // Bit 1 marks L2 present, 2 an L1 slip, 4 an L2 slip, 16 a valid L1 phase, 32 a
                // valid L2 code and 64 a valid L1 code.
                haveL2 = (svMeas.flags1 & 1) > 0;
                cycleSlip = (svMeas.flags1 & 2) > 0;
                cycleSlip2 = (svMeas.flags1 & 4) > 0;
                phaseValidL1 = (svMeas.flags1 & 16) > 0;
                codeValidL2 = (svMeas.flags1 & 32) > 0;
                codeValidL1 = (svMeas.flags1 & 64) > 0;
                // L2 code counts as civil only when both bits of mask 6 are clear; flags2 of 2 or
                // 4 selects the P type instead.
                civilCodeL2 = (svMeas.flags2 & 6) == 0;
                // Bit 16 of flags2 suppresses both the L1 and the L2 phase.
                phaseFlagged = (svMeas.flags2 & 16) > 0;

                // The L1 Doppler and L1 SNR are also written only inside this block, so they
                // depend on the L1 code being valid.
                if (codeValidL1)
                {
                    oType = new CobsType(obsTypeV3.C, obsBandV3.B1);
                    // A type missing from obsList was not requested and is silently dropped.
                    if (aSatObs.obsList.ContainsKey(oType.ToString()))
                    {
                        obsSet = aSatObs.obsList[oType.ToString()];
                        obsSet.obsPresent = true;
                        // LLI is 1 after a slip and 0 otherwise; ToString leaves a 0 blank.
                        obsSet.LLI = Convert.ToUInt16(cycleSlip ? 1 : 0);
                        obsSet.sigStrength = mapSignal[obsSigTypeT.L1].mapSNR(svMeas.snCountsL1);
                        obsSet.type = oType;
                        // With continuous clock on, the range is pulled back by millisecondMeters
                        // for each counted rollover step.
                        obsSet.observation = svMeas.pseudorange;

                        if (m_continuousClock)
                            obsSet.observation = obsSet.observation - millisecondMeters * m_clockRolloverCount;
                    }

                    // Reuses the same band and only switches the type, so the lookup key becomes
                    // the Doppler type for band 1.
                    oType.type = obsTypeV3.D;
                    if (aSatObs.obsList.ContainsKey(oType.ToString()))
                    {
                        obsSet = aSatObs.obsList[oType.ToString()];
                        obsSet.obsPresent = true;
                        obsSet.LLI = Convert.ToUInt16(cycleSlip ? 1 : 0);
                        obsSet.sigStrength = mapSignal[obsSigTypeT.L1].mapSNR(svMeas.snCountsL1);
                        obsSet.type = oType;
                        obsSet.observation = svMeas.doppler;
                    }

                    oType.type = obsTypeV3.S;
                    // SNR needs both m_logSNR and a requested key; its LLI and strength are zero,
                    // so both columns print blank.
                    if (m_logSNR && aSatObs.obsList.ContainsKey(oType.ToString()))
                    {
                        obsSet = aSatObs.obsList[oType.ToString()];
                        obsSet.obsPresent = true;
                        obsSet.LLI = 0;
                        obsSet.sigStrength = 0;
                        obsSet.type = oType;
                        // The SNR observation is the raw L1 count, not the mapped digit.
                        obsSet.observation = svMeas.snCountsL1;
                    }
                }

                // The L1 phase needs a valid phase bit and no phase flag in flags2.
                if (phaseValidL1 && !phaseFlagged)
                {
                    oType = new CobsType(obsTypeV3.L, obsBandV3.B1);
                    if (aSatObs.obsList.ContainsKey(oType.ToString()))
                    {
                        obsSet = aSatObs.obsList[oType.ToString()];
                        obsSet.obsPresent = true;
                        obsSet.LLI = Convert.ToUInt16(cycleSlip ? 1 : 0);
                        obsSet.sigStrength = mapSignal[obsSigTypeT.L1].mapSNR(svMeas.snCountsL1);
                        obsSet.type = oType;
                        // The bias is removed and the sign inverted; with rollover processing,
                        // millisecondCyclesGpsL1 cycles are also removed per counted step.
                        obsSet.observation = -(svMeas.phaseL1 - svMeas.phaseBiasL1);

                        if (m_rolloverProcessing)
                            obsSet.observation = obsSet.observation - millisecondCyclesGpsL1 * m_clockRolloverCount;
                    }
                }

                if (haveL2)
                {
                    // Band E2 is fixed for every L2 observation; only the type letter changes
                    // below.
                    oType = new CobsType(obsTypeV3.C, obsBandV3.E2);

                    // Only the code observation depends on codeValidL2; phase and SNR below depend
                    // on haveL2 and the flags alone.
                    if (codeValidL2)
                    {
                        if (civilCodeL2)
                            oType.type = obsTypeV3.C;
                        else
                            oType.type = obsTypeV3.P;

                        if (aSatObs.obsList.ContainsKey(oType.ToString()))
                        {
                            obsSet = aSatObs.obsList[oType.ToString()];
                            obsSet.obsPresent = true;
                            // OR-ing 4 sets bit 2 of the loss-of-lock indicator on every L2 value,
                            // so a slip gives 5 and no slip gives 4.
                            obsSet.LLI = Convert.ToUInt16((cycleSlip2 ? 1 : 0) | 4);
                            obsSet.sigStrength = mapSignal[obsSigTypeT.L2].mapSNR(svMeas.snCountsL2);
                            obsSet.type = oType;
                            // The L2 range is the L1 pseudorange plus the reported L2-minus-L1
                            // code difference.
                            obsSet.observation = svMeas.pseudorange + svMeas.pCodeL2minusCcodeL1;

                            if (m_continuousClock)
                                obsSet.observation = obsSet.observation - millisecondMeters * m_clockRolloverCount;
                        }
                    }

                    if (!phaseFlagged)
                    {
                        // Uses whichever type letter was set above and switches it to L, keeping
                        // band E2.
                        oType.type = obsTypeV3.L;
                        if (aSatObs.obsList.ContainsKey(oType.ToString()))
                        {
                            obsSet = aSatObs.obsList[oType.ToString()];
                            obsSet.obsPresent = true;
                            obsSet.LLI = Convert.ToUInt16((cycleSlip2 ? 1 : 0) | 4);
                            obsSet.sigStrength = mapSignal[obsSigTypeT.L2].mapSNR(svMeas.snCountsL2);
                            obsSet.type = oType;
                            // Bias-corrected and negated like L1, with millisecondCyclesGpsL2 per
                            // step removed under rollover processing.
                            obsSet.observation = -(svMeas.phaseL2 - svMeas.phaseBiasL2);

                            if (m_rolloverProcessing)
                                obsSet.observation = obsSet.observation - millisecondCyclesGpsL2 * m_clockRolloverCount;
                        }
                    }

                    oType.type = obsTypeV3.S;
                    // Written whenever L2 is present and requested, independent of the code and
                    // phase validity bits.
                    if (m_logSNR && aSatObs.obsList.ContainsKey(oType.ToString()))
                    {
                        obsSet = aSatObs.obsList[oType.ToString()];
                        obsSet.obsPresent = true;
                        obsSet.LLI = 0;
                        obsSet.sigStrength = 0;
                        obsSet.type = oType;
                        obsSet.observation = svMeas.snCountsL2;
                    }
                }

                // Every satellite is added, even one with no filled observation, so it still
                // appears in the satellite list.
                m_satList.Add(aSatObs);
            }

            return true;
        }

        /// <summary>
        /// Loads one of several types of observation messages and then
        /// encodes the decoded observations to one 'epoch'.
        /// </summary>
        /// <param name="pSource">The source of decoded measurements.</param>
        /// <returns>true; data loaded; false, data invalid, not used.</returns>
        public override bool loadData(CdatType27 pSource)
        {
            // The loader rebuilds the epoch from a multi-block CdatType27 datagram, where each
            // satellite carries several signal blocks of code, phase, Doppler and SNR.
            GPSTime gpsTime = new GPSTime();
            double recvClockOffset = 0;
            int svIndex = 0;
            bool invalidPhase = false;
            int phaseIndex = 0;

            CobsType oType = default(CobsType);
            CsatObsAtEpoch aSatObs = default(CsatObsAtEpoch);
            CobsSet obsSet;
            bool phaseValid = false;
            bool codeValid = false;
            bool dopplerValid = false;
            bool cycleSlip = false;
            bool phaseLocked = false;
            int m = 0;
            trackTypeT trkType;
            CdatType27.measHeaderT svHeader;
            CdatType27.measBlockT svBlock;
            obsSigTypeT sigType = obsSigTypeT.def;
            // lli carries the value from the slip tracker into each CobsSet; it is reset for every
            // block.
            ushort lli = 0;

            // Same sentinel reset as the other loader, so a rejected datagram leaves no flag and
            // no count.
            m_satList.Clear();
            m_epochFlag = 9999;
            m_numSat = 9999;

            if (pSource.GetType() != typeof(CdatType27))
                return false;

            // Same clock offset rounding and rollover accumulation as the CdatType17 loader, using
            // the epoch header's offset.
            if (m_continuousClock || m_rolloverProcessing || m_logClockOffest)
            {
                recvClockOffset = Convert.ToDouble(Convert.ToInt32(pSource.epochHeader.clockOffset * 1e6)) / 1e6;

                if ((m_continuousClock || m_rolloverProcessing) && m_rcvrClockOffset < 9999)
                {
                    m_clockRolloverCount += receiverTimeStepMilliseconds(recvClockOffset, m_rcvrClockOffset);
                    m_clockRolloverCountPhase += receiverTimeStepMilliseconds(recvClockOffset, m_rcvrClockOffset);
                }

                m_rcvrClockOffset = recvClockOffset;
            }

            gpsTime.gpsWeek = pSource.epochHeader.week;
            // The same rollover removal applies to the header's receiver time before the division
            // by 1000.
            gpsTime.secondsOfWeek = (pSource.epochHeader.tmeasRCVR - m_clockRolloverCount) / 1000.0;
            m_epochTime.setTime(gpsTime);
            m_epochFlag = 0;

            // Only the loop bound at first; it is replaced after the loop by the number of
            // satellites actually kept.
            m_numSat = pSource.epochHeader.nSVs;

            // Satellites can be skipped below, so list positions need not match datagram indices.
            for (svIndex = 0; svIndex < m_numSat; svIndex++)
            {
                svHeader = pSource.meas[svIndex].header;
                invalidPhase = false;

                // With GPS-only logging, any svType other than 0 is skipped.
                if (m_logOnlyGPS && svHeader.svType != 0)
                    continue;

                // Only svType 0, 1 and 2 continue past this check.
                if (svHeader.svType != 0 && svHeader.svType != 2 && svHeader.svType != 1)
                    continue;

                //drop satellites that report an out of range carrier phase
                for (phaseIndex = 0; phaseIndex < svHeader.nBlocks; phaseIndex++)
                {
                    // A single block with phase beyond these limits drops the whole satellite, not
                    // just that block.
                    if (pSource.meas[svIndex].data[phaseIndex].phase > 9.99999999999e+08
                        || pSource.meas[svIndex].data[phaseIndex].phase < -9.999999999999e+09)
                    {
                        invalidPhase = true;
                        break;
                    }
                }

                if (invalidPhase)
                    continue;

                // The satellite number is svID as reported; the slip trackers below are indexed by
                // it, so it must be within their range.
                aSatObs = new CsatObsAtEpoch(obsRecordType);
                aSatObs.satNum = svHeader.svID;

                // Maps the system code to the RINEX system letter; a value with no case leaves
                // satCode at its initial value.
                switch (svHeader.svType)
                {
                    case 0:
                        aSatObs.satCode = 'G';
                        break;
                    case 1:
                        aSatObs.satCode = 'S';
                        break;
                    case 2:
                        aSatObs.satCode = 'R';
                        break;
                    case 3:
                        aSatObs.satCode = 'E';
                        break;
                    case 4:
                        aSatObs.satCode = 'J';
                        break;
                    case 10:
                        aSatObs.satCode = 'C';
                        break;
                }

                for (m = 0; m < svHeader.nBlocks; m++)
                {
                    svBlock = pSource.meas[svIndex].data[m];
                    // Cast once so the P-tracking tests below can compare against trackTypeT.P.
                    trkType = (trackTypeT)svBlock.trackType;

                    // Below RINEX 2.11, GPS blockType 1 with trackType 3, 4 or 5 is skipped
                    // entirely.
                    if (m_verRINEX < 2.11f && aSatObs.satCode == 'G' && svBlock.blockType == 1
                        && (svBlock.trackType == 3 || svBlock.trackType == 4 || svBlock.trackType == 5))
                        continue;

                    oType = new CobsType();

                    // Block flags: bit 1 phase valid, 2 code valid, 4 Doppler valid, 8 slip, 32
                    // phase locked.
                    phaseValid = (svBlock.flags & 1) > 0;
                    codeValid = (svBlock.flags & 2) > 0;
                    dopplerValid = (svBlock.flags & 4) > 0;
                    cycleSlip = (svBlock.flags & 8) > 0;
                    phaseLocked = (svBlock.flags & 32) > 0;

                    // Reset for each block so a value from the previous block cannot leak into
                    // this one.
                    sigType = obsSigTypeT.def;
                    lli = 0;

                    // blockType selects the frequency: 0 is handled as L1, 1 as L2 and 2 as L5;
                    // any other value skips the block.
                    switch (svBlock.blockType)
                    {
                        case 0:
                            sigType = obsSigTypeT.L1;
                            // GLONASS uses its own signal map for the strength digit.
                            if (aSatObs.satCode == 'R')
                                sigType = obsSigTypeT.L1glo;

                            if (codeValid)
                            {
                                // The factory builds the RINEX type from system, observation kind,
                                // block and track; version2 is set so its string matches the
                                // requested key form.
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.C,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    // Each system has its own slip tracker; lossOfLockV2 takes the
                                    // type, the block's slip counter and its slip flag and returns
                                    // the LLI value.
                                    switch (aSatObs.satCode)
                                    {
                                        case 'R':
                                            lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'G':
                                            lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'S':
                                            lli = m_geoSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'E':
                                            lli = m_galSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'C':
                                            lli = m_bdsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'J':
                                            lli = m_qzssSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                    }

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    // snr is scaled by ten, so a raw 452 gives 45.2 dB-Hz before
                                    // mapping.
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    // The range is corrected by millisecondMeters per rollover
                                    // step only under continuous clock, using the code counter.
                                    obsSet.observation = svBlock.range;

                                    if (m_continuousClock)
                                        obsSet.observation = obsSet.observation - millisecondMeters * m_clockRolloverCount;
                                }
                            }

                            // A phase value needs both the valid bit and the locked bit.
                            if (phaseValid && phaseLocked)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.L,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                // P-tracked blocks are excluded from the L1 phase, Doppler and SNR
                                // here, but not from the L1 code.
                                if (aSatObs.obsList.ContainsKey(oType.ToString()) && trkType != trackTypeT.P)
                                {
                                    switch (aSatObs.satCode)
                                    {
                                        case 'R':
                                            lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'G':
                                            lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'S':
                                            lli = m_geoSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'E':
                                            lli = m_galSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'C':
                                            lli = m_bdsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'J':
                                            lli = m_qzssSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                    }

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    // Only the L1 phase has its bias subtracted; the L2 and L5
                                    // phases below are negated without a bias term.
                                    obsSet.observation = -(svBlock.phase - svBlock.phaseBias);

                                    if (m_rolloverProcessing)
                                    {
                                        // GLONASS cycles per step depend on the channel: the base
                                        // L1 count plus svChannel times the per-channel delta,
                                        // times the phase counter. Only 'R' and 'G' get this
                                        // correction.
                                        if (aSatObs.satCode == 'R')
                                            obsSet.observation = obsSet.observation
                                                - (millisecondCyclesGloL1 + svHeader.svChannel * millisecondDeltaFGloL1)
                                                * m_clockRolloverCountPhase;
                                        else if (aSatObs.satCode == 'G')
                                            obsSet.observation = obsSet.observation
                                                - millisecondCyclesGpsL1 * m_clockRolloverCountPhase;
                                    }
                                }
                            }

                            if (dopplerValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.D,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()) && trkType != trackTypeT.P)
                                {
                                    switch (aSatObs.satCode)
                                    {
                                        case 'R':
                                            lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'G':
                                            lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'S':
                                            lli = m_geoSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'E':
                                            lli = m_galSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'C':
                                            lli = m_bdsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'J':
                                            lli = m_qzssSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                    }

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.doppler;
                                }
                            }

                            // SNR is written when any of the three measurements in the block is
                            // valid.
                            if (codeValid || phaseValid || dopplerValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.S,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (m_logSNR && aSatObs.obsList.ContainsKey(oType.ToString())
                                    && trkType != trackTypeT.P)
                                {
                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = 0;
                                    obsSet.sigStrength = 0;
                                    obsSet.type = oType;
                                    // Stored as the scaled value, e.g. 452 becomes 45.200.
                                    obsSet.observation = svBlock.snr / 10d;
                                }
                            }
                            break;

                        case 1:
                            sigType = obsSigTypeT.L2;
                            if (aSatObs.satCode == 'R')
                                sigType = obsSigTypeT.L2glo;

                            if (codeValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.C,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    // On L2, every code other than 'R', including 'S', uses the
                                    // GPS slip tracker.
                                    if (aSatObs.satCode == 'R')
                                        lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                    else
                                        lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.range;

                                    if (m_continuousClock)
                                        obsSet.observation = obsSet.observation - millisecondMeters * m_clockRolloverCount;
                                }
                            }

                            if (phaseValid && phaseLocked)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.L,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    if (aSatObs.satCode == 'R')
                                        lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                    else
                                        lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    // No bias term here; the raw phase is only negated.
                                    obsSet.observation = -svBlock.phase;

                                    if (m_rolloverProcessing)
                                    {
                                        // Same channel-dependent rollover correction for GLONASS
                                        // as on L1, using the L2 constants.
                                        if (aSatObs.satCode == 'R')
                                            obsSet.observation = obsSet.observation
                                                - (millisecondCyclesGloL2 + svHeader.svChannel * millisecondDeltaFGloL2)
                                                * m_clockRolloverCountPhase;
                                        else if (aSatObs.satCode == 'G')
                                            obsSet.observation = obsSet.observation
                                                - millisecondCyclesGpsL2 * m_clockRolloverCountPhase;
                                    }
                                }
                            }

                            if (dopplerValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.D,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    if (aSatObs.satCode == 'R')
                                        lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                    else
                                        lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.doppler;
                                }
                            }

                            if (codeValid || phaseValid || dopplerValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.S,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (m_logSNR && aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = 0;
                                    obsSet.sigStrength = 0;
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.snr / 10d;
                                }
                            }
                            break;

                        case 2:
                            // L5 uses one signal map for all systems.
                            sigType = obsSigTypeT.L5;

                            if (codeValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.C,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    switch (aSatObs.satCode)
                                    {
                                        case 'R':
                                            lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'G':
                                            lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'S':
                                            lli = m_geoSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'E':
                                            lli = m_galSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'C':
                                            lli = m_bdsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'J':
                                            lli = m_qzssSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                    }

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.range;

                                    if (m_continuousClock)
                                        obsSet.observation = obsSet.observation - millisecondMeters * m_clockRolloverCount;
                                }
                            }

                            if (phaseValid && phaseLocked)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.L,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    switch (aSatObs.satCode)
                                    {
                                        case 'R':
                                            lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'G':
                                            lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'S':
                                            lli = m_geoSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'E':
                                            lli = m_galSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'C':
                                            lli = m_bdsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'J':
                                            lli = m_qzssSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                    }

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    // Negated raw phase, with the L5 cycles per step removed under
                                    // rollover processing for any system.
                                    obsSet.observation = -svBlock.phase;

                                    if (m_rolloverProcessing)
                                        obsSet.observation = obsSet.observation
                                            - millisecondCyclesGpsL5 * m_clockRolloverCountPhase;
                                }
                            }

                            if (dopplerValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.D,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    switch (aSatObs.satCode)
                                    {
                                        case 'R':
                                            lli = m_gloSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'G':
                                            lli = m_gpsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'S':
                                            lli = m_geoSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'E':
                                            lli = m_galSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'C':
                                            lli = m_bdsSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                        case 'J':
                                            lli = m_qzssSlip[aSatObs.satNum].lossOfLockV2(oType, svBlock.cycleSlipCount, cycleSlip);
                                            break;
                                    }

                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = lli;
                                    obsSet.sigStrength = mapSignal[sigType].mapSNR(svBlock.snr / 10d);
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.doppler;
                                }
                            }

                            if (codeValid || phaseValid || dopplerValid)
                            {
                                oType = CobsType.obsTypeFactory(svHeader.svType, obsTypeV3.S,
                                    svBlock.blockType, svBlock.trackType);
                                oType.version2 = true;

                                if (m_logSNR && aSatObs.obsList.ContainsKey(oType.ToString()))
                                {
                                    obsSet = aSatObs.obsList[oType.ToString()];
                                    obsSet.obsPresent = true;
                                    obsSet.LLI = 0;
                                    obsSet.sigStrength = 0;
                                    obsSet.type = oType;
                                    obsSet.observation = svBlock.snr / 10d;
                                }
                            }
                            break;

                        default:
                            // Inside the switch, continue moves to the next block, so unknown
                            // block types add nothing.
                            continue;
                    }
                }

                // A satellite that passed the checks is added even if none of its blocks filled an
                // observation.
                m_satList.Add(aSatObs);
            }

            // Replaces the datagram's count with the number of satellites kept, so ToString's
            // loops match the list.
            m_numSat = Convert.ToUInt16(m_satList.Count);

            return true;
        }

        /// <summary>
        /// Combines the constituents to form a string with 
        /// RINEX observations for this epoch.
        /// </summary>
        /// <returns>A string is returned to the application for output</returns>
        public override string ToString()
        {
            StringWriter outputEpoch = new StringWriter(m_provider);
            YMDHMS outputDateTime = new YMDHMS();
            int i = 0;
            int j = 0;
            int satIndex = 0;
            int obsIndex = 0;
            CobsSet obsSet;

            // The year doubles as a sentinel: 9999 suppresses the date fields below.
            outputDateTime = m_epochTime.getYMDHMS();

            // Sorts the stored list in place, so this call reorders the list it reads from.
            m_satList.Sort(CsatObsAtEpoch.CompareBySatCodeNum);

            // Event flags 2 to 4 also omit the date.
            if (outputDateTime.year == 9999 || (m_epochFlag >= 2 && m_epochFlag <= 4))
            {
                outputEpoch.Write("");
            }
            else
            {
                // The year is written as two digits: 2016 gives "16".
                outputEpoch.Write("> {0:00}", outputDateTime.year % 100);

                outputEpoch.Write(" {0:00}", outputDateTime.month);

                outputEpoch.Write(" {0:00}", outputDateTime.day);

                outputEpoch.Write(" {0:00}", outputDateTime.hour);

                outputEpoch.Write(" {0:00}", outputDateTime.min);

                // Seconds take 11 columns with 7 decimals: 30.5 gives " 30.5000000".
                outputEpoch.Write(" {0,11:F7}", outputDateTime.sec);
            }

            // A 9999 flag means nothing was loaded, so no flag is written.
            if (m_epochFlag == 9999)
                outputEpoch.Write("");
            else
                outputEpoch.Write(" {0}", m_epochFlag);

            // Any flag other than 0, 1 or 6 is an event: it returns early with no satellite or
            // observation lines.
            if (m_epochFlag != 0 && m_epochFlag != 1 && m_epochFlag != 6)
            {
                //special event records carry the header lines that follow
                if (m_epochFlag >= 2 && m_epochFlag <= 5)
                {
                    // Writes the count of header lines that follow the event record.
                    outputEpoch.WriteLine(" {0,2}", epochHeader.count);

                    if (epochHeader.count > 0)
                    {
                        outputEpoch.Write(epochHeader.ToString());
                        // Cleared after writing, so the same lines are not repeated on the next
                        // event.
                        epochHeader.clear();
                    }
                }

                return outputEpoch.ToString();
            }

            // A count of 9999 means nothing was loaded, so no count is written.
            if (m_numSat == 9999)
                outputEpoch.Write("");
            else
                outputEpoch.Write(" {0,2}", m_numSat);

            //the first line holds up to 12 satellites
            for (i = 0; i < 12; i++)
            {
                // Slots beyond the list, or satellites numbered 9999, write nothing.
                if (i >= m_satList.Count || m_satList[i].satNum == 9999)
                {
                    outputEpoch.Write("");
                    continue;
                }

                // QZSS numbers above 192 are shifted down in the stored list, e.g. 193 becomes 1;
                // a later call sees the shifted value and leaves it unchanged.
                if (m_satList[i].satCode == 'J')
                    m_satList[i].satNum = m_satList[i].satNum > 192
                        ? (ushort)(m_satList[i].satNum - 192) : m_satList[i].satNum;

                outputEpoch.Write("{0}", m_satList[i].satCode);
                // Only the last two digits are written: 'G' with 5 gives "G05", 'S' with 133 gives
                // "S33".
                outputEpoch.Write("{0:00}", m_satList[i].satNum % 100);
            }

            // The offset is stored in milliseconds and written in seconds, in its 12 column field
            // after the 12 satellite slots; values below about 1 ns are omitted.
            if (m_logClockOffest && m_rcvrClockOffset != 9999
                && Math.Abs(m_rcvrClockOffset / 1000.0) > 9e-10)
                outputEpoch.Write("{0}{1,12:F9}", new string(' ', 3 * (12 - Math.Min(12, m_satList.Count))), m_rcvrClockOffset / 1000.0);

            //continuation lines for the remaining satellites
            for (j = 12; j < m_numSat && m_numSat < 49; j++)
            {
                // A new line starts every 12 satellites: with 15 satellites, the break comes at j
                // 12 and three names follow it.
                if (j % 12 == 0)
                {
                    outputEpoch.WriteLine();
                    outputEpoch.Write("");
                }

                // Same skip rules as the first line; the loop writes nothing when m_numSat is 49
                // or more.
                if (j >= m_satList.Count || m_satList[j].satNum == 9999)
                    continue;

                if (m_satList[j].satCode == 'J')
                    m_satList[j].satNum = m_satList[j].satNum > 192
                        ? (ushort)(m_satList[j].satNum - 192) : m_satList[j].satNum;

                outputEpoch.Write("{0}", m_satList[j].satCode);
                outputEpoch.Write("{0:00}", m_satList[j].satNum % 100);
            }

            // Ends the epoch line, or the last continuation line.
            outputEpoch.WriteLine();

            // Indexes m_satList by m_numSat, so the count must not exceed the list length; both
            // loaders keep them equal.
            for (satIndex = 0; satIndex < m_numSat; satIndex++)
            {
                obsIndex = 0;

                // Observations are written in the order obsList enumerates them, which sets the
                // column order.
                foreach (KeyValuePair<string, CobsSet> entry in m_satList[satIndex].obsList)
                {
                    obsSet = entry.Value;

                    //five observations per line
                    if (obsIndex != 0 && obsIndex % 5 == 0)
                        outputEpoch.WriteLine();

                    // Each observation is a 16 column field: the value in 14 columns with 3
                    // decimals, then the loss of lock and signal strength digits.
                    if (obsSet.obsPresent)
                    {
                        // 14 columns with three decimals: 20123456.7891 gives "  20123456.789".
                        outputEpoch.Write("{0,14:F3}", obsSet.observation);

                        // A value of 0 or 9999 is treated as no flag and leaves the field blank.
                        if (obsSet.LLI == 9999 || obsSet.LLI == 0)
                            outputEpoch.Write(" ");
                        else
                            outputEpoch.Write("{0}", obsSet.LLI);

                        // The strength digit follows the same blank rule as the loss-of-lock
                        // digit.
                        if (obsSet.sigStrength == 9999 || obsSet.sigStrength == 0)
                            outputEpoch.Write(" ");
                        else
                            outputEpoch.Write("{0}", obsSet.sigStrength);
                    }
                    else if (obsIndex != m_satList[satIndex].obsList.Count - 1
                        && (obsIndex + 1) % 5 != 0)
                    {
                        outputEpoch.Write(new string(' ', 16));
                    }

                    obsIndex++;
                }

                // Each satellite's observations end with their own line break.
                outputEpoch.WriteLine();
            }

            return outputEpoch.ToString();
        }

        /// <summary>
        /// The observation types requested in this data set.
        /// </summary>
        public List<string> ObsRecordType
        {
            get { return obsRecordType; }
            // Setting the list here does not recompute m_logSNR, which keeps the value set at
            // construction.
            set { obsRecordType = value; }
        }

        /// <summary>
        /// The signal strength maps by signal type.
        /// </summary>
        public Dictionary<obsSigTypeT, CsignalMap> MapSignal
        {
            get { return mapSignal; }
            // Replacing the map means every signal type the loaders pick must still have an entry,
            // or the indexer lookup throws.
            set { mapSignal = value; }
        }
    }
}
