using System;

using brimeto.@file;

namespace brimeto.rinex
{
	/* CgeoStationaryNavFile is the converter to take a Compact RINEX file of
	* type Geosynchronous nav file that was created by the Brimeto GEO and write
	* a Standard RINEX file.
	*/
	public class CgeostationaryNavFile : CrinexFile
	{
		/*
		* definitions for record types within this file.
		*/
		public enum recType {versionRec, pgmRunByRec, commentRec,
			timeCorrRec, utcCorrRec, leapSecRec, endHeaderRec} ;


		public double corrToUTC { get; set; }
		public ushort leapSec { get; set; }
		public ushort refTimeDay { get; set; }
		public ushort refTimeMonth { get; set; }
		public ushort refTimeYear { get; set; }
		public static uint filesCount { get; set; }
		public uint numberEpochs { get; set; }


		/* definitions for file specific variables
		*/
		private double m_a0;
		private double m_a1;
		private int m_utcRefTime;
		private ushort m_utcRefWeek;
		private string m_sbasId;
		private ushort m_utcId;

		CrecStruct[] geoRecArray = new CrecStruct[7];


		// Initialization sets up the record definitions for this file.
		private void Initialization()
		{
			int indx;

			// There is one slot for each recType member. The count of 7 must change whenever
			// recType changes.
			for(indx=0; indx<7; indx++) {
				geoRecArray[indx] = new CrecStruct();
			}

			// Each label is indexed by recType, so the order of the enum decides which slot gets
			// which label.
			geoRecArray[(int)CgeostationaryNavFile.recType.versionRec].recID = "RINEX VERSION / TYPE";
			geoRecArray[(int)CgeostationaryNavFile.recType.versionRec].required = true;
			geoRecArray[(int)CgeostationaryNavFile.recType.pgmRunByRec].recID =
				"PGM / RUN BY / DATE";
			geoRecArray[(int)CgeostationaryNavFile.recType.pgmRunByRec].required = true;
			geoRecArray[(int)CgeostationaryNavFile.recType.commentRec].recID = "COMMENT";
			geoRecArray[(int)CgeostationaryNavFile.recType.commentRec].required = false;
			geoRecArray[(int)CgeostationaryNavFile.recType.timeCorrRec].recID = "TIME SYSTEM CORR";
			geoRecArray[(int)CgeostationaryNavFile.recType.timeCorrRec].required = false;
			geoRecArray[(int)CgeostationaryNavFile.recType.utcCorrRec].recID =
				"DELTA-UTC: A0,A1,T,W";
			geoRecArray[(int)CgeostationaryNavFile.recType.utcCorrRec].required = false;
			geoRecArray[(int)CgeostationaryNavFile.recType.leapSecRec].recID = "LEAP SECONDS";
			geoRecArray[(int)CgeostationaryNavFile.recType.leapSecRec].required = false;
			geoRecArray[(int)CgeostationaryNavFile.recType.endHeaderRec].recID = "END OF HEADER";
			geoRecArray[(int)CgeostationaryNavFile.recType.endHeaderRec].required = true;

			// This sets the satellite system for the version 2 layout; the version 3 header code
			// sets it again.
			m_satSystem = System.Convert.ToString(svCode.GEO) + "           "; // default, maybe overridden later
		}  // end of Initialization



		/***********************************************************************
		* Methods for the CgeostationaryNavFile class
		***********************************************************************
		*/

		public CgeostationaryNavFile(string path, System.IO.FileMode mode) : base(path, mode)
		{
			Initialization();
			filesCount++;
		}

		/* Destructor decrements the count of files.
		*/
		~CgeostationaryNavFile()
		{
			// This runs when the finalizer runs, not when the object stops being used, so the
			// count can stay high until a collection happens.
			filesCount--;
		}  // end of CgeostationaryNavFile destructor


		/*
		* generateHeaderRecs method generates the header records for the
		* output format version
		*/
		protected void generateHeaderRecs()
		{
			// Clearing first means a rebuilt header never holds records from an earlier build.
			if (rinexHeaderImage.count > 0)
				rinexHeaderImage.clear();

			// Version 2.11 sorts below 3.02, so the default version from loadConversionInfo gets
			// the version 2 layout; only 3.02 and above get the version 3 layout.
			if (m_formatVersion < 3.02f)
				generateVersion2HeaderRecs();
			else
				generateVersion3HeaderRecs();
		}  // end of generateHeaderRecs()


