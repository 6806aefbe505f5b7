/*
 * Decodes a binary record that holds a receiver time tag, a clock offset and a count of
 * per-satellite measurement blocks, and converts the result into a CdatType17. unpackData reads
 * the common header through the base class and stops early on a partial set. Otherwise it reads
 * the two times and the block count, derives a GPS-side time and a clock rollover value, and
 * passes each block its layout flags before the block decodes itself from a shared running offset.
 * Each block returns the offset just past what it read, so the blocks are chained in order.
 * Encoding is not supported, because both encodeData and packData throw.
 */
using System;

namespace brimeto.file
{
	public class CtcomTypex57_0 : CtcomTypex57
	{
		/// <summary>
		/// Holds one satellite's measurement and decodes it from a byte buffer. conciseFormat and
		/// haveRealtimeData must be set before decodeData, because they decide which fields are
		/// present and how wide each one is.
		/// </summary>
		public class Cx57_0block : CbyteBasher
		{
			private ushort m_azimuthDeg;

			/// <summary>
			/// Chooses between the concise and expanded layouts in decodeData. The owning record
			/// sets it from bit 0 of its flags.
			/// </summary>
			private bool m_conciseFormat;

			private double m_dopplerL1;

			private double m_dopplerL2;

			private short m_elevationDeg;

			/// <summary>
			/// Bit 0 marks L2 data as present and bit 0x20 marks the L2 code difference as valid,
			/// and both layouts test these bits.
			/// </summary>
			private byte m_flags1;

			private byte m_flags2;

			/// <summary>
			/// Only the expanded layout carries this byte, and the concise decoder sets it to zero.
			/// </summary>
			private byte m_flagStatus;

			private bool m_haveL2Data;

			/// <summary>
			/// The owning record sets this from bit 1 of its flags. It adds the IODE and the two
			/// slip counters, and in the expanded layout it also adds a reserved byte and an L2
			/// Doppler.
			/// </summary>
			private bool m_haveRealtimeData;

			private byte m_iode;

			/// <summary>
			/// Only the expanded layout reads this from the buffer, and the concise decoder sets it
			/// to zero.
			/// </summary>
			private double m_lidcpr;

			private double m_pCodeL2minusCcodeL1;

			private double m_phaseL1;

			private double m_phaseL2;

			private byte m_prn;

			private double m_pseudorange;

			private byte m_reserved;

			private byte m_slipCounterL1;

			private byte m_slipCounterL2;

			private double m_snCountsL1;

