/*
 * Decodes a fixed-layout binary record after the fields the CtcomTypex57 base reads: a GPS time
 * stamp, a satellite number, a flag byte and a 38-byte raw GPS message. unpackData resumes at the
 * base's end offset and returns the offset past its own bytes. packData does not encode, and
 * ToDatType26 copies whatever the last decode or the setters stored into a new CdatType26.
 */
#pragma warning disable 1591
namespace brimeto.file
{
    using System.Runtime.CompilerServices;

    public class CtcomTypex57_5 : CtcomTypex57
    {
        private byte m_flags2;
        private uint m_gpsTimeOfWeek;
        private ushort m_gpsWeek;
        private byte m_prn;
        private byte[] m_rawGPSMessage = new byte[38];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override uint unpackData()
        {
            // After the base fields, this record takes 46 bytes (4 + 2 + 1 + 1 + 38), so a base
            // offset of 10 yields 56. Data shorter than that throws IndexOutOfRangeException.
            var endIndex = base.unpackData();
            m_gpsTimeOfWeek = u4tounsignedlong(data, endIndex);
            endIndex += 4;
            m_gpsWeek = u2tounsignedint(data, endIndex);
            endIndex += 2;
            m_prn = data[endIndex++];
            m_flags2 = data[endIndex++];
            // The loop fills the 38-byte m_rawGPSMessage in place.
            for (var index = 0; index < 38; index++)
            {
                m_rawGPSMessage[index] = data[endIndex++];
            }

            return endIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override uint packData()
        {
            // Always throws, with the message taken from the base class's resource manager.
            throw new System.InvalidOperationException(
                (string) GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CdatType26 ToDatType26()
        {
            var integer = new CdatType26();
            integer.gpsTimeOfWeek = m_gpsTimeOfWeek;
            integer.gpsWeek = m_gpsWeek;
            integer.prn = m_prn;
            // Bytes go one by one into the array the new object already exposes rather than
            // replacing it with m_rawGPSMessage, so that array must hold at least 38 entries.
            for (var index = 0; index < 38; index++)
            {
                integer.rawGPSMessage[index] = m_rawGPSMessage[index];
            }

            return integer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return base.ToString();
        }

        public byte flags2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_flags2; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_flags2 = value; }
        }

        public uint gpsTimeOfWeek
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.m_gpsTimeOfWeek; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this.m_gpsTimeOfWeek = value; }
        }

        public ushort gpsWeek
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.m_gpsWeek; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this.m_gpsWeek = value; }
        }

        public byte prn
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.m_prn; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this.m_prn = value; }
        }

        /// <summary>
        /// The getter returns the live array that unpackData fills. A replacement shorter than 38
        /// makes both unpackData and ToDatType26 throw IndexOutOfRangeException.
        /// </summary>
        public byte[] rawGPSMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.m_rawGPSMessage; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this.m_rawGPSMessage = value; }
        }

        /// <summary>
        /// Casts its arguments, so anything other than a ResourceManager and a string key throws
        /// InvalidCastException. A key the manager lacks yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object a, object b)
        {
            return ((System.Resources.ResourceManager) a).GetString((string) b);
        }
    }
}
