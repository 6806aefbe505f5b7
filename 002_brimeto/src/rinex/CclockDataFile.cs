using System;
using System.IO;
using brimeto.datetime;
using brimeto.file;

namespace brimeto.rinex
{
	/// <summary>
	/// Purpose: Class representing an input or output CLK type file.
	/// </summary>
	public class CclockDataFile : CrinexFile
	{
		private string _acDesignator = "";
		private string _analysisCenterName = "";
		private CdateTime _analysisStartEpoch = CdateTime.invalidTime;
		private CdateTime _analysisStopEpoch = CdateTime.invalidTime;
		private CanalysisClkRefData[] _clkRefList = {};
		private clkTypeT[] _clkTypeList = {};
		private CrecStruct[] _recordTypes;
		private ushort _leapSec = 0;
		private ushort _numberClkRefs;
		private ushort _numberClkEpochs = 0;
		private static ushort _clkFilesCount = 0;
		private ushort _numberDataTypes;
		private ushort _numberSolnStns;
		private ushort[] _prnList = {};
		private CsolnStnNameData[] _solnStnList = {};
		private string _stationClkRef = "";
		private string _stationName = "";
		private string _stationNumber = "";
		private string _terrRefframeOrSinex = "";


		/// <summary>
		/// Purpose: Opens a clk type file for reading (FileMode.Open) or creates one for writing.
		/// </summary>
		/// <param name="path">path of the file</param>
		/// <param name="mode">FileMode.Open to read, any other mode to write</param>
		public CclockDataFile(string path, FileMode mode) : base(path, mode)
		{
			_recordTypes = new CrecStruct[15];
			_clkTypeList = new clkTypeT[5];
			setupRecordTypes();
			_clkFilesCount++;
		}


		/// <summary>
    /// Purpose: Framework level destructor.
    /// </summary>
    //*************************************************************
    // ~CclockDataFile() - Class destructor
    //*************************************************************
    ~CclockDataFile()
    {
      // The destructor decrements the count that is shared by all instances. It runs on
      // finalization, so the count lags behind objects that have gone out of use.
      _clkFilesCount--;

    }  // end ~CclockDataFile() - destructor

    // public properties *************************************************

		/// <summary>
		/// Purpose: define the ACDesignator attribute value.
		/// </summary>
		public string ACDesignator
		{
			get { return _acDesignator; }
			set { _acDesignator = value; }
		}


		/// <summary>
		/// Purpose: define the analysisCenterName attribute value.
		/// </summary>
		public string analysisCenterName
		{
			get { return _analysisCenterName; }
			set { _analysisCenterName = value; }
		}


		/// <summary>
		/// Purpose: define the analysisStartEpoch attribute value.
		/// </summary>
		public CdateTime analysisStartEpoch
		{
			get { return _analysisStartEpoch; }
			set { _analysisStartEpoch = value; }
		}


		/// <summary>
		/// Purpose: define the analysisStopEpoch attribute value.
		/// </summary>
		public CdateTime analysisStopEpoch
		{
			get { return _analysisStopEpoch; }
			set { _analysisStopEpoch = value; }
		}


		/// <summary>
		/// Purpose: define the clkFilesCount attribute value.
		/// </summary>
		public static ushort clkFilesCount
		{
			get { return _clkFilesCount; }
			set { _clkFilesCount = value; }
		}


		/// <summary>
		/// Purpose: define the clkRefList attribute value.
		/// </summary>
		public CanalysisClkRefData[] clkRefList
		{
			get { return _clkRefList; }
			set { _clkRefList = value; }
		}


		/// <summary>
		/// Purpose: define the clkTypeList attribute value.
		/// </summary>
		public clkTypeT[] clkTypeList
		{
			get { return _clkTypeList; }
			set { _clkTypeList = value; }
		}


		/// <summary>
		/// Purpose: define the leapSec attribute value.
		/// </summary>
		public ushort leapSec
		{
			get { return _leapSec; }
			set { _leapSec = value; }
		}


		/// <summary>
		/// Purpose: define the numberAnalysisClockRef attribute value.
		/// </summary>
		public int numberAnalysisClockRef
		{
			// These counts come from the lengths of the arrays, not from the numbers declared in
			// the header, so they match what was allocated.
			get { return _clkRefList.Length; }
		}


		/// <summary>
		/// Purpose: define the numberClkEpochs attribute value.
		/// </summary>
		public ushort numberClkEpochs
		{
			get { return _numberClkEpochs; }
			set { _numberClkEpochs = value; }
		}


		/// <summary>
		/// Purpose: define the numberClkTypes attribute value.
		/// </summary>
		public int numberClkTypes
		{
			get { return _clkTypeList.Length; }
		}


		/// <summary>
		/// Purpose: define the numberSolnSatellites attribute value.
		/// </summary>
		public int numberSolnSatellites
		{
			get { return _prnList.Length; }
		}


		/// <summary>
		/// Purpose: define the numberSolnStn attribute value.
		/// </summary>
		public int numberSolnStn
		{
			get { return _solnStnList.Length; }
		}


