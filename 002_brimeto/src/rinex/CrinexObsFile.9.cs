using System.Collections.Generic ;
using System.Windows.Forms ;
using brimeto.datetime;
using brimeto.file;

namespace brimeto.rinex
{
	public partial class CrinexObsFile : CrinexFile
	{
        /// <summary>
        /// Static, so the count is shared by every CrinexObsFile instance rather than kept per
        /// file.
        /// </summary>
        public static uint obsFilesCount
        {
            get
            {
                return jLPrXT8jco;
            }
            set
            {
                jLPrXT8jco = value;
            }
        }
		public string observerName
		{
			get
			{
				return JZEDWBS0aY;
			}
			set
			{
				JZEDWBS0aY = value;
			}
		}
		/// <summary>
		/// Interval in seconds: 0 through 86400 (one day) is stored as given, anything else becomes
		/// -9999. Readers must treat -9999 as "invalid", not as a real interval.
		/// </summary>
		public float obsInterval
		{
			get
			{
				return U9mDobuFpr;
			}
			set
			{
				if (value >= 0d && value <= 86400d)
					U9mDobuFpr = value;
                else
                    U9mDobuFpr = -9999;
		    }
		}
		/// <summary>
		/// Observation type codes keyed by a single satellite-system character.
		/// </summary>
		public Dictionary<char, List<string>> obsTypeDict
		{
			get
			{
				return ThZDt6wAJi;
			}
			set
			{
				 ThZDt6wAJi = value;
			}
		}
		public List<string> obsTypeList
		{
			get
			{
				return GTIDfxvPE6;
			}
			set
			{
				GTIDfxvPE6 = value;
			}
		}
		public ushort rcvrClockApplied
		{
			get
			{
				return zaXDZgPr0X;
			}
			set
			{
				 zaXDZgPr0X = value;
			}
		}
		public string receiverFirmwareVersion
		{
			get
			{
				return RjTDF0Bjok;
			}
			set
			{
				 RjTDF0Bjok = value;
			}
		}
		public string receiverNumber
		{
			get
			{
				return Q8IDjnBBZj;
			}
			set
			{
				 Q8IDjnBBZj = value;
			}
		}
		public string receiverType
		{
			get
			{
				return W0QDModHKO;
			}
			set
			{
				 W0QDModHKO = value;
			}
		}
		/// <summary>
		/// Per-satellite observation counts, keyed by satellite identifier string.
		/// </summary>
		public Dictionary<string, CobsCountForPRN> satObsTypeList
		{
			get
			{
				return AwcD4Gpw7L;
			}
			set
			{
				 AwcD4Gpw7L = value;
			}
		}
	}
}
