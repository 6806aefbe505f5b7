/*
 * Describes one header record kind by its ID string, whether it is required, and a count of how
 * many were present. A new instance starts with an empty ID, a zero count and required false.
 */
namespace brimeto.rinex
{   
    public class CrecStruct
    {
        private ushort m_numberPresent;
        private string m_recID;
        private bool m_required;
        public ushort numberPresent
        { get { return m_numberPresent; }
          set { m_numberPresent = value; }
        }
        public string recID
        { get { return m_recID;}
          set { m_recID = value; }
        }
        public bool required
        { get {return m_required; }
          set {m_required = value; }
        }
        public CrecStruct()
        {
            m_recID = "";
        }
    }

};