		/// <summary>
		/// Purpose: define the prnList attribute value.
		/// </summary>
		public ushort[] prnList
		{
			get { return _prnList; }
			set { _prnList = value; }
		}


		/// <summary>
		/// Purpose: define the solnStnList attribute value.
		/// </summary>
		public CsolnStnNameData[] solnStnList
		{
			get { return _solnStnList; }
			set { _solnStnList = value; }
		}


		/// <summary>
		/// Purpose: define the stationClkRef attribute value.
		/// </summary>
		public string stationClkRef
		{
			get { return _stationClkRef; }
			set { _stationClkRef = value; }
		}


		/// <summary>
		/// Purpose: define the stationName attribute value.
		/// </summary>
		public string stationName
		{
			get
			{
				return _stationName;
			}
			set
			{
				// The value must be at least 60 characters, or Substring throws
				// ArgumentOutOfRangeException. Longer values are cut to 60.
				_stationName = value.Substring(0, 60);
			}
		}


		/// <summary>
		/// Purpose: define the stationNumber attribute value.
		/// </summary>
		public string stationNumber
		{
			get
			{
				return _stationNumber;
			}
			set
			{
				// The value must be at least 20 characters, or Substring throws
				// ArgumentOutOfRangeException. Longer values are cut to 20.
				_stationNumber = value.Substring(0, 20);
			}
		}


		/// <summary>
		/// Purpose: define the terrRefFrameOrSinex attribute value.
		/// </summary>
		public string terrRefFrameOrSinex
		{
			get { return _terrRefframeOrSinex; }
			set { _terrRefframeOrSinex = value; }
		}

		//**************************************************************
		// public methods
		//**************************************************************
    #region public methods
    /// <summary>
    /// Purpose: Method to generate the output header records
    /// for this clk type file.
    /// </summary>
    //*************************************************************
    // generateHeaderRecs() -  
    //*************************************************************
    protected void generateHeaderRecs()
    {
      CheaderRecord versionRec;
      CheaderRecord tempRec;
      CheaderRecord copyRec;
      CheaderRecord leapSecRec;
      CheaderRecord endHeaderRec;

      // Clear the header image
      if( rinexHeaderImage.count > 0 )
        rinexHeaderImage.clear();

      // first we need to create a version record with formatVersion, type and blank in col 21
      versionRec = new CheaderRecord();
      versionRec.label = _recordTypes[0].recID;
      // The version record has the format version right-aligned in 8 columns with 2 decimals, the
      // file type in 12 columns, and a blank in the 21st column, so 2.0 is written as "    2.00".
      versionRec.first60 = string.Format( m_provider,  "{0,8:f2}{1,12}{2,1}", new Object[] {m_formatVersion, m_rinexFileType, ' ' } );
      rinexHeaderImage.appendRecord( versionRec );

      // next create a RINEX PGM / RUN BY / DATE record
      tempRec = new CheaderRecord();
      tempRec.label = _recordTypes[1].recID;
      // Program, run-by and date each take 20 left-aligned columns, filling the 60 data columns of
      // the record.
      tempRec.first60 = string.Format( m_provider,  "{0,-20}{1,-20}{2,-20}", new Object[] {m_rinexProgram, m_programRunBy, m_dateFileCreated } );
      rinexHeaderImage.appendRecord( tempRec );


      // next create a comment record holding a dashed line
      copyRec = new CheaderRecord();
      copyRec.label = _recordTypes[2].recID;
      // The record has 59 dashes, not 60, so the data part stays within 60 columns.
      copyRec.first60 = new string( '-', 59 );
      rinexHeaderImage.appendRecord( copyRec );


      // next the number and list of clock data types, each right-aligned in 6 columns
      tempRec = new CheaderRecord();
      tempRec.label = _recordTypes[4].recID;
      tempRec.first60 = "";
      foreach( clkTypeT type in _clkTypeList )
      {
        if( type != clkTypeT.noClk )
          tempRec.first60 += string.Format( m_provider, "{0,6}", type );
      }
      tempRec.first60 = string.Format( m_provider, "{0,6}", tempRec.first60.Length / 6 ) + tempRec.first60;
      rinexHeaderImage.appendRecord( tempRec );


      // next create the leap seconds record, if the leap seconds are known
      if( _leapSec != 9999 )
      {
        leapSecRec = new CheaderRecord();
        leapSecRec.label = _recordTypes[3].recID;
        leapSecRec.first60 = string.Format( m_provider,  "{0,6:f0}", new Object[] { _leapSec } );
        rinexHeaderImage.appendRecord( leapSecRec );
      }


      // last, create an end of header record
      endHeaderRec = new CheaderRecord();
      // The record-type table must already be set up. Index 14 is the end-of-header entry, and the
      // other indexes used here are 0 to 3.
      endHeaderRec.label = _recordTypes[14].recID;
      endHeaderRec.first60 = string.Format( m_provider, resourceText(5530), new Object[] { resourceText(506) } );
      rinexHeaderImage.appendRecord( endHeaderRec );

    } // end generateHeaderRecs() 


