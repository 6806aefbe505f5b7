/*
 * Decodes one fixed-layout binary record into typed values and can hand them on as a CdatType15,
 * but cannot encode them. unpackData lets the base class read its own leading part of the shared
 * data buffer. It then reads fourteen 8-byte floating values and nine single bytes from the offset
 * the base returns. Because ToDatType15 and the properties only read fields, they return zeros
 * until unpackData has run. packData always throws, so this type only goes from bytes to values.
 */
#pragma warning disable
using System;

namespace brimeto.file
{
	public class CtcomTypex55_3 : CtcomTypex55
	{
		/// <summary>
		/// The double fields are filled in wire order, not declaration order: alpha0 to alpha3,
		/// beta0 to beta3, a0, a1, tsub0T, deltaTsubLS, deltaTsubLSF, then ionoReportTime.
		/// </summary>
		double m_a0;

		double m_a1;

		double m_alpha0;

		double m_alpha1;

		double m_alpha2;

		double m_alpha3;

		double m_beta0;

		double m_beta1;

		double m_beta2;

		double m_beta3;

		/// <summary>
		/// Each byte field holds one raw byte from the record, so its value is 0 to 255 with no
		/// further scaling.
		/// </summary>
		byte m_daysn;

		double m_deltaTsubLS;

		double m_deltaTsubLSF;

		double m_ionoReportTime;

		/// <summary>
		/// The six reserved bytes are read so the offset moves past them, but ToDatType15 does not
		/// copy them; only this object keeps them.
		/// </summary>
		byte m_reserved1;

		byte m_reserved2;

		byte m_reserved3;

		byte m_reserved4;

		byte m_reserved5;

		byte m_reserved6;

		double m_tsub0T;

		byte m_weeknsubLSF;

		byte m_weeknsubT;

		/// <summary>
		/// Walks the buffer with one running offset, so the order of reads is the wire layout.
		/// Moving, adding or dropping a read shifts every later field and the returned end offset.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			// The base call must come first: it decodes the shared header and returns the offset
			// where this record's payload begins.
			uint offset = base.unpackData();
			// Each floating value takes 8 bytes and goes through fp8toIEEEfp rather than a direct
			// cast, so the offset is moved by hand after every call.
			m_alpha0 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_alpha1 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_alpha2 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_alpha3 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_beta0 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_beta1 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_beta2 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_beta3 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_a0 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_a1 = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_tsub0T = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_deltaTsubLS = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_deltaTsubLSF = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_ionoReportTime = fp8toIEEEfp(data, offset);
			offset += 8u;
			// The byte fields use post-increment, so each read consumes exactly one byte and no
			// separate offset step is needed.
			m_weeknsubT = data[offset++];
			m_weeknsubLSF = data[offset++];
			m_daysn = data[offset++];
			m_reserved1 = data[offset++];
			m_reserved2 = data[offset++];
			m_reserved3 = data[offset++];
			m_reserved4 = data[offset++];
			m_reserved5 = data[offset++];
			m_reserved6 = data[offset++];
			// The result is the offset just past this record: base offset plus 14 × 8 + 9 = 121
			// bytes. For example, if the base returns 16, the doubles span 16 to 127, the bytes
			// span 128 to 136, and 137 is returned.
			return offset;
		}

		/// <summary>
		/// Encoding is not supported. Any call throws InvalidOperationException with a message
		/// looked up through the shared resource manager m_LocRM, so callers must not treat this
		/// record as writable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			throw new System.InvalidOperationException(CtcomTypex55.m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
		}

		/// <summary>
		/// Builds a new CdatType15 on each call from the current field values. It should be called
		/// after unpackData, or after setting the properties. Later changes to this object do not
		/// reach a result that was already returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CdatType15 ToDatType15()
		{
			CdatType15 result = new CdatType15();
			result.alpha0 = m_alpha0;
			result.alpha1 = m_alpha1;
			result.alpha2 = m_alpha2;
			result.alpha3 = m_alpha3;
			result.beta0 = m_beta0;
			result.beta1 = m_beta1;
			result.beta2 = m_beta2;
			result.beta3 = m_beta3;
			// a1 is assigned before a0, but each line is an independent copy, so the order has no
			// effect.
			result.a1 = m_a1;
			result.a0 = m_a0;
			result.tsub0T = m_tsub0T;
			result.deltaTsubLS = m_deltaTsubLS;
			result.deltaTsubLSF = m_deltaTsubLSF;
			result.ionoReportTime = m_ionoReportTime;
			// Only the three meaningful byte fields are copied. The reserved bytes have no
			// counterpart in the result.
			result.weeknsubT = m_weeknsubT;
			result.weeknsubLSF = m_weeknsubLSF;
			result.daysn = m_daysn;
			return result;
		}

		/// <summary>
		/// Each property reads or writes its backing field directly, with no range check. A setter
		/// overrides the decoded value for later reads and later ToDatType15 calls. It cannot be
		/// written back to bytes, because packData throws.
		/// </summary>
		public double a0
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_a0;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_a0 = value;
			}
		}

		public double a1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_a1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_a1 = value;
			}
		}

		public double alpha0
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_alpha0;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_alpha0 = value;
			}
		}

		public double alpha1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_alpha1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_alpha1 = value;
			}
		}

		public double alpha2
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_alpha2;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_alpha2 = value;
			}
		}

		public double alpha3
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_alpha3;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_alpha3 = value;
			}
		}

		public double beta0
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_beta0;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_beta0 = value;
			}
		}

		public double beta1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_beta1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_beta1 = value;
			}
		}

		public double beta2
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_beta2;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_beta2 = value;
			}
		}

		public double beta3
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_beta3;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_beta3 = value;
			}
		}

		/// <summary>
		/// daysn is a byte, so values assigned here are limited to 0 to 255 by the type alone.
		/// </summary>
		public byte daysn
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_daysn;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_daysn = value;
			}
		}

		public double deltaTsubLS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_deltaTsubLS;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_deltaTsubLS = value;
			}
		}

		public double deltaTsubLSF
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_deltaTsubLSF;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_deltaTsubLSF = value;
			}
		}

		/// <summary>
		/// ionoReportTime is the last floating value in the layout, so it sits 104 bytes after the
		/// base offset.
		/// </summary>
		public double ionoReportTime
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_ionoReportTime;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_ionoReportTime = value;
			}
		}

		public double tsub0T
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_tsub0T;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_tsub0T = value;
			}
		}

		/// <summary>
		/// weeknsubLSF is the second byte after the floating values, at base offset plus 113.
		/// </summary>
		public byte weeknsubLSF
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_weeknsubLSF;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_weeknsubLSF = value;
			}
		}

		/// <summary>
		/// weeknsubT is the first byte after the fourteen floating values, at base offset plus 112.
		/// </summary>
		public byte weeknsubT
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_weeknsubT;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_weeknsubT = value;
			}
		}
	}
}
