using System;
using brimeto.datetime;
using System.Collections.Generic;

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        public ConeWaveLenRec[] allWaveLenRecords
        {
            set { esqrKQ2P1k = value; }
            get { return esqrKQ2P1k; }
        }

        public double antennaDeltaE
        {
            set
            {
                // Values of 6,400,000 or more in magnitude are stored as 0 rather than rejected,
                // so a caller cannot tell an out-of-range input from a real zero. For example,
                // 6,500,000 reads back as 0 and -1.25 reads back unchanged.
                if (Math.Abs(value) < 6400000)
                    ppirHlam68 = value;
                else
                    ppirHlam68 = 0;
            }
            get { return ppirHlam68; }
        }

        public double antennaDeltaH
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    oeyrO3lfBe = value;
                else
                    oeyrO3lfBe = 0;
            }
            get { return oeyrO3lfBe; }
        }

        public double antennaDeltaN
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    AK9rdnMpTy = value;
                else
                    AK9rdnMpTy = 0;
            }
            get { return AK9rdnMpTy; }
        }

        public string antennaNumber
        {
            set { OpkrqTnl2b = value; }
            get { return OpkrqTnl2b; }
        }

        public string antennaType
        {
            set { U6BrYRvV3j = value; }
            get { return U6BrYRvV3j; }
        }

        public double approxX
        {
            set
            {
                // The same 6,400,000 magnitude limit applies to the approximate position, and
                // anything at or beyond it is stored as 0.
                if (Math.Abs(value) < 6400000)
                    DrcrGANhPg = value;
                else
                    DrcrGANhPg = 0;
            }
            get { return DrcrGANhPg; }
        }

        public double approxY
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    EsprllBHL1 = value;
                else
                    EsprllBHL1 = 0;
            }
            get { return EsprllBHL1; }
        }

        public double approxZ
        {
            set
            {
                if (Math.Abs(value) < 6400000)
                    B4qr35m1YK = value;
                else
                    B4qr35m1YK = 0;
            }
            get { return B4qr35m1YK; }
        }

        public ushort defWaveLenFactorL1
        {
            set
            {
                // Only 0, 1 and 2 are kept; 3 or more becomes 0.
                if (value < 3)
                    pPRr9ToOOW = value;
                else
                    pPRr9ToOOW = 0;
            }
            get { return pPRr9ToOOW; }
        }

        public ushort defWaveLenFactorL2
        {
            set
            {
                if (value < 3)
                    ui3r1WY4NJ = value;
                else
                    ui3r1WY4NJ = 0;
            }
            get { return ui3r1WY4NJ; }
        }

        public CdateTime firstObs
        {
            set { ayfr70WPmd = value; }
            get { return ayfr70WPmd; }
        }

        public string firstObsTimeSystem
        {
            set { t6era0SeVB = value; }
            get { return t6era0SeVB; }
        }

        public CdateTime lastObs
        {
            set { FQOrxRBZMN = value; }
            get { return FQOrxRBZMN; }
        }

        public string lastObsTimeSystem
        {
            set { uXMrgBD3oV = value; }
            get { return uXMrgBD3oV; }
        }

        public ushort leapSec
        {
            set { xx1rIjrClK = value; }
            get { return xx1rIjrClK; }
        }

        public string markerName
        {
            set { aSDrepnk9q = value; }
            get { return aSDrepnk9q; }
        }

        public string markerNumber
        {
            set { kCsrP5sb50 = value; }
            get { return kCsrP5sb50; }
        }

        public ushort nextSat
        {
            set { tCdrTRxdYg = value; }
            get { return tCdrTRxdYg; }
        }

        public uint numberObsEpochs
        {
            set { M1Qr0aMA7U = value; }
            get { return M1Qr0aMA7U; }
        }

        public ushort numberOfSat
        {
            set { FEsr8Rd9to = value; }
            get { return FEsr8Rd9to; }
        }

        public ushort numWaveLenPRN
        {
            set
            {
                // Accepts 0 to 31; 32 or more is stored as 0.
                if (value < 32)
                    oO5rzCAxKn = value;
                else
                    oO5rzCAxKn = 0;
            }
            get { return oO5rzCAxKn; }
        }

        public ushort numWaveLenRecords
        {
            set
            {
                // Accepts 0 to 31; 32 or more is stored as 0, so a count that is too large reads
                // back as no records rather than being clipped to 31.
                if (value < 32)
                    WXuDEx7Mm9 = value;
                else
                    WXuDEx7Mm9 = 0;
            }
            get { return WXuDEx7Mm9; }
        }

        public string observerAgency
        {
            set { Y9oDCKeJxE = value; }
            get { return Y9oDCKeJxE; }
        }

        private void collectUsedObsTypes()
        {
            // Collected first and removed afterwards because removing entries from a Dictionary
            // while enumerating it invalidates the enumerator and throws.
            List<string> prnToRemove = new List<string>();
            // keep only satellites of the GPS, GLONASS and SBAS systems
            foreach (KeyValuePair<string, CobsCountForPRN> kvpPrnCount in AwcD4Gpw7L)
            {
                if (kvpPrnCount.Value.prnSystemIdentifier == 'G')
                    continue;
                if (kvpPrnCount.Value.prnSystemIdentifier == 'R')
                    continue;
                if (kvpPrnCount.Value.prnSystemIdentifier == 'S')
                    continue;
                // A blank system identifier is kept along with G, R and S; every other identifier
                // is removed.
                if (kvpPrnCount.Value.prnSystemIdentifier == ' ')
                    continue;

                prnToRemove.Add(kvpPrnCount.Key);
            }

            foreach (string strPRN in prnToRemove)
            {
                AwcD4Gpw7L.Remove(strPRN);
            }

            // The satellite count is taken after the removals, so it counts only the kept
            // satellites. Convert.ToUInt16 throws OverflowException above 65535 entries.
            FEsr8Rd9to = Convert.ToUInt16(AwcD4Gpw7L.Count);

            // The list is rebuilt from scratch on every call, so repeated calls do not pile up
            // duplicates.
            GTIDfxvPE6.Clear();
            foreach (KeyValuePair<string, CobsCountForPRN> singlePrnCount in AwcD4Gpw7L)
            {
                foreach (KeyValuePair<string, ulong> singleObsCount in singlePrnCount.Value.prnObsCount)
                {
                    // A type already listed from an earlier satellite is skipped, so each
                    // observation type appears once however many satellites report it.
                    if (GTIDfxvPE6.Contains(singleObsCount.Key))
                        continue;

                    bool useObsType = true;
                    // Each flag, when false, drops its group of observation types; when both flags
                    // are true every type reaching this point is kept.
                    if (!rSDrbZNxk9 && (singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                        singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                        singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                        singleObsCount.Key == "" || singleObsCount.Key == ""))
                        useObsType = false;
                    else if (!TN9rNeU5WU && (singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                             singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                             singleObsCount.Key == "" || singleObsCount.Key == "" ||
                                             singleObsCount.Key == "" || singleObsCount.Key == ""))
                        useObsType = false;

                    if (useObsType)
                        GTIDfxvPE6.Add(singleObsCount.Key);
                }
            }

            // Sorted so the type list comes out in the same order whatever order the satellites
            // and their counts were enumerated in.
            GTIDfxvPE6.Sort();
        }

        public void writeEpoch(CobsEpoch outputEpoch)
        {
            // One line is written per call, holding whatever the epoch's ToString returns.
            m_outputStream.WriteLine(outputEpoch.ToString());
        }

        bool containsDSM(string strPrn)
        {
            return false;
        }

        bool containsDSJ(string strPrn)
        {
            return false;
        }

        public void writeHeaderImage()
        {
            // The header lines are generated only when the image is empty, so lines already
            // present are written as they stand and not regenerated.
            if (m_rinexHeaderImage.Count == 0)
                generateHeaderRecs();

            foreach (string strHeader in m_rinexHeaderImage)
                m_outputStream.WriteLine(strHeader);
        }
    }
}
