/*
 * Adds or removes signal-strength observation types so the observation-type lists agree with the
 * m_logSNR setting, and rebuilds the header records. For format versions below 3.0 the work is
 * done on the single list m_lSVlist; from 3.0 on it is done on each per-system list in
 * GPS_SV_DICT. If SNR logging is off, every type starting with 'S' is removed. If logging is on
 * and no such type exists yet, one type is appended for each frequency band seen.
 * generateHeaderRecs clears any existing header image and then builds a new one by the routine for
 * its format version.
 */
using System.Collections.Generic;

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateSnrTypes()
        {
            // Each band flag is set when that digit is the second character of any observation
            // type in any scanned list. The flags later decide which SNR types get appended.
            bool hasBand1 = false;
            bool hasBand2 = false;
            bool hasBand5 = false;
            bool hasBand6 = false;
            bool hasBand7 = false;
            bool hasBand8 = false;
            // Set if any type in any list begins with 'S'.
            bool hasSnr = false;

            // The lists are added by reference, so this one loop can scan either the single
            // pre-3.0 list or every per-system list. The same list objects are then changed in
            // place below.
            List<List<string>> typeLists = new List<List<string>>();
            if (m_formatVersion < 3.0)
            {
                typeLists.Add(m_lSVlist);
            }
            else
            {
                typeLists.AddRange(GPS_SV_DICT.Values);
            }

            // Flags only go from false to true, so the scan order has no effect. For example, the
            // types "C1C" and "S5Q" set hasBand1, hasBand5 and hasSnr.
            foreach (List<string> types in typeLists)
            {
                foreach (string obsType in types)
                {
                    char band = charAt(obsType, 1);
                    if (band == '1')
                    {
                        hasBand1 = true;
                    }
                    if (band == '2')
                    {
                        hasBand2 = true;
                    }
                    if (band == '5')
                    {
                        hasBand5 = true;
                    }
                    if (band == '6')
                    {
                        hasBand6 = true;
                    }
                    if (band == '7')
                    {
                        hasBand7 = true;
                    }
                    if (band == '8')
                    {
                        hasBand8 = true;
                    }
                    if (charAt(obsType, 0) == 'S')
                    {
                        hasSnr = true;
                    }
                }
            }

            // With logging off, any SNR types present are removed and nothing is added. If there
            // are none, the lists are left untouched.
            if (!m_logSNR)
            {
                if (!hasSnr)
                {
                    return;
                }
                if (m_formatVersion < 3.0)
                {
                    // Matches are collected first and removed in a second loop, because removing
                    // from a List while a foreach is enumerating it throws
                    // InvalidOperationException.
                    List<string> snrTypes = new List<string>();
                    foreach (string obsType in m_lSVlist)
                    {
                        if (charAt(obsType, 0) == 'S')
                        {
                            snrTypes.Add(obsType);
                        }
                    }
                    foreach (string snrType in snrTypes)
                    {
                        m_lSVlist.Remove(snrType);
                    }
                }
                else
                {
                    // Each system's list is filtered on its own. Remove deletes one occurrence per
                    // call, so a type that appears twice is collected twice and removed twice.
                    foreach (KeyValuePair<char, List<string>> system in GPS_SV_DICT)
                    {
                        List<string> snrTypes = new List<string>();
                        foreach (string obsType in system.Value)
                        {
                            if (charAt(obsType, 0) == 'S')
                            {
                                snrTypes.Add(obsType);
                            }
                        }
                        foreach (string snrType in snrTypes)
                        {
                            system.Value.Remove(snrType);
                        }
                    }
                }
                return;
            }

            // With logging on, existing SNR types are kept as they are. Nothing is appended, even
            // when only some bands already have one.
            if (hasSnr)
            {
                return;
            }

            // The flags are pooled over all systems. So band 1 seen in any one system adds its
            // type to 'G', 'R', 'S' and 'E', while band 6 adds to 'E' only. The indexer throws
            // KeyNotFoundException if one of these keys is missing.
            if (m_formatVersion >= 3.0)
            {
                if (hasBand1)
                {
                    GPS_SV_DICT['G'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2714));
                    GPS_SV_DICT['R'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2714));
                    GPS_SV_DICT['S'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2714));
                    GPS_SV_DICT['E'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2714));
                }
                if (hasBand2)
                {
                    GPS_SV_DICT['G'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2722));
                    GPS_SV_DICT['R'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2722));
                }
                if (hasBand5)
                {
                    GPS_SV_DICT['G'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2730));
                    GPS_SV_DICT['S'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2730));
                    GPS_SV_DICT['E'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2730));
                }
                if (hasBand6)
                {
                    GPS_SV_DICT['E'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2738));
                }
                if (hasBand7)
                {
                    GPS_SV_DICT['E'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2746));
                }
                if (hasBand8)
                {
                    GPS_SV_DICT['E'].Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2754));
                }
            }
            else
            {
                // Before 3.0 there is one shared list, so each band that was seen adds its type
                // exactly once.
                if (hasBand1)
                {
                    m_lSVlist.Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2714));
                }
                if (hasBand2)
                {
                    m_lSVlist.Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2722));
                }
                if (hasBand5)
                {
                    m_lSVlist.Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2730));
                }
                if (hasBand6)
                {
                    m_lSVlist.Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2738));
                }
                if (hasBand7)
                {
                    m_lSVlist.Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2746));
                }
                if (hasBand8)
                {
                    m_lSVlist.Add(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2754));
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        ~CrinexObsFile()
        {
            // This runs when the garbage collector finalizes an instance, at a time the program
            // does not control.
            m_blkCount--;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void generateHeaderRecs()
        {
            // Old records are cleared first so the new header does not add to them. When the
            // header is already empty, the clear is skipped.
            if (recordCount(rinexHeaderImage) > 0)
            {
                clearHeader(rinexHeaderImage);
            }
            // The cutoff is 3.02, not the 3.0 used in updateSnrTypes. So versions 3.0 and 3.01
            // still use buildObservationHeader.
            if (m_formatVersion < 3.02f)
            {
                buildObservationHeader();
            }
            else
            {
                GenerateRinexObsHeaderImage();
            }
        }
    }
}
