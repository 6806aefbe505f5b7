using System.Collections.Generic;

namespace brimeto.rinex
{
    /// <summary>
    /// The observations of one satellite at one epoch: one observation set per observation type of
    /// the header, in the header's order.
    /// </summary>
    public class CsatObsAtEpoch
    {
        private char m_satCode;
        private ushort m_satNum;
        private Dictionary<string, CobsSet> m_obsList;

        public CsatObsAtEpoch(List<string> obsTypes)
        {
            m_satCode = ' ';
            m_satNum = 9999;
            m_obsList = new Dictionary<string, CobsSet>();
            foreach (string obsType in obsTypes)
            {
                if (!m_obsList.ContainsKey(obsType))
                    m_obsList.Add(obsType, new CobsSet());
            }
        }

        /// <summary>
        /// Orders satellites by system letter, then by number.
        /// </summary>
        public static int CompareBySatCodeNum(CsatObsAtEpoch a, CsatObsAtEpoch b)
        {
            if (a.satCode != b.satCode)
                return a.satCode.CompareTo(b.satCode);
            return a.satNum.CompareTo(b.satNum);
        }

        public char satCode
        {
            get { return m_satCode; }
            set { m_satCode = value; }
        }

        public ushort satNum
        {
            get { return m_satNum; }
            set { m_satNum = value; }
        }

        public Dictionary<string, CobsSet> obsList
        {
            get { return m_obsList; }
            set { m_obsList = value; }
        }
    }

    /// <summary>
    /// One observation with its loss of lock indicator and signal strength.
    /// </summary>
    public class CobsSet
    {
        private CobsType m_type = new CobsType();
        private ushort m_LLI;
        private ushort m_sigStrength;
        private double m_observation;
        private bool m_obsPresent;

        public CobsType type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public ushort LLI
        {
            get { return m_LLI; }
            set { m_LLI = value; }
        }

        public ushort sigStrength
        {
            get { return m_sigStrength; }
            set { m_sigStrength = value; }
        }

        public double observation
        {
            get { return m_observation; }
            set { m_observation = value; }
        }

        public bool obsPresent
        {
            get { return m_obsPresent; }
            set { m_obsPresent = value; }
        }
    }
}
