using System;
using brimeto.datetime;
using brimeto.file;

namespace brimeto.rinex
{
	/// <summary>
	/// Contains read/write methods for GLONASS navigation ephemeris data file. 
	/// </summary>
	public class CglonassNavFile : CrinexFile
	{
		public enum recType
		{
			versionRec				= 0,
			pgmRunByRec				= 1,
			commentRec				= 2,
			timeCorrRec				= 3,
			leapSecRec				= 4,
			endHeaderRec			= 5
		}

		/// <summary>
		/// The array has nine slots, but recType uses only indexes 0 to 5.
		/// </summary>
		private CrecStruct[] m_recData = new CrecStruct[9];

		//	special header record attributes
		private ushort		m_leapSec;
		private uint		m_numberEpochs;
		/// <summary>
		/// This counter is shared by all instances and can also be set directly through filesCount.
		/// </summary>
		private static uint m_filesCount			=	0;
		private ushort		m_refTimeDay;
		private ushort		m_refTimeMonth;
		private ushort		m_refTimeYear;
		private double		m_timeScaleCorr;
		private long		m_t0Sys;
		private long		m_t0UTC;

		public CglonassNavFile (string path, System.IO.FileMode mode) : base (path, mode)
		{
			initRecData ();
			m_filesCount++;
		}

		/// <summary>
		/// Decrements the shared counter when an instance is finalized. The timing depends on the
		/// garbage collector, so the count may lag behind the number of live objects.
		/// </summary>
		~CglonassNavFile ()
		{
			m_filesCount--;
		}

		/// <summary>
		///	This method completes the filling of CrinexHeader record structures after
		///	one of the conversion methods (loadConversionInfo or loadStatusInfo) has been called.
		///	The header image is completely built after this method is done.
		/// </summary>
		protected void generateHeaderRecs ()
		{
			//	clear previous
			if (rinexHeaderImage.count > 0)
				rinexHeaderImage.clear();

			// Versions below 3.02 (2.10 and 2.11) take the early layout. 3.02 and above take the
			// late layout, which moves the time correction values and adds the satellite system to
			// the version line.
			if (m_formatVersion < 3.02f)
				generateEarlyHeaderRecs ();
			else
				generateLateHeaderRecs ();

		} // end of generateHeaderRecs method

		/// <summary>
		/// This method generates the header record image for format versions before 3.02
		/// </summary>
		private void generateEarlyHeaderRecs ()
		{
			m_rinexFileType = "";
			m_recData[(int) recType.timeCorrRec].recID = "";

			//	add version_record
			CheaderRecord verRec = new CheaderRecord();
			verRec.label = (string) m_recData[(int) recType.versionRec].recID;
			// The version field is 9 wide, the file type 11 and the third field 20, which fills
			// the first 60 columns.
			verRec.first60 = String.Format (CrinexFile.m_provider, 
				"{0,-9}{1,-11}{2,-20}",
				m_formatVersion, m_rinexFileType, ' ');
			rinexHeaderImage.appendRecord (verRec);

			//	add program_record
			CheaderRecord programRec = new CheaderRecord();
			programRec.label = (string) m_recData[(int) recType.pgmRunByRec].recID;
			// Program, run-by and creation date each take a 20 character column.
			programRec.first60 = String.Format (CrinexFile.m_provider, 
				"{0,-20}{1,-20}{2,-20}", 
				m_rinexProgram, m_programRunBy, m_dateFileCreated);
			rinexHeaderImage.appendRecord (programRec);

			//	add comment_record
			CheaderRecord commentRec = new CheaderRecord();
			commentRec.label = (string) m_recData[(int) recType.commentRec].recID;
			// A line of 59 dashes serves as the comment body.
			commentRec.first60 = new String('-', 59);
			rinexHeaderImage.appendRecord (commentRec);

			//	add time correction record
			if (m_refTimeYear != 9999)
			{
				CheaderRecord timeCorrRec = new CheaderRecord();
				timeCorrRec.label = (string) m_recData[(int) recType.timeCorrRec].recID;
				timeCorrRec.first60 = String.Format (CrinexFile.m_provider, "{0}{1}{2}{3}",
					m_refTimeYear, m_refTimeMonth, m_refTimeDay,
					CrinexFile.fortranDFormat (-m_timeScaleCorr, 19, 12));
				rinexHeaderImage.appendRecord (timeCorrRec);
			}

			//	add leap_sec_record
			if (m_leapSec != 9999)
			{
				CheaderRecord leapRec = new CheaderRecord();
				leapRec.label	= (string) m_recData[(int) recType.leapSecRec].recID;
				// The leap seconds are left-justified in a 6 character field.
				leapRec.first60 = String.Format (CrinexFile.m_provider, "{0,-6}", m_leapSec);
				rinexHeaderImage.appendRecord (leapRec);
			}

			//	add end of header record
			CheaderRecord endHdrRec = new CheaderRecord();
			endHdrRec.label = (string) m_recData[(int) recType.endHeaderRec].recID;
			endHdrRec.first60 = String.Format (CrinexFile.m_provider, "{0}", "");
			rinexHeaderImage.appendRecord (endHdrRec);
		} // end of generateEarlyHeaderRecs method

