/*
 * Holds one record of per-satellite parameters: unpackData fills the private fields from the
 * inherited data buffer, starting where the base class header ends, and ToDatType28_11 copies them
 * into a new CdatType28_11. The public properties are plain get/set pairs with no checks, so
 * callers may also set or overwrite any field directly. packData always throws, so this record can
 * be read from bytes but not written back to them. ToDatType28_11 copies whatever the fields hold,
 * which is default zeros if unpackData has not run.
 */
using System;

namespace brimeto.file
{
	public class CtcomTypex55_21 : CtcomTypex55
	{
		private double m_af0;

		private double m_af1;

		private double m_af2;

		private double m_cic;

		private double m_cis;

		private double m_crc;

		private double m_crs;

		private double m_cuc;

		private double m_cus;

		private double m_deltan;

		private double m_eccent;

		/// <summary>
		/// Read as a signed 4-byte value, unlike the unsigned time fields.
		/// </summary>
		private int m_flags;

		private double m_idot;

		private ushort m_iodc;

		private byte m_iode;

		private double m_isub0;

		private double m_msub0;

		private double m_omega;

		private double m_omegadot;

		private double m_omegasub0;

		/// <summary>
		/// Read from the payload and passed on unchanged; no code here interprets it.
		/// </summary>
		private byte m_reserved;

		private byte m_satelliteID;

		/// <summary>
		/// unpackData never sets this, so it keeps whatever was assigned through the property, or
		/// zero.
		/// </summary>
		private byte m_source;

		private double m_sqrta;

		/// <summary>
		/// Neither unpackData nor ToDatType28_11 reads or writes this field; the conversion writes
		/// the literal 11 instead.
		/// </summary>
		private byte m_subType;

		private double m_tgd1;

		private uint m_toc;

		private uint m_toe;

		private uint m_tow;

		private ushort m_week;

		public double af0
		{
			get
			{
				return m_af0;
			}
			set
			{
				m_af0 = value;
			}
		}

		public double af1
		{
			get
			{
				return m_af1;
			}
			set
			{
				m_af1 = value;
			}
		}

		public double af2
		{
			get
			{
				return m_af2;
			}
			set
			{
				m_af2 = value;
			}
		}

		public double cic
		{
			get
			{
				return m_cic;
			}
			set
			{
				m_cic = value;
			}
		}

		public double cis
		{
			get
			{
				return m_cis;
			}
			set
			{
				m_cis = value;
			}
		}

		public double crc
		{
			get
			{
				return m_crc;
			}
			set
			{
				m_crc = value;
			}
		}

		public double crs
		{
			get
			{
				return m_crs;
			}
			set
			{
				m_crs = value;
			}
		}

		public double cuc
		{
			get
			{
				return m_cuc;
			}
			set
			{
				m_cuc = value;
			}
		}

		public double cus
		{
			get
			{
				return m_cus;
			}
			set
			{
				m_cus = value;
			}
		}

		public double deltan
		{
			get
			{
				return m_deltan;
			}
			set
			{
				m_deltan = value;
			}
		}

		public double eccent
		{
			get
			{
				return m_eccent;
			}
			set
			{
				m_eccent = value;
			}
		}

		public int flags
		{
			get
			{
				return m_flags;
			}
			set
			{
				m_flags = value;
			}
		}

		public double idot
		{
			get
			{
				return m_idot;
			}
			set
			{
				m_idot = value;
			}
		}

		public ushort iodc
		{
			get
			{
				return m_iodc;
			}
			set
			{
				m_iodc = value;
			}
		}

		public byte iode
		{
			get
			{
				return m_iode;
			}
			set
			{
				m_iode = value;
			}
		}

		public double isub0
		{
			get
			{
				return m_isub0;
			}
			set
			{
				m_isub0 = value;
			}
		}

		public double msub0
		{
			get
			{
				return m_msub0;
			}
			set
			{
				m_msub0 = value;
			}
		}

		public double omega
		{
			get
			{
				return m_omega;
			}
			set
			{
				m_omega = value;
			}
		}

		public double omegadot
		{
			get
			{
				return m_omegadot;
			}
			set
			{
				m_omegadot = value;
			}
		}

		public double omegasub0
		{
			get
			{
				return m_omegasub0;
			}
			set
			{
				m_omegasub0 = value;
			}
		}

		public byte reserved
		{
			get
			{
				return m_reserved;
			}
			set
			{
				m_reserved = value;
			}
		}

		public byte satelliteID
		{
			get
			{
				return m_satelliteID;
			}
			set
			{
				m_satelliteID = value;
			}
		}

		public byte source
		{
			get
			{
				return m_source;
			}
			set
			{
				m_source = value;
			}
		}

		public double sqrta
		{
			get
			{
				return m_sqrta;
			}
			set
			{
				m_sqrta = value;
			}
		}

		public byte subType
		{
			get
			{
				return m_subType;
			}
			set
			{
				m_subType = value;
			}
		}

