/*
 * Builds the header of a RINEX navigation output file, writes it to the output stream and then
 * writes ephemeris blocks after it. loadStatusInfo copies ionospheric, UTC and leap-second values
 * from a file status object, then sets the output format version from the conversion info.
 * writeHeaderImage generates header records only if the header image is empty, using the version 2
 * or version 3 layout chosen by that format version, and writes the image to the stream. The
 * constructor sets the sentinels -9999 for utcRefTime and 9999 for leapSec, and these decide
 * whether the optional correction records are emitted. A static counter goes up in the constructor
 * and down in the finalizer.
 */
using System ;
using System.Windows.Forms ;
using brimeto.file ;


namespace brimeto.rinex
{
	/// <summary>
	/// Represents content of a rinex navigation file.
	/// </summary>
	public class CrinexNavFile:CrinexFile
	{ 
		/// <summary>
		/// Each member's value is used as an index into headerRecs; setHeaderRecList fills exactly
		/// indices 0 to 7, so adding a member here also needs a new entry there and a larger loop
		/// bound.
		/// </summary>
		public enum recType : int
		{
			versionRec = 0,
			pgmRunByRec = 1,
			commentRec = 2,
			ionAlphaRec = 3,
			ionBetaRec = 4,
			deltaUTCRec = 5,
			leapSecRec = 6,
			endHeaderRec = 7
		}
		
		// The bool value is true if the header record is required in all files; false otherwise
		CrecStruct[] m_headerRecs;
		
		// Global instance data.
		// header field values
		double m_alpha0,m_alpha1,m_alpha2,m_alpha3;
		double m_beta0,m_beta1,m_beta2,m_beta3;
		/// <summary>
		/// Left at 9999 by the constructor to mean "no leap seconds known"; any other value makes
		/// the LEAP SECONDS record appear.
		/// </summary>
		ushort m_leapSec;
		
		// There is a potentially unlimited number of prn blocks
		static uint m_numberNavFiles; 
		uint m_numberPRNBlocks;
		double m_utcA0;
		double m_utcA1;
		/// <summary>
		/// The value -9999 set by the constructor means no ionospheric/UTC data, and it alone gates
		/// the ION ALPHA, ION BETA and DELTA-UTC records together.
		/// </summary>
		long m_utcRefTime;
		long m_utcRefWeek;
		
		
		public CrinexNavFile(string path, System.IO.FileMode mode) : base(path, mode)
		{
			// setHeaderRecList writes eight entries into this array, so
			// constants.maxNavHeaderRecTypes must be at least 8.
			m_headerRecs = new CrecStruct[constants.maxNavHeaderRecTypes];
			setHeaderRecList();
			// no ionospheric/UTC data and no leap seconds until the file status gives them
			m_utcRefTime = -9999;
			m_leapSec = 9999;
			// Balanced by the decrement in the finalizer.
			m_numberNavFiles++;
		}
		
		protected void generateHeaderRecs()
		{
			// Clearing first keeps a second generation from appending a duplicate set of records
			// to the image.
			if (rinexHeaderImage.count > 0)
				rinexHeaderImage.clear();
			
			// loadConversionInfo only produces 2.1, 2.11 or 3.02, so only 3.02 takes the version 3
			// layout; both 2.x values use the version 2 layout.
			if (m_formatVersion < 3.02f)
				genRinex2HeaderRecs();
			else
				genRinex3HeaderRecs();
		}
		
		
		/// <summary>
		/// Generates the header records of a rinex version 2 navigation file.
		/// </summary>
		private void genRinex2HeaderRecs()
		{
			m_rinexFileType = "N";
			m_satSystem = Convert.ToString(svCode.GPS) + " NAVIGATION DATA";
			
			// generate RINEX Version/Type record
			CheaderRecord rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.versionRec].recID;
			// Builds the 60-column field as 9 columns for the version with two decimals, 11
			// spaces, then two left-aligned 20-column fields; for example 2.11 becomes "     2.11"
			// followed by the padded "N" and system text.
			rec.first60 = String.Format(CrinexFile.m_provider,
				                          "{0,9:f2}           {1,-20}{2,-20}"
				                          ,m_formatVersion, m_rinexFileType, m_satSystem);
			rinexHeaderImage.appendRecord(rec);	
			
