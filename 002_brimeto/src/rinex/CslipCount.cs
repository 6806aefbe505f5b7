/*
 * Tracks the last slip counter seen for each carrier-phase observation name and turns a change in
 * it into a loss-of-lock value. Both methods share one dictionary, so the first call for a name
 * only records its counter and returns 1 just when cycleSlip is set.
 */
using System.Collections.Generic;

namespace brimeto.rinex
{
	public class CslipCount
	{
		/// <summary>
		/// Keys are observation names: ToStringV3 output in the V2 path, ToString output in the V3
		/// path.
		/// </summary>
		private Dictionary<string, int> m_slipCount; 

		public CslipCount ()
		{
			m_slipCount = new Dictionary<string, int>();
			m_slipCount.Clear();
		
		}

		public Dictionary<string, int> slipCount { get { return m_slipCount; } set { m_slipCount = value; } }

		public ushort lossOfLockV2(CobsType obsType, int slipCounter, bool cycleSlip)
		{
		    ushort xloss = 0;
			
            string Name = null;	
			if (obsType.type == obsTypeV3.L)
			{

				Name = obsType.ToStringV3();
				if (!m_slipCount.ContainsKey (Name))
	            {
					m_slipCount.Add (Name, slipCounter);
					if (cycleSlip)
					{
						xloss = 1;
					}
	            }
	            else
	            {
		            if (m_slipCount[Name] != slipCounter)
		            {
		                m_slipCount[Name] = slipCounter;
		                xloss = 1;
		            }
	            }
			}

		    // Adds bit value 4 for attributes D, N or W even when the type is not L, so such calls
		    // can return 4.
		    if (obsType.attribute == obsAttributeV3.D || 
		        obsType.attribute == obsAttributeV3.N ||
		        obsType.attribute == obsAttributeV3.W)
		    {
		        xloss |= 0x0004;
		    }
		    return (xloss);

        }

		public ushort lossOfLockV3(CobsType obsType, int slipCounter, bool cycleSlip)
		{
			ushort xloss = 0;			
			string Name = obsType.ToString();

			if (obsType.type == obsTypeV3.L)
			{
				if (!m_slipCount.ContainsKey (Name))
	            {
					m_slipCount.Add (Name, slipCounter);
					if (cycleSlip)
					{
						return (1);
					}
	            }
	            else
	            {
		            // Example: stored 3, incoming 4 returns 1 and stores 4; a later 4 returns 0.
		            if (m_slipCount[Name] != slipCounter)
		            {
		                m_slipCount[Name] = slipCounter;
		                xloss = 1;
		            }
	            }
	            return (xloss);
            }
			return xloss;
		
		}


	}
}
