/*
 * Reads three consecutive 2-byte unsigned values after the base class's portion of data and stores
 * them in m_rxType, m_rxFWversion and m_rxFWreference in that order. unpackData returns the offset
 * after them. packData throws, so the record is read-only in byte form.
 */
namespace brimeto.file
{
	using System;
	using System.Runtime.CompilerServices;

	public class CtcomTypex57_12 : CtcomTypex57
	{
		private ushort m_rxFWreference;

		private ushort m_rxFWversion;

		private ushort m_rxType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			uint offset = base.unpackData();
			m_rxType = u2tounsignedint(data, offset);
			offset += 2u;
			m_rxFWversion = u2tounsignedint(data, offset);
			offset += 2u;
			m_rxFWreference = u2tounsignedint(data, offset);
			// The last increment is folded into the return: from base offset b the values sit at
			// b, b+2 and b+4, and b+6 is returned.
			return offset + 2u;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			throw new InvalidOperationException((string)GetLocalizedString(m_LocRM, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		public ushort rxFWreference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_rxFWreference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_rxFWreference = value;
			}
		}

		public ushort rxFWversion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_rxFWversion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_rxFWversion = value;
			}
		}

		public ushort rxType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_rxType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_rxType = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLocalizedString(object a, object b)
		{
			// Throws InvalidCastException if a is not a ResourceManager or b is not a string;
			// GetString returns null when no resource has that name.
			return ((global::System.Resources.ResourceManager)a).GetString((string)b);
		}
	}
}
