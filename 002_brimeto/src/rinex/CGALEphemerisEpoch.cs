/*
 * Turns one decoded navigation record into a Galileo ephemeris epoch and prints it as a RINEX
 * navigation block. loadRecord accepts only CdatType28_4 records. It copies and rescales their
 * fields into private state, and picks the week, data-source and health values from the record's
 * time and source bits. ToString reads that state back and writes a header line plus seven
 * continuation lines, with the layout chosen from the version passed to the constructor. The
 * properties expose the same fields; several time setters clamp bad input, but loadRecord writes
 * the fields directly and never runs those checks.
 */
using System;
using System.IO;
using brimeto.@file;
using brimeto.datetime;

namespace brimeto.rinex
{
	/// <summary>
	/// Ephemeris class as derived from CrinexEphemeris.  This class handles GAL position ephemeris in RINEX format
	/// </summary>
	public class CgalEphemerisEpoch : brimeto.rinex.CrinexEphemeris
	{
		/// <summary>
		/// Stores the format version that ToString compares against 3.02 to choose the line layout;
		/// the float is widened to double here.
		/// </summary>
		public CgalEphemerisEpoch(float formatVersion)
		{
			m_rinexVersion = formatVersion;
		}

		/// <summary>
		/// Continuation indent, set inside each ToString call before any data line uses it: three
		/// spaces for older versions, four for newer.
		/// </summary>
		private string m_linePrefix;
		private double m_bgd1;
		private double m_bgd2;
		private double m_cic;
		private double m_cis;
		private double m_crc;
		private double m_crs;
		private double m_cuc;
		private double m_cus;
		private ushort m_dataSources;
		private double m_deltan;
		private double m_ecc;
		private ushort m_epochDay;
		private ushort m_epochHour;
		private ushort m_epochMin;
		private ushort m_epochMonth;
		private ushort m_epochSec;
		private ushort m_epochYear;
		private double m_rinexVersion;
		private double m_galWeek;
		private double m_i0;
		private double m_idot;
		private double m_iodnav;
		private double m_m0;
		private double m_omega;
		private double m_omega0;
		private double m_omegaDot;
		private string m_svType;
		private ushort m_satelliteNumber;
		private double m_sisa;
		private double m_spare;
		private double m_sqrt;
		private double m_svClockBias;
		private double m_svClockDrift1;
		private double m_svClockDrift2;
		private int m_svHealth;
		private double m_toe;
		/// <summary>
		/// Computed in loadRecord with the same rollover rule as the GPSTime week; galWeek keeps
		/// the unadjusted record week instead.
		/// </summary>
		private double m_epochWeek;
		private double m_transmissionTime;