    /// <summary>
    /// Purpose: Method to set up for inputting clock data.
    /// </summary>
    /// <param name="epoch">Output - parameter of type CclkEpoch</param>
    //*************************************************************
    // initEpochInfo() - 
    //*************************************************************
    public void initEpochInfo(out CclkEpoch epoch)
    {
			epoch = new CclkEpoch();
    }


    /// <summary>
    /// Purpose: Method to set up the known header record types of
    /// a clk type file and the initial clock type list.
    /// </summary>
    //*************************************************************
    // setupRecordTypes() - 
    //*************************************************************
    private void setupRecordTypes()
    {
      int i;

      m_rinexFileType = resourceText(7578);

      // no clock data types known yet
      for( i = 0; i < 5; ++i )
        _clkTypeList[i] = clkTypeT.noClk;

      for( i = 0; i < 15; ++i )
        _recordTypes[i] = new CrecStruct();

      // Indexes 0 to 14 are fixed for each record type. readHeader, processHeaderRecord and
      // generateHeaderRecs refer to these positions by number, so the order must not change.
      _recordTypes[0].recID = resourceText(1734);
      _recordTypes[0].required = true;
      _recordTypes[1].recID = resourceText(1644);
      _recordTypes[1].required = true;
      _recordTypes[2].recID = resourceText(408);
      _recordTypes[2].required = false;
      _recordTypes[3].recID = resourceText(4760);
      _recordTypes[3].required = false;
      _recordTypes[4].recID = resourceText(7602);
      // Only version, program, clock-type list and end-of-header are always required. Other
      // records become required based on the clock types found.
      _recordTypes[4].required = true;
      _recordTypes[5].recID = resourceText(7640);
      _recordTypes[5].required = false;
      _recordTypes[6].recID = resourceText(7680);
      _recordTypes[6].required = false;
      _recordTypes[7].recID = resourceText(7714);
      _recordTypes[7].required = false;
      _recordTypes[8].recID = resourceText(7748);
      _recordTypes[8].required = false;
      _recordTypes[9].recID = resourceText(7776);
      _recordTypes[9].required = false;
      _recordTypes[10].recID = resourceText(7812);
      _recordTypes[10].required = false;
      _recordTypes[11].recID = resourceText(7854);
      _recordTypes[11].required = false;
      _recordTypes[12].recID = resourceText(7896);
      _recordTypes[12].required = false;
      _recordTypes[13].recID = resourceText(7928);
      _recordTypes[13].required = false;
      _recordTypes[14].recID = resourceText(1614);
      _recordTypes[14].required = true;

    } // end setupRecordTypes()


    /// <summary>
    /// Purpose: Method to load information from conversion Info into
    /// the appropriate data elements here (if any).
    /// </summary>
    /// <param name="conversionInfo">CfileConversionInfo</param>
    //*************************************************************
    // loadConversionInfo() - 
    //*************************************************************
    protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
    {
      // Output is always written as format version 2.0, whatever the input version was.
      m_formatVersion = (float)2.0;
			m_programRunBy = (string)conversionInfo.runBy;

    } // end loadConversionInfo()


    /// <summary>
    /// Purpose: Method to load status information needed
    /// by the file into the appropriate file format leve data attributes.
    /// (Virtual method overridden by derived classes.)
    /// </summary>
    /// <param name="fileStatus">Object containing the file status</param>
    /// <param name="conversionInfo">Object containing conversion
    /// information collected for the file.</param>
    //*************************************************************
    // loadStatusInfo() -
    //*************************************************************
    public override void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo)
    {
      // This file type does not take status information. Calling this always throws.
      throw new Exception( resourceText(7948) );
    }


