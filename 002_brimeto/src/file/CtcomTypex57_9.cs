/*
 * Decodes a record whose payload length varies. unpackData reads time of week, week, m_galSVid and
 * m_galSVflags after the base class's part of data, then uses the flags and the id to decide how
 * many payload bytes to copy into m_galData. The returned offset therefore depends on the payload.
 * packData always throws.
 */
namespace brimeto.file
{
	using System;
	using System.Runtime.CompilerServices;

	public class CtcomTypex57_9 : CtcomTypex57
	{
		/// <summary>
		/// Sized 31, the longest payload unpackData copies; shorter payloads overwrite only the
		/// first 15 or 30 bytes and leave the rest from any earlier unpack.
		/// </summary>
		private byte[] m_galData = new byte[31];

		private byte m_galSVflags;

		private byte m_galSVid;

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
			m_galSVid = data[offset++];
			m_galSVflags = data[offset++];
			// Only the low four bits of the flags byte pick the length. Values 1 and 3 give 31
			// bytes whatever the id; otherwise an id of 51 or more gives 15, and a lower id gives
			// 30. For example, flags 0x23 gives 31, id 52 with flags 0x02 gives 15, and id 10 with
			// flags 0x00 gives 30.
			int dataType = m_galSVflags & 0xF;
			bool longData = dataType == 1 || dataType == 3;
			int length;
			if (m_galSVid >= 51)
			{
				length = longData ? 31 : 15;
			}
			else
			{
				length = longData ? 31 : 30;
			}
			for (int i = 0; i < length; i++)
			{
				m_galData[i] = data[offset++];
			}
			// Returns b+8 plus the chosen length, for example b+23 in the 15-byte case, so the
			// next reader starts right after the variable payload.
			return offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			throw new InvalidOperationException((string)GetLocalizedString(m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		public byte[] galData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_galData;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_galData = value;
			}
		}

		public byte galSVflags
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_galSVflags;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_galSVflags = value;
			}
		}

		public byte galSVid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_galSVid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_galSVid = value;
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
