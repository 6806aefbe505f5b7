/*
 * Decodes one fixed-layout record into typed fields. unpackData lets the base class read its part
 * of data first, then reads a 4-byte time of week, a 2-byte week, an id byte, a flags byte and 38
 * payload bytes, and returns the offset just past them. The record can only be read, since
 * packData always throws. The properties expose the decoded values, and unpackData copies into
 * whatever array m_bdsData holds at the time.
 */
namespace brimeto.file
{
	using System;
	using System.Runtime.CompilerServices;

	public class CtcomTypex57_10 : CtcomTypex57
	{
		/// <summary>
		/// Allocated at 38 bytes to match the fixed payload length copied in unpackData; the getter
		/// hands out this same array, so a caller's changes to it show up here.
		/// </summary>
		private byte[] m_bdsData = new byte[38];

		private byte m_bdsSVflags;

		private byte m_bdsSVid;

		private uint m_gpsTimeOfWeek;

		private ushort m_gpsWeek;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			uint offset = base.unpackData();
			m_gpsTimeOfWeek = u4tounsignedlong(data, offset);
			offset += 4u;
			m_gpsWeek = u2tounsignedint(data, offset);
			offset += 2u;
			m_bdsSVid = data[offset++];
			m_bdsSVflags = data[offset++];
			for (int i = 0; i < 38; i++)
			{
				m_bdsData[i] = data[offset++];
			}
			// With base offset b the fields fill b through b+45, so b+46 is returned for whatever
			// reads next.
			return offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			throw new InvalidOperationException((string)GetLocalizedString(m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		public byte[] bdsData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_bdsData;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_bdsData = value;
			}
		}

		public byte bdsSVflags
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_bdsSVflags;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_bdsSVflags = value;
			}
		}

		public byte bdsSVid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_bdsSVid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_bdsSVid = value;
			}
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLocalizedString(object a, object b)
		{
			return ((global::System.Resources.ResourceManager)a).GetString((string)b);
		}
	}
}