    /// <summary>
    /// Purpose: Method to load ht input epoch object with the data for one
    /// epoch of clock data.
    /// </summary>
    /// <param name="epoch">Output clockData object to load with data
    /// from file.</param>
    /// <returns>ushort</returns>
    //*************************************************************
    // readEpoch() - 
    //*************************************************************
    public ushort readEpoch(out CclkEpoch epoch)
    {
      string tempStr;
      string p;
      string msg;
      string[] errStr;
      long temp;
      double d1;
      ushort yr = 9999;
      ushort mo = 1;
      ushort da = 1;
      ushort hr = 0;
      ushort mn = 0;
      double sec = 0.0;
      CdateTime d;

      // clear current epoch information
      initEpochInfo( out epoch );

      // read the next data line
      p = m_inputStream.ReadLine();

      // A missing or empty line is the end of the data, and 0 tells the caller that no epoch was
      // read; 1 means one epoch was loaded.
      if( p == null || p.Length < 1 )  // if there is not any more file data then ....
        return 0;

      // convert the tab to spaces
      p = makeRecordLength80(  p );

      // increment the input line counter
      ++numberLinesRead;

      // get the clock data type
      tempStr = p.Substring( 0, 2 );
      if( tempStr == resourceText(8038) )
      {
        epoch.clockDataType = clkTypeT.AR;
      }
      else if( tempStr == resourceText(8046) )
      {
        epoch.clockDataType = clkTypeT.AS;
      }
      else if( tempStr == resourceText(8054) )
      {
        epoch.clockDataType = clkTypeT.CR;
      }
      else if( tempStr == resourceText(8062) )
      {
        epoch.clockDataType = clkTypeT.DR;
      }
      else if( tempStr == resourceText(8070) )
      {
        epoch.clockDataType = clkTypeT.MS;
      }
      else
      {
        msg = resourceText(8078) + p + resourceText(760);
        appendToWarningMessages( msg );
        epoch.clockDataType = clkTypeT.noClk;
      }

      // get the site  / satellite name value
      tempStr = p.Substring( 3, 4 );
      epoch.rcvrSatName = tempStr;

      // get the date/time value for this epoch
      tempStr = p.Substring( 8, 4 );
      if( getLong( tempStr, out temp ) )
        yr = Convert.ToUInt16( temp );

      tempStr = p.Substring( 13, 2 );
      if( getLong( tempStr, out temp ) )
        mo = Convert.ToUInt16( temp );

      tempStr = p.Substring( 16, 2 );
      if( getLong( tempStr, out temp ) )
        da = Convert.ToUInt16( temp );

      tempStr = p.Substring( 19, 2 );
      if( getLong( tempStr, out temp ) )
        hr = Convert.ToUInt16( temp );

      tempStr = p.Substring( 22, 2 );
      if( getLong( tempStr, out temp ) )
        mn = Convert.ToUInt16( temp );

      // The seconds field starts right after the minute field and runs ten columns, up to column
      // 33, so no separator column is skipped here.
      tempStr = p.Substring( 24, 10 );
      if( getDouble( tempStr, out d1 ) )
        sec = d1;

      // A bad date only adds a warning, and the epoch is still built from the parsed values.
      // Fields that failed to parse keep their defaults, so an unreadable year stays 9999, month
      // and day stay 1, and hour, minute and seconds stay 0.
      if( !validYMDHMS( yr, mo, da, hr, mn, sec, out msg ) )
      {
        errStr = new string[5];
        errStr[0] = resourceText(8176);
        errStr[1] = resourceText(760);
        errStr[2] = msg;
        errStr[3] = p;
        errStr[4] = resourceText(760);
        appendToWarningMessages( string.Concat( errStr ) );
      }

      d = new CdateTime( yr, mo, da, hr, mn, sec );
      epoch.epochTime = d;

      // get the number of data values for this epoch
      tempStr = p.Substring( 34, 3 );
      if( getLong( tempStr, out temp ) )
        epoch.numDataValues = Convert.ToUInt16( temp );

      // no more than six data values are allowed
      if( epoch.numDataValues > 6 )
      {
        msg = resourceText(8268) + resourceText(760) + p + resourceText(760);
        appendToWarningMessages( msg );
        epoch.numDataValues = 6;
      }

      // now get the clock bias value and clock bias sigma if avail
      if( epoch.numDataValues >= 1 )
      {
        tempStr = p.Substring( 40, 19 );
        if( getDouble( tempStr, out d1 ) )
          epoch.clockBias = d1;
      }

      if( epoch.numDataValues >= 2 )
      {
        tempStr = p.Substring( 60, 19 );
        if( getDouble( tempStr, out d1 ) )
          epoch.clockBiasSigma = d1;
      }

      // One or two values fit on the first line, in columns 40 and 60, each 19 wide. Three or more
      // values need a second line.
      if( epoch.numDataValues < 3 )
        return 1;

      // the remaining data values are on the continuation line
      p = m_inputStream.ReadLine();

      // If the continuation line is missing, the values already read from the first line stay in
      // the epoch, but 0 still reports that no epoch was read.
      if( p == null || p.Length < 1 )
      {
        msg = resourceText(8358) + resourceText(760) + p + resourceText(760);
        appendToWarningMessages( msg );
        return 0;
      }

      // increment the input line counter
      ++numberLinesRead;

      // convert the tab to spaces
      p = makeRecordLength80( p );

      // The continuation line holds up to four 19-column fields starting at columns 0, 20, 40 and
      // 60. Value n (3 to 6) is at column (n - 3) * 20.
      if( epoch.numDataValues >= 3 )
      {
        tempStr = p.Substring( 0, 19 );
        if( getDouble( tempStr, out d1 ) )
          epoch.clockRate = d1;
      }

      if( epoch.numDataValues >= 4 )
      {
        tempStr = p.Substring( 20, 19 );
        if( getDouble( tempStr, out d1 ) )
          epoch.clockRateSigma = d1;
      }

      if( epoch.numDataValues >= 5 )
      {
        tempStr = p.Substring( 40, 19 );
        if( getDouble( tempStr, out d1 ) )
          epoch.clockAcceleration = d1;
      }

      if( epoch.numDataValues >= 6 )
      {
        tempStr = p.Substring( 60, 19 );
        if( getDouble( tempStr, out d1 ) )
          epoch.clockAccelSigma = d1;
      }

      return 1;
    } // end readEpoch() 


