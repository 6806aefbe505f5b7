namespace brimeto.rinex
{
    /// <summary>
    /// Maps a signal to noise value onto the RINEX signal strength scale 1 to 9: the minimum value
    /// gives 1, the threshold of a good signal gives 5 and the maximum gives 9, linear in between.
    /// </summary>
    public class CsignalMap
    {
        private bool m_enabled;
        private int m_minimum;
        private int m_threshold;
        private int m_maximum;

        public CsignalMap(bool enabled, int minimum, int threshold, int maximum)
        {
            m_enabled = enabled;
            m_minimum = minimum;
            m_threshold = threshold;
            m_maximum = maximum;
        }

        /// <summary>
        /// Returns the signal strength 1 to 9, or 0 (unknown) when the map is off or there is no
        /// signal.
        /// </summary>
        public ushort mapSNR(double snr)
        {
            if (!m_enabled || snr <= 0d)
                return 0;
            if (snr <= m_minimum)
                return 1;
            if (snr >= m_maximum)
                return 9;
            if (snr < m_threshold)
                return (ushort)(1 + (int)(4d * (snr - m_minimum) / (m_threshold - m_minimum)));
            return (ushort)(5 + (int)(4d * (snr - m_threshold) / (m_maximum - m_threshold)));
        }
    }
}
