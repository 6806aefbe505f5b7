/*
 * Holds one meteorological observation: a value, a presence flag and its metTypeT kind. Each
 * property is a pass-through to the public field of the same name.
 */
namespace brimeto.rinex
{   
    public class CmetSet
    {
        public double m_observation;
        public bool m_obsPresent;
        public metTypeT m_type;
        public double observation
        {
            get { return m_observation; }
            set {m_observation = value; }
        }
        public bool obsPresent
        {
            get { return m_obsPresent; }
            set { m_obsPresent = value; }
        }
        public metTypeT type
        {
            get { return m_type; }
            set {m_type = value; }
        }
    }
};
