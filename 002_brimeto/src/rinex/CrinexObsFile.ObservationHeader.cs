/*
 * Builds the observation header image by appending records to rinexHeaderImage in a fixed order,
 * and that order is the order they come out in. Each record takes its label from getRecID on one
 * entry of m_hdr_rec, and its first 60 columns from formatText with CrinexFile.m_provider and the
 * values in the object array. Records behind a sentinel test are skipped when their field holds
 * 9999, the invalid time or a non-positive interval. The observation type list is adjusted first,
 * the PRN count records follow its order, and a comment and an end record close the header.
 */
using System.Collections.Generic;
using brimeto.datetime;

namespace brimeto.rinex {
    public partial class CrinexObsFile: CrinexFile {
        #region Private methods

        /// <summary>
        /// Keeps the JIT from inlining this method into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void buildObservationHeader() {
            // These adjustments run before any record is built, so whatever they change is in
            // place when the observation type and PRN count records read m_lSVlist.
            if(m_logOnlyGPS)
                AllObsTypesInUse();
            // The two version gates overlap: version 2.10 runs both calls, 2.11 runs only the
            // second, and 3.02 or later runs neither.
            if(m_formatVersion < 2.11f)
                collectUsedObsTypes();
            if(m_formatVersion < 3.02f)
                removeAN_FirstConstellationAndDeleteObsTypesNotInHeader();