		/*
		* generateVersion2HeaderRecs generates the header records for the
		* version 2 formats
		*/
		private void generateVersion2HeaderRecs()
		{
			CheaderRecord headerRec;

			// In this layout the file type comes from the name of the svCode member, and the
			// satellite system column is left blank.
			m_rinexFileType = svCode.GEO.ToString();

			// generate the 1st header line - version
			/*        1         2         3         4         5         6
			* 0123456789012345678901234567890123456789012345678901234567890123456789
			* 2.10           N                                       RINEX VERSION / TYPE
			* & satellite system
			*/
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.versionRec].recID;
			// The version is printed with two decimals, so 2.1f prints as "2.10". It is right-aligned
			// in nine columns and the type starts at column 20.
			headerRec.first60 = string.Format(CrinexFile.m_provider,
				"{0,9:0.00}           {1,-20}{2}",
				m_formatVersion, m_rinexFileType, ' ');
			rinexHeaderImage.appendRecord(headerRec);

			// generate 2nd line - pgm
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.pgmRunByRec].recID;
			headerRec.first60 = string.Format(CrinexFile.m_provider,
				"{0,-20}{1,-20}{2,-20}",
				m_rinexProgram, m_programRunBy, m_dateFileCreated);
			rinexHeaderImage.appendRecord(headerRec);