		/// <summary>
		/// This method generates the header record image for format version 3.02
		/// </summary>
		private void generateLateHeaderRecs ()
		{
			m_rinexFileType = "";
			m_satSystem = "";
			m_recData[(int) recType.timeCorrRec].recID = "";

			//	add version_record
			CheaderRecord verRec = new CheaderRecord();
			verRec.label = (string) m_recData[(int) recType.versionRec].recID;
			verRec.first60 = String.Format (CrinexFile.m_provider, 
				"{0,-9}{1,-11}{2,-20}",
				m_formatVersion, m_rinexFileType, m_satSystem);
			rinexHeaderImage.appendRecord (verRec);

			//	add program_record
			CheaderRecord programRec = new CheaderRecord();
			programRec.label = (string) m_recData[(int) recType.pgmRunByRec].recID;
			programRec.first60 = String.Format (CrinexFile.m_provider, 
				"{0,-20}{1,-20}{2,-20}", 
				m_rinexProgram, m_programRunBy, m_dateFileCreated);
			rinexHeaderImage.appendRecord (programRec);

			//	add comment_record
			CheaderRecord commentRec = new CheaderRecord();
			commentRec.label = (string) m_recData[(int) recType.commentRec].recID;
			commentRec.first60 = new String('-', 59);
			rinexHeaderImage.appendRecord (commentRec);

			//	add time correction record
			if (m_refTimeYear != 9999)
			{
				CheaderRecord timeCorrRec = new CheaderRecord();
				timeCorrRec.label = (string) m_recData[(int) recType.timeCorrRec].recID;
				timeCorrRec.first60 = String.Format (CrinexFile.m_provider, "{0}{1}{2}{3}",
					CrinexFile.fortranDFormat (-m_timeScaleCorr, 19, 12),
					CrinexFile.fortranDFormat (0d, 19, 12),
					m_t0Sys, m_t0UTC);
				rinexHeaderImage.appendRecord (timeCorrRec);
			}

			//	add leap_sec_record
			if (m_leapSec != 9999)
			{
				CheaderRecord leapRec = new CheaderRecord();
				leapRec.label	= (string) m_recData[(int) recType.leapSecRec].recID;
				leapRec.first60 = String.Format (CrinexFile.m_provider, "{0,-6}", m_leapSec);
				rinexHeaderImage.appendRecord (leapRec);
			}

			//	add end of header record
			CheaderRecord endHdrRec = new CheaderRecord();
			endHdrRec.label = (string) m_recData[(int) recType.endHeaderRec].recID;
			endHdrRec.first60 = String.Format (CrinexFile.m_provider, "{0}", "");
			rinexHeaderImage.appendRecord (endHdrRec);
		} // end of generateLateHeaderRecs method

		private void initRecData ()
		{
			m_satSystem = Convert.ToString (svCode.GLONASS) + "";

			// Every slot must be filled before recID or required is set, or those assignments
			// would hit a null entry.
			for (int i = 0; i < 9; i++)
				m_recData[i] = new CrecStruct ();

			m_recData[(int) recType.versionRec].recID		= "";
			m_recData[(int) recType.versionRec].required	= true;
			m_recData[(int) recType.pgmRunByRec].recID		= "";
			m_recData[(int) recType.pgmRunByRec].required	= true;
			m_recData[(int) recType.commentRec].recID		= "";
			m_recData[(int) recType.commentRec].required	= false;
			m_recData[(int) recType.timeCorrRec].recID		= "";
			m_recData[(int) recType.timeCorrRec].required	= false;
			m_recData[(int) recType.leapSecRec].recID		= "";
			m_recData[(int) recType.leapSecRec].required	= false;
			m_recData[(int) recType.endHeaderRec].recID		= "";
			m_recData[(int) recType.endHeaderRec].required	= true;
		} // end of initRecData method