    /// <summary>
    /// Purpose: Method to read the CLK style header for this clk type file.
    /// </summary>
    /// <returns>ushort 0 - if operation succeeded.
    /// else an exception is thrown if an error occured.</returns>
    //*************************************************************
    // readHeader() - 
    //*************************************************************
    public ushort readHeader()
    {
      CheaderRecord lineRec = new CheaderRecord();
      string missingRecs = "";
      bool endFound = false;
      string firstLine;
      string tempStr;
      string errMsg;
      string[] errRecs;
      int i, k, numberMissing;

      // the first line must be a valid version / type record
      if (!validFirstLine( out firstLine ))
      {
				errRecs = new string[5];
				errRecs[0] = resourceText(1452);
				errRecs[1] = pathFilename;
				errRecs[2] = resourceText(760);
				errRecs[3] = firstLine;
				errRecs[4] = resourceText(760);
				errMsg = string.Concat( errRecs );
				appendToErrorMessages( errMsg );
				throw new CrequiredRecordMissingException(errMsg);
      } // end if we didn't find a valid first line

      // The version record has been read by validFirstLine, so it is counted here.
      // processHeaderRecord never checks for it.
      ++_recordTypes[0].numberPresent;
      lineRec.setRecord( firstLine );
      m_rinexHeaderImage.appendRecord( lineRec );

      // now process until we find END OF HEADER
      while( !endFound )
      {
        // read a line
        tempStr = m_inputStream.ReadLine();

        // The header must end with END OF HEADER (or a blank line in old files). Reaching end of
        // file or an empty line first throws.
        if( tempStr == null || tempStr.Length == 0 )
        {
          errMsg = resourceText(8474) + pathFilename + resourceText(760);
          appendToErrorMessages( errMsg );
          throw new CrinexReadingException( errMsg );
        }

        // increment the input line counter
				++numberLinesRead;

        // a blank line ends the header of older files
        if (blankString(tempStr))
        {
          // A blank line ends the header only when the format version is below 2.0. At 2.0 or
          // above it is reported as an error, skipped, and reading goes on.
          if( formatVersion < 2.0 )
          {
            endFound = true;
          }
          else
          {
            errRecs = new string[5];
            errRecs[0] = resourceText(8568);
            errRecs[1] = numberLinesRead.ToString();
            errRecs[2] = resourceText(1184);
            errRecs[3] = tempStr;
            errRecs[4] = resourceText(8610);
            errMsg = string.Concat( errRecs );
            appendToErrorMessages( errMsg );
          }
          continue;
        }

        // A line that no record type matches is already warned about in processHeaderRecord and is
        // left out of the header image.
        if( processHeaderRecord( tempStr ) )
        {
          lineRec.setRecord( tempStr );
          m_rinexHeaderImage.appendRecord( lineRec );

          // did we run into the end of the header?
          if( tempStr.IndexOf( resourceText(1614) ) == 60 )
            endFound = true;
        }
      }  // end of looking thru the file for and reading the header records

      // mark the records required by each clock data type
      for( k = 0; k < numberClkTypes; ++k )
      {
        if( clkTypeList[k] == clkTypeT.AR )
        {
          _recordTypes[7].required = true;
          _recordTypes[8].required = true;
          _recordTypes[9].required = true;
          _recordTypes[10].required = true;
          _recordTypes[11].required = true;
        }
        else if( clkTypeList[k] == clkTypeT.AS )
        {
          _recordTypes[7].required = true;
          _recordTypes[8].required = true;
          _recordTypes[9].required = true;
          _recordTypes[10].required = true;
          _recordTypes[11].required = true;
          _recordTypes[12].required = true;
          _recordTypes[13].required = true;
        }
        else if( clkTypeList[k] == clkTypeT.CR )
        {
          _recordTypes[5].required = true;
          _recordTypes[6].required = true;
        }
        else if( clkTypeList[k] == clkTypeT.DR )
        {
          _recordTypes[5].required = true;
        }
        else if( clkTypeList[k] == clkTypeT.MS )
        {
          _recordTypes[7].required = true;
        }
        else
        {
          // A slot that holds no known type, including noClk left in unused slots, is reported as
          // an error but does not stop the read.
          errMsg = pathFilename + resourceText(8720) + clkTypeList[k].ToString() + resourceText(760);
          appendToErrorMessages( errMsg );
        }
      }

			// check for required records
      numberMissing = 0;
      // Every record type that is required and was never seen is collected, so a single exception
      // lists all the missing labels.
      for( i = 0; i < 15; ++i )
      {
        if( _recordTypes[i].numberPresent == 0 && _recordTypes[i].required )
        {
          missingRecs = missingRecs + resourceText(8790) + _recordTypes[i].recID + resourceText(760);
          ++numberMissing;
        }
      }

			if( numberMissing > 0 )
			{
				errMsg = pathFilename + resourceText(8842) + missingRecs + resourceText(760);
				appendToErrorMessages( errMsg );
				throw new CrequiredRecordMissingException( errMsg );
			}

      return 0;

    } // end readHeader() 
    #endregion


