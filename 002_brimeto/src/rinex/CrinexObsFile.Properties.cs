/*
 * Exposes the observation-file header values and per-epoch satellite data held in CrinexObsFile's
 * fields as get/set properties, each reading or writing one backing field directly. Only
 * obsInterval checks its input. The collection properties hand out and replace the stored
 * instances themselves, so edits made through them change this object's state.
 */
using System.Collections.Generic ;
using System.Windows.Forms ;
using brimeto.datetime;
using brimeto.file;

namespace brimeto.rinex
{
	public partial class CrinexObsFile : CrinexFile
	{
        /// <summary>
        /// Static, so the count in m_blkCount is shared by every CrinexObsFile rather than kept per
        /// file.
        /// </summary>
        public static uint obsFilesCount
        {
            get
            {
                return m_blkCount;
            }
            set
            {
                m_blkCount = value;
            }
        }
		public string observerName
		{
			get
			{
				return m_observer;
			}
			set
			{
				m_observer = value;
			}
		}
		public float obsInterval
		{
			get
			{
				return m_interval;
			}
			set
			{
				// Accepts 0 to 86400 inclusive; anything else, including NaN, which fails both
				// comparisons, is stored as -9999. For example, 30 is kept, but 90000 or -1
				// becomes -9999.
				if (value >= 0d && value <= 86400d)
					m_interval = value;
                else
                    m_interval = -9999;
		    }
		}
		public Dictionary<char, List<string>> obsTypeDict
		{
			get
			{
				return GPS_SV_DICT;
			}
			set
			{
				 GPS_SV_DICT = value;
			}
		}
		public List<string> obsTypeList
		{
			get
			{
				return m_lSVlist;
			}
			set
			{
				m_lSVlist = value;
			}
		}
		public ushort rcvrClockApplied
		{
			get
			{
				return m_rcvClockOffsApplied;
			}
			set
			{
				 m_rcvClockOffsApplied = value;
			}
		}
		public string receiverFirmwareVersion
		{
			get
			{
				return m_receiverVersion;
			}
			set
			{
				 m_receiverVersion = value;
			}
		}
		public string receiverNumber
		{
			get
			{
				return m_receiverNumber;
			}
			set
			{
				 m_receiverNumber = value;
			}
		}
		public string receiverType
		{
			get
			{
				return m_receiverType;
			}
			set
			{
				 m_receiverType = value;
			}
		}
		public Dictionary<string, CobsCountForPRN> satObsTypeList
		{
			get
			{
				return m_rCurEpochSV;
			}
			set
			{
				 m_rCurEpochSV = value;
			}
		}
	}
}