		public double tgd1
		{
			get
			{
				return m_tgd1;
			}
			set
			{
				m_tgd1 = value;
			}
		}

		public uint toc
		{
			get
			{
				return m_toc;
			}
			set
			{
				m_toc = value;
			}
		}

		public uint toe
		{
			get
			{
				return m_toe;
			}
			set
			{
				m_toe = value;
			}
		}

		public uint tow
		{
			get
			{
				return m_tow;
			}
			set
			{
				m_tow = value;
			}
		}

		public ushort week
		{
			get
			{
				return m_week;
			}
			set
			{
				m_week = value;
			}
		}

		/// <summary>
		/// Reads fields in a fixed order from the offset returned by the base class: two 2-byte
		/// values, two single bytes, three 4-byte times, nineteen 8-byte doubles and a 4-byte flags
		/// word, 174 bytes in all. For example, if the base returns 8, week is at 8, tow at 14,
		/// tgd1 at 26, flags at 178, and the method returns 182. Reordering any line shifts every
		/// later field.
		/// </summary>
		internal override uint unpackData()
		{
			uint result = base.unpackData();
			// The satellite ID comes from the inherited prn, not from the payload bytes.
			m_satelliteID = prn;
			m_week = u2tounsignedint(data, result);
			result += 2u;
			m_iodc = u2tounsignedint(data, result);
			result += 2u;
			// The post-increment reads the byte at the current offset and then advances by one, so
			// no separate += is needed for these two single-byte fields.
			m_reserved = data[result++];
			m_iode = data[result++];
			m_tow = u4tounsignedlong(data, result);
			result += 4u;
			m_toc = u4tounsignedlong(data, result);
			result += 4u;
			m_toe = u4tounsignedlong(data, result);
			result += 4u;
			// Nineteen consecutive 8-byte doubles start here; each read is followed by an 8-byte
			// advance.
			m_tgd1 = fp8toIEEEfp(data, result);
			result += 8u;
			m_af2 = fp8toIEEEfp(data, result);
			result += 8u;
			m_af1 = fp8toIEEEfp(data, result);
			result += 8u;
			m_af0 = fp8toIEEEfp(data, result);
			result += 8u;
			m_crs = fp8toIEEEfp(data, result);
			result += 8u;
			m_deltan = fp8toIEEEfp(data, result);
			result += 8u;
			m_msub0 = fp8toIEEEfp(data, result);
			result += 8u;
			m_cuc = fp8toIEEEfp(data, result);
			result += 8u;
			m_eccent = fp8toIEEEfp(data, result);
			result += 8u;
			m_cus = fp8toIEEEfp(data, result);
			result += 8u;
			m_sqrta = fp8toIEEEfp(data, result);
			result += 8u;
			m_cic = fp8toIEEEfp(data, result);
			result += 8u;
			m_omegasub0 = fp8toIEEEfp(data, result);
			result += 8u;
			m_cis = fp8toIEEEfp(data, result);
			result += 8u;
			m_isub0 = fp8toIEEEfp(data, result);
			result += 8u;
			m_crc = fp8toIEEEfp(data, result);
			result += 8u;
			m_omega = fp8toIEEEfp(data, result);
			result += 8u;
			m_omegadot = fp8toIEEEfp(data, result);
			result += 8u;
			m_idot = fp8toIEEEfp(data, result);
			result += 8u;
			m_flags = u4tosignedlong(data, result);
			// Returns the offset just past the flags word, so a caller can continue reading after
			// this record.
			return result + 4u;
		}

		internal override uint packData()
		{
			// Always throws, so this type cannot be written back to bytes; the message text is
			// looked up through the resource manager.
			throw new InvalidOperationException(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
		}

		/// <summary>
		/// Builds a new object on every call, so later changes to this record do not reach earlier
		/// results. subType is set to 11 instead of being copied from m_subType. source is copied
		/// even though unpackData never fills it.
		/// </summary>
		public CdatType28_11 ToDatType28_11()
		{
			CdatType28_11 result = new CdatType28_11();
			result.subType = 11;
			result.satelliteID = m_satelliteID;
			result.source = m_source;
			result.week = m_week;
			result.iodc = m_iodc;
			result.reserved = m_reserved;
			result.iode = m_iode;
			result.tow = m_tow;
			result.toc = m_toc;
			result.toe = m_toe;
			result.tgd1 = m_tgd1;
			result.af2 = m_af2;
			result.af1 = m_af1;
			result.af0 = m_af0;
			result.crs = m_crs;
			result.deltan = m_deltan;
			result.msub0 = m_msub0;
			result.cuc = m_cuc;
			result.eccent = m_eccent;
			result.cus = m_cus;
			result.sqrta = m_sqrta;
			result.cic = m_cic;
			result.omegasub0 = m_omegasub0;
			result.cis = m_cis;
			result.isub0 = m_isub0;
			result.crc = m_crc;
			result.omega = m_omega;
			result.omegadot = m_omegadot;
			result.idot = m_idot;
			result.flags = m_flags;
			return result;
		}
	}
}