			// generate comment line
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.commentRec].recID;
			// The comment line is 59 dashes, which fills the 60-column data field less one column.
			headerRec.first60 = new string('-', 59);
			rinexHeaderImage.appendRecord(headerRec);

			// generate time correction line if the reference time is valid
			if (refTimeYear != 9999 && m_formatVersion <= 2.1)
			{
				headerRec = new CheaderRecord();
				headerRec.label = geoRecArray[(int)recType.timeCorrRec].recID;
				headerRec.first60 = string.Format(CrinexFile.m_provider,
					"{0,6}{1,6}{2,6}   {3}",
					refTimeYear, refTimeMonth, refTimeDay, fortranDFormat(corrToUTC, 19, 12));
				rinexHeaderImage.appendRecord(headerRec);
			}  // end of if refTimeYear is valid
			// otherwise write out the UTC delta rec if its reference time is valid
			else if (m_utcRefTime != -9999 && m_formatVersion > 2.1)
			{
				headerRec = new CheaderRecord();
				headerRec.label = geoRecArray[(int)recType.utcCorrRec].recID;
				headerRec.first60 = string.Format(CrinexFile.m_provider,
					"{0,19}{1,19}{2,9}{3,9} {4,-5} {5,2}",
					fortranDFormat(m_a0, 19, 12), fortranDFormat(m_a1, 19, 12), m_utcRefTime,
					m_utcRefWeek, m_sbasId, m_utcId);
				rinexHeaderImage.appendRecord(headerRec);
			}  // end of if utc reference time is valid

			// generate leap seconds if valid
			if (leapSec != 9999)
			{
				headerRec = new CheaderRecord();
				headerRec.label = geoRecArray[(int)recType.leapSecRec].recID;
				// The leap seconds count is right-aligned in the first six columns.
				headerRec.first60 = string.Format(CrinexFile.m_provider, "{0,6}", leapSec);
				rinexHeaderImage.appendRecord(headerRec);
			}  // end of if leapsec is valid

			// generate end of header
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.endHeaderRec].recID;
			// The END OF HEADER line has a blank 60-column data field.
			headerRec.first60 = string.Format(CrinexFile.m_provider, "{0,-60}",
				"                                                            ");
			rinexHeaderImage.appendRecord(headerRec);
		}  // end of generateVersion2HeaderRecs()


		/*
		* generateVersion3HeaderRecs generates the header records for the
		* version 3 formats
		*/
		private void generateVersion3HeaderRecs()
		{
			CheaderRecord headerRec;

			// The version 3 layout uses file type N and satellite system S, which replaces the
			// default set in Initialization.
			m_rinexFileType = "N";  // file type for nav files is N
			m_satSystem = "S";

			// generate the 1st header line - version & satellite system
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.versionRec].recID;
			headerRec.first60 = string.Format(CrinexFile.m_provider,
				"{0,9:0.00}           {1,-20}{2}",
				m_formatVersion, m_rinexFileType, m_satSystem);
			rinexHeaderImage.appendRecord(headerRec);

			// generate 2nd line - pgm
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.pgmRunByRec].recID;
			headerRec.first60 = string.Format(CrinexFile.m_provider,
				"{0,-20}{1,-20}{2,-20}",
				m_rinexProgram, m_programRunBy, m_dateFileCreated);
			rinexHeaderImage.appendRecord(headerRec);

			// generate comment line
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.commentRec].recID;
			headerRec.first60 = new string('-', 59);
			rinexHeaderImage.appendRecord(headerRec);

			// generate time correction line
			if (refTimeYear != -9999)
			{
				headerRec = new CheaderRecord();
				headerRec.label = geoRecArray[(int)recType.timeCorrRec].recID;
				headerRec.first60 = string.Format(CrinexFile.m_provider, "{0,19} {1,19}",
					fortranDFormat(m_a0, 19, 12), fortranDFormat(m_a1, 19, 12));
				rinexHeaderImage.appendRecord(headerRec);
			}

			// generate leap seconds if valid
			if (leapSec != 9999)
			{
				headerRec = new CheaderRecord();
				headerRec.label = geoRecArray[(int)recType.leapSecRec].recID;
				headerRec.first60 = string.Format(CrinexFile.m_provider, "{0,6}", leapSec);
				rinexHeaderImage.appendRecord(headerRec);
			}  // end of if leapsec is valid

			// generate end of header
			headerRec = new CheaderRecord();
			headerRec.label = geoRecArray[(int)recType.endHeaderRec].recID;
			headerRec.first60 = string.Format(CrinexFile.m_provider, "{0,-60}",
				"                                                            ");
			rinexHeaderImage.appendRecord(headerRec);
		}  // end of generateVersion3HeaderRecs()


		/*
		* writeHeaderImage method writes all the particular strings for the specific
		* type of RINEX header
		*/
		public void writeHeaderImage()
		{
			// An empty image means no header came from the input. In that case the header is built
			// from the fields of this object.
			if (m_rinexHeaderImage.count == 0)
				generateHeaderRecs();  // the header image will be empty if nothing had been read from the file
			// so we are really writing out a file that had no initial header (thus, nothing valid
			// to be copied into here!).

			m_rinexHeaderImage.writeHeaderImage(m_outputStream);
		}  // end of writeHeaderImage


		/// <summary>
		/// The epoch text is written exactly as its ToString returns it, and the header must
		/// already be written before this is called.
		/// </summary>
		public void writeEphemEpoch(CgeoEphemerisEpoch navEpoch)
		{
			m_outputStream.Write(navEpoch.ToString());
		}  // end of writeEphemEpoch

		/* loadStatusInfo is a public method that can be called by outside classes
		* to load a CfileStatus object.  The leap seconds and the A0 and A1 time
		* correction terms are taken from it, then the conversion info is loaded.
		*/
		public override void loadStatusInfo(CfileStatus fileStatus,
			CfileConversionInfo conversionInfo)
		{
			// Convert.ToUInt16 throws OverflowException when the value is negative or above 65535.
			leapSec = Convert.ToUInt16(fileStatus.deltaTLeapSeconds);
			m_a0 = fileStatus.a0;
			m_a1 = fileStatus.a1;
			// The version has to be set before the header is built, because generateHeaderRecs
			// picks the layout from m_formatVersion.
			loadConversionInfo(conversionInfo);
		}  // end of loadStatusInfo for CgeostationaryNavFile


		// loadConversionInfo is an internal method to load the conversion object
		// into the CmdpFile.
		protected override void loadConversionInfo(CfileConversionInfo
			conversionInfo)
		{
			CfileConversionInfo.verTypeT conversionType;


			conversionType = conversionInfo.outFileVersion;
			switch(conversionType)
			{
				case CfileConversionInfo.verTypeT.ver210:
					m_formatVersion = 2.1f;
					break;
				case CfileConversionInfo.verTypeT.ver302:
					m_formatVersion = 3.02f;
					break;
				// Any version other than 2.10 or 3.02 falls back to 2.11.
				default:  // set to most recent as a default
					m_formatVersion = 2.11f;
					break;
			}  // end of switch for conversion flag

			m_programRunBy = conversionInfo.runBy;

		}  // end of loadConversionInfo

	}  // end of class CgeostationaryNavFile
}  // end of namespace