			private double m_snCountsL2;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private uint decodeConcise(byte[] a, uint b)
			{
				m_prn = a[b++];
				m_flags1 = a[b++];
				m_flags2 = a[b++];
				// The concise layout has no status byte, so a value left from an earlier expanded
				// decode of this reused object is cleared.
				m_flagStatus = 0;
				m_haveL2Data = (m_flags1 & 1) != 0;
				// The elevation is a single unsigned byte here, so only 0 to 255 can come out,
				// unlike the signed two-byte field in the expanded layout.
				m_elevationDeg = Convert.ToInt16(a[b++]);
				m_azimuthDeg = u2tounsignedint(a, b);
				b += 2u;
				// The signal count is stored in quarter units, so a byte of 180 gives 45.0.
				m_snCountsL1 = u1toIEEEfp(a, b++) / (double)4;
				m_pseudorange = fp8toIEEEfp(a, b);
				b += 8u;
				m_phaseL1 = fp8toIEEEfp(a, b);
				b += 8u;
				// Doppler is four bytes wide in this layout, against eight in the expanded one.
				m_dopplerL1 = fp4toIEEEfp(a, b);
				b += 4u;
				m_lidcpr = 0.0;
				if (m_haveL2Data)
				{
					m_snCountsL2 = u1toIEEEfp(a, b++) / (double)4;
					m_phaseL2 = fp8toIEEEfp(a, b);
					b += 8u;
					// The four-byte slot for the code difference is present whenever L2 data is,
					// so the offset moves past it even when bit 0x20 is clear and the value is
					// zeroed.
					if ((m_flags1 & 0x20) != 0)
					{
						m_pCodeL2minusCcodeL1 = fp4toIEEEfp(a, b);
					}
					else
					{
						m_pCodeL2minusCcodeL1 = 0.0;
					}
					b += 4u;
				}
				else
				{
					// Fields absent from the buffer are zeroed so that values from an earlier
					// decode of this reused block do not linger.
					m_snCountsL2 = 0.0;
					m_phaseL2 = 0.0;
					m_pCodeL2minusCcodeL1 = 0.0;
				}
				if (m_haveRealtimeData)
				{
					m_iode = a[b++];
					m_slipCounterL1 = a[b++];
					m_slipCounterL2 = a[b++];
				}
				else
				{
					m_iode = 0;
					m_slipCounterL1 = 0;
					m_slipCounterL2 = 0;
				}
				// The concise layout never carries the reserved byte or the L2 Doppler.
				m_reserved = 0;
				m_dopplerL2 = 0.0;
				return b;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public uint decodeData(byte[] data, uint offset)
			{
				if (!conciseFormat)
				{
					return decodeExpanded(data, offset);
				}
				return decodeConcise(data, offset);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private uint decodeExpanded(byte[] a, uint b)
			{
				m_prn = a[b++];
				m_flags1 = a[b++];
				m_flags2 = a[b++];
				m_flagStatus = a[b++];
				m_haveL2Data = (m_flags1 & 1) != 0;
				m_elevationDeg = u2tosignedint(a, b);
				b += 2u;
				m_azimuthDeg = u2tounsignedint(a, b);
				b += 2u;
				m_snCountsL1 = fp8toIEEEfp(a, b);
				b += 8u;
				m_pseudorange = fp8toIEEEfp(a, b);
				b += 8u;
				m_phaseL1 = fp8toIEEEfp(a, b);
				b += 8u;
				m_dopplerL1 = fp8toIEEEfp(a, b);
				b += 8u;
				m_lidcpr = fp8toIEEEfp(a, b);
				b += 8u;
				if (m_haveL2Data)
				{
					m_snCountsL2 = fp8toIEEEfp(a, b);
					b += 8u;
					m_phaseL2 = fp8toIEEEfp(a, b);
					b += 8u;
					// As in the concise layout, the 8-byte slot is skipped even when bit 0x20 is
					// clear.
					if ((m_flags1 & 0x20) != 0)
					{
						m_pCodeL2minusCcodeL1 = fp8toIEEEfp(a, b);
					}
					else
					{
						m_pCodeL2minusCcodeL1 = 0.0;
					}
					b += 8u;
				}
				else
				{
					m_snCountsL2 = 0.0;
					m_phaseL2 = 0.0;
					m_pCodeL2minusCcodeL1 = 0.0;
				}
				// Realtime data here is 12 bytes: the IODE, two slip counters, a reserved byte and
				// an 8-byte L2 Doppler.
				if (m_haveRealtimeData)
				{
					m_iode = a[b++];
					m_slipCounterL1 = a[b++];
					m_slipCounterL2 = a[b++];
					m_reserved = a[b++];
					m_dopplerL2 = fp8toIEEEfp(a, b);
					b += 8u;
				}
				else
				{
					m_iode = 0;
					m_slipCounterL1 = 0;
					m_slipCounterL2 = 0;
					m_reserved = 0;
					m_dopplerL2 = 0.0;
				}
				return b;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public uint encodeData(byte[] data, uint offset)
			{
				CtcomTypex57.m_LocRM = new global::System.Resources.ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", global::System.Reflection.Assembly.GetExecutingAssembly());
				throw new InvalidOperationException(CtcomTypex57.m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
			}

			public ushort azimuthDeg
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_azimuthDeg;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_azimuthDeg = value;
				}
			}

			public bool conciseFormat
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_conciseFormat;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_conciseFormat = value;
				}
			}

			public double dopplerL1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_dopplerL1;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_dopplerL1 = value;
				}
			}