            // The version record is always first, filled from format version, file type and
            // satellite system.
            CheaderRecord versionRecord = new CheaderRecord();
            setLabel(versionRecord, getRecID(m_hdr_rec[0]));
            setFirst60(versionRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2762), new object[] { m_formatVersion, m_rinexFileType, m_satSystem }));
            appendRecord(rinexHeaderImage, versionRecord);

            CheaderRecord programRecord = new CheaderRecord();
            setLabel(programRecord, getRecID(m_hdr_rec[1]));
            setFirst60(programRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2848), new object[] { m_rinexProgram, m_programRunBy, m_dateFileCreated }));
            appendRecord(rinexHeaderImage, programRecord);

            // The separator's text is 59 dashes rather than a formatted value.
            CheaderRecord separatorRecord = new CheaderRecord();
            setLabel(separatorRecord, getRecID(m_hdr_rec[2]));
            setFirst60(separatorRecord, new string('-', 59));
            appendRecord(rinexHeaderImage, separatorRecord);

            // The marker name is written even when empty, while the marker number below needs at
            // least one character.
            CheaderRecord markerNameRecord = new CheaderRecord();
            setLabel(markerNameRecord, getRecID(m_hdr_rec[3]));
            setFirst60(markerNameRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2918), new object[] { m_marker_name }));
            appendRecord(rinexHeaderImage, markerNameRecord);

            if(textLength(m_markerNumber) > 0) {
                CheaderRecord markerNumberRecord = new CheaderRecord();
                setLabel(markerNumberRecord, getRecID(m_hdr_rec[4]));
                setFirst60(markerNumberRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2944), new object[] { m_markerNumber }));
                appendRecord(rinexHeaderImage, markerNumberRecord);
            }

            CheaderRecord observerRecord = new CheaderRecord();
            setLabel(observerRecord, getRecID(m_hdr_rec[6]));
            setFirst60(observerRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2970), new object[] { m_observer, m_agency }));
            appendRecord(rinexHeaderImage, observerRecord);

            // Uses the same format as the program record, since both hold three values.
            CheaderRecord receiverRecord = new CheaderRecord();
            setLabel(receiverRecord, getRecID(m_hdr_rec[7]));
            setFirst60(receiverRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2848), new object[] { m_receiverNumber, m_receiverType, m_receiverVersion }));
            appendRecord(rinexHeaderImage, receiverRecord);

            CheaderRecord antennaRecord = new CheaderRecord();
            setLabel(antennaRecord, getRecID(m_hdr_rec[8]));
            setFirst60(antennaRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3018), new object[] { m_antennaNumber, m_antennaType }));
            appendRecord(rinexHeaderImage, antennaRecord);

            CheaderRecord approxPositionRecord = new CheaderRecord();
            setLabel(approxPositionRecord, getRecID(m_hdr_rec[9]));
            setFirst60(approxPositionRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3066), new object[] { m_approxX, m_approxY, m_approxZ }));
            appendRecord(rinexHeaderImage, approxPositionRecord);

            // Uses the position record's format, with the values ordered H, E, N.
            CheaderRecord antennaDeltaRecord = new CheaderRecord();
            setLabel(antennaDeltaRecord, getRecID(m_hdr_rec[10]));
            setFirst60(antennaDeltaRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3066), new object[] { m_antennaDeltaH, m_antennaDeltaE, m_antennaDeltaN }));
            appendRecord(rinexHeaderImage, antennaDeltaRecord);

            // When the L1 factor is 9999, the default record and all per-satellite wavelength
            // records are left out together. The default record's third value is 0, where a
            // per-satellite record puts its satellite count.
            if(m_defWaveLenFactorL1 != 9999) {
                CheaderRecord wavelengthRecord = new CheaderRecord();
                setLabel(wavelengthRecord, getRecID(m_hdr_rec[11]));
                setFirst60(wavelengthRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3124), new object[] { m_defWaveLenFactorL1, m_defWaveLenFactorL2, 0 }));
                appendRecord(rinexHeaderImage, wavelengthRecord);

                if(m_numWaveLenRecords > 0) {
                    // Each entry with at least one satellite gets its own record: the factor
                    // twice, the count, then one formatted field per satellite. For example, an
                    // entry with 3 satellites yields factor, factor, 3 and three satellite fields.
                    for(int entryIndex = 0; entryIndex < CRinEX_WAVE_LEN.Length; entryIndex++) {
                        if(getNumberOfSatellites(CRinEX_WAVE_LEN[entryIndex]) <= 0)
                            continue;
                        CheaderRecord satWavelengthRecord = new CheaderRecord();
                        setLabel(satWavelengthRecord, getRecID(m_hdr_rec[11]));
                        setFirst60(satWavelengthRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3124), new object[] { getWaveLenFactor(CRinEX_WAVE_LEN[entryIndex]), getWaveLenFactor(CRinEX_WAVE_LEN[entryIndex]), getNumberOfSatellites(CRinEX_WAVE_LEN[entryIndex]) }));
                        // The cast throws InvalidCastException if getSatellites returns anything
                        // other than an object array.
                        object[] satellites = (object[])getSatellites(CRinEX_WAVE_LEN[entryIndex]);
                        for(int satIndex = 0; satIndex < satellites.Length; satIndex++) {
                            setFirst60(satWavelengthRecord, concatText(getFirst60(satWavelengthRecord), formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3170), new object[] { satellites[satIndex] })));
                        }
                        appendRecord(rinexHeaderImage, satWavelengthRecord);
                    }
                }
            }

            CheaderRecord obsTypesRecord = new CheaderRecord();
            setLabel(obsTypesRecord, getRecID(m_hdr_rec[12]));
            // The first line holds the type count and then the types themselves.
            setFirst60(obsTypesRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { listCount(m_lSVlist) }));
            int obsTypeCount = 0;
            foreach(string obsType in m_lSVlist) {
                setFirst60(obsTypesRecord, concatText(getFirst60(obsTypesRecord), formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3212), new object[] { obsType })));
                obsTypeCount++;
                // After every ninth type, a full line is flushed and a continuation line starts
                // with 6 spaces to line up under the count field. With 20 types, lines end after
                // types 9 and 18, and types 19 to 20 go out at the final append. With exactly 18,
                // the check fails at 18, so no empty trailing line is made. An empty list still
                // yields one line with count 0.
                if(obsTypeCount % 9 == 0 && obsTypeCount < listCount(m_lSVlist)) {
                    appendRecord(rinexHeaderImage, obsTypesRecord);
                    obsTypesRecord = new CheaderRecord();
                    setLabel(obsTypesRecord, getRecID(m_hdr_rec[12]));
                    setFirst60(obsTypesRecord, new string(' ', 6));
                }
            }
            appendRecord(rinexHeaderImage, obsTypesRecord);

            // A zero or negative interval leaves the record out.
            if(m_interval > 0d) {
                CheaderRecord intervalRecord = new CheaderRecord();
                setLabel(intervalRecord, getRecID(m_hdr_rec[15]));
                setFirst60(intervalRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3234), new object[] { m_interval }));
                appendRecord(rinexHeaderImage, intervalRecord);
            }

            // The first observation time is always written, split into date and time parts plus
            // its time system.
            YMDHMS firstObs = getYMDHMS(m_firstObsTime);
            CheaderRecord firstObsRecord = new CheaderRecord();
            setLabel(firstObsRecord, getRecID(m_hdr_rec[16]));
            setFirst60(firstObsRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3256), new object[] { firstObs.year, firstObs.month, firstObs.day, firstObs.hour, firstObs.min, firstObs.sec, m_firstObsTimeSystem }));
            appendRecord(rinexHeaderImage, firstObsRecord);

            // Only a last time different from getInvalidTime() is written, using the same format
            // as the first time.
            if(notEqual(m_lastObsTime, getInvalidTime())) {
                YMDHMS lastObs = getYMDHMS(m_lastObsTime);
                CheaderRecord lastObsRecord = new CheaderRecord();
                setLabel(lastObsRecord, getRecID(m_hdr_rec[17]));
                setFirst60(lastObsRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3256), new object[] { lastObs.year, lastObs.month, lastObs.day, lastObs.hour, lastObs.min, lastObs.sec, m_lastObsTimeSystem }));
                appendRecord(rinexHeaderImage, lastObsRecord);
            }

            // The record also appears when only m_writeLeapSeconds is set, and then it carries
            // m_rcvClockOffsApplied as it stands.
            if(m_rcvClockOffsApplied != 9999 || m_writeLeapSeconds) {
                CheaderRecord clockOffsetRecord = new CheaderRecord();
                setLabel(clockOffsetRecord, getRecID(m_hdr_rec[18]));
                setFirst60(clockOffsetRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { m_rcvClockOffsApplied }));
                appendRecord(rinexHeaderImage, clockOffsetRecord);
            }

            // The single-integer format used here and below is also used for the observation type
            // count.
            if(m_leapSeconds != 9999) {
                CheaderRecord leapSecondsRecord = new CheaderRecord();
                setLabel(leapSecondsRecord, getRecID(m_hdr_rec[21]));
                setFirst60(leapSecondsRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { m_leapSeconds }));
                appendRecord(rinexHeaderImage, leapSecondsRecord);
            }

            if(m_numberOfSatellites != 9999) {
                CheaderRecord numSatellitesRecord = new CheaderRecord();
                setLabel(numSatellitesRecord, getRecID(m_hdr_rec[22]));
                setFirst60(numSatellitesRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { m_numberOfSatellites }));
                appendRecord(rinexHeaderImage, numSatellitesRecord);
            }

            // Only keys whose PRN is not 9999 are kept, and they are ordered by sortList before
            // any record is built.
            if(dictionaryCount(m_rCurEpochSV) > 0) {
                List<string> prnList = new List<string>();
                foreach(KeyValuePair<string, CobsCountForPRN> entry in m_rCurEpochSV) {
                    if(getPrn(entry.Value) == 9999)
                        continue;
                    prnList.Add(entry.Key);
                }
                sortList(prnList);

                foreach(string prn in prnList) {
                    CobsCountForPRN counts = m_rCurEpochSV[prn];
                    CheaderRecord prnRecord = new CheaderRecord();
                    setLabel(prnRecord, getRecID(m_hdr_rec[23]));
                    // For system 'J', a PRN above 192 is reduced by 192, so 195 becomes 3, and
                    // setPrn stores that number on counts before formatting.
                    if(getSatSystem(counts) == 'J') {
                        setPrn(counts, getPrn(counts) > 192 ? (ushort)(getPrn(counts) - 192) : getPrn(counts));
                    }
                    // Only the last two digits of the PRN are written, so 105 appears as 5.
                    setFirst60(prnRecord, formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3372), new object[] { getSatSystem(counts), getPrn(counts) % 100 }));
                    int prnObsCount = 0;
                    // Counts follow m_lSVlist order, so each column lines up with the observation
                    // types record. A type without a count gets a fixed placeholder text instead.
                    foreach(string obsType in m_lSVlist) {
                        if(counts.prnObsCount.ContainsKey(obsType))
                            setFirst60(prnRecord, concatText(getFirst60(prnRecord), formatText(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { counts.prnObsCount[obsType] })));
                        else
                            setFirst60(prnRecord, concatText(getFirst60(prnRecord), DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3412)));
                        prnObsCount++;
                        // Wraps after every ninth count exactly as the observation types record
                        // does, with a 6-space continuation line.
                        if(prnObsCount % 9 == 0 && prnObsCount < listCount(m_lSVlist)) {
                            appendRecord(rinexHeaderImage, prnRecord);
                            prnRecord = new CheaderRecord();
                            setLabel(prnRecord, getRecID(m_hdr_rec[23]));
                            setFirst60(prnRecord, new string(' ', 6));
                        }
                    }
                    appendRecord(rinexHeaderImage, prnRecord);
                }
            }

            // The comment comes after all data records and before the end record.
            appendComment(rinexHeaderImage, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3428));

            // The end record's first 60 columns are all spaces, so only its label carries content.
            CheaderRecord endRecord = new CheaderRecord();
            setLabel(endRecord, getRecID(m_hdr_rec[25]));
            setFirst60(endRecord, new string(' ', 60));
            appendRecord(rinexHeaderImage, endRecord);
        }

        #endregion
    }
}
