using System.Collections.Generic;
using brimeto.datetime;

namespace brimeto.rinex {
    public partial class CrinexObsFile: CrinexFile {
        #region Private methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void buildObservationHeader() {
            // These adjustments run before any record is formatted because the records below read
            // the fields they may change.
            if(m_logOnlyGPS)
                AllObsTypesInUse();
            // Version thresholds are compared as floats, so a version of exactly 2.11 or 3.02 does
            // not take the matching branch.
            if(m_formatVersion < 2.11f)
                collectUsedObsTypes();
            if(m_formatVersion < 3.02f)
                removeAN_FirstConstellationAndDeleteObsTypesNotInHeader();

            CheaderRecord versionRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(versionRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[0]));
            lBEK0LWw6IV5bsECo7j(versionRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2762), new object[] { m_formatVersion, m_rinexFileType, m_satSystem }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, versionRecord);

            CheaderRecord programRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(programRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[1]));
            lBEK0LWw6IV5bsECo7j(programRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2848), new object[] { m_rinexProgram, m_programRunBy, m_dateFileCreated }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, programRecord);

            CheaderRecord separatorRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(separatorRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[2]));
            // The separator line is always 59 dashes; it is not built from a format string like
            // the other records.
            lBEK0LWw6IV5bsECo7j(separatorRecord, new string('-', 59));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, separatorRecord);

            CheaderRecord markerNameRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(markerNameRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[3]));
            lBEK0LWw6IV5bsECo7j(markerNameRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2918), new object[] { m_marker_name }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, markerNameRecord);

            // The marker number line is written only when that value is non-empty; the marker name
            // line above is always written.
            if(fES6XTWePmHA0ONTdUh(m_markerNumber) > 0) {
                CheaderRecord markerNumberRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(markerNumberRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[4]));
                lBEK0LWw6IV5bsECo7j(markerNumberRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2944), new object[] { m_markerNumber }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, markerNumberRecord);
            }

            CheaderRecord observerRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(observerRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[6]));
            lBEK0LWw6IV5bsECo7j(observerRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2970), new object[] { m_observer, m_agency }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, observerRecord);

            CheaderRecord receiverRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(receiverRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[7]));
            lBEK0LWw6IV5bsECo7j(receiverRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2848), new object[] { m_receiverNumber, m_receiverType, m_receiverVersion }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, receiverRecord);

            CheaderRecord antennaRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(antennaRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[8]));
            lBEK0LWw6IV5bsECo7j(antennaRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3018), new object[] { m_antennaNumber, m_antennaType }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, antennaRecord);

            CheaderRecord approxPositionRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(approxPositionRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[9]));
            lBEK0LWw6IV5bsECo7j(approxPositionRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3066), new object[] { m_approxX, m_approxY, m_approxZ }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, approxPositionRecord);

            CheaderRecord antennaDeltaRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(antennaDeltaRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[10]));
            lBEK0LWw6IV5bsECo7j(antennaDeltaRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3066), new object[] { m_antennaDeltaH, m_antennaDeltaE, m_antennaDeltaN }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, antennaDeltaRecord);

            // 9999 is used as the "not set" value here and for several fields below; when it is
            // present the whole wavelength block, including the per-satellite lines, is left out.
            if(m_defWaveLenFactorL1 != 9999) {
                CheaderRecord wavelengthRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(wavelengthRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[11]));
                lBEK0LWw6IV5bsECo7j(wavelengthRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3124), new object[] { m_defWaveLenFactorL1, m_defWaveLenFactorL2, 0 }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, wavelengthRecord);

                // Per-satellite wavelength lines are written only when this count is positive, and
                // entries whose count is zero or less are skipped.
                if(m_numWaveLenRecords > 0) {
                    for(int entryIndex = 0; entryIndex < CRinEX_WAVE_LEN.Length; entryIndex++) {
                        if(xx14I8WHY620efEQoeJ(CRinEX_WAVE_LEN[entryIndex]) <= 0)
                            continue;
                        CheaderRecord satWavelengthRecord = new CheaderRecord();
                        W8QpnVWUFCagNvlFEhF(satWavelengthRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[11]));
                        // The same value is passed twice to fill both wavelength-factor columns of
                        // this line.
                        lBEK0LWw6IV5bsECo7j(satWavelengthRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3124), new object[] { gQIFHfWDZsHXUI1jV34(CRinEX_WAVE_LEN[entryIndex]), gQIFHfWDZsHXUI1jV34(CRinEX_WAVE_LEN[entryIndex]), xx14I8WHY620efEQoeJ(CRinEX_WAVE_LEN[entryIndex]) }));
                        // The satellite list is cast to object[] here, so an entry holding any
                        // other collection type throws at this cast.
                        object[] satellites = (object[])oyi8OKWWBCiyU710JeE(CRinEX_WAVE_LEN[entryIndex]);
                        for(int satIndex = 0; satIndex < satellites.Length; satIndex++) {
                            lBEK0LWw6IV5bsECo7j(satWavelengthRecord, eKayD4WSNHglFbgsGOG(jsBMU2W6u9tO2lI7E52(satWavelengthRecord), Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3170), new object[] { satellites[satIndex] })));
                        }
                        lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, satWavelengthRecord);
                    }
                }
            }

            CheaderRecord obsTypesRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(obsTypesRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[12]));
            lBEK0LWw6IV5bsECo7j(obsTypesRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { risrZPWP7PSqL7E1r2C(m_lSVlist) }));
            int obsTypeCount = 0;
            foreach(string obsType in m_lSVlist) {
                lBEK0LWw6IV5bsECo7j(obsTypesRecord, eKayD4WSNHglFbgsGOG(jsBMU2W6u9tO2lI7E52(obsTypesRecord), Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3212), new object[] { obsType })));
                obsTypeCount++;
                // At most nine observation types go on one line. When a ninth type is added and
                // more types remain, the current line is flushed and a continuation line is
                // opened. For example, 20 types give lines of 9, 9 and 2. The "< count" test stops
                // an empty continuation line from being written when the count is an exact
                // multiple of nine.
                if(obsTypeCount % 9 == 0 && obsTypeCount < risrZPWP7PSqL7E1r2C(m_lSVlist)) {
                    lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, obsTypesRecord);
                    obsTypesRecord = new CheaderRecord();
                    W8QpnVWUFCagNvlFEhF(obsTypesRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[12]));
                    // A continuation line starts with six spaces so that the type codes line up
                    // under the columns after the count field of the first line.
                    lBEK0LWw6IV5bsECo7j(obsTypesRecord, new string(' ', 6));
                }
            }
            // The last line is always written, even when there are no observation types, so the
            // count line still appears.
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, obsTypesRecord);

            // The interval line is written only for a strictly positive interval; zero or a
            // negative value leaves it out.
            if(m_interval > 0d) {
                CheaderRecord intervalRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(intervalRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[15]));
                lBEK0LWw6IV5bsECo7j(intervalRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3234), new object[] { m_interval }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, intervalRecord);
            }

            YMDHMS firstObs = LgQHN6Wy4n7KklEGLcn(m_firstObsTime);
            CheaderRecord firstObsRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(firstObsRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[16]));
            lBEK0LWw6IV5bsECo7j(firstObsRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3256), new object[] { firstObs.year, firstObs.month, firstObs.day, firstObs.hour, firstObs.min, firstObs.sec, m_firstObsTimeSystem }));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, firstObsRecord);

            // The time of the last observation is written only when this check on it succeeds; the
            // first observation line is always written.
            if(RGaPAUWQKbIpQKCMcJH(m_lastObsTime, paCebwWvUat27XAUJN9())) {
                YMDHMS lastObs = LgQHN6Wy4n7KklEGLcn(m_lastObsTime);
                CheaderRecord lastObsRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(lastObsRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[17]));
                lBEK0LWw6IV5bsECo7j(lastObsRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3256), new object[] { lastObs.year, lastObs.month, lastObs.day, lastObs.hour, lastObs.min, lastObs.sec, m_lastObsTimeSystem }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, lastObsRecord);
            }

            // This line is written when the value is set or when the flag is true. With the flag
            // alone, the 9999 value itself is what gets formatted.
            if(m_rcvClockOffsApplied != 9999 || m_writeLeapSeconds) {
                CheaderRecord clockOffsetRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(clockOffsetRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[18]));
                lBEK0LWw6IV5bsECo7j(clockOffsetRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { m_rcvClockOffsApplied }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, clockOffsetRecord);
            }

            if(m_leapSeconds != 9999) {
                CheaderRecord leapSecondsRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(leapSecondsRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[21]));
                lBEK0LWw6IV5bsECo7j(leapSecondsRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { m_leapSeconds }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, leapSecondsRecord);
            }

            if(m_numberOfSatellites != 9999) {
                CheaderRecord numSatellitesRecord = new CheaderRecord();
                W8QpnVWUFCagNvlFEhF(numSatellitesRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[22]));
                lBEK0LWw6IV5bsECo7j(numSatellitesRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { m_numberOfSatellites }));
                lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, numSatellitesRecord);
            }

            if(zP9xrRWlNY7d6ZNEO3j(m_rCurEpochSV) > 0) {
                List<string> prnList = new List<string>();
                // Satellites whose number is 9999 are not included. The list is built from the
                // dictionary keys and then ordered, so the lines appear in key order rather than
                // in the order they were inserted.
                foreach(KeyValuePair<string, CobsCountForPRN> entry in m_rCurEpochSV) {
                    if(TvYRBsWRe65UtKRJnAx(entry.Value) == 9999)
                        continue;
                    prnList.Add(entry.Key);
                }
                XybOqbWKaSDejehRY3P(prnList);

                foreach(string prn in prnList) {
                    CobsCountForPRN counts = m_rCurEpochSV[prn];
                    CheaderRecord prnRecord = new CheaderRecord();
                    W8QpnVWUFCagNvlFEhF(prnRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[23]));
                    // For 'J' satellites, numbers above 192 are lowered by 192 before formatting;
                    // for example, 193 becomes 1. This writes back into the stored counts object,
                    // so the change stays after this method returns.
                    if(YNdI1QWjYuWYMQo2tM1(counts) == 'J') {
                        DEnB4XWbcwFsdipysHP(counts, TvYRBsWRe65UtKRJnAx(counts) > 192 ? (ushort)(TvYRBsWRe65UtKRJnAx(counts) - 192) : TvYRBsWRe65UtKRJnAx(counts));
                    }
                    // Only the last two digits of the satellite number are written; for example,
                    // 105 is written as 05 or 5, depending on the format.
                    lBEK0LWw6IV5bsECo7j(prnRecord, Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3372), new object[] { YNdI1QWjYuWYMQo2tM1(counts), TvYRBsWRe65UtKRJnAx(counts) % 100 }));
                    int prnObsCount = 0;
                    // Counts follow the order of the observation type list, so the columns match
                    // the type lines written above. A type with no count for this satellite gets a
                    // fixed filler string so that the later columns do not shift.
                    foreach(string obsType in m_lSVlist) {
                        if(counts.prnObsCount.ContainsKey(obsType))
                            lBEK0LWw6IV5bsECo7j(prnRecord, eKayD4WSNHglFbgsGOG(jsBMU2W6u9tO2lI7E52(prnRecord), Osv5VeWCc6WksrwbAJ4(CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194), new object[] { counts.prnObsCount[obsType] })));
                        else
                            lBEK0LWw6IV5bsECo7j(prnRecord, eKayD4WSNHglFbgsGOG(jsBMU2W6u9tO2lI7E52(prnRecord), DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3412)));
                        prnObsCount++;
                        // These lines wrap every nine values, the same way the observation type
                        // lines do.
                        if(prnObsCount % 9 == 0 && prnObsCount < risrZPWP7PSqL7E1r2C(m_lSVlist)) {
                            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, prnRecord);
                            prnRecord = new CheaderRecord();
                            W8QpnVWUFCagNvlFEhF(prnRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[23]));
                            lBEK0LWw6IV5bsECo7j(prnRecord, new string(' ', 6));
                        }
                    }
                    lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, prnRecord);
                }
            }

            // This step runs after all the optional records and just before the end record, which
            // must be the final header line.
            e6bklZWGPBYttEbXmNp(rinexHeaderImage, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3428));

            CheaderRecord endRecord = new CheaderRecord();
            W8QpnVWUFCagNvlFEhF(endRecord, MODoYKW4NXXh6MQFI4N(m_hdr_rec[25]));
            // The end record's content is 60 spaces, which fills the data part of the line so that
            // the label starts in the correct column.
            lBEK0LWw6IV5bsECo7j(endRecord, new string(' ', 60));
            lay6M0WuNPsfxk2Ptwx(rinexHeaderImage, endRecord);
        }

        #endregion
    }
}
