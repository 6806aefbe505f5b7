/*
 * Holds a station's receiver ID, receiver name and X, Y, Z coordinates in private fields. The
 * fields can be reached only through the matching read-write properties, which store and return
 * values unchanged.
 */
namespace brimeto.rinex
{
    public class CsolnStnNameData
    {
        private string m_stnRcvrID;
        private string m_stnRcvrName;
        private double m_stnX;
        private double m_stnY;
        private double m_stnZ;

        public string stnRcvrID
        {
            set { m_stnRcvrID = value; }
            get { return m_stnRcvrID; }
        }

        public string stnRcvrName
        {
            set { m_stnRcvrName = value; }
            get { return m_stnRcvrName; }
        }

        public double stnX
        {
            set { m_stnX = value; }
            get { return m_stnX; }
        }

        public double stnY
        {
            set { m_stnY = value; }
            get { return m_stnY; }
        }

        public double stnZ
        {
            set { m_stnZ = value; }
            get { return m_stnZ; }
        }

        /// <summary>
        /// Both strings start empty instead of null, and all coordinates start at zero, so a read
        /// before any set never returns null.
        /// </summary>
        public CsolnStnNameData()
        {
            m_stnRcvrID = "";
            m_stnRcvrName = "";
            m_stnX = 0.0;
            m_stnY = 0.0;
            m_stnZ = 0.0;
        }
    }
}
