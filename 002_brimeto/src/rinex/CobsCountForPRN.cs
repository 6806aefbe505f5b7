using System.Collections.Generic;

namespace brimeto.rinex
{
    /// <summary>
    /// The satellite system, number and the count of each observation type of one satellite, for
    /// the PRN / # OF OBS records of an observation header.
    /// </summary>
    public class CobsCountForPRN
    {
        private char m_satSystem = ' ';
        private ushort m_prn = 9999;
        private Dictionary<string, ulong> m_prnObsCount = new Dictionary<string, ulong>();

        public char GetSatSystem()
        {
            return m_satSystem;
        }

        public char setPrnConstellation
        {
            set { m_satSystem = value; }
        }

        public ushort setPrnNum
        {
            set { m_prn = value; }
        }

        /// <summary>
        /// Takes the counts of a satellite's status, keyed by the observation type's text.
        /// </summary>
        public Dictionary<CobsType, ulong> setPrnObsCount
        {
            set
            {
                m_prnObsCount.Clear();
                foreach (KeyValuePair<CobsType, ulong> obsCount in value)
                    m_prnObsCount[obsCount.Key.ToString()] = obsCount.Value;
            }
        }

        public Dictionary<string, ulong> prnObsCount
        {
            get { return m_prnObsCount; }
        }

        public char constellationCode
        {
            get { return m_satSystem; }
        }

        public char prnSystemIdentifier
        {
            get { return m_satSystem; }
        }

        public char SatSystem
        {
            get { return m_satSystem; }
        }

        public ushort Prn
        {
            get { return m_prn; }
            set { m_prn = value; }
        }
    }

    /// <summary>
    /// A wavelength factor record of an observation header: the factor and the satellites it
    /// applies to.
    /// </summary>
    public class ConeWaveLenRec
    {
        private ushort m_waveLenFactor;
        private List<string> m_satellites = new List<string>();

        public ConeWaveLenRec()
        {
        }

        public ushort waveLenFactor
        {
            get { return m_waveLenFactor; }
            set { m_waveLenFactor = value; }
        }

        public int numberOfSatellites
        {
            get { return m_satellites.Count; }
        }

        public object[] satellites
        {
            get { return m_satellites.ToArray(); }
        }
    }
}
