/*
 * Turns one binary navigation record into a set of orbit, clock and status parameters, and prints
 * them as an eight-line block of fixed-width numeric fields. loadRecord fills most fields from the
 * record: it shifts the times by 14 seconds, scales the angle-like terms by π and splits a packed
 * flags word. ToString reads the same fields back and picks one of two first-line layouts by the
 * format version given to the constructor. The public properties expose those fields, and several
 * setters replace out-of-range values with a fixed default rather than throwing.
 */
using brimeto.@file;
using brimeto.datetime;
using System;
using System.IO;

namespace brimeto.rinex
{
	/// <summary>
	/// Holds one epoch's parameters. loadRecord and the property setters both write the same
	/// fields, so ToString prints whichever of them wrote last.
	/// </summary>
	public class CcompassEphemerisEpoch : CrinexEphemeris
	{
		/// <summary>
		/// The float version is stored widened to double, so 3.02f becomes exactly
		/// 3.0199999809265137. That is the constant ToString compares against, so a version of 3.02
		/// selects the newer layout.
		/// </summary>
		public CcompassEphemerisEpoch(float formatVersion)
		{
			m_rinexVersion = formatVersion;
		}

		private double m_bigOmega;

		private double m_bigOmegaDot;

		/// <summary>
		/// Only ToString assigns this, choosing it by the version branch. It then starts each of
		/// the seven continuation lines, so it is meaningless until ToString has run once.
		/// </summary>
		private string m_lineIndent;

		private double m_cic;

		private double m_cis;

		private double m_clockBias;

		private double m_clockDrift;

		private double m_clockDriftRate;

		private double m_crc;

		private double m_crs;

		private double m_cuc;

		private double m_cus;

		private double m_deltan;

		private double m_ecc;

		private double m_rinexVersion;

		/// <summary>
		/// After loadRecord this is the record week, minus one if toc borrowed from the previous
		/// week, minus 1356. For example, week 2200 with toc 100 gives 844, and week 2200 with toc
		/// 5 gives 843.
		/// </summary>
		private double m_gpsWeek;

		private double m_i0;

		private double m_idot;

		private double m_iodc;

		private double m_iode;

		private double m_lilOmega;

		private double m_m0;

		private ushort m_prnID;

		private string m_satelliteSystem;

		private double m_spare1;

		private double m_spare2;

		private double m_spare3;

		private double m_spare4;

		private double m_sqrtA;

		private double m_svHealth;

		private double m_tgd;

		private double m_tgd2;

		private double m_tgd2Loadbit;

		private ushort m_tocDay;

		private ushort m_tocHour;

		private ushort m_tocMin;

		private ushort m_tocMonth;

		private ushort m_tocSec;

		private ushort m_tocYear;

		/// <summary>
		/// Seconds of week after the same 14-second shift as toc; no week value is adjusted
		/// alongside it.
		/// </summary>
		private double m_toe;

		private double m_toeWeek;

		private double m_transmitTime;

		/// <summary>
		/// A table index that loadRecord masks to 4 bits, so it is 0 to 15 there. svAccuracyMeters
		/// reads it to pick an entry of m_uraTable.
		/// </summary>
		private double m_urai;

		// user range accuracy in metres for each URA index 0 to 15
		private static double[] m_uraTable = { 2.4, 3.4, 4.85, 6.85, 9.65, 13.65, 24.0, 48.0,
		                                       96.0, 192.0, 384.0, 768.0, 1536.0, 3072.0, 6144.0, 6144.0 };

		/// <summary>
		/// Tests the ranges from top to bottom and returns the first match. For example, 1015 gives
		/// 146, 765 or 1009 gives 122, 760 gives 98, 511 or 754 gives 74, 505 gives 50, 500 gives
		/// 26, 496 or 250 gives 12, and 243 gives 8. Anything in no listed range returns 6.0,
		/// including negatives, 0–239, 256–495, 512–751, 768–1007 and values above 1020.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double lookupByRange(int a)
		{
			if (a >= 1011 && a <= 1020)
			{
				return 146.0;
			}
			if ((a >= 1008 && a <= 1010) || (a >= 764 && a <= 767))
			{
				return 122.0;
			}
			if (a >= 757 && a <= 763)
			{
				return 98.0;
			}
			if ((a >= 752 && a <= 756) || a == 511)
			{
				return 74.0;
			}
			if (a >= 504 && a <= 510)
			{
				return 50.0;
			}
			if (a >= 497 && a <= 503)
			{
				return 26.0;
			}
			if ((a >= 248 && a <= 255) || a == 496)
			{
				return 12.0;
			}
			if (a >= 240 && a <= 247)
			{
				return 8.0;
			}
			return 6.0;
		}

