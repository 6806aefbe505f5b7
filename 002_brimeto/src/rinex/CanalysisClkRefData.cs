/*
 * Holds one reference-clock record: a constraint value and two name strings. Each value is a
 * public field, and a property wraps that same field, so a write through either one shows through
 * the other.
 */
namespace brimeto.rinex
{
    public class CanalysisClkRefData
    {
        public double m_aprioriClkConstraint;
        public string m_rcvrSatName;
        public string m_refClockID;

        public double aprioriClkConstraint
        {
            set { m_aprioriClkConstraint = value; }
            get { return m_aprioriClkConstraint; }
        }
        public string rcvrSatName
        {

            set { m_rcvrSatName = value; }
            get { return m_rcvrSatName; }
        }
        public string refClockID
        {
            set { m_refClockID = value; }
            get { return m_refClockID; }
        }

        /// <summary>
        /// Strings start empty rather than null, and the constraint starts at zero.
        /// </summary>
        public CanalysisClkRefData()
        {
            m_aprioriClkConstraint = 0.0;
            m_rcvrSatName = "";
            m_refClockID = "";
        }
    }
}
