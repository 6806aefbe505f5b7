/*
 * Decodes one variant of a binary message, type 0x57 version 1, into a position, velocity and
 * clock solution with a list of tracked satellites, and can copy that solution into a CdatType11.
 * unpackData first lets the base class consume its part of the shared data buffer and then reads
 * this variant's fields in a fixed order from the offset the base returns. The satellite count
 * read from the buffer sets the length of the two per-satellite byte arrays. Encoding is not
 * supported: packData always throws. The properties read and write the fields directly, with no
 * checks.
 */
using global::System;

namespace brimeto.file
{
	/// <summary>Ctcom Type 0x57 V1 Message</summary>
	public class CtcomTypex57_1 : CtcomTypex57
	{
		#region fields

		private double m_altitude;

		private double m_altitudeRate;

		/// <summary>
		/// m_channelNumber and m_prnID are parallel arrays indexed by satellite, so entry i of each
		/// describes the same satellite; unpackData sizes both to m_nSVs.
		/// </summary>
		private byte[] m_channelNumber;

		private double m_clockOffset;

		private double m_freqOffset;

		private uint m_gpsTimeOfWeek_ms;

		private double m_latitude;

		private double m_latitudeRate;

		private double m_longitude;

		private double m_longitudeRate;

		/// <summary>
		/// A single byte, so the count ranges from 0 to 255 and bounds both per-satellite arrays.
		/// </summary>
		private byte m_nSVs;

		private double m_pdop;

		private byte m_positionFlags;

		private byte[] m_prnID;

		#endregion

		#region methods

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			// The base call parses the common part of the message and returns the offset just past
			// it, called B below; every read here is relative to that offset.
			uint offset = base.unpackData();
			// Nine 8-byte values follow in this exact order and are each converted by fp8toIEEEfp,
			// so they occupy B to B+71; swapping any two reads would silently exchange quantities.
			m_latitude = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_longitude = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_altitude = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_clockOffset = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_freqOffset = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_pdop = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_latitudeRate = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_longitudeRate = fp8toIEEEfp(data, offset);
			offset += 8u;
			m_altitudeRate = fp8toIEEEfp(data, offset);
			offset += 8u;
			// The 4-byte time of week sits at B+72 and is kept as an unsigned value.
			m_gpsTimeOfWeek_ms = u4tounsignedlong(data, offset);
			offset += 4u;
			// The flags and count bytes use post-increment, so they are read from B+76 and B+77
			// and the offset ends at B+78.
			m_positionFlags = data[offset++];
			m_nSVs = data[offset++];

			// A count of zero yields empty arrays, and both loops are then skipped.
			m_channelNumber = new byte[m_nSVs];
			for (int i = 0; i < m_nSVs; i++)
			{
				m_channelNumber[i] = data[offset++];
			}

			// The PRN bytes come as a block after all the channel bytes rather than interleaved
			// with them, starting at B+78+nSVs.
			m_prnID = new byte[m_nSVs];
			for (int i = 0; i < m_nSVs; i++)
			{
				m_prnID[i] = data[offset++];
			}

			// The returned offset is B+78+2·nSVs, for example B+84 when three satellites are
			// reported, which tells a caller where the next data would start.
			return offset;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			// This variant can only be read, so any attempt to serialize it raises
			// InvalidOperationException with a localized message from the shared resource manager.
			throw new InvalidOperationException(CtcomTypex57.m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CdatType11 ToDatType11()
		{
			// A new CdatType11 is built on each call and the satellite bytes are copied element by
			// element, so later changes to this message's arrays do not reach the returned object.
			CdatType11 cdatType = new CdatType11();
			cdatType.latitude = m_latitude;
			cdatType.longitude = m_longitude;
			cdatType.altitude = m_altitude;
			cdatType.clockOffset = m_clockOffset;
			cdatType.freqOffset = m_freqOffset;
			cdatType.pdop = m_pdop;
			// The three rate fields are given the names latDot, lonDot and altDot in the target
			// type.
			cdatType.latDot = m_latitudeRate;
			cdatType.lonDot = m_longitudeRate;
			cdatType.altDot = m_altitudeRate;
			// Convert.ToInt32 on a uint throws OverflowException when the time exceeds
			// Int32.MaxValue, so the conversion succeeds only for values up to that limit.
			cdatType.posTimeTag = Convert.ToInt32(m_gpsTimeOfWeek_ms);
			cdatType.posOldNew = m_positionFlags;
			cdatType.nSVs = m_nSVs;

			// Only chanID's length is compared, and prn is replaced together with it, so both end
			// up sized nSVs whenever a resize happens.
			if (cdatType.chanID.Length != m_nSVs)
			{
				cdatType.chanID = new byte[m_nSVs];
				cdatType.prn = new byte[m_nSVs];
			}

			// The copy loop indexes both source arrays by nSVs, so channelNumber and prnID must
			// each hold at least nSVs entries. This holds after unpackData, but it may not hold
			// after the setters assign arrays independently.
			for (int i = 0; i < m_nSVs; i++)
			{
				cdatType.chanID[i] = m_channelNumber[i];
				cdatType.prn[i] = m_prnID[i];
			}

			return cdatType;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Adds nothing to the base text, so the per-satellite data and the solution values do
			// not appear in the string.
			return base.ToString();
		}
		#endregion

		#region properties

		public double altitude
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_altitude;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_altitude = value;
			}
		}

		public double altitudeRate
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_altitudeRate;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_altitudeRate = value;
			}
		}

		/// <summary>
		/// The setter stores the given reference as is, without copying it or checking its length
		/// against nSVs.
		/// </summary>
		public byte[] channelNumber
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_channelNumber;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_channelNumber = value;
			}
		}

		public double clockOffset
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_clockOffset;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_clockOffset = value;
			}
		}

		public double freqOffset
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_freqOffset;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_freqOffset = value;
			}
		}

		/// <summary>
		/// Milliseconds held as unsigned, unlike the signed posTimeTag it is converted to in
		/// ToDatType11.
		/// </summary>
		public uint gpsTimeOfWeek_ms
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_gpsTimeOfWeek_ms;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_gpsTimeOfWeek_ms = value;
			}
		}

		public double latitude
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_latitude;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_latitude = value;
			}
		}

		public double latitudeRate
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_latitudeRate;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_latitudeRate = value;
			}
		}

		public double longitude
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_longitude;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_longitude = value;
			}
		}

		public double longitudeRate
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_longitudeRate;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_longitudeRate = value;
			}
		}

		/// <summary>
		/// Changing the count does not resize channelNumber or prnID, and ToDatType11 uses this
		/// value as its loop bound.
		/// </summary>
		public byte nSVs
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_nSVs;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_nSVs = value;
			}
		}

		public double pdop
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_pdop;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_pdop = value;
			}
		}

		public byte positionFlags
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_positionFlags;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_positionFlags = value;
			}
		}

		public byte[] prnID
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_prnID;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_prnID = value;
			}
		}

		#endregion
	}
}
