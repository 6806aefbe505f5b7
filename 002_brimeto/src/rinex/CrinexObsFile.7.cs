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
                AwcD4Gpw7L
            )
                // 当星座代码为 'C'
                if (edge.Value.constellationCode == 'C')
                    // 将该键添加到列表
                    notInHeader.Add(edge.Key); 

            // 遍历数据场名称列表
            foreach (string key in notInHeader)

                // 从字典中删除该数据层
                AwcD4Gpw7L.Remove(key);


            // The count is a ushort, so more than 65535 remaining keys would wrap; it is reset
            // after the removals so it matches the dictionary's current size.
            FEsr8Rd9to = (ushort)(this.AwcD4Gpw7L.Count);
            GTIDfxvPE6.Clear();

            // 收集所有未被排除的观测类型
            foreach (KeyValuePair<string, CobsCountForPRN> edge in AwcD4Gpw7L)
            {
                foreach (KeyValuePair<string, ulong> obs in edge.Value.prnObsCount)
                {
                    // Skipping types already collected keeps each observation type in the list
                    // only once, however many entries report it.
                    if (GTIDfxvPE6.Contains(obs.Key))
                    {
                        continue;
                    }
                    bool keep = true;
                    if (Array.IndexOf(new string[] { "", "", "", "", "", "", "", "" }, obs.Key) >= 0)
                    {
                        keep = false;
                    }
                    // This group is excluded only when rSDrbZNxk9 is false, and the next group
                    // only when TN9rNeU5WU is false; a type in any matching group is dropped.
                    if (!rSDrbZNxk9 && Array.IndexOf(new string[] { "", "", "", "", "", "", "", "" }, obs.Key) >= 0)
                    {
                        keep = false;
                    }
                    if (!TN9rNeU5WU && Array.IndexOf(new string[] { "", "", "", "", "", "", "", "" }, obs.Key) >= 0)
                    {
                        keep = false;
                    }
                    if (keep)
                    {
                        GTIDfxvPE6.Add(obs.Key);
                    }
                }
            }
            // Sorting gives a fixed, ordered type list no matter which order the dictionary
            // enumerates in.
            GTIDfxvPE6.Sort();
        }


        void removeAN_ConstellationAndObsTypesNotInHeader()
        {
            List<string> notInHeader = new List<string>();
            foreach (string str2 in GTIDfxvPE6)
            {
                if (str2 == "#")
                {
                    notInHeader.Add(str2);
                }
            }
            // Removal happens in a second pass because changing a collection while enumerating it
            // with foreach throws InvalidOperationException.
            foreach (string str2 in notInHeader)
            {
                GTIDfxvPE6.Remove(str2);
            }
            foreach (KeyValuePair<string, CobsCountForPRN> pair in this.AwcD4Gpw7L)
            {
                // Only entries with code 'G' or a blank code have their "#" counts stripped; other
                // systems keep them.
                if (pair.Value.constellationCode == 'G' || (pair.Value.constellationCode == ' '))
                {
                    // The list is reused per entry, so it must be emptied first or keys from
                    // earlier entries would be removed again.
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
            this.FEsr8Rd9to = (ushort) this.AwcD4Gpw7L.Count;
        }


        void AllObsTypesInUse()
        {
            List<string> notInHeader = new List<string>();
            foreach (KeyValuePair<string, CobsCountForPRN> pair in this.AwcD4Gpw7L)
            {
                // Every entry that is neither 'G' nor blank is removed, so the rebuilt type list
                // covers only those systems.
                if ((pair.Value.constellationCode != 'G') && (pair.Value.constellationCode != ' '))
                {
                    notInHeader.Add(pair.Key);
                }
            }
            foreach (string str in notInHeader)
            {
                this.AwcD4Gpw7L.Remove(str);
            }
            this.FEsr8Rd9to = (ushort) this.AwcD4Gpw7L.Count;
            this.GTIDfxvPE6.Clear();
            foreach (KeyValuePair<string, CobsCountForPRN> pair in this.AwcD4Gpw7L)
            {
                foreach (KeyValuePair<string, ulong> pair2 in pair.Value.prnObsCount)
                {
                    if (!this.GTIDfxvPE6.Contains(pair2.Key))
                    {
                        this.GTIDfxvPE6.Add(pair2.Key);
                    }
                }
            }
            this.GTIDfxvPE6.Sort();
        }
	}
}