			// the rinex file program that converted the file
			rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.pgmRunByRec].recID;
			// Three left-aligned 20-column fields fill exactly the 60 columns in front of the
			// label.
			rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0,-20:s}{1,-20:s}{2,-20:s}"
				                        ,m_rinexProgram, m_programRunBy,
				                           m_dateFileCreated);
			rinexHeaderImage.appendRecord(rec);	
			
			rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.commentRec].recID;
			// The comment record is a line of 59 dashes.
			rec.first60 = new string('-', 59);
			rinexHeaderImage.appendRecord(rec);	
			
			// All three correction records are written or skipped together, because loadStatusInfo
			// sets them together from one status flag.
			if (utcRefTime != -9999)
			{
				// Ionospheric correction parameters
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.ionAlphaRec].recID;
				// Each of the four coefficients is formatted by fortranDFormat with arguments 12
				// and 4 and followed by a single space.
				rec.first60 = string.Format(CrinexFile.m_provider
				                          ,"{0} {1} {2} {3} "
				                          ,CrinexFile.fortranDFormat(alpha0, 12, 4)
				                          ,CrinexFile.fortranDFormat(alpha1, 12, 4)
				                          ,CrinexFile.fortranDFormat(alpha2, 12, 4)
				                          ,CrinexFile.fortranDFormat(alpha3, 12, 4));
				rinexHeaderImage.appendRecord(rec);	
				
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.ionBetaRec].recID;
				rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0} {1} {2} {3} "
				                        ,CrinexFile.fortranDFormat(beta0, 12, 4)
				                        ,CrinexFile.fortranDFormat(beta1, 12, 4)
				                        ,CrinexFile.fortranDFormat(beta2, 12, 4)
				                        ,CrinexFile.fortranDFormat(beta3, 12, 4));
				rinexHeaderImage.appendRecord(rec);	
				
				// Time system correction parameters
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.deltaUTCRec].recID;
				// 19 + 1 + 19 + 1 + 9 + 1 + 9 = 59 columns. The integers are right-aligned
				// with no group separators.
				rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0} {1} {2,9} {3,9}"
				                        ,CrinexFile.fortranDFormat(utcA0, 19, 12)
				                        ,CrinexFile.fortranDFormat(utcA1, 19, 12)
				                        ,utcRefTime, utcRefWeek);
				rinexHeaderImage.appendRecord(rec);	
			}
			
			// Checked separately from utcRefTime, but loadStatusInfo only replaces the sentinel in
			// the same branch that sets the UTC values.
			if ( leapSec != 9999 )        // Leap second correction parameters
			{
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.leapSecRec].recID;
				rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0,6}",leapSec);
				rinexHeaderImage.appendRecord(rec);	
			}
			
			// generate endheader record
			rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.endHeaderRec].recID;
			// The end-of-header record carries 60 blank columns in front of its label.
			rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0}", "                                                            ");
			rinexHeaderImage.appendRecord(rec);	
		}
		
		
		/// <summary>
		/// Generates the header records of a rinex version 3 navigation file.
		/// </summary>
		private void genRinex3HeaderRecs()
		{
			m_rinexFileType = "N";
			// Version 3 output declares a mixed satellite system rather than the GPS-only text
			// used by version 2.
			m_satSystem = "M (MIXED)";
			
			// These labels replace the version 2 labels in headerRecs itself and stay there after
			// this method returns. Alpha and beta share one label and are told apart by the GPSA
			// and GPSB prefixes written in their data.
			headerRecs[(int) recType.ionAlphaRec].recID = "IONOSPHERIC CORR";
			headerRecs[(int) recType.ionBetaRec].recID = "IONOSPHERIC CORR";
			headerRecs[(int) recType.deltaUTCRec].recID = "TIME SYSTEM CORR";
			
			// generate RINEX Version/Type record
			CheaderRecord rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.versionRec].recID;
			rec.first60 = String.Format(CrinexFile.m_provider,
				                          "{0,9:f2}           {1,-20}{2,-20}"
				                          ,m_formatVersion, m_rinexFileType, m_satSystem);
			rinexHeaderImage.appendRecord(rec);	
			
			// the rinex file program that converted the file
			rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.pgmRunByRec].recID;
			rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0,-20:s}{1,-20:s}{2,-20:s}"
				                        ,m_rinexProgram, m_programRunBy,
				                           m_dateFileCreated);
			rinexHeaderImage.appendRecord(rec);	
			
			rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.commentRec].recID;
			rec.first60 = new string('-', 59);
			rinexHeaderImage.appendRecord(rec);	
			
			if (utcRefTime != -9999)
			{
				// Ionospheric correction parameters
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.ionAlphaRec].recID;
				// Version 3 puts the "GPSA " prefix ahead of the four values and writes them with
				// no separating spaces.
				rec.first60 = string.Format(CrinexFile.m_provider
				                          ,"GPSA {0}{1}{2}{3}"
				                          ,CrinexFile.fortranDFormat(alpha0, 12, 4)
				                          ,CrinexFile.fortranDFormat(alpha1, 12, 4)
				                          ,CrinexFile.fortranDFormat(alpha2, 12, 4)
				                          ,CrinexFile.fortranDFormat(alpha3, 12, 4));
				rinexHeaderImage.appendRecord(rec);	
				
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.ionBetaRec].recID;
				rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"GPSB {0}{1}{2}{3}"
				                        ,CrinexFile.fortranDFormat(beta0, 12, 4)
				                        ,CrinexFile.fortranDFormat(beta1, 12, 4)
				                        ,CrinexFile.fortranDFormat(beta2, 12, 4)
				                        ,CrinexFile.fortranDFormat(beta3, 12, 4));
				rinexHeaderImage.appendRecord(rec);	
				
				// Time system correction parameters
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.deltaUTCRec].recID;
				// Writes a0 with fortranDFormat arguments 17 and 10 and a1 with 16 and 9, then the
				// reference time right-aligned in 7 columns and the week in 5.
				rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"GPUT {0}{1}{2,7}{3,5}"
				                        ,CrinexFile.fortranDFormat(utcA0, 17, 10)
				                        ,CrinexFile.fortranDFormat(utcA1, 16, 9)
				                        ,utcRefTime, utcRefWeek);
				rinexHeaderImage.appendRecord(rec);	
			}
			
			if ( leapSec != 9999 )        // Leap second correction parameters
			{
				rec = new CheaderRecord();
				rec.label = (string) headerRecs[(int) recType.leapSecRec].recID;
				rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0,6}",leapSec);
				rinexHeaderImage.appendRecord(rec);	
			}
			
			// generate endheader record
			rec = new CheaderRecord();
			rec.label = (string) headerRecs[(int) recType.endHeaderRec].recID;
			rec.first60 = string.Format(CrinexFile.m_provider
				                        ,"{0}", "                                                            ");
			rinexHeaderImage.appendRecord(rec);	
		}
		
		
		/// <summary>
		/// Set the list of header records for this object to use.
		/// </summary>
		private void setHeaderRecList()
		{
			// Fills the eight slots matching the eight recType members; without this every indexed
			// access below would hit a null entry.
			for (int j = 0; j < 8; j++)
			{
				headerRecs[j] = new CrecStruct();
			}
			
			// Only the version, program and end-of-header records are marked required; the others
			// are optional.
			headerRecs[(int) recType.versionRec].recID = "RINEX VERSION / TYPE";
			headerRecs[(int) recType.versionRec].@required = true;
			headerRecs[(int) recType.pgmRunByRec].recID = "PGM / RUN BY / DATE";
			headerRecs[(int) recType.pgmRunByRec].@required = true;
			headerRecs[(int) recType.commentRec].recID = "COMMENT";
			headerRecs[(int) recType.commentRec].@required = false;
			headerRecs[(int) recType.ionAlphaRec].recID = "ION ALPHA";
			headerRecs[(int) recType.ionAlphaRec].@required = false;
			headerRecs[(int) recType.ionBetaRec].recID = "ION BETA";
			headerRecs[(int) recType.ionBetaRec].@required = false;
			headerRecs[(int) recType.deltaUTCRec].recID = "DELTA-UTC: A0,A1,T,W";
			headerRecs[(int) recType.deltaUTCRec].@required = false;
			headerRecs[(int) recType.leapSecRec].recID = "LEAP SECONDS";
			headerRecs[(int) recType.leapSecRec].@required = false;
			headerRecs[(int) recType.endHeaderRec].recID = "END OF HEADER";
			headerRecs[(int) recType.endHeaderRec].@required = true;
		}
		
		
		/// <summary>
		/// Loads pertinant data and converst file to new type.
		/// Currently only 2.11 -> 2.10 or 2.11 -> 3.02 conversions are supported.
		/// </summary>
		/// 
		protected override void loadConversionInfo( CfileConversionInfo conversionInfo)
		{
			// Version 2.10 maps to 2.1 and 3.02 to 3.02; every other requested version falls back
			// to 2.11. The result later picks the header layout in generateHeaderRecs.
			if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver210)
				m_formatVersion = 2.1f;
			else
			if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
				m_formatVersion = 3.02f;
			else
				m_formatVersion = 2.11f;
			
			// This value fills the middle 20-column field of the PGM / RUN BY / DATE record.
			m_programRunBy = conversionInfo.runBy;
		}
		
		/// <summary>
		/// Load information about navigation file, found in fileStatus, into CRINEX structures.
		/// </summary>
		public override void loadStatusInfo( CfileStatus fileStatus
		                                   , CfileConversionInfo conversionInfo)
		{
			// If the status has no ionospheric/UTC data, the constructor's sentinels remain and
			// the optional records are left out of the header.
			if (fileStatus.haveIonoUTC)
			{
				// Move ionospheric and UTC data to respective local data structures
				alpha0 = fileStatus.alpha0;
				alpha1 = fileStatus.alpha1;
				alpha2 = fileStatus.alpha2;
				alpha3 = fileStatus.alpha3;
				beta0 = fileStatus.beta0;
				beta1 = fileStatus.beta1;
				beta2 = fileStatus.beta2;
				beta3 = fileStatus.beta3;
				utcA0 = fileStatus.a0;
				utcA1 = fileStatus.a1;
				utcRefTime = fileStatus.t0UTC;
				utcRefWeek = fileStatus.weekUTC;
				// Convert.ToUInt16 throws an OverflowException if the status value is outside 0 to
				// 65535.
				leapSec = Convert.ToUInt16(fileStatus.deltaTLeapSeconds );  
			}
			
			// Runs whether or not ionospheric data was present, so the format version and run-by
			// name are always set.
			loadConversionInfo(conversionInfo);
		}
		
		
		public void writeHeaderImage()
		{
			// A header image that already holds records is written unchanged, so the format
			// version and correction values loaded here affect output only when the image starts
			// empty.
			if ( m_rinexHeaderImage.count == 0 )
				// No existing header image - generate one
				generateHeaderRecs();
			
			m_rinexHeaderImage.writeHeaderImage(m_outputStream);
		}
		
		public void writePRNBlock(CgpsEphemeris eph)
		{
			// Writes the ephemeris text exactly as CgpsEphemeris renders it, so writeHeaderImage
			// must be called first for the header to come before the blocks in the stream.
			m_outputStream.Write(eph.ToString());			
		}
		
		
		public double alpha0
		{
			get { return m_alpha0; }
			set { m_alpha0 = value; }
		}
		
		public double alpha1
		{
			get { return m_alpha1; }
			set { m_alpha1 = value; }
		}
		
		public double alpha2
		{
			get { return m_alpha2; }
			set { m_alpha2 = value; }
		}
		
		public double alpha3
		{
			get { return m_alpha3; }
			set { m_alpha3 = value; }
		}
		
		public double beta0
		{
			get { return m_beta0; }
			set { m_beta0 = value; }
		}
		
		public double beta1
		{
			get { return m_beta1; }
			set { m_beta1 = value; }
		}
		
		public double beta2
		{
			get { return m_beta2; }
			set { m_beta2 = value; }
		}
		
		public double beta3
		{
			get { return m_beta3; }
			set { m_beta3 = value; }
		}
		
		/// <summary>
		/// A replacement array must hold at least eight non-null entries, since header generation
		/// indexes slots 0 to 7 directly.
		/// </summary>
		public CrecStruct[] headerRecs
		{
			get { return m_headerRecs; }
			set { m_headerRecs = value; }
		}
		
		public ushort leapSec
		{
			get { return m_leapSec; }
			set { m_leapSec = value; }
		}
		
		/// <summary>
		/// The setter lets callers overwrite the process-wide count that the constructor and
		/// finalizer maintain.
		/// </summary>
		public static uint numberNavFiles
		{
			get { return m_numberNavFiles; }
			set { m_numberNavFiles = value; }
		}
		
		public uint numberPRNBlocks
		{
			get { return m_numberPRNBlocks; }
			set { m_numberPRNBlocks = value; }
		}
		
		public double utcA0
		{
			get { return m_utcA0; }
			set { m_utcA0 = value; }
		}
		
		public double utcA1
		{
			get { return m_utcA1; }
			set { m_utcA1 = value; }
		}
		
		/// <summary>
		/// Setting this to anything but -9999 enables the three ionospheric/UTC header records.
		/// </summary>
		public long utcRefTime
		{
			get { return m_utcRefTime; }
			set { m_utcRefTime = value; }
		}
		
		public long utcRefWeek
		{
			get { return m_utcRefWeek; }
			set { m_utcRefWeek = value; }
		}
		
		
		/// <summary>
		/// The finalizer runs only when the garbage collector reclaims the object, so the count
		/// still includes unreachable objects that have not yet been collected.
		/// </summary>
		~CrinexNavFile()
		{
			m_numberNavFiles--;
		}
	}
}
