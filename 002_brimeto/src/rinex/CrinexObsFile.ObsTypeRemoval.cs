/*
 * Three methods filter the current epoch's satellite dictionary m_rCurEpochSV by constellation
 * code, and keep m_numberOfSatellites and the sorted observation-type list m_lSVlist in step with
 * it. The first drops entries coded 'C' and rebuilds m_lSVlist, screening types through three
 * lookup arrays. The second strips "#" from m_lSVlist and from the counts of 'G' or blank entries.
 * The third keeps only 'G' or blank entries and rebuilds the list with every type. Each collects
 * keys first and removes them after enumeration, since a Dictionary cannot change while it is
 * enumerated.
 */
using System;
using System.Collections.Generic;

namespace brimeto.rinex
{
	public partial class CrinexObsFile : CrinexFile
	{
        /// <summary>
        /// 删除星座代码为 'C' 的数据层，并重建观测类型列表。
        /// </summary>
        void removeAN_FirstConstellationAndDeleteObsTypesNotInHeader()
        {
            // 新建列表
            List<string> notInHeader = new List<string>();

            // 遍历每一组数据层
            foreach (
                KeyValuePair<string, CobsCountForPRN> 
                edge 
            in 
                m_rCurEpochSV
            )
                // 当星座代码为 'C'
                if (edge.Value.constellationCode == 'C')
                    // 将该键添加到列表
                    notInHeader.Add(edge.Key); 

            // 遍历数据场名称列表
            foreach (string key in notInHeader)

                // 从字典中删除该数据层
                m_rCurEpochSV.Remove(key);


            // Taken after the removals, so it counts only the remaining entries.
            m_numberOfSatellites = (ushort)(this.m_rCurEpochSV.Count);
            // Rebuilt from scratch, so a type seen only on removed entries disappears from the
            // list.
            m_lSVlist.Clear();

            // 收集所有未被排除的观测类型
            foreach (KeyValuePair<string, CobsCountForPRN> edge in m_rCurEpochSV)
            {
                foreach (KeyValuePair<string, ulong> obs in edge.Value.prnObsCount)
                {
                    // Each type is added once, however many entries report it.
                    if (m_lSVlist.Contains(obs.Key))
                    {
                        continue;
                    }
                    bool keep = true;
                    // This first group is dropped regardless of any flag.
                    if (Array.IndexOf(new string[] { "", "", "", "", "", "", "", "" }, obs.Key) >= 0)
                    {
                        keep = false;
                    }
                    // This group is excluded only when m_SUVEchoSOH is false, and the next group
                    // only when m_logSNR is false; a type in any matching group is dropped.
                    if (!m_SUVEchoSOH && Array.IndexOf(new string[] { "", "", "", "", "", "", "", "" }, obs.Key) >= 0)
                    {
                        keep = false;
                    }
                    if (!m_logSNR && Array.IndexOf(new string[] { "", "", "", "", "", "", "", "" }, obs.Key) >= 0)
                    {
                        keep = false;
                    }
                    // A type survives only if none of the three lookups matched it.
                    if (keep)
                    {
                        m_lSVlist.Add(obs.Key);
                    }
                }
            }
            // Sorting makes the order independent of dictionary enumeration order.
            m_lSVlist.Sort();
        }


        void removeAN_ConstellationAndObsTypesNotInHeader()
        {
            List<string> notInHeader = new List<string>();
            foreach (string str2 in m_lSVlist)
            {
                // Every "#" is collected; for example, two occurrences give two Remove calls,
                // which delete both.
                if (str2 == "#")
                {
                    notInHeader.Add(str2);
                }
            }
            foreach (string str2 in notInHeader)
            {
                m_lSVlist.Remove(str2);
            }
            foreach (KeyValuePair<string, CobsCountForPRN> pair in this.m_rCurEpochSV)
            {
                // Only 'G' or blank entries lose "#" from their counts; other constellations keep
                // it.
                if (pair.Value.constellationCode == 'G' || (pair.Value.constellationCode == ' '))
                {
                    // The scratch list is reused, so it is cleared for each entry.
                    notInHeader.Clear();
                    foreach (KeyValuePair<string, ulong> pair2 in pair.Value.prnObsCount)
                    {
                        if (pair2.Key == "#")
                        {
                            notInHeader.Add(pair2.Key);
                        }
                    }
                    foreach (string str in notInHeader)
                    {
                        pair.Value.prnObsCount.Remove(str);
                    }
                }
            }
            // No entries are removed here, so the count stays the same; m_lSVlist keeps its order
            // because removal preserves it.
            this.m_numberOfSatellites = (ushort) this.m_rCurEpochSV.Count;
        }


        void AllObsTypesInUse()
        {
            List<string> notInHeader = new List<string>();
            foreach (KeyValuePair<string, CobsCountForPRN> pair in this.m_rCurEpochSV)
            {
                // For example, 'C' or 'R' entries are removed; 'G' and blank entries stay.
                if ((pair.Value.constellationCode != 'G') && (pair.Value.constellationCode != ' '))
                {
                    notInHeader.Add(pair.Key);
                }
            }
            foreach (string str in notInHeader)
            {
                this.m_rCurEpochSV.Remove(str);
            }
            this.m_numberOfSatellites = (ushort) this.m_rCurEpochSV.Count;
            this.m_lSVlist.Clear();
            foreach (KeyValuePair<string, CobsCountForPRN> pair in this.m_rCurEpochSV)
            {
                foreach (KeyValuePair<string, ulong> pair2 in pair.Value.prnObsCount)
                {
                    // Unlike the 'C'-removal method, no lookup arrays or flags screen the types
                    // here.
                    if (!this.m_lSVlist.Contains(pair2.Key))
                    {
                        this.m_lSVlist.Add(pair2.Key);
                    }
                }
            }
            this.m_lSVlist.Sort();
        }
	}
}
