/*
 * Decodes a fixed-layout binary record on top of the fields that the CtcomTypex57 base reads: a
 * GPS time stamp, a satellite number and a 28-byte raw message. unpackData resumes at the offset
 * the base returns and hands back the offset just past its own bytes, so reads can be chained.
 * packData does not encode.
 */
#pragma warning disable 1591
namespace brimeto.file
{
    using System.Runtime.CompilerServices;

    public class CtcomTypex57_4 : CtcomTypex57
    {
        private uint m_gpsTimeOfWeek;
        private ushort m_gpsWeek;
        private byte[] m_rawWAASMessage = new byte[28];
        private byte m_waasSVprn;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override uint unpackData()
        {
            // After the base fields, this record takes 35 bytes (4 + 2 + 1 + 28), so a base offset
            // of 10 returns 45. Data shorter than that end throws IndexOutOfRangeException.
            var offset = base.unpackData();
            m_gpsTimeOfWeek = u4tounsignedlong(data, offset);
            offset += 4;
            m_gpsWeek = u2tounsignedint(data, offset);
            offset += 2;
            m_waasSVprn = data[offset++];
            // The loop fills the 28-byte m_rawWAASMessage in place.
            for (var tmpIndex = 0; tmpIndex < 28; tmpIndex++)
            {
                m_rawWAASMessage[tmpIndex] = data[offset++];
            }

            return offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override uint packData()
        {
            // Encoding is unsupported: the call always throws, with a message looked up through
            // the base class's resource manager.
            throw new System.InvalidOperationException(
                (string) GetResourceString(CtcomTypex57.m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return base.ToString();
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

        /// <summary>
        /// The getter returns the same array that unpackData overwrites, so a held reference sees
        /// later decodes. Assigning an array shorter than 28 makes the next unpackData throw.
        /// </summary>
        public byte[] rawWAASMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.m_rawWAASMessage; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this.m_rawWAASMessage = value; }
        }

        public byte waasSVprn
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this.m_waasSVprn; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this.m_waasSVprn = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object a, object b)
        {
            return ((System.Resources.ResourceManager) a).GetString((string) b);
        }
    }
}