    /// <summary>
    /// Purpose: Method to identify one header line and load its values
    /// into the appropriate data elements.
    /// </summary>
    /// <param name="line">header line to process</param>
    /// <returns>true if the line is a known header record.</returns>
    //*************************************************************
    // processHeaderRecord() - 
    //*************************************************************
    private bool processHeaderRecord(string line)
    {
      string tempStr;
      string typeStr;
      string msg;
      string[] errRecs;
      long temp;
      double d1;
      int k;
      int refIndex = -1;
      int stnIndex = -1;
      int typeChar;
      char ch;
      ushort prn;
      ushort yr, mo, da, hr, mn;
      double sec;
      StringReader reader;

      // comment record
      if( line.IndexOf( _recordTypes[2].recID ) == 60 )
      {
        ++_recordTypes[2].numberPresent;
        return true;
      }

      // look for the program run by/create date record.
      if( line.IndexOf( _recordTypes[1].recID ) == 60 )
      {
        ++_recordTypes[1].numberPresent;
        m_rinexProgram = line.Substring( 0, 20 );
        m_createdByAgency = line.Substring( 20, 20 );
        m_dateFileCreated = line.Substring( 40, 20 );
        return true;
      }

      // leap seconds record
      if( line.IndexOf( _recordTypes[3].recID ) == 60 )
      {
        ++_recordTypes[3].numberPresent;
        tempStr = line.Substring( 0, 6 );
        if( getLong( tempStr, out temp ) )
          _leapSec = Convert.ToUInt16( temp );
        return true;
      }

      // number and list of clock data types
      if( line.IndexOf( _recordTypes[4].recID ) == 60 )
      {
        typeStr = "";
        ++_recordTypes[4].numberPresent;
        tempStr = line.Substring( 0, 6 );
        if( getLong( tempStr, out temp ) )
          _numberDataTypes = Convert.ToUInt16( temp );

        // Columns 6 to 59 hold the type codes. Spaces are dropped, and each two non-space
        // characters make one code. For example, "    2    AS    AR" gives AS in slot 0 and AR in
        // slot 1.
        reader = new StringReader( line.Substring( 6, 54 ) );

        // The slots are reset first, so the type list comes only from the last such record read.
        for( k = 0; k < 5; ++k )
          _clkTypeList[k] = clkTypeT.noClk;

        k = 0;
        while( ( typeChar = reader.Read() ) != -1 )
        {
          // Read returns -1 at the end of the text, so any other value is one character.
          ch = Convert.ToChar( typeChar );
          if( ch != ' ' )
            typeStr = typeStr + ch;

          // every two characters name one clock type
          if( typeStr.Length == 2 && k >= _clkTypeList.Length )
          {
            typeStr = "";
            continue;
          }
          if( typeStr.Length == 2 )
          {
            // These checks run one after another with no else, so if a code matches more than one
            // text, the last match wins.
            if( typeStr.IndexOf( resourceText(8038) ) != -1 )
              _clkTypeList[k] = clkTypeT.AR;
            if( typeStr.IndexOf( resourceText(8046) ) != -1 )
              _clkTypeList[k] = clkTypeT.AS;
            if( typeStr.IndexOf( resourceText(8054) ) != -1 )
              _clkTypeList[k] = clkTypeT.CR;
            if( typeStr.IndexOf( resourceText(8062) ) != -1 )
              _clkTypeList[k] = clkTypeT.DR;
            if( typeStr.IndexOf( resourceText(8070) ) != -1 )
              _clkTypeList[k] = clkTypeT.MS;
            typeStr = "";
            ++k;
          }
        }
        return true;
      }

      // station name / number record
      if( line.IndexOf( _recordTypes[5].recID ) == 60 )
      {
        ++_recordTypes[5].numberPresent;
        // The header stores only 4 characters for the name, so this bypasses the 60-character
        // property setter.
        _stationName = line.Substring( 0, 4 );
        _stationNumber = line.Substring( 5, 20 );
        return true;
      }

      // station clock reference record
      if( line.IndexOf( _recordTypes[6].recID ) == 60 )
      {
        ++_recordTypes[6].numberPresent;
        _stationClkRef = line.Substring( 0, 60 );
        return true;
      }

      // get the analysis center name
      if( line.IndexOf( _recordTypes[7].recID ) == 60 )
      {
        ++_recordTypes[7].numberPresent;
        _acDesignator = line.Substring( 0, 3 );
        _analysisCenterName = line.Substring( 5, 55 );
        return true;
      }

      // number of analysis clock references with start and stop epochs
      if( line.IndexOf( _recordTypes[8].recID ) == 60 )
      {
        // Unparsed fields fall back to these defaults. The start and stop epochs share the same
        // variables, so a stop field that fails to parse keeps the value read for the start epoch.
        yr = 9999;
        mo = 1;
        da = 1;
        hr = 0;
        mn = 0;
        sec = 0.0;
        ++_recordTypes[8].numberPresent;

        // The start epoch fields begin at columns 7, 11, 14, 17, 20 and 23. The stop epoch fields
        // begin at 34, 38, 41, 44, 47 and 50.
        tempStr = line.Substring( 0, 6 );
        if( getLong( tempStr, out temp ) )
          _numberClkRefs = Convert.ToUInt16( temp );

        // get the start epoch
        tempStr = line.Substring( 7, 4 );
        if( getLong( tempStr, out temp ) )
          yr = Convert.ToUInt16( temp );
        tempStr = line.Substring( 11, 3 );
        if( getLong( tempStr, out temp ) )
          mo = Convert.ToUInt16( temp );
        tempStr = line.Substring( 14, 3 );
        if( getLong( tempStr, out temp ) )
          da = Convert.ToUInt16( temp );
        tempStr = line.Substring( 17, 3 );
        if( getLong( tempStr, out temp ) )
          hr = Convert.ToUInt16( temp );
        tempStr = line.Substring( 20, 3 );
        if( getLong( tempStr, out temp ) )
          mn = Convert.ToUInt16( temp );
        tempStr = line.Substring( 23, 10 );
        if( getDouble( tempStr, out d1 ) )
          sec = d1;

        if( !validYMDHMS( yr, mo, da, hr, mn, sec, out msg ) )
        {
          errRecs = new string[5];
          errRecs[0] = resourceText(8932);
          errRecs[1] = msg;
          errRecs[2] = resourceText(760);
          errRecs[3] = line;
          errRecs[4] = resourceText(760);
          appendToWarningMessages( string.Concat( errRecs ) );
        }
        _analysisStartEpoch = new CdateTime( yr, mo, da, hr, mn, sec );

        // get the stop epoch
        tempStr = line.Substring( 34, 4 );
        if( getLong( tempStr, out temp ) )
          yr = Convert.ToUInt16( temp );
        tempStr = line.Substring( 38, 3 );
        if( getLong( tempStr, out temp ) )
          mo = Convert.ToUInt16( temp );
        tempStr = line.Substring( 41, 3 );
        if( getLong( tempStr, out temp ) )
          da = Convert.ToUInt16( temp );
        tempStr = line.Substring( 44, 3 );
        if( getLong( tempStr, out temp ) )
          hr = Convert.ToUInt16( temp );
        tempStr = line.Substring( 47, 3 );
        if( getLong( tempStr, out temp ) )
          mn = Convert.ToUInt16( temp );
        tempStr = line.Substring( 50, 10 );
        if( getDouble( tempStr, out d1 ) )
          sec = d1;

        if( !validYMDHMS( yr, mo, da, hr, mn, sec, out msg ) )
        {
          errRecs = new string[5];
          errRecs[0] = resourceText(9062);
          errRecs[1] = msg;
          errRecs[2] = resourceText(760);
          errRecs[3] = line;
          errRecs[4] = resourceText(760);
          appendToWarningMessages( string.Concat( errRecs ) );
        }
        _analysisStopEpoch = new CdateTime( yr, mo, da, hr, mn, sec );

        // The reference list is rebuilt with the declared count, which throws away any reference
        // data already read into it. This record should come before its reference lines.
        _clkRefList = new CanalysisClkRefData[_numberClkRefs];
        return true;
      }

      // analysis clock reference record
      if( line.IndexOf( _recordTypes[9].recID ) == 60 )
      {
        refIndex = Convert.ToInt32( _recordTypes[9].numberPresent );
        ++_recordTypes[9].numberPresent;
        // Reference lines beyond the declared count are counted as present but not stored.
        if( refIndex < 0 || refIndex >= _clkRefList.Length )
          return true;
        _clkRefList[refIndex].rcvrSatName = line.Substring( 0, 4 );
        _clkRefList[refIndex].refClockID = line.Substring( 5, 20 );
        tempStr = line.Substring( 40, 19 );
        if( getDouble( tempStr, out d1 ) )
          _clkRefList[refIndex].aprioriClkConstraint = d1;
        return true;
      }

      // number of solution stations and the terrestrial ref frame / sinex name
      if( line.IndexOf( _recordTypes[10].recID ) == 60 )
      {
        ++_recordTypes[10].numberPresent;
        tempStr = line.Substring( 0, 6 );
        if( getLong( tempStr, out temp ) )
          _numberSolnStns = Convert.ToUInt16( temp );
        _terrRefframeOrSinex = line.Substring( 10, 50 );
        // The station list is sized from the count on this record, so the station name lines must
        // come after it to be stored.
        _solnStnList = new CsolnStnNameData[_numberSolnStns];
        return true;
      }

      // get the SOLN STA NAME / NUM line
      if( line.IndexOf( _recordTypes[11].recID ) == 60 )
      {
        stnIndex = Convert.ToInt32( _recordTypes[11].numberPresent );
        ++_recordTypes[11].numberPresent;
        // Station lines beyond the declared count are counted as present but not stored.
        if( stnIndex < 0 || stnIndex >= _solnStnList.Length )
          return true;
        _solnStnList[stnIndex].stnRcvrName = line.Substring( 0, 4 );
        _solnStnList[stnIndex].stnRcvrID = line.Substring( 5, 20 );
        // The X, Y and Z coordinates are each 11 columns wide, starting at columns 25, 37 and 49,
        // with one column between them.
        tempStr = line.Substring( 25, 11 );
        if( getDouble( tempStr, out d1 ) )
          _solnStnList[stnIndex].stnX = d1;
        tempStr = line.Substring( 37, 11 );
        if( getDouble( tempStr, out d1 ) )
          _solnStnList[stnIndex].stnY = d1;
        tempStr = line.Substring( 49, 11 );
        if( getDouble( tempStr, out d1 ) )
          _solnStnList[stnIndex].stnZ = d1;
        return true;
      }

      // number of solution satellites
      if( line.IndexOf( _recordTypes[12].recID ) == 60 )
      {
        ++_recordTypes[12].numberPresent;
        tempStr = line.Substring( 0, 6 );
        // The list is resized only if the count parses and fits in a ushort. Otherwise the earlier
        // list and its length are kept. The new list starts as all zeros.
        if( getLong( tempStr, out temp ) && temp >= 0 && temp <= ushort.MaxValue )
          _prnList = new ushort[temp];
        return true;
      }

      // get the satellite prn list
      if( line.IndexOf( _recordTypes[13].recID ) == 60 )
      {
        ++_recordTypes[13].numberPresent;

        // With 15 or fewer satellites, all PRNs are on one line, in 3-column fields: PRN k is at
        // column k * 3, so the 15th ends at column 44.
        if( numberSolnSatellites <= 15 )
        {
          for( k = 0; k < numberSolnSatellites; ++k )
          {
            // A field that does not parse leaves that slot at its previous value, which is 0 for a
            // new list.
            if( ushort.TryParse( line.Substring( k * 3, 3 ), out prn ) )
              _prnList[k] = prn;
          }
          return true;
        }

        // more than 15 satellites are listed on two lines
        if( _recordTypes[13].numberPresent == 1 )
        {
          for( k = 0; k < 15; ++k )
          {
            if( ushort.TryParse( line.Substring( k * 3, 3 ), out prn ) )
              _prnList[k] = prn;
          }
          return true;
        }

        if( _recordTypes[13].numberPresent == 2 )
        {
          // The bound (k - 15) * 3 + 3 <= 60 stops the second line at 20 fields, so PRN 35 is the
          // last one read. For example, 40 satellites read PRNs 15 through 34 here and leave the
          // rest at 0.
          for( k = 15; k < numberSolnSatellites && ( k - 15 ) * 3 + 3 <= 60; ++k )
          {
            if( ushort.TryParse( line.Substring( ( k - 15 ) * 3, 3 ), out prn ) )
              _prnList[k] = prn;
          }
        }
        // A third or later satellite line is counted but its values are not stored.
        return true;
      }

      // end of header record
      if( line.IndexOf( _recordTypes[14].recID ) == 60 )
      {
        ++_recordTypes[14].numberPresent;
        return true;
      }

      // An unknown line is only a warning. Returning false keeps it out of the header image.
      msg = resourceText(9170) + line + resourceText(760);
      appendToWarningMessages( msg );
      return false;

    } // end processHeaderRecord()


