using System;
using System.Text;

namespace brimeto.file
{
    /// <summary>
    /// Class to handle the configuration message of the receiver
    /// </summary>
    public class CtcomTypex55_10 : CtcomTypex55
    {
        private byte[] m_config;

        /// <summary>
        /// Sets or gets the config
        /// </summary>
        public byte[] config
        {
            get { return this.m_config; }
            set { this.m_config = value; }
        }

        private byte m_configToa;

        /// <summary>
        /// Sets or gets the config's time of applicability
        /// </summary>
        public byte configToa
        {
            get { return this.m_configToa; }
            set { this.m_configToa = value; }
        }

        private byte m_configWeek;

        /// <summary>
        /// Sets or gets the config's week of applicability
        /// </summary>
        public byte configWeek
        {
            get { return this.m_configWeek; }
            set { this.m_configWeek = value; }
        }

        private byte[] m_health;

        /// <summary>
        /// Sets or gets the health
        /// </summary>
        public byte[] health
        {
            get { return this.m_health; }
            set { this.m_health = value; }
        }

        private byte m_healthToa;

        /// <summary>
        /// Sets or gets the health's time of applicability
        /// </summary>
        public byte healthToa
        {
            get { return this.m_healthToa; }
            set { this.m_healthToa = value; }
        }

        private byte m_healthWeek;

        /// <summary>
        /// Sets or gets the health's week of applicability
        /// </summary>
        public byte healthWeek
        {
            get { return this.m_healthWeek; }
            set { this.m_healthWeek = value; }
        }

        /// <summary>
        /// Parses the fields of the message
        /// </summary>
        /// <returns>the position after the parsed fields</returns>
        internal override uint unpackData()
        {
            // Field order after the base fields is fixed: health week, health time of
            // applicability, 32 health bytes, then config week, config time of applicability, 32
            // config bytes, 68 bytes in all.
            uint dataPtr = base.unpackData();
            //fields
            m_healthWeek = this.data[dataPtr++];
            m_healthToa = this.data[dataPtr++];
            // The array is made only when null, so a later parse refills the same array, and a
            // caller holding the old reference sees the new values.
            if (m_health == null)
            {
                // A health or config array set from outside must hold at least 32 bytes, or the
                // copy loop throws IndexOutOfRangeException.
                m_health = new byte[32];
            }
            for (int i = 0; i < 32; i++)
            {
                // A message shorter than the base fields plus 68 bytes makes this read run past
                // the data and throw.
                m_health[i] = this.data[dataPtr++];
            }
            m_configWeek = this.data[dataPtr++];
            m_configToa = this.data[dataPtr++];
            if (m_config == null)
            {
                m_config = new byte[32];
            }
            for (int i = 0; i < 32; i++)
            {
                m_config[i] = this.data[dataPtr++];
            }

            // Returns the offset just past the config block, base offset plus 68, e.g. 10 gives
            // 78.
            return dataPtr;
        }

        /// <summary>
        /// Encoding is not supported for this message
        /// </summary>
        /// <returns>never returns</returns>
        internal override uint packData()
        {
            //if it is a ctcom message, it is not built for sending
            throw new System.InvalidOperationException(StringResources.CtcomSend);
        }
    }
}
