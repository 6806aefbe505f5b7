/*
 * Describes one sensor by its model, type text, accuracy and the metTypeT observation kind it
 * measures. Properties pass straight through to private fields.
 */
namespace brimeto.rinex
{   
    public class CsensorInfo
    {
        private double m_accuracy;
        private metTypeT m_metObsType;
        private string m_model;
        private string m_type;
        public double accuracy
        { get { return m_accuracy; }
            set { m_accuracy = value; }
        }
        public metTypeT metObsType
        { get { return m_metObsType; }
          set { m_metObsType = value; }
        }
        public string model
        { get { return m_model; }
          set { m_model = value; }
        }
        public string type
        { get { return m_type; }
          set { m_type = value; }
        }
        /// <summary>
        /// Model and type start as empty strings rather than null, so callers can read them before
        /// they are set. Accuracy starts at 0.0 and the observation kind at the enum's zero value.
        /// </summary>
        public CsensorInfo()
        {
            m_model = "";
            m_type = "";
        }
    }
};