    /// <summary>
    /// Purpose: Method used to write out a clk epoch to a Rinex clk data type rinex file
    /// </summary>
    /// <param name="outputEpoch">clock object containing clk data to write out.</param>
    //*************************************************************
    // writeEpoch() 
    //*************************************************************
    public void writeEpoch(CclkEpoch outputEpoch)
    {
      // write the clock object to the file stream in proper format
      m_outputStream.Write( outputEpoch.ToString() );

    } // end writeEpoch()


    /// <summary>
    /// Purpose: Method to write out the header records built up
    /// to the disk file.
    /// </summary>
    //*************************************************************
    // writeHeaderImage() 
    //*************************************************************
    public void writeHeaderImage()
    {
      // see if we need to generate the header records
      if( m_rinexHeaderImage.count == 0 )
        generateHeaderRecs();

			m_rinexHeaderImage.writeHeaderImage( m_outputStream );

    } // end writeHeaderImage() 


    /// <summary>
    /// Purpose: Method to look up a text resource of this program.
    /// </summary>
    /// <param name="id">identifier of the text</param>
    /// <returns>the text</returns>
    private static string resourceText(int id)
    {
      return DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(id);
    }

    /// <summary>
    /// Purpose: Method to check that a date and time of an epoch are in range.
    /// </summary>
    /// <returns>true if valid; otherwise false with the field that is out of range in msg</returns>
    private static bool validYMDHMS(ushort yr, ushort mo, ushort da, ushort hr, ushort mn, double sec, out string msg)
    {
      msg = "";
      if( yr < 1980 || yr > 2079 )
        msg = "year " + yr;
      else if( mo < 1 || mo > 12 )
        msg = "month " + mo;
      else if( da < 1 || da > DateTime.DaysInMonth( yr, mo ) )
        msg = "day " + da;
      else if( hr > 23 )
        msg = "hour " + hr;
      else if( mn > 59 )
        msg = "minute " + mn;
      else if( sec < 0.0 || sec >= 61.0 )
        msg = "second " + sec;
      return msg.Length == 0;
    }

	} // end class definition CclockDataFile
}
