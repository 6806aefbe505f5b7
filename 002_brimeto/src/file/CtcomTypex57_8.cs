/*
 * Decodes a record that carries one numbered line of data for an id. unpackData continues at the
 * offset the base class returns, reading time of week, week, m_glnSVid, m_lineNumber and then 11
 * data bytes, and returns where it stopped. packData always throws, so the type is only filled
 * from bytes; the properties read or replace the decoded values directly.
 */
namespace brimeto.file
{
	using System;
	using System.Runtime.CompilerServices;

	public class CtcomTypex57_8 : CtcomTypex57
	{
		/// <summary>
		/// Sized 11 to match the count copied per call; the same array is reused and overwritten on
		/// each unpack rather than reallocated.
		/// </summary>
		private byte[] m_glnDataLine = new byte[11];

		private byte m_glnSVid;

		private uint m_gpsTimeOfWeek;

		private ushort m_gpsWeek;

		private byte m_lineNumber;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			uint offset = base.unpackData();
			m_gpsTimeOfWeek = u4tounsignedlong(data, offset);
			offset += 4u;
			m_gpsWeek = u2tounsignedint(data, offset);
			offset += 2u;
			m_glnSVid = data[offset++];
			m_lineNumber = data[offset++];
			for (int i = 0; i < 11; i++)
			{
				m_glnDataLine[i] = data[offset++];
			}
			// From base offset b this returns b+19: 4 bytes time of week, 2 bytes week, the id and
			// line-number bytes, then 11 data bytes.
			return offset;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			throw new InvalidOperationException((string)GetLocalizedString(m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		public byte[] glnDataLine
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_glnDataLine;
			}
			// Stores the given reference as is, so a later unpackData writes into the caller's
			// array and needs it to hold at least 11 bytes.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_glnDataLine = value;
			}
		}

		public byte glnSVid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_glnSVid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_glnSVid = value;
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

		public byte lineNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_lineNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_lineNumber = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLocalizedString(object a, object b)
		{
			return ((global::System.Resources.ResourceManager)a).GetString((string)b);
		}
	}
}
