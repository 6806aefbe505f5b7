/*
 * Decodes a record laid out like the other fixed-payload types. After base.unpackData returns its
 * end offset, unpackData reads time of week (4 bytes), week (2 bytes), m_qzssSVid, m_qzssSVflags
 * and 38 data bytes in that order, and returns the offset after the last byte. Building the record
 * back into bytes is not supported.
 */
namespace brimeto.file
{
	using System;
	using System.Runtime.CompilerServices;

	public class CtcomTypex57_11 : CtcomTypex57
	{
		private uint m_gpsTimeOfWeek;

		private ushort m_gpsWeek;

		private byte[] m_qzssData = new byte[38];

		private byte m_qzssSVflags;

		private byte m_qzssSVid;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			uint offset = base.unpackData();
			m_gpsTimeOfWeek = u4tounsignedlong(data, offset);
			offset += 4u;
			m_gpsWeek = u2tounsignedint(data, offset);
			offset += 2u;
			m_qzssSVid = data[offset++];
			m_qzssSVflags = data[offset++];
			// Exactly 38 bytes are copied whatever the array's current length, so an array shorter
			// than 38 assigned through qzssData makes this loop throw IndexOutOfRangeException.
			for (int i = 0; i < 38; i++)
			{
				m_qzssData[i] = data[offset++];
			}
			return offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			// Always throws, with message text looked up in m_LocRM through GetLocalizedString, so
			// this type cannot be serialized back.
			throw new InvalidOperationException((string)GetLocalizedString(m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		public uint gpsTimeOfWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_gpsTimeOfWeek;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_gpsTimeOfWeek = value;
			}
		}

		public ushort gpsWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_gpsWeek;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_gpsWeek = value;
			}
		}

		public byte[] qzssData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_qzssData;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_qzssData = value;
			}
		}

		public byte qzssSVflags
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_qzssSVflags;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_qzssSVflags = value;
			}
		}

		public byte qzssSVid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_qzssSVid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_qzssSVid = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLocalizedString(object a, object b)
		{
			return ((global::System.Resources.ResourceManager)a).GetString((string)b);
		}
	}
}