		/// <summary>
		/// Matches the record's exact runtime type, so any other type, including a subclass of
		/// CdatType28_4, returns false and leaves every field untouched.
		/// </summary>
		public override bool loadRecord(CdatRecord datRecord)
		{
			if (datRecord.GetType().Equals(typeof(CdatType28_4)))
			{
				CdatType28_4 cdat = (CdatType28_4)datRecord;
				m_svType = "E";
				m_satelliteNumber = cdat.satelliteID;
				GPSTime gpsTime = new GPSTime();
				gpsTime.secondsOfWeek = cdat.toc;
				// If tow is 302400 or more seconds past the truncated toc, the clock epoch is
				// placed in the next week. For example, tow 500000 and toc 100000 differ by
				// 400000, giving week + 1. With tow 1000 and toc 604000 the difference is
				// negative, so the week is kept.
				gpsTime.gpsWeek = (cdat.tow - (int)cdat.toc) < 302400  ? cdat.week :cdat.week + 1 ;
				// The calendar parts pass through Convert.ToUInt16, which throws an
				// OverflowException if any of them is negative or larger than a ushort.
				YMDHMS timeYMDHMS = new CdateTime(gpsTime).getYMDHMS();
				m_epochYear = Convert.ToUInt16(timeYMDHMS.year);
				m_epochMonth = Convert.ToUInt16(timeYMDHMS.month);
				m_epochDay = Convert.ToUInt16(timeYMDHMS.day);
				m_epochHour = Convert.ToUInt16(timeYMDHMS.hour);
				m_epochMin = Convert.ToUInt16(timeYMDHMS.min);
				// Seconds are kept as a ushort, so no fraction survives; the older layout in
				// ToString therefore always prints .0.
				m_epochSec = Convert.ToUInt16(timeYMDHMS.sec);
				m_svClockBias = cdat.af0;
				m_svClockDrift1 = cdat.af1;
				m_svClockDrift2 = cdat.af2;
				m_iodnav = cdat.iodnav;
				m_crs = cdat.crs;
				// Angle and angle-rate terms, and the cuc, cus, cic and cis corrections, are
				// multiplied by π, so 0.5 becomes about 1.5708. Crs, crc, eccentricity, sqrta and
				// toe are copied unscaled.
				m_deltan = cdat.deltan * Math.PI;
				m_m0 = cdat.msub0 * Math.PI;
				m_cuc = cdat.cuc * Math.PI;
				m_ecc = cdat.eccent;
				m_cus = cdat.cus * Math.PI;
				m_sqrt = cdat.sqrta;
				m_toe = cdat.toe;
				m_epochWeek = (cdat.tow - (int)cdat.toc) < 302400 ? cdat.week : cdat.week + 1;
				m_cic = cdat.cic * Math.PI;
				m_omega0 = cdat.omegasub0 * Math.PI;
				m_cis = cdat.cis * Math.PI;
				m_i0 = cdat.isub0 * Math.PI;
				m_crc = cdat.crc;
				m_omega = cdat.omega * Math.PI;
				m_omegaDot = cdat.omegadot * Math.PI;
				m_idot = cdat.idot * Math.PI;
				m_svHealth = cdat.hsdvs;
				m_dataSources = cdat.source;
				// Bit 0 of source takes priority over bit 1, so source 3 takes the first branch.
				// Each branch replaces the raw source copied above with a fixed code and masks
				// hsdvs. Only one of bgd1 or bgd2 is assigned; the other keeps its previous value,
				// which is zero on a new object.
				if ((cdat.source & 1) != 0)
				{
					m_dataSources = 513;
					m_svHealth = cdat.hsdvs & 455;
					m_bgd1 = cdat.bgd1;
				}
				else if ((cdat.source & 2) != 0)
				{
					m_dataSources = 258;
					m_svHealth = cdat.hsdvs & 56;
					m_bgd2 = cdat.bgd2;
				}
				else
				{
					m_dataSources = 516;
					m_svHealth = cdat.hsdvs & 455;
					m_bgd1 = cdat.bgd1;
				}
				m_galWeek = cdat.week;
				// sisa and the transmission time fill the last two data lines; spare is never set
				// here.
				m_sisa = (double)cdat.sisa;
				m_transmissionTime = cdat.tow;
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the whole block in memory using the base class's m_provider for formatting. Every
		/// value after the epoch fields goes through fortranDFormat with 19 and 12, four per line.
		/// </summary>
		public override string ToString()
		{
			StringWriter content = new StringWriter(CgalEphemerisEpoch.m_provider);

			// A version passed as 3.02f equals this float literal exactly, so 3.02 itself takes
			// the newer layout. The older layout prints a two-digit year (2021 % 100 gives 21) and
			// seconds with one decimal. The newer layout writes svType and a four-digit year.
			if (m_rinexVersion < 3.02f)
			{
				m_linePrefix = "   ";
				// The satellite number follows a fixed "G0" text and is right-aligned in width 2.
				content.Write("G0{0,2:D}", m_satelliteNumber);
				content.Write(" {0,2:D2}", m_epochYear % 100);
				content.Write(" {0,2:D2}", m_epochMonth);
				content.Write(" {0,2:D2}", m_epochDay);
				content.Write(" {0,2:D2}", m_epochHour);
				content.Write(" {0,2:D2}", m_epochMin);
				content.Write(" {0,4:F1}", m_epochSec);
			}
			else
			{
				m_linePrefix = "    ";
				content.Write("{0}", m_svType);
				content.Write("{0:D2}", m_satelliteNumber);
				content.Write(" {0:D4}", m_epochYear);
				content.Write(" {0,2:D2}", m_epochMonth);
				content.Write(" {0,2:D2}", m_epochDay);
				content.Write(" {0,2:D2}", m_epochHour);
				content.Write(" {0,2:D2}", m_epochMin);
				content.Write(" {0,2:D2}", m_epochSec);
			}
			content.Write(fortranDFormat(m_svClockBias, 19, 12));
			content.Write(fortranDFormat(m_svClockDrift1, 19, 12));
			content.Write(fortranDFormat(m_svClockDrift2, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			content.Write(fortranDFormat(m_iodnav, 19, 12));
			content.Write(fortranDFormat(m_crs, 19, 12));
			content.Write(fortranDFormat(m_deltan, 19, 12));
			content.Write(fortranDFormat(m_m0, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			content.Write(fortranDFormat(m_cuc, 19, 12));
			content.Write(fortranDFormat(m_ecc, 19, 12));
			content.Write(fortranDFormat(m_cus, 19, 12));
			content.Write(fortranDFormat(m_sqrt, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			content.Write(fortranDFormat(m_toe, 19, 12));
			content.Write(fortranDFormat(m_cic, 19, 12));
			content.Write(fortranDFormat(m_omega0, 19, 12));
			content.Write(fortranDFormat(m_cis, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			content.Write(fortranDFormat(m_i0, 19, 12));
			content.Write(fortranDFormat(m_crc, 19, 12));
			content.Write(fortranDFormat(m_omega, 19, 12));
			content.Write(fortranDFormat(m_omegaDot, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			content.Write(fortranDFormat(m_idot, 19, 12));
			// dataSources (ushort) and svHealth (int) go through the same formatter as the orbit
			// terms.
			content.Write(fortranDFormat(m_dataSources, 19, 12));
			content.Write(fortranDFormat(m_galWeek, 19, 12));
			content.Write(fortranDFormat(m_spare, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			content.Write(fortranDFormat(m_sisa, 19, 12));
			content.Write(fortranDFormat(m_svHealth, 19, 12));
			content.Write(fortranDFormat(m_bgd1, 19, 12));
			content.Write(fortranDFormat(m_bgd2, 19, 12));
			content.WriteLine();
			content.Write(m_linePrefix);
			// The last line carries only the transmission time; its other three slots repeat
			// spare.
			content.Write(fortranDFormat(m_transmissionTime, 19, 12));
			content.Write(fortranDFormat(m_spare, 19, 12));
			content.Write(fortranDFormat(m_spare, 19, 12));
			content.Write(fortranDFormat(m_spare, 19, 12));
			content.WriteLine();

			return content.ToString();
		}

		/// <summary>
		/// These properties store values as given, so anything set through them is printed by
		/// ToString without the π scaling that loadRecord applies.
		/// </summary>
		public double _cis
		{
			get
			{
				return (this.m_cis);
			}
			set
			{
				m_cis = value;
			}
		}

		public double cic
		{
			get
			{
				return (this.m_cic);
			}
			set
			{
				m_cic = value;
			}
		}

		public double crc
		{
			get
			{
				return (this.m_crc);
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
				return (this.m_crs);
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
				return (this.m_cuc);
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
				return (this.m_cus);
			}
			set
			{
				m_cus = value;
			}
		}

		public ushort dataSources
		{
			get
			{
				return (this.m_dataSources);
			}
			set
			{
				m_dataSources = value;
			}
		}

		public double deltan
		{
			get
			{
				return (this.m_deltan);
			}
			set
			{
				m_deltan = value;
			}
		}

		public double ecc
		{
			get
			{
				return (this.m_ecc);
			}
			set
			{
				m_ecc = value;
			}
		}

		/// <summary>
		/// Days outside 1–31 become 1 rather than being rejected; there is no month-length check,
		/// so 31 is accepted for any month.
		/// </summary>
		public ushort epochDay
		{
			get
			{
				return m_epochDay;
			}
			set
			{
				if (value < 1)
				{
					m_epochDay = 1;
				}
				else if (value > 31)
				{
					m_epochDay = 1;
				}
				else
				{
					m_epochDay = value;
				}
			}
		}

		/// <summary>
		/// Hours of 24 and above are stored as 0.
		/// </summary>
		public ushort epochHour
		{
			get
			{
				return m_epochHour;
			}
			set
			{
				if (value < 24)
				{
					m_epochHour = value;
				}
				else
				{
					m_epochHour = 0;
				}
			}
		}

		public ushort epochMin
		{
			get
			{
				return m_epochMin;
			}
			set
			{
				if (value < 60)
				{
					m_epochMin = value;
				}
				else
				{
					m_epochMin = 0;
				}
			}
		}

		/*
		*  Method to ensure that the epochMonth is valid.
		*/

		public ushort epochMonth
		{
			get
			{
				return m_epochMonth;
			}
			set
			{
				if (value < 1)
				{
					m_epochMonth = 1;
				}
				else if (value > 12)
				{
					m_epochMonth = 1;
				}
				else
				{
					m_epochMonth = value;
				}
			}
		}

		/// <summary>
		/// Values of 60 and above become 0, so a second value of 60 cannot be stored through this
		/// setter.
		/// </summary>
		public ushort epochSec
		{
			get
			{
				return m_epochSec;
			}
			set
			{
				if (value < 60)
				{
					m_epochSec = value;
				}
				else
				{
					m_epochSec = 0;
				}
			}
		}

		/*
		*  Method to ensure that the epochYear is a valid year.  If not, it returns an invalid year.
		*/
		public ushort epochYear
		{
			get
			{
				return m_epochYear;
			}
			set
			{
				// Any year outside 1980–2079 stores 9999, which the older ToString layout prints
				// as 99.
				if ((value >= 1980) && (value <= 2079))
				{
					m_epochYear = value;
				}
				else
				{
					m_epochYear = 9999;
				}
			}
		}

		/// <summary>
		/// Holds the week exactly as it arrived in the record, unlike the rollover-adjusted week
		/// used to build the epoch date.
		/// </summary>
		public double galWeek
		{
			get
			{
				return (this.m_galWeek);
			}
			set
			{
				m_galWeek = value;
			}
		}

		public double i0
		{
			get
			{
				return (this.m_i0);
			}
			set
			{
				m_i0 = value;
			}
		}

		public double idot
		{
			get
			{
				return (this.m_idot);
			}
			set
			{
				m_idot = value;
			}
		}

		public double iodnav
		{
			get
			{
				return (this.m_iodnav);
			}
			set
			{
				m_iodnav = value;
			}
		}

		public double m0
		{
			get
			{
				return (this.m_m0);
			}
			set
			{
				m_m0 = value;
			}
		}

		public double omega
		{
			get
			{
				return (this.m_omega);
			}
			set
			{
				m_omega = value;
			}
		}

		public double omega0
		{
			get
			{
				return (this.m_omega0);
			}
			set
			{
				m_omega0 = value;
			}
		}

		public double omegaDot
		{
			get
			{
				return (this.m_omegaDot);
			}
			set
			{
				m_omegaDot = value;
			}
		}

		public ushort satelliteNumber
		{
			get
			{
				return (this.m_satelliteNumber);
			}
			set
			{
				m_satelliteNumber = value;
			}
		}

		public double sisa
		{
			get
			{
				return (this.m_sisa);
			}
			set
			{
				m_sisa = value;
			}
		}

		/// <summary>
		/// loadRecord never assigns this, so it stays zero unless set here, and its value fills
		/// every spare slot in ToString.
		/// </summary>
		public double spare
		{
			get
			{
				return (this.m_spare);
			}
			set
			{
				m_spare = value;
			}
		}

		public double sqrt
		{
			get
			{
				return (this.m_sqrt);
			}
			set
			{
				m_sqrt = value;
			}
		}

		public double svClockBias
		{
			get
			{
				return (this.m_svClockBias);
			}
			set
			{
				m_svClockBias = value;
			}
		}

		public double svClockDrift1
		{
			get
			{
				return (this.m_svClockDrift1);
			}
			set
			{
				m_svClockDrift1 = value;
			}
		}

		public double svClockDrift2
		{
			get
			{
				return (this.m_svClockDrift2);
			}
			set
			{
				m_svClockDrift2 = value;
			}
		}

		/// <summary>
		/// After loadRecord this holds hsdvs masked according to which source bit was set.
		/// </summary>
		public int svHealth
		{
			get
			{
				return (this.m_svHealth);
			}
			set
			{
				m_svHealth = value;
			}
		}

		public double toe
		{
			get
			{
				return (this.m_toe);
			}
			set
			{
				m_toe = value;
			}
		}
	}
}
