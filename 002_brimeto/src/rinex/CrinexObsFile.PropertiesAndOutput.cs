/*
 * Holds the header fields of a compact RINEX observation file and writes the file's output.
 * Several setters clamp out-of-range input to 0 instead of rejecting it. collectUsedObsTypes drops
 * satellites of other systems from m_rCurEpochSV, then rebuilds the sorted m_lSVlist of
 * observation types from the satellites that remain. writeHeaderImage builds the header records
 * only when the header image is empty, then sends it to m_outputStream, the same stream that
 * writeEpoch appends epoch text to.
 */
using System;
using brimeto.datetime;
using System.Collections.Generic;

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        /// <summary>
        /// The array reference is stored and returned as is, so the caller and this object share
        /// one array.
        /// </summary>
        public ConeWaveLenRec[] allWaveLenRecords
        {
            set { CRinEX_WAVE_LEN = value; }
            get { return CRinEX_WAVE_LEN; }
        }

        /// <summary>
        /// Any value whose magnitude is 6400000 or more is stored as 0, and no error is raised; for
        /// example, -7000000 becomes 0 and 1.25 stays 1.25.
        /// </summary>
        public double antennaDeltaE
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    m_antennaDeltaE = value;
                else
                    m_antennaDeltaE = 0;
            }
            get { return m_antennaDeltaE; }
        }

        /// <summary>
        /// Same magnitude bound as antennaDeltaE: values with magnitude 6400000 or more become 0.
        /// </summary>
        public double antennaDeltaH
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    m_antennaDeltaH = value;
                else
                    m_antennaDeltaH = 0;
            }
            get { return m_antennaDeltaH; }
        }

        /// <summary>
        /// Same magnitude bound as antennaDeltaE.
        /// </summary>
        public double antennaDeltaN
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    m_antennaDeltaN = value;
                else
                    m_antennaDeltaN = 0;
            }
            get { return m_antennaDeltaN; }
        }

        public string antennaNumber
        {
            set { m_antennaNumber = value; }
            get { return m_antennaNumber; }
        }

        public string antennaType
        {
            set { m_antennaType = value; }
            get { return m_antennaType; }
        }

        /// <summary>
        /// Each of approxX, approxY and approxZ applies the same rule as the antenna deltas: for
        /// example, 6400000 becomes 0 and 6399999 is kept.
        /// </summary>
        public double approxX
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    m_approxX = value;
                else
                    m_approxX = 0;
            }
            get { return m_approxX; }
        }

        public double approxY
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    m_approxY = value;
                else
                    m_approxY = 0;
            }
            get { return m_approxY; }
        }

        public double approxZ
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    m_approxZ = value;
                else
                    m_approxZ = 0;
            }
            get { return m_approxZ; }
        }

        /// <summary>
        /// Only 0, 1 and 2 are kept, and 3 or more becomes 0; a ushort cannot be negative, so no
        /// lower check is needed.
        /// </summary>
        public ushort defWaveLenFactorL1
        {
            set
            {
                if (value < 3)
                    m_defWaveLenFactorL1 = value;
                else
                    m_defWaveLenFactorL1 = 0;
            }
            get { return m_defWaveLenFactorL1; }
        }

        /// <summary>
        /// Same 0 to 2 rule as defWaveLenFactorL1.
        /// </summary>
        public ushort defWaveLenFactorL2
        {
            set
            {
                if (value < 3)
                    m_defWaveLenFactorL2 = value;
                else
                    m_defWaveLenFactorL2 = 0;
            }
            get { return m_defWaveLenFactorL2; }
        }

        public CdateTime firstObs
        {
            set { m_firstObsTime = value; }
            get { return m_firstObsTime; }
        }

        public string firstObsTimeSystem
        {
            set { m_firstObsTimeSystem = value; }
            get { return m_firstObsTimeSystem; }
        }

        public CdateTime lastObs
        {
            set { m_lastObsTime = value; }
            get { return m_lastObsTime; }
        }

        public string lastObsTimeSystem
        {
            set { m_lastObsTimeSystem = value; }
            get { return m_lastObsTimeSystem; }
        }

        /// <summary>
        /// Stored without any range check, unlike the clamped fields above.
        /// </summary>
        public ushort leapSec
        {
            set { m_leapSeconds = value; }
            get { return m_leapSeconds; }
        }

        public string markerName
        {
            set { m_marker_name = value; }
            get { return m_marker_name; }
        }

        public string markerNumber
        {
            set { m_markerNumber = value; }
            get { return m_markerNumber; }
        }

        public ushort nextSat
        {
            set { m_nextSat = value; }
            get { return m_nextSat; }
        }

        public uint numberObsEpochs
        {
            set { m_numberObsEpochs = value; }
            get { return m_numberObsEpochs; }
        }

        public ushort numberOfSat
        {
            set { m_numberOfSatellites = value; }
            get { return m_numberOfSatellites; }
        }

        /// <summary>
        /// Values 0 to 31 are kept and 32 or more becomes 0; for example, 40 is stored as 0.
        /// </summary>
        public ushort numWaveLenPRN
        {
            set
            {
                if (value < 32)
                    m_numWaveLenPRN = value;
                else
                    m_numWaveLenPRN = 0;
            }
            get { return m_numWaveLenPRN; }
        }

        /// <summary>
        /// Same 0 to 31 rule as numWaveLenPRN.
        /// </summary>
        public ushort numWaveLenRecords
        {
            set
            {
                if (value < 32)
                    m_numWaveLenRecords = value;
                else
                    m_numWaveLenRecords = 0;
            }
            get { return m_numWaveLenRecords; }
        }

        public string observerAgency
        {
            set { m_agency = value; }
            get { return m_agency; }
        }

        /// <summary>
        /// Rebuilds both the satellite count and m_lSVlist from m_rCurEpochSV, so it must run after
        /// that map is filled. It also removes entries from that map.
        /// </summary>
        private void collectUsedObsTypes()
        {
            List<string> prnToRemove = new List<string>();
            // keep only satellites of the GPS, GLONASS and SBAS systems
            foreach (KeyValuePair<string, CobsCountForPRN> kvpPrnCount in m_rCurEpochSV)
            {
                if (kvpPrnCount.Value.prnSystemIdentifier == 'G')
                    continue;
                if (kvpPrnCount.Value.prnSystemIdentifier == 'R')
                    continue;
                if (kvpPrnCount.Value.prnSystemIdentifier == 'S')
                    continue;
                // Satellites with a blank system identifier are kept as well.
                if (kvpPrnCount.Value.prnSystemIdentifier == ' ')
                    continue;

                prnToRemove.Add(kvpPrnCount.Key);
            }

            // Removal happens in a second pass because changing m_rCurEpochSV while its foreach
            // above is enumerating it would invalidate the enumerator.
            foreach (string strPRN in prnToRemove)
            {
                m_rCurEpochSV.Remove(strPRN);
            }

            // The count is taken after filtering, so it covers only the kept systems;
            // Convert.ToUInt16 throws OverflowException above 65535.
            m_numberOfSatellites = Convert.ToUInt16(m_rCurEpochSV.Count);

            // Clearing first keeps types from a previous call out of the new list.
            m_lSVlist.Clear();
            foreach (KeyValuePair<string, CobsCountForPRN> singlePrnCount in m_rCurEpochSV)
            {
                foreach (KeyValuePair<string, ulong> singleObsCount in singlePrnCount.Value.prnObsCount)
                {
                    // Several satellites usually report the same type, so a type already in the
                    // list is skipped to keep the list free of duplicates.
                    if (m_lSVlist.Contains(singleObsCount.Key))
                        continue;

                    // A type is included unless its name falls in a group whose flag, m_SUVEchoSOH
                    // or m_logSNR, is off.
                    bool useObsType = true;
                    if (!m_SUVEchoSOH && (singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                        singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                        singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                        singleObsCount.Key == "" || singleObsCount.Key == ""))
                        useObsType = false;
                    else if (!m_logSNR && (singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                             singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                             singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                             singleObsCount.Key == "" || singleObsCount.Key == ""))
                        useObsType = false;

                    if (useObsType)
                        m_lSVlist.Add(singleObsCount.Key);
                }
            }

            // Sorting with the default string comparer makes the type order independent of the
            // map's enumeration order.
            m_lSVlist.Sort();
        }

        public void writeEpoch(CobsEpoch outputEpoch)
        {
            // The epoch's text already ends with a line end.
            m_outputStream.Write(outputEpoch.ToString());
        }

        bool containsDSM(string strPrn)
        {
            return false;
        }

        bool containsDSJ(string strPrn)
        {
            return false;
        }

        /// <summary>
        /// Header records are generated only while the image holds none. If the image was filled
        /// earlier, it is written as it stands, so later property changes do not reach the output
        /// through this call.
        /// </summary>
        public void writeHeaderImage()
        {
            if (m_rinexHeaderImage.count == 0)
                generateHeaderRecs();

            m_rinexHeaderImage.writeHeaderImage(m_outputStream);
        }
    }
}
