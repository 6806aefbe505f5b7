using System.Collections.Generic;
using System.Runtime.CompilerServices;
using brimeto.datetime;

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        private ConeWaveLenRec[] CRinEX_WAVE_LEN;
        private double m_MaxClockOffsetChange;
        private double m_MaxComponentMeasureChange;
        private double m_spinRate;
        private string m_marker_name;
        private string m_check;
        private double m_delta_tolerance;
        private double m_max_large_component_gap;
        private double m_max_small_component_gap;
        private ushort m_hdr_nobs;
        private ushort m_last_obs;
        private CdateTime m_lodt;
        private string m_mark_type;
        private Dictionary<byte, int> m_RXC_SV_Dict;
        private CrecStruct[] m_hdr_rec;
        private CdateTime m_lo_clk_dt;
        private string m_pgmrunby;
        private ushort m_hdr_clk_digits;
        private bool m_multMark;
        private bool m_L5Included;
        private bool m_SUVEchoSOH;
        private bool m_UMEchoSOH;
        private bool m_bhnc;
        private string m_vehicle;
        private string m_vsl;
        private string m_vss;
        private ushort m_hdr_blocking;
        private uint m_msPerEpoch;
        private static uint m_blkCount;
        private ushort m_changed_block;
        private ushort m_list_nobs;
        private ushort m_autoPrecisionClkWithGap;
        private string m_AutoCompNum;
        private string m_AutoGapNum;
        private float m_hdr_advanced_clk;
        private Dictionary<char, List<string>> GPS_SV_DICT;
        private List<string> m_lSVlist;
        private ushort m_BlkRecSVsCount;
        private string m_magStrClockOffset;
        private string m_magStrSpaceDiffRover;
        private string m_magStrTimeDiffRover;
        private Dictionary<string, CobsCountForPRN> m_rCurEpochSV;

        /// <summary>
        /// Removes every entry whose first character is 'D' from the observation lists, unless
        /// m_SUVEchoSOH is set. Each list keeps its other entries in their original order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void refSVlist()
        {
            bool hasDoppler = false;

            // Versions below 3 keep one flat list. Version 3 and above keep one list per key in
            // GPS_SV_DICT.
            if (m_formatVersion < 3d)
            {
                foreach (string sv in m_lSVlist)
                {
                    // A single match is enough. Scanning continues, but the result does not
                    // change.
                    if (sv[0] == 'D')
                    {
                        hasDoppler = true;
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<char, List<string>> entry in GPS_SV_DICT)
                {
                    foreach (string sv in entry.Value)
                    {
                        if (sv[0] == 'D')
                        {
                            hasDoppler = true;
                        }
                    }
                }
            }

            // When this flag is set, the lists are left untouched even if Doppler types were
            // found.
            if (m_SUVEchoSOH)
            {
                return;
            }

            if (!hasDoppler)
            {
                return;
            }

            if (m_formatVersion < 3d)
            {
                // Matches are gathered first and removed afterwards. Removing from m_lSVlist
                // inside the foreach over it would throw InvalidOperationException.
                List<string> m_lSVlistCopy = new List<string>();
                foreach (string sv in m_lSVlist)
                {
                    if (sv[0] == 'D')
                    {
                        m_lSVlistCopy.Add(sv);
                    }
                }

                foreach (string sv in m_lSVlistCopy)
                {
                    // List.Remove drops only the first equal entry. A duplicate appears once per
                    // copy in m_lSVlistCopy, so every occurrence still goes.
                    m_lSVlist.Remove(sv);
                }
            }
            else
            {
                foreach (KeyValuePair<char, List<string>> entry in GPS_SV_DICT)
                {
                    // This is a fresh list for each key, because removing from entry.Value while
                    // enumerating it would throw. Changing the list's contents while enumerating
                    // the dictionary is allowed, since no key is added or removed.
                    List<string> toRemove = new List<string>();
                    foreach (string sv in entry.Value)
                    {
                        if (sv[0] == 'D')
                        {
                            toRemove.Add(sv);
                        }
                    }

                    foreach (string sv in toRemove)
                    {
                        entry.Value.Remove(sv);
                    }
                }
            }
        }
    }
}