		/// <summary>
		/// LoadConversionInfo method loads the information needed to create a valid and sufficient
		/// RINEX file output that is not normally generated from the original ugprs data. 
		/// The values needed are Format Version and Run By.
		/// </summary>		
		/// <param name="conversionInfo"></param>
		protected override void loadConversionInfo (CfileConversionInfo conversionInfo)
		{
			//	process format version from conversionInfo
			if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver210) 
				m_formatVersion = 2.10f;
			else if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
				m_formatVersion = 3.02f;
			else
				m_formatVersion = 2.11f;

			m_programRunBy = conversionInfo.runBy;
		} // end of loadConversionInfo method

		/// <summary>
		/// LoadStatusInfo method loads the information needed to create a valid and sufficient
		/// RINEX file output from a file status structure that is normally generated from
		/// original ugprs binary data.  The values needed are the start time, the GLONASS
		/// reference time and the time scale correction.  It is intended to be part 
		/// of a data exchange class object to ensure data content.
		/// </summary>		
		/// <param name="fileStatus"></param>
		public override void loadStatusInfo (CfileStatus fileStatus, CfileConversionInfo conversionInfo)
		{
			GPSTime startTime = new GPSTime();
			startTime.gpsWeek = fileStatus.startWeek;
			startTime.secondsOfWeek = fileStatus.startTimeOfWeek;
			CdateTime leapTime = new CdateTime(startTime);
			// Convert.ToUInt16 throws OverflowException if the leap second count is negative or
			// above 65535.
			m_leapSec = Convert.ToUInt16 (leapTime.leapSeconds);

			// The reference date and time scale correction are copied only when both reference
			// week and time are positive. Otherwise they keep their earlier values, which may be
			// zero rather than the 9999 that suppresses the time correction record.
			if (fileStatus.glnRefWeek > 0 && fileStatus.glnRefTime > 0)
			{
				GPSTime fileTime = new GPSTime();
				fileTime.gpsWeek = fileStatus.glnRefWeek;
				fileTime.secondsOfWeek = fileStatus.glnRefTime;

				YMDHMS refTime = new CdateTime(fileTime).getYMDHMS();
				m_refTimeYear	= Convert.ToUInt16 (refTime.year);
				m_refTimeMonth	= Convert.ToUInt16 (refTime.month);
				m_refTimeDay	= Convert.ToUInt16 (refTime.day);

				m_timeScaleCorr	= fileStatus.glnTauC;
				// m_t0Sys takes the status t0UTC, and m_t0UTC takes the status weekUTC. Both go
				// into the late time correction record in that order.
				m_t0Sys = fileStatus.t0UTC;
				m_t0UTC = fileStatus.weekUTC;
			}

			// Runs last, so the format version and run-by are set only after the status values.
			// Callers that use loadStatusInfo need not call loadConversionInfo separately.
			loadConversionInfo (conversionInfo);
		} // end of loadStatusInfo method

		public void writeEphemEpoch (CgloEphemerisEpoch navEpoch)
		{
			// Each epoch is written exactly as its ToString output gives it, with no separator
			// added here.
			m_outputStream.Write (navEpoch.ToString ());
		} // end of writeEphemEpoch method
	
		public void writeHeaderImage ()
		{
			//	we just wait until we see the first epoch
			//	before we output the header image
			if (m_rinexHeaderImage.count == 0)
				generateHeaderRecs ();

			m_rinexHeaderImage.writeHeaderImage (m_outputStream);
		} // end of writeHeaderImage method

		public static uint filesCount
		{
			get { return (m_filesCount); }
			set { m_filesCount = value; }
		}

		public ushort leapSec
		{
			get { return(m_leapSec); }
			set { m_leapSec = value; }
		}

		public uint numberEpochs
		{
			get { return(m_numberEpochs); }
			set { m_numberEpochs = value; }
		}

		public ushort refTimeDay
		{
			get { return(m_refTimeDay); }
			set { m_refTimeDay = value; }
		}

		public ushort refTimeMonth
		{
			get { return(m_refTimeMonth); }
			set { m_refTimeMonth = value; }
		}

		public ushort refTimeYear
		{
			get { return(m_refTimeYear); }
			set { m_refTimeYear = value; }
		}

		public double timeScaleCorr
		{
			get { return(m_timeScaleCorr); }
			set { m_timeScaleCorr = value; }
		}
	} // end of CglonassNavFile class
} // end of brimeto.rinex namespace
