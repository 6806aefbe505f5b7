/*
 * Builds the header section of an observation file as an ordered list of label and text records
 * appended to rinexHeaderImage, using values already stored in the object's m_ fields. Each record
 * takes its label from a fixed slot of m_hdr_rec and its text from a StringTable format string
 * applied with the shared CrinexFile.m_provider. Several records are conditional: they are skipped
 * for an empty string, a non-positive interval, the value 9999, or the getInvalidTime() value.
 * GPS_SV_DICT, keyed by system letter, drives the observation-type lists, the per-type extra
 * records and the order of per-satellite counts read from m_rCurEpochSV, so both collections must
 * use the same system letters and type strings.
 */
using System;
using System.Collections.Generic;
using brimeto.datetime;

namespace brimeto.rinex
{
    /// <summary>
    /// Crinex Observation file.  rinex.org
    /// </summary>
    public partial class CrinexObsFile : CrinexFile
    {
        /// <summary> Store header in the header image array of strings.</summary>
        private void GenerateRinexObsHeaderImage()
        {
            // One local is reused for every record, each normally a fresh CheaderRecord. The order
            // of the appends below decides the record order in the image, not the m_hdr_rec slot
            // index: slot 13 is written before slot 15, and slot 14 is written near the end.
            CheaderRecord headerRec;

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[0].recID;
            // Uses an inline format rather than a StringTable entry; {0:F2} gives the version two
            // decimals, so a version of 3 prints as 3.00.
            headerRec.first60 = String.Format(CrinexFile.m_provider, "{0:F2}           {1}            {2}", m_formatVersion, m_rinexFileType, m_satSystem);    // Format vwersion
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[1].recID;
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2848), m_rinexProgram, m_programRunBy, m_dateFileCreated);
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[2].recID;
            // This record's text is a run of 59 dashes rather than a formatted field.
            headerRec.first60 = new string('-', 59);
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[3].recID;
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2918), m_marker_name);
            rinexHeaderImage.appendRecord(headerRec);

            // Written only when m_markerNumber is non-empty; a null string would throw a
            // NullReferenceException here rather than skip the record.
            if (m_markerNumber.Length > 0)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[4].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2944), m_markerNumber);
                rinexHeaderImage.appendRecord(headerRec);
            }

            // Marker type is optional; an empty string skips the record.
            if (m_mark_type.Length > 0)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[5].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2944), m_mark_type);
                rinexHeaderImage.appendRecord(headerRec);
            }

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[6].recID;
            // Unconditional record combining the observer and agency fields in one StringTable
            // format.
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2970), m_observer, m_agency);
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[7].recID;
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2848), m_receiverNumber, m_receiverType, m_receiverVersion);
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[8].recID;
            // Pads the antenna type to exactly 16 characters before formatting: for "ABC" (3
            // chars) the loop adds 12 spaces and the next line adds one more, giving 16. Types of
            // 16 or more characters pass through unchanged.
            string antennaType = m_antennaType;
            if (antennaType.Length < 16)
            {
                for (int c = 0; c < 15 - m_antennaType.Length; c++)
                    antennaType = antennaType + " ";
                antennaType = antennaType + " ";
            }
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3018), m_antennaNumber, antennaType);
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[9].recID;
            // The approximate position and the antenna deltas below share format entry 3066, each
            // with three values.
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3066), m_approxX, m_approxY, m_approxZ);
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[10].recID;
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3066), m_antennaDeltaH, m_antennaDeltaE, m_antennaDeltaN);
            rinexHeaderImage.appendRecord(headerRec);

            // First pass over GPS_SV_DICT: for each system, one or more records hold the system
            // letter, the count of its types and the types themselves.
            foreach (KeyValuePair<char, List<string>> sysObs in GPS_SV_DICT)
            {
                int c = 0;
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[13].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3542), sysObs.Key, sysObs.Value.Count);

                foreach (string obsType in sysObs.Value)
                {
                    headerRec.first60 = headerRec.first60 + String.Format(CrinexFile.m_provider, StringTable.Get(3578), obsType);
                    c++;
                    // After every 13th type, the record is appended and a new one begins with six
                    // spaces, but only if more types remain. So 13 types give one record, and 20
                    // give two: 13 on the first and 7 on the continuation. The letter and count
                    // appear only on the first.
                    if (c % 13 == 0 && c < sysObs.Value.Count)
                    {
                        rinexHeaderImage.appendRecord(headerRec);
                        headerRec = new CheaderRecord();
                        headerRec.label = m_hdr_rec[13].recID;
                        headerRec.first60 = new string(' ', 6);
                    }
                }
                rinexHeaderImage.appendRecord(headerRec);
            }

            // The interval record is skipped when m_interval is zero or negative.
            if (m_interval > 0.0)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[15].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3234), m_interval);
                rinexHeaderImage.appendRecord(headerRec);
            }

            // The first-epoch record is always written; getYMDHMS splits m_firstObsTime into the
            // calendar fields passed to the format along with m_firstObsTimeSystem.
            YMDHMS firstObs = getYMDHMS(m_firstObsTime);
            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[16].recID;
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3256), firstObs.year, firstObs.month, firstObs.day, firstObs.hour, firstObs.min, firstObs.sec, m_firstObsTimeSystem);
            rinexHeaderImage.appendRecord(headerRec);

            // The last-epoch record is optional and is omitted while m_lastObsTime still equals
            // the getInvalidTime() value.
            if (m_lastObsTime != getInvalidTime())
            {
                YMDHMS lastObs = getYMDHMS(m_lastObsTime);
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[17].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3256), lastObs.year, lastObs.month, lastObs.day, lastObs.hour, lastObs.min, lastObs.sec, m_lastObsTimeSystem);
                rinexHeaderImage.appendRecord(headerRec);
            }

            // Written when m_leapSeconds differs from 9999, or with whatever value it holds when
            // m_writeLeapSeconds is set.
            if (m_leapSeconds != 9999 || m_writeLeapSeconds)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[21].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3194), m_leapSeconds);
                rinexHeaderImage.appendRecord(headerRec);
            }

            // Slot and frequency pairs from m_RXC_SV_Dict; the whole record group is skipped when
            // the dictionary is empty.
            if (m_RXC_SV_Dict.Count > 0)
            {
                List<byte> slots = new List<byte>();
                foreach (KeyValuePair<byte, int> slotFrequency in m_RXC_SV_Dict)
                    slots.Add(slotFrequency.Key);
                // Sorting the keys puts slots in ascending numeric order, whatever order the
                // dictionary enumerates in.
                slots.Sort();

                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[19].recID;
                // The first record starts with the total slot count; the pairs are appended after
                // it.
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3598), slots.Count);

                int n = 0;
                foreach (byte slot in slots)
                {
                    int frequency = m_RXC_SV_Dict[slot];
                    headerRec.first60 = headerRec.first60 + String.Format(CrinexFile.m_provider, StringTable.Get(3618), slot, frequency);
                    n++;
                    // After every 8th pair, when more remain, the record is appended and its
                    // first60 is reset to three spaces on the same object; 10 slots lead to two
                    // appendRecord calls.
                    if (n % 8 == 0 && n < slots.Count)
                    {
                        rinexHeaderImage.appendRecord(headerRec);
                        headerRec.first60 = new string(' ', 3);
                    }
                }
                rinexHeaderImage.appendRecord(headerRec);
            }

            // Second pass over GPS_SV_DICT, writing records under label slot 24 for selected
            // observation types. Each case compares the type with StringTable entries to choose a
            // format, and the case covers only the letters C, E, G, J and R.
            foreach (KeyValuePair<char, List<string>> sysObs in GPS_SV_DICT)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[24].recID;

                switch (sysObs.Key)
                {
                    case 'C':
                        foreach (string obsType in sysObs.Value)
                        {
                            headerRec.first60 = String.Format(" ");
                            headerRec.first60 = String.Format(CrinexFile.m_provider, "{0}{1}", sysObs.Key, obsType);
                        }
                        break;

                    case 'E':
                        foreach (string obsType in sysObs.Value)
                        {
                            // shifted stays true only when the type matches one of the listed
                            // entries; unmatched types get plain letter-plus-type text but are not
                            // appended.
                            bool shifted = true;
                            headerRec.first60 = String.Format(" ");
                            if (obsType == StringTable.Get(3710))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3720), sysObs.Key, obsType);
                            else if (obsType == StringTable.Get(3772) || obsType == StringTable.Get(3834) || obsType == StringTable.Get(3844))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3782), sysObs.Key, obsType);
                            else if (obsType == StringTable.Get(3854))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3864), sysObs.Key, obsType);
                            else
                            {
                                shifted = false;
                                headerRec.first60 = String.Format(CrinexFile.m_provider, "{0}{1}", sysObs.Key, obsType);
                            }

                            if (shifted && headerRec.first60 != " ")
                                rinexHeaderImage.appendRecord(headerRec);
                        }
                        break;

                    case 'G':
                        foreach (string obsType in sysObs.Value)
                        {
                            bool shifted = true;
                            headerRec.first60 = String.Format(" ");
                            // G and J test the same three entries and use the same format 3782.
                            if (obsType == StringTable.Get(3916) || obsType == StringTable.Get(3926) || obsType == StringTable.Get(3772))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3782), sysObs.Key, obsType);
                            else
                            {
                                shifted = false;
                                headerRec.first60 = String.Format(CrinexFile.m_provider, "{0}{1}", sysObs.Key, obsType);
                            }

                            if (shifted && headerRec.first60 != " ")
                                rinexHeaderImage.appendRecord(headerRec);
                        }
                        break;

                    case 'J':
                        foreach (string obsType in sysObs.Value)
                        {
                            bool shifted = true;
                            headerRec.first60 = String.Format(" ");
                            if (obsType == StringTable.Get(3916) || obsType == StringTable.Get(3926) || obsType == StringTable.Get(3772))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3782), sysObs.Key, obsType);
                            else
                            {
                                shifted = false;
                                headerRec.first60 = String.Format(CrinexFile.m_provider, "{0}{1}", sysObs.Key, obsType);
                            }

                            if (shifted && headerRec.first60 != " ")
                            {
                                headerRec.label = m_hdr_rec[24].recID;
                                rinexHeaderImage.appendRecord(headerRec);
                            }
                        }
                        break;

                    case 'R':
                        foreach (string obsType in sysObs.Value)
                        {
                            bool shifted = true;
                            headerRec.first60 = String.Format(" ");
                            // Unlike the other cases, the entry at 4008 counts as matched here, so
                            // it is appended even though its text is the plain letter-plus-type
                            // form.
                            if (obsType == StringTable.Get(3936))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3946), sysObs.Key, obsType);
                            else if (obsType == StringTable.Get(3998))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3782), sysObs.Key, obsType);
                            else if (obsType == StringTable.Get(4008))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, "{0}{1}", sysObs.Key, obsType);
                            else if (obsType == StringTable.Get(4018))
                                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3782), sysObs.Key, obsType);
                            else
                            {
                                shifted = false;
                                headerRec.first60 = String.Format(CrinexFile.m_provider, "{0}{1}", sysObs.Key, obsType);
                            }

                            if (shifted && headerRec.first60 != " ")
                                rinexHeaderImage.appendRecord(headerRec);
                        }
                        break;
                }
            }

            // Receiver clock offset and satellite count records are written only when their fields
            // differ from 9999, and both reuse format entry 3194.
            if (m_rcvClockOffsApplied != 9999)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[18].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3194), m_rcvClockOffsApplied);
                rinexHeaderImage.appendRecord(headerRec);
            }

            if (m_numberOfSatellites != 9999)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_hdr_rec[22].recID;
                headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3194), m_numberOfSatellites);
                rinexHeaderImage.appendRecord(headerRec);
            }

            // Per-satellite observation counts. Entries whose Prn is 9999 are dropped, and the
            // rest are sorted with the default string comparer on their keys, so the order follows
            // the key strings, not numeric PRN values.
            if (m_rCurEpochSV.Count > 0)
            {
                List<string> prns = new List<string>();
                foreach (KeyValuePair<string, CobsCountForPRN> prnCount in m_rCurEpochSV)
                {
                    if (prnCount.Value.Prn != 9999)
                        prns.Add(prnCount.Key);
                }
                prns.Sort();

                foreach (string xPRN in prns)
                {
                    CobsCountForPRN xPRNStruct = m_rCurEpochSV[xPRN];
                    headerRec = new CheaderRecord();
                    headerRec.label = m_hdr_rec[23].recID;
                    // For system 'J', a Prn above 192 is reduced by 192, so 193 becomes 1; values
                    // of 192 or less are kept.
                    if (xPRNStruct.SatSystem == 'J')
                        xPRNStruct.Prn = (xPRNStruct.Prn > 192) ? (ushort)(xPRNStruct.Prn - 192) : xPRNStruct.Prn;
                    // Prn % 100 keeps at most two digits in the record, so 105 prints as 5 and 12
                    // as 12.
                    headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(3372), xPRNStruct.SatSystem, xPRNStruct.Prn % 100);

                    // This indexer throws if a satellite's system has no entry in
                    // GPS_SV_DICT. Counts follow that system's type order, and absent types
                    // get a fixed filler in their place.
                    List<string> obsTypes = GPS_SV_DICT[xPRNStruct.SatSystem];
                    int n = 0;
                    foreach (string obsType in obsTypes)
                    {
                        if (xPRNStruct.prnObsCount.ContainsKey(obsType))
                            headerRec.first60 = headerRec.first60 + String.Format(CrinexFile.m_provider, StringTable.Get(3194), xPRNStruct.prnObsCount[obsType]);
                        else
                            headerRec.first60 = headerRec.first60 + StringTable.Get(3412);

                        n++;
                        // Nine counts fit in one record; when more types remain, the record is
                        // appended and a new one starts with six spaces. For 12 types that gives 9
                        // counts and then 3.
                        if (n % 9 == 0 && n < obsTypes.Count)
                        {
                            rinexHeaderImage.appendRecord(headerRec);
                            headerRec = new CheaderRecord();
                            headerRec.label = m_hdr_rec[23].recID;
                            headerRec.first60 = new string(' ', 6);
                        }
                    }
                    rinexHeaderImage.appendRecord(headerRec);
                }
            }

            // Two closing records are always written last: one with fixed text in slot 14, then
            // one from slot 25 whose text is 60 spaces.
            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[14].recID;
            headerRec.first60 = String.Format(CrinexFile.m_provider, StringTable.Get(2944), StringTable.Get(4028));
            rinexHeaderImage.appendRecord(headerRec);

            headerRec = new CheaderRecord();
            headerRec.label = m_hdr_rec[25].recID;
            headerRec.first60 = new string(' ', 60);
            rinexHeaderImage.appendRecord(headerRec);
        }
    }
}