			/// <summary>
			/// The buffer supplies this only in an expanded decode with realtime data. In every
			/// other case the decoder sets it to 0.
			/// </summary>
			public double dopplerL2
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_dopplerL2;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_dopplerL2 = value;
				}
			}

			public short elevationDeg
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_elevationDeg;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_elevationDeg = value;
				}
			}

			public byte flags1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_flags1;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_flags1 = value;
				}
			}

			public byte flags2
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_flags2;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_flags2 = value;
				}
			}

			public byte flagStatus
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_flagStatus;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_flagStatus = value;
				}
			}

			public bool haveL2Data
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_haveL2Data;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_haveL2Data = value;
				}
			}

			public bool haveRealtimeData
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_haveRealtimeData;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_haveRealtimeData = value;
				}
			}

			public byte iode
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_iode;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_iode = value;
				}
			}

			public double lidcpr
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_lidcpr;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_lidcpr = value;
				}
			}

			/// <summary>
			/// This is zero whenever bit 0 or bit 0x20 of flags1 was clear at decode time.
			/// </summary>
			public double pCodeL2minusCcodeL1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_pCodeL2minusCcodeL1;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_pCodeL2minusCcodeL1 = value;
				}
			}

			public double phaseL1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_phaseL1;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_phaseL1 = value;
				}
			}

			public double phaseL2
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_phaseL2;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_phaseL2 = value;
				}
			}

			public byte prn
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_prn;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_prn = value;
				}
			}

			public double pseudorange
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_pseudorange;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_pseudorange = value;
				}
			}

			public byte slipCounterL1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_slipCounterL1;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_slipCounterL1 = value;
				}
			}

			public byte slipCounterL2
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_slipCounterL2;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_slipCounterL2 = value;
				}
			}

			public double snCountsL1
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_snCountsL1;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_snCountsL1 = value;
				}
			}

			public double snCountsL2
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return m_snCountsL2;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					m_snCountsL2 = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public Cx57_0block()
			{
			}
		}

		/// <summary>
		/// Reused across decodes: unpackData resizes this array to the block count and creates
		/// blocks only for empty slots.
		/// </summary>
		private Cx57_0block[] m_blocks;

		/// <summary>
		/// Read as an 8-byte float after the receiver time. tmeasGPS is derived from the difference
		/// between the two.
		/// </summary>
		private double m_clockOffset;

		/// <summary>
		/// Computed in unpackData from the receiver time alone. It lies from -50 up to just under
		/// 50.
		/// </summary>
		private int m_clockRolloverCount;

		/// <summary>
		/// unpackData does not fill this. Only the property setter changes it, and ToDatType17
		/// copies it as it stands.
		/// </summary>
		private int m_gpsWeek;

		/// <summary>
		/// Read as one byte, so a record holds at most 255 blocks.
		/// </summary>
		private byte m_nMeasurementSets;

		private double m_tmeasGPS;

		private double m_tmeasRCVR;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			uint offset = base.unpackData();
			// A partial set has no body to read here, so the base offset is returned and every
			// field keeps its value from the previous full decode.
			if (partialSet)
			{
				return offset;
			}
			m_tmeasRCVR = fp8toIEEEfp(data, offset);
			offset += 8;
			m_clockOffset = fp8toIEEEfp(data, offset);
			offset += 8;
			m_nMeasurementSets = data[offset++];
			// The difference is divided by 1000, so a receiver time of 5000 with an offset of 2
			// gives 4.998.
			m_tmeasGPS = (m_tmeasRCVR - m_clockOffset) / 1000.0;
			// Rounds the receiver time to the nearest multiple of 100, with halves going up, so
			// 12345 becomes 12300 and 12350 becomes 12400. The remainder is stored after rounding
			// to an int: 12345 gives 45, and 12399.6 gives 0 because -0.4 rounds to 0.
			double rounded = Math.Floor((m_tmeasRCVR + 50.0) / 100.0) * 100.0;
			m_clockRolloverCount = Convert.ToInt32(m_tmeasRCVR - rounded);
			// Bit 0 of the header flags selects the concise layout and bit 1 selects the realtime
			// fields. The same choice applies to every block in this record.
			bool concise = (flags & 1) != 0;
			bool realtime = (flags & 2) != 0;
			// Array.Resize creates the array when it is null and keeps existing entries, so block
			// objects are reused. Shrinking the array drops the blocks past the new count.
			Array.Resize(ref m_blocks, m_nMeasurementSets);
			for (int i = 0; i < m_nMeasurementSets; i++)
			{
				if (m_blocks[i] == null)
				{
					m_blocks[i] = new Cx57_0block();
				}
				// Both flags must be set before decodeData, because they pick the layout it reads.
				m_blocks[i].conciseFormat = concise;
				m_blocks[i].haveRealtimeData = realtime;
				// Each block starts where the previous one ended.
				offset = m_blocks[i].decodeData(data, offset);
			}
			return offset;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			throw new InvalidOperationException(CtcomTypex57.m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(27990)));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CdatType17 ToDatType17()
		{
			CdatType17 cdatType = new CdatType17();
			cdatType.tmeasRCVR = m_tmeasRCVR;
			cdatType.clockOffset = m_clockOffset;
			cdatType.nMeasurementSets = m_nMeasurementSets;
			cdatType.tmeasGPS = m_tmeasGPS;
			cdatType.gpsWeek = m_gpsWeek;
			cdatType.clockRolloverCount = m_clockRolloverCount;
			CdatType17 result = cdatType;
			result.svMeasResize(result.nMeasurementSets);
			// The loop indexes svMeas from 0 up to nMeasurementSets minus 1, after the resize
			// above.
			for (int num = 0; num < result.nMeasurementSets; num++)
			{
				Cx57_0block block = m_blocks[num];
				result.svMeas[num].prn = block.prn;
				result.svMeas[num].flags1 = block.flags1;
				result.svMeas[num].flags2 = block.flags2;
				result.svMeas[num].flagStatus = block.flagStatus;
				result.svMeas[num].elevationDeg = block.elevationDeg;
				// Convert.ToInt16 throws OverflowException for an azimuth above 32767.
				result.svMeas[num].azimuthDeg = Convert.ToInt16(block.azimuthDeg);
				result.svMeas[num].snCountsL1 = block.snCountsL1;
				result.svMeas[num].pseudorange = block.pseudorange;
				result.svMeas[num].phaseL1 = block.phaseL1;
				result.svMeas[num].doppler = block.dopplerL1;
				result.svMeas[num].lidcpr = block.lidcpr;
				// L2 fields are copied only when bit 0 of flags1 is set. Otherwise those entries
				// keep whatever values the resize gave them.
				if ((result.svMeas[num].flags1 & 1) != 0)
				{
					result.svMeas[num].snCountsL2 = block.snCountsL2;
					result.svMeas[num].phaseL2 = block.phaseL2;
					result.svMeas[num].pCodeL2minusCcodeL1 = block.pCodeL2minusCcodeL1;
				}
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Returns the base class text unchanged.
			return base.ToString();
		}

		/// <summary>
		/// The array can be replaced here, but unpackData resizes whatever array it finds, and
		/// ToDatType17 indexes it up to nMeasurementSets.
		/// </summary>
		public Cx57_0block[] blocks
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_blocks;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_blocks = value;
			}
		}

		public double clockOffset
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_clockOffset;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_clockOffset = value;
			}
		}

		public int clockRolloverCount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_clockRolloverCount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_clockRolloverCount = value;
			}
		}

		public int gpsWeek
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_gpsWeek;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_gpsWeek = value;
			}
		}

		public byte nMeasurementSets
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_nMeasurementSets;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_nMeasurementSets = value;
			}
		}

		/// <summary>
		/// Derived in unpackData but also writable here. A value set this way is overwritten by the
		/// next full decode.
		/// </summary>
		public double tmeasGPS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_tmeasGPS;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_tmeasGPS = value;
			}
		}

		public double tmeasRCVR
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_tmeasRCVR;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_tmeasRCVR = value;
			}
		}
	}
}