		/// <summary>
		/// Copies one record into the fields and returns true, or returns false for any other
		/// record type. toeWeek and tgd2Loadbit are not written here and keep their earlier values.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool loadRecord(CdatRecord datRecord)
		{
			GPSTime gPSTime = default(GPSTime);
			CdatType28_11 cdatType28_;
			YMDHMS yMDHMS;
			// Compares exact runtime types, so a subclass of CdatType28_11 is rejected too. On
			// rejection no field is touched.
			if (datRecord.GetType().Equals(typeof(CdatType28_11)))
			{
				cdatType28_ = (CdatType28_11)datRecord;
				// A fixed text that only the newer ToString layout prints.
				this.m_satelliteSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9404);
				// Assigned to the field directly, so the prnID setter's rule that values above 32
				// become 0 does not apply here.
				this.m_prnID = cdatType28_.satelliteID;
				// Shifts toc back 14 seconds. When toc is below 14, it borrows a week: 604786 is
				// 604800 (the seconds in a week) minus 14. For example, toc 5 becomes 604791 in
				// week − 1, while toc 100 simply becomes 86.
				if (cdatType28_.toc >= 14u)
				{
					gPSTime.secondsOfWeek = cdatType28_.toc - 14u;
					gPSTime.gpsWeek = cdatType28_.week;
					this.m_gpsWeek = cdatType28_.week;
				}
				else
				{
					gPSTime.secondsOfWeek = cdatType28_.toc + 604786u;
					gPSTime.gpsWeek = cdatType28_.week - 1;
					this.m_gpsWeek = cdatType28_.week - 1;
				}
				// The calendar date comes from the shifted time and the unreduced week. Each part
				// goes through Convert.ToUInt16, which throws OverflowException if a part does not
				// fit.
				yMDHMS = new CdateTime(gPSTime).getYMDHMS();
				this.m_tocYear = Convert.ToUInt16(yMDHMS.year);
				this.m_tocMonth = Convert.ToUInt16(yMDHMS.month);
				this.m_tocDay = Convert.ToUInt16(yMDHMS.day);
				this.m_tocHour = Convert.ToUInt16(yMDHMS.hour);
				this.m_tocMin = Convert.ToUInt16(yMDHMS.min);
				this.m_tocSec = Convert.ToUInt16(yMDHMS.sec);
				// The reduction comes after the date conversion, so it changes only the printed
				// week field, not the toc date.
				this.m_gpsWeek -= 1356.0;
				// toe gets the same 14-second shift as toc, including the borrow step.
				this.m_toe = (cdatType28_.toe >= 14u) ? (cdatType28_.toe - 14u) : (cdatType28_.toe + 604786u);
				this.m_clockBias = cdatType28_.af0;
				this.m_clockDrift = cdatType28_.af1;
				this.m_clockDriftRate = cdatType28_.af2;
				this.m_iode = cdatType28_.iode;
				this.m_crs = cdatType28_.crs;
				// Eleven terms are multiplied by π: deltan, msub0, cuc, cus, cic, omegasub0, cis,
				// isub0, omega, omegadot and idot. The terms crs, crc, eccent and sqrta are copied
				// unscaled. For example, a record value of 0.5 becomes 1.5707963267948966.
				this.m_deltan = cdatType28_.deltan * 3.1415926535897931;
				this.m_m0 = cdatType28_.msub0 * 3.1415926535897931;
				this.m_cuc = cdatType28_.cuc * 3.1415926535897931;
				this.m_ecc = cdatType28_.eccent;
				this.m_cus = cdatType28_.cus * 3.1415926535897931;
				this.m_sqrtA = cdatType28_.sqrta;
				this.m_cic = cdatType28_.cic * 3.1415926535897931;
				this.m_bigOmega = cdatType28_.omegasub0 * 3.1415926535897931;
				this.m_cis = cdatType28_.cis * 3.1415926535897931;
				this.m_i0 = cdatType28_.isub0 * 3.1415926535897931;
				this.m_crc = cdatType28_.crc;
				this.m_lilOmega = cdatType28_.omega * 3.1415926535897931;
				this.m_bigOmegaDot = cdatType28_.omegadot * 3.1415926535897931;
				this.m_idot = cdatType28_.idot * 3.1415926535897931;
				// Unpacks the flags word. Bits 1–3 go to spare1 (0–7), bit 4 to svHealth, bits
				// 5–10 to spare2 (0–63), bits 11–14 to urai (0–15), bit 15 to spare3, bits 16–25
				// to tgd2 (0–1023) and bits 26–31 to spare4 (0–63).
				this.m_spare1 = Convert.ToDouble(cdatType28_.flags >> 1 & 7);
				this.m_svHealth = Convert.ToDouble(cdatType28_.flags >> 4 & 1);
				this.m_spare2 = Convert.ToDouble(cdatType28_.flags >> 5 & 63);
				this.m_urai = Convert.ToDouble(cdatType28_.flags >> 11 & 15);
				this.m_spare3 = Convert.ToDouble(cdatType28_.flags >> 15 & 1);
				// Bit 0 decides whether bits 16–25 are kept. For example, flags 0x55801 has bit 0
				// set, so tgd2 becomes 5 and urai becomes 11. With bit 0 clear, tgd2 is 0 whatever
				// the upper bits hold.
				if ((cdatType28_.flags & 1) != 0)
				{
					this.m_tgd2 = Convert.ToDouble(cdatType28_.flags >> 16 & 1023);
				}
				else
				{
					this.m_tgd2 = 0.0;
				}
				this.m_spare4 = Convert.ToDouble(cdatType28_.flags >> 26 & 63);
				this.m_tgd = cdatType28_.tgd1;
				this.m_iodc = cdatType28_.iodc;
				// The transmission time gets the same 14-second shift, but there is no week borrow
				// step here.
				this.m_transmitTime = cdatType28_.tow - 14u;
				return true;
			}
			// Any other record type is ignored, and the caller sees false.
			return false;
		}

		/// <summary>
		/// Builds eight lines using the base class's format provider. The first line holds the PRN,
		/// the toc date and time, and three clock terms. The other seven lines each start with
		/// m_lineIndent and carry four values formatted by fortranDFormat with width 19 and 12
		/// digits.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			StringWriter stringWriter = new StringWriter(CrinexEphemeris.m_provider);
			// Older versions, such as 2.11, take the first branch. It also sets m_lineIndent for
			// the continuation lines.
			if (this.m_rinexVersion < 3.0199999809265137)
			{
				this.m_lineIndent = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9254);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9264), this.m_prnID);
				// The older layout prints a two-digit year: 2023 prints as 23, and the fallback
				// year 9999 prints as 99.
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocYear % 100);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocMonth);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocDay);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocHour);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocMin);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9302), this.m_tocSec);
			}
			else
			{
				// The newer layout adds the system text ahead of the PRN and prints the full year,
				// with its own indent for the continuation lines.
				this.m_lineIndent = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9322);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9334), this.m_satelliteSystem);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9352), this.m_prnID);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9372), this.m_tocYear);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocMonth);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocDay);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocHour);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocMin);
				stringWriter.Write(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(9282), this.m_tocSec);
			}
			// These three clock terms finish the first line in both layouts.
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_clockBias, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_clockDrift, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_clockDriftRate, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_iode, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_crs, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_deltan, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_m0, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_cuc, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_ecc, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_cus, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_sqrtA, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			// toe is the 14-second-shifted seconds of week set by loadRecord.
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_toe, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_cic, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_bigOmega, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_cis, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_i0, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_crc, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_lilOmega, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_bigOmegaDot, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_idot, 19, 12));
			// spare1 and spare2 are the raw bit fields from flags, and gpsWeek is the reduced
			// week, e.g. 844 for record week 2200.
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_spare1, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_gpsWeek, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_spare2, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			// Prints the table value in metres rather than the raw index, e.g. urai 11 prints 768.
			// This call throws if urai lies outside 0 to 15.
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.svAccuracyMeters, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_svHealth, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_tgd, 19, 12));
			// tgd2 is 0 here when flags bit 0 was clear at load time.
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_tgd2, 19, 12));
			stringWriter.WriteLine();
			stringWriter.Write(this.m_lineIndent);
			// The last line holds transmission time, iodc, and the spare3 and spare4 bit fields.
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_transmitTime, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_iodc, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_spare3, 19, 12));
			stringWriter.Write(CrinexEphemeris.fortranDFormat(this.m_spare4, 19, 12));
			stringWriter.WriteLine();
			return stringWriter.ToString();
		}

		public double bigOmega
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_bigOmega;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_bigOmega = value;
			}
		}

		public double bigOmegaDot
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_bigOmegaDot;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_bigOmegaDot = value;
			}
		}

		public double cic
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_cic;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_cic = value;
			}
		}

		public double cis
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_cis;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_cis = value;
			}
		}

		public double clockBias
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_clockBias;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_clockBias = value;
			}
		}

		public double clockDrift
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_clockDrift;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_clockDrift = value;
			}
		}

		public double clockDriftRate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_clockDriftRate;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_clockDriftRate = value;
			}
		}

		public double crc
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_crc;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_crc = value;
			}
		}

		public double crs
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_crs;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_crs = value;
			}
		}

		public double cuc
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_cuc;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_cuc = value;
			}
		}

		public double cus
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_cus;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_cus = value;
			}
		}

		public double deltan
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_deltan;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_deltan = value;
			}
		}

		public double ecc
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_ecc;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_ecc = value;
			}
		}

		public double gpsWeek
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_gpsWeek;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_gpsWeek = value;
			}
		}

		public double i0
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_i0;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_i0 = value;
			}
		}

		public double idot
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_idot;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_idot = value;
			}
		}

		public double iodc
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_iodc;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_iodc = value;
			}
		}

		public double iode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_iode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_iode = value;
			}
		}

		public double lilOmega
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_lilOmega;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_lilOmega = value;
			}
		}

		public double m0
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_m0;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_m0 = value;
			}
		}

		public ushort prnID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_prnID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Any PRN above 32 is stored as 0; values 0 to 32 are kept as given.
				if (value > 32)
				{
					this.m_prnID = 0;
				}
				else
				{
					this.m_prnID = value;
				}
			}
		}

		public double spare1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_spare1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_spare1 = value;
			}
		}

		public double spare2
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_spare2;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_spare2 = value;
			}
		}

		public double spare3
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_spare3;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_spare3 = value;
			}
		}

		public double spare4
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_spare4;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_spare4 = value;
			}
		}

		public double sqrtA
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_sqrtA;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_sqrtA = value;
			}
		}

		/// <summary>
		/// Maps the stored index to metres through m_uraTable. Indices 14 and 15 both give 6144.
		/// </summary>
		public double svAccuracyMeters
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Convert.ToUInt32 rounds to the nearest integer, with halves going to even, so
				// 2.5 gives index 2. A negative urai throws OverflowException, and an index above
				// 15 throws IndexOutOfRangeException.
				return CcompassEphemerisEpoch.m_uraTable[Convert.ToUInt32(this.m_urai)];
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Hands the metre value and the table to the base class's accuracyIndex, and
				// stores whatever index it returns.
				this.m_urai = accuracyIndex(CcompassEphemerisEpoch.m_uraTable, value);
			}
		}

		public double svHealth
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_svHealth;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_svHealth = value;
			}
		}

		public double tgd
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tgd;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_tgd = value;
			}
		}

		public double tgd2
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tgd2;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_tgd2 = value;
			}
		}

		public double tgd2Loadbit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tgd2Loadbit;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_tgd2Loadbit = value;
			}
		}

		public ushort tocDay
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tocDay;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Only checks 1 to 31, so day 31 passes for any month. Out-of-range values become
				// 1.
				if (value < 1 || value > 31)
				{
					this.m_tocDay = 1;
				}
				else
				{
					this.m_tocDay = value;
				}
			}
		}

		public ushort tocHour
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tocHour;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Hour 24 or more becomes 0.
				if (value >= 24)
				{
					this.m_tocHour = 0;
				}
				else
				{
					this.m_tocHour = value;
				}
			}
		}

		public ushort tocMin
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tocMin;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Minute 60 or more becomes 0.
				if (value >= 60)
				{
					this.m_tocMin = 0;
				}
				else
				{
					this.m_tocMin = value;
				}
			}
		}

		public ushort tocMonth
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tocMonth;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Months outside 1 to 12 become 1.
				if (value < 1 || value > 12)
				{
					this.m_tocMonth = 1;
				}
				else
				{
					this.m_tocMonth = value;
				}
			}
		}

		public ushort tocSec
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tocSec;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Second 60 or more becomes 0.
				if (value >= 60)
				{
					this.m_tocSec = 0;
				}
				else
				{
					this.m_tocSec = value;
				}
			}
		}

		public ushort tocYear
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_tocYear;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Years outside 1980 to 2079 become 9999, which the older ToString layout prints
				// as 99.
				if (value < 1980 || value > 2079)
				{
					this.m_tocYear = 9999;
				}
				else
				{
					this.m_tocYear = value;
				}
			}
		}

		public double toe
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_toe;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_toe = value;
			}
		}

		public double toeWeek
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_toeWeek;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_toeWeek = value;
			}
		}

		public double transmitTime
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_transmitTime;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_transmitTime = value;
			}
		}

		/// <summary>
		/// Stores the index with no range check, unlike the svAccuracyMeters setter. Reading
		/// svAccuracyMeters later throws if this value is negative or rounds above 15.
		/// </summary>
		public double urai
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.m_urai;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.m_urai = value;
			}
		}
	}
}
