using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using brimeto.datetime;
using brimeto.file;

using Brimeto.Geodetic.Antenna;
using Brimeto.Geodetic.Receiver;

namespace brimeto.rinex {
     /// <summary>
     /// Abstract class CrinexFile serves as an object to read in a Bernese converted RINEX file and use its contents to fill a CfileStatus 
     /// object, taking into account the file conversion info. Also included in this class are some static items that are used by both CRinexFilereader
     /// and CrinexFileWriter, property definitions, methods and operators. 
     /// </summary>     
    public abstract class CrinexFile
    {
        /// <summary>
        /// Static variable m_provider specifies numeric format of floating point doubles.
        /// </summary>
        protected static NumberFormatInfo m_provider;

        static CrinexFile() {
            m_AntName = new Dictionary<string, int>();
            m_AntType = new Dictionary<int, Antenna>();
            m_antennaEnumerator = new AntennaEnumerator();
            m_AntennaTypelist = new List<int>();
            m_provider = new NumberFormatInfo();
            m_NoGPSType = new Dictionary<int, Receiver>();
            m_receiverEnumerator = new ReceiverEnumerator();
            m_NoGPSTypelist = new List<int>();
            m_bInitReceiverAndAntenna = false;
        }   //static constructor

        /// <summary>
        /// CrinexFile default constructor sets the default header values
        /// and clears the lists of errors and warnings.
        /// </summary>
        public CrinexFile()
        {            
            m_errorMessages = "";
            m_warningMessages = "";

            m_pathFilename = "c:\\brimetoBseRinexOutput.txt";
            m_fileMode  = FileMode.Create;

            m_rinexFileType = "";
            m_satSystem = "";

            m_rinexProgram = "";
            m_programRunBy= "";

            m_createdByAgency = "";
            // The creation date is fixed to en-US month names in UTC, so the header text does not
            // change with the machine's culture.
            m_dateFileCreated = DateTime.UtcNow.ToString(@"dd-MMM-yyyy HH:mm:ss",
                                            CultureInfo.CreateSpecificCulture(@"en-US"));
            m_formatVersion = (float)2.11;
            m_currentEpoch = CdateTime.invalidTime;
            m_rinexHeaderImage = new CrinexHeader();
            initialize();
        }   //CrinexFile default constructor.

        /// <summary>
        /// CrinexFile constructor with parameters takes the input file specified by value of
        /// inputFilePath from Bernese processor, and puts it in the proper format to read in header records and listing errors 
        /// and warnings. In any mode other than FileMode.Open the file is created for writing.
        /// </summary>
        /// <param name="inputFilePath">inputFilePath is a string containing the pathFilename of the Brimeto-format RINEX file</param>
        /// <param name="mode">mode is a Filemode value from System.IO specifying how the file is to be read or written</param>
        public CrinexFile(string inputFilePath, FileMode mode)
        {
            m_errorMessages = "";
            m_warningMessages = "";

            m_fileMode = mode;

            m_rinexFileType = "";
            m_satSystem = "";

            m_rinexProgram = "";
            m_programRunBy = "";

            m_createdByAgency = "";
            m_dateFileCreated = DateTime.UtcNow.ToString(@"dd-MMM-yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture(@"en-US"));

            m_formatVersion =  (float)2.11;
            m_currentEpoch = CdateTime.invalidTime;
            m_rinexHeaderImage = new CrinexHeader();
            initialize();

            m_pathFilename = inputFilePath;

            // In read mode the file is opened once to read the version line and the program name,
            // then closed and reopened so the derived reader starts again at the first line. The
            // counters are reset because the first pass has already added one line read and may
            // have added warnings or errors.
            if (m_fileMode == FileMode.Open) {

                if (File.Exists(m_pathFilename)) {

                    m_inputStream = File.OpenText(m_pathFilename);
                   
                    readFileTypeAndProgramName();

                    m_inputStream.Close();
                    m_inputStream = File.OpenText(m_pathFilename);

                    m_numberLinesRead = 0;
                    m_numberWarnings = 0;
                    m_numberErrors = 0;
                } else {
                    string errMessage = "Could not open " + m_pathFilename + " in file mode = " + fileMode.ToString() + "\r\n";
                    appendToErrorMessages(errMessage);
                    throw new CrinexFileException(errMessage);
                } // input file doesn't exist

            } else {
                try {
                    m_outputStream = File.CreateText(m_pathFilename);
                    m_outputStream.AutoFlush = true;
                } catch (Exception e) {
                    string errMessage = "Caught exception " + e.ToString() + "\r\nwhile trying to create " + m_pathFilename +
                    " in file mode = " + m_fileMode.ToString() + "\r\n";
                    appendToErrorMessages(errMessage);
                    throw new CrinexFileException(errMessage);
                }
            } // if file is to be written
        } //CrinexFile constructor

       

        /// <summary>
        /// alphasInStr checks to see if any alphabetic characters are 
        /// present within inputStr.
        /// </summary>
        /// <param name="inputStr">a string which may or may not contain any 
        /// alphabetic characters</param>
        /// <returns>true if there are alphabetic characters within inputStr, 
        /// false if there are not.</returns>
        protected bool alphasInString(string inputStr) {
            // An empty string contains no letters, so it returns false.
            for (int strPos = 0; strPos < inputStr.Length; strPos++) {
                if (Char.IsLetter(inputStr[strPos]))
                    return true;
            }
             return false;
        }   //alphasInString

        /// <summary>
        /// appendToErrorMessagess appends alot of error messages that are 
        /// encountered while processing file.
        /// It also increments the numberErrors counter.
        /// </summary>
        public void appendToErrorMessages(string errMessage)
        {
            // Messages are concatenated without separators, so callers end each one with "\r\n".
            // Every call adds one to the count.
            m_errorMessages += errMessage;
            m_numberErrors++;
        }   //appendToErrorMessages

        /// <summary>
        /// appendToWarningMessagess appends alot of warning messages that are 
        /// encountered while processing file.
        /// It also increments the numberWarnings counter.
        /// </summary>
        public void appendToWarningMessages(string warnMessage)
        {
            m_warningMessages += warnMessage;
            m_numberWarnings++;
        }   //appendToWarningMessages

        /// <summary>
        /// blankString checks to see that inputStr only contains ' ' characters, returning
        /// true if so, and false if this string contains any other characters
        /// </summary>
        /// <param name="inputStr">a string which may or may not actually contain values (ascii characters in this case)</param>
        /// <returns>false if there are characters other than ' '...
        /// true if there are no other characters and only those charactes</returns>
        protected bool blankString(string inputStr)
        {
            // An empty string counts as blank and returns true.
            for (int strPos = 0; strPos < inputStr.Length; strPos++)
            {
                if (inputStr[strPos] != ' ')
                    return false;
            }
            return true;
        }   //blankString

        /// <summary>
        /// Close closes the stream that is currently open. An output file
        /// that is still empty is deleted.
        /// </summary>      
        public void Close() {
            // Close assumes that the stream matching the mode was opened. After the default
            // constructor neither stream exists, so calling Close throws.
            if (m_fileMode == FileMode.Open) {
                m_inputStream.Close();
            }
            else {
                // An output file that nothing was written to is deleted, so a failed conversion
                // leaves no empty file behind.
                if (m_outputStream.BaseStream.Length == 0) {
                    m_outputStream.Close();
                    if (File.Exists(m_pathFilename))
                        File.Delete(m_pathFilename);
                } else {
                    m_outputStream.Close();
                }
            }
        }   //Close

        protected abstract void loadConversionInfo(CfileConversionInfo conversionInfo);

        /// <summary>
        /// loadStatusInfo provides a direct interface to the derived class, either CrinexFilereader or CrinexFileWriter, depending upon whether this object has been opened in 
        /// in a read-mode or a write mode...
        /// </summary>
        /// <param name="fileStatus">fileStatus is the container in which to store a translated Bernese file...essentialy it has been translated into Rinex</param>
        /// <param name="conversionInfo">conversionInfo is where all the scale factors, flags, and antenna calibration info resides...used by both readers and writers</param>
        public abstract void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo);
        /// <summary>
        /// fortranDFormat puts out a double into a string in fortran D field format...
        /// eg. value = 44.22 with total fieldWidth = 25 and 16 decimal places of accuracy
        /// would produce a string containing " 0.4422000000000000D+02"....
        /// compatable scientific E notation would produce "   4.4220000000000000E+001"
        /// </summary>
        /// <param name="value">value (double) includes the value of a GNSS observable, such as a carrier phase amount for a certain frequency (L1, L2, L5)..</param>
        /// <param name="fieldWidth">field width (integer) is typically 25 characters wide, including the sign of course</param>
        /// <param name="decimalPlaces">typical decimal places desired would be displayed to 16 decimal places...so take field and subtract 4 to get rinexOutput string</param>
        public static string fortranDFormat(double value, int fieldWidth, int decimalPlaces) {
            char signChar = '+';
            int exponent = 0;
            double normalizedValue = 0;

            // The mantissa field needs room for the sign, "0.", the decimals and the four exponent
            // characters, so narrower widths are raised to 7 + decimalPlaces.
            if (fieldWidth < 7 + decimalPlaces) {
                fieldWidth = 7 + decimalPlaces;
            }

            // Zero has no logarithm, so it keeps exponent 0 and mantissa 0 and is printed as
            // "0.000...D+00".
            if (value != 0) {
                exponent = (int)(Math.Log10(Math.Abs(value)));
                normalizedValue = value / Math.Pow(10, exponent);
                // Casting to int truncates toward zero, so for values of magnitude 1 or more the
                // first exponent is one too small and this loop corrects it. For values below 1
                // the log is negative, and the mantissa from it is already below 1, so the loop
                // does not run.
                while (Math.Abs(normalizedValue) >= 1) {
                    exponent++;
                    normalizedValue = value / Math.Pow(10, exponent);
                }
                // The sign goes into signChar and the exponent is kept positive so the "D2" format
                // prints two bare digits. An exponent of 100 or more prints three digits and
                // widens the field.
                if (exponent < 0) { //negative exponent....
                    exponent = -exponent;
                    signChar = '-';
                }
            }

            // Fortran D style keeps the mantissa below 1, so the normalising loop above raises the
            // exponent until |mantissa| < 1. Example: 44.22 gives log10 = 1.645, truncated to 1,
            // mantissa 4.422; the loop steps to exponent 2 and mantissa 0.4422, printed as
            // "0.4422...D+02". The mantissa gets fieldWidth - 4 columns because "D", the sign and
            // two exponent digits take four.
            string formatString = String.Format(m_provider, @"{{0,{0}:F{1}}}D{{1}}{{2:D2}}", fieldWidth - 4, decimalPlaces);

            return String.Format(m_provider, formatString, normalizedValue, signChar, exponent);
        } //fortranDFormat
      
        private static Dictionary<int,Antenna > m_AntType;
		private static Dictionary<string,int  > m_AntName;

		/// <summary>
		/// The lookup tables are static and shared by every instance. They are built only once, and
		/// the flag is set only after both loops have finished. An antenna is kept only if it has a
		/// RINEX name, and only the first entry for each Type counts. A character code is mapped
		/// only if it is non-empty and not already mapped, so for a duplicate code the first
		/// antenna wins.
		/// </summary>
		private static void initReceiverAndAntennaLists()
		{
          if (m_bInitReceiverAndAntenna)
            return;

          m_antennaEnumerator.Reset();
          while (m_antennaEnumerator.MoveNext()) {
            Antenna antType = (Antenna)m_antennaEnumerator.Current;
            if (m_AntType.ContainsKey(antType.Type))
              continue;
            if (antType.RINEXName.Length <= 0)
              continue;
            m_AntType.Add(antType.Type, antType);
            m_AntennaTypelist.Add(antType.Type);
            if (m_AntName.ContainsKey(antType.CharCode))
              continue;
            if (antType.CharCode.Length > 0)
              m_AntName.Add(antType.CharCode, antType.Type);
          } 

          foreach (Receiver receiver in m_receiverEnumerator) {
            if (m_NoGPSType.ContainsKey(receiver.Id))
              continue;
            m_NoGPSType.Add(receiver.Id, receiver);
            m_NoGPSTypelist.Add(receiver.Id);
          }
          // The receiver id list is sorted, so receiverList returns ids in ascending order. The
          // antenna list keeps the order of the enumerator.
          m_NoGPSTypelist.Sort();
          
		   m_bInitReceiverAndAntenna = true;
		}
		
		/// <summary>
		/// getAntenna method retrieves an antenna object from
		/// the antenna list.
		/// </summary>
		/// <returns>An antenna from the antenna list</returns>
        public static Antenna getAntenna(int antennaType)		  
		{
		     if (!m_bInitReceiverAndAntenna)
               initReceiverAndAntennaLists();

			 // A type that is not known gives a new unknown antenna rather than null.
			 if (m_AntType.ContainsKey(antennaType)) {
				 return m_AntType[antennaType];
             } else {
                 return Antenna.CreateUnknownAntenna();
          } // if not found in list
		} // getAntenna
        		
		/// <summary>
		/// getAntenna method retrieves an antenna object from
		/// the antenna list.
		/// </summary>
		/// <returns>An antenna from the antenna list</returns>
		public static Antenna getAntenna(string antennaCode)
		{
		  if (!m_bInitReceiverAndAntenna)
            initReceiverAndAntennaLists();

			// Codes are matched exactly. A code that is not known gives a new unknown antenna
			// rather than null.
			if (m_AntName.ContainsKey(antennaCode)) {
				return m_AntType[m_AntName[antennaCode]];
			} else {
                return Antenna.CreateUnknownAntenna();
            } // if not found in list
		} // getAntenna

        /// <summary>
        /// getAntennaID method retrieves an antenna ID for the
        /// given antenna name.
        /// </summary>
        /// <returns> antenna ID</returns>
        public static int getAntennaID(string Name) {
            int antennaID = 0;

            if (!m_bInitReceiverAndAntenna)
              initReceiverAndAntennaLists();

            // The comparison is exact and case-sensitive, and the first match in list order wins.
            foreach (int ibasAnt in m_AntennaTypelist) {               

                if (getAntenna(ibasAnt).Name.Equals(Name)) {
                    antennaID = getAntenna(ibasAnt).Type;
                    break;
                }
            }   // for each

            // If cannot find the antenna in this list, use the antenna of type 0.
            if (antennaID == 0) {
                antennaID =  getAntenna(0).Type;
            }

            // Return the antenna ID.
            return antennaID;
        }   // getAntennaID    
        
		/// <summary>
        /// getReceiver method retrieves an receiver object from
        /// the receiver list.
        /// </summary>
		/// <returns>Receiver from the receiver list.</returns>
		public static Receiver getReceiver(int receiverID) {
		
		  if (!m_bInitReceiverAndAntenna)
            initReceiverAndAntennaLists();

			if (m_NoGPSType.ContainsKey(receiverID)) {
				return m_NoGPSType[receiverID];
			} else {
                // An id that is not in the table falls back to the entry with id 255. If 255 is
                // not present either, the dictionary throws KeyNotFoundException.
                return m_NoGPSType[255]; //receiver with id 255 is used when the id is not in the list
            }
		} // getReceiver

        private static bool m_bInitReceiverAndAntenna;

        /// <summary>
        /// readFileTypeAndProgramName method retrieves the file type  from the  RINEX header 
        /// record and program name from the RINEX header
        /// record. 
        /// </summary>
        /// <returns> none</returns>
        public void readFileTypeAndProgramName() {
            bool gotIt = false;
            string inputRec;
            string errMessage;
            string recordReadIn;

            // validFirstLine has already consumed the first line, so the loop below starts reading
            // from the second line.
            if (!validFirstLine(out recordReadIn)) {
                errMessage = "    Found no valid \"RINEX VERSION / TYPE\" header record in file\r\n    " + m_pathFilename + "\r\n" +
                recordReadIn + "\r\n";
                appendToErrorMessages(errMessage);
                throw new CrequiredRecordMissingException(errMessage);
            }

            // The loop stops at the first "PGM / RUN BY / DATE" record, at a repeated version
            // record, or at a blank line when the format version is below 2.0. At end of file, or
            // on an empty line, it throws.
            while (!gotIt) {

                inputRec = m_inputStream.ReadLine();

                if (inputRec == null || inputRec.Length <= 0)
                {
                    errMessage = "    RINEX version 2.11 or later: Found header record with no value for \"REFERENCE POSITION\" in file\r\n    " + 
                    m_pathFilename + "\r\n";
                    appendToErrorMessages(errMessage);
                    throw new CrinexReadingException(errMessage);
                }

                if (blankString(inputRec))
                {
                    if (m_formatVersion < 2.0)
                        gotIt = true;
                }
                else if (inputRec.IndexOf("RINEX VERSION / TYPE") == 60)
                {
                    gotIt = true;
                }
                else if (inputRec.IndexOf("PGM / RUN BY / DATE") == 60)
                {
                    // Get program name.
                    m_rinexProgram = inputRec.Substring(0, 20);
                    m_createdByAgency = inputRec.Substring(20, 20);
                    m_dateFileCreated = inputRec.Substring(40, 20);
                    gotIt = true;
                }   // search for line with program name

            } // while not found
        }	//readFileTypeAndProgramName method
                
        /// <summary>
        /// initialize method constructs a default header record for 
        /// a bernese RINEX file for both input and output files.
        /// </summary>
        /// <returns> none</returns>
        protected void initialize() {
            //String containing version number.            
            string[] versionNumber;

            // The antenna and receiver tables are filled here, so every constructor builds them
            // before any lookup runs.
            initReceiverAndAntennaLists();

            //If there is an assembly company, it is the agency that created the file.
            if (AssemblyCompany.Length > 0) {
                m_createdByAgency = AssemblyCompany;
            }   //if there is an assembly company

            //Get the version number by assembly name and put the number into
            //the RINEX program name.                
            if (AssemblyVersion.Length > 0) {
                versionNumber = AssemblyVersion.Split(new char[] { '.' });

                m_rinexProgram = string.Format("{0}-V{1}.{2}{3}.{4}",
                    m_rinexProgram, versionNumber[0], versionNumber[1],
                    versionNumber[2], versionNumber[3]);
            }   //if there is an assembly version

        }   // initialize
        
        /// <summary>
        /// makeRecordLength80 method guarantees that the string inputRec length is 80.
        /// </summary>
        /// <returns> inputRec string with a length of 80.</returns>
        protected string makeRecordLength80(string inputRec) {
            string errMessage, temp;
            int nChars;

            // Lines of 81 to 83 characters are cut to 80 without a warning. Longer lines are cut
            // to 80 and a warning is counted.
            if (inputRec.Length > 83) { // 3 characters are allowed to be > 80
                errMessage = "    Record length check in line number " + numberLinesRead.ToString() + " of header file found record <" +
                inputRec + ">\r\n    with length " + inputRec.Length.ToString() + " > 83.\r\n";
                appendToWarningMessages(errMessage);
                inputRec = inputRec.Substring(0, 80);
            } else if (inputRec.Length > 80) {        
                inputRec = inputRec.Substring(0, 80);
            } else if (inputRec.Length <= 83) {                // expand to 80 chars if necessary
                if (inputRec.Length < 80) {

          	        nChars = 80-inputRec.Length;
			        temp = "";
			        for (int i=0;i<nChars; i++)
				        temp += ' ';

			        inputRec = inputRec + temp;
                }
                inputRec = inputRec.Substring(0,80);
            } // if
            return inputRec;
        } //makeRecordLength80
        

        /// <summary>
        /// truncateHeaderRec method truncates or pads a header record to length 80.
        /// </summary>
        /// <returns> inputRec string with a length of 80.</returns>
        protected string truncateHeaderRec(string inputRec) {
            string errMessage, temp;
            int nChars;

            // This works the same way as makeRecordLength80. A record of exactly 80 characters is
            // returned unchanged.
            if (inputRec.Length > 83) { // 3 characters are allowed to be > 80
              errMessage = "    Record length check in line number " + numberLinesRead.ToString() + " of header file found record <" +
              inputRec + ">\r\n    truncated from length " + inputRec.Length.ToString() + " > 83.\r\n";
              appendToWarningMessages(errMessage);
              inputRec = inputRec.Substring(0, 80);
            } else if (inputRec.Length > 80) {        
              inputRec = inputRec.Substring(0, 80);
            } else if (inputRec.Length < 80) {
                nChars = 80-inputRec.Length;
                temp = "";
                for (int i=0;i<nChars; i++)
                    temp += ' ';
                inputRec = inputRec + temp;
            } // if
            return inputRec;
        } //truncateHeaderRec


        /// <summary>
        /// This method checks the version, the file type and, for observation files, the satellite
        /// system. Each problem is recorded as a warning, and the method returns false if any check
        /// failed. Only an empty first line throws. Columns 0-8 hold the version, column 20 the
        /// file type, column 40 the system, and the label starts at column 60.
        /// </summary>
        protected bool validFirstLine(out string recordReadIn) {

            string errMessage;
            string inputRec = null, sCurrValString = null;
            double prelimFormatVersion=0;
            bool bReadError = false;
             
            inputRec = m_inputStream.ReadLine();

            // ReadLine returns null on an empty file, which is recorded as an error like an empty line.
            if (inputRec == null || inputRec.Length <= 0) {
                errMessage = "    In line number " + numberLinesRead.ToString() + " of header file found record <" + inputRec +
                ">\r\n    instead of the \"RINEX VERSION / TYPE\" header record in file\r\n    " + pathFilename + "\r\n";
                appendToErrorMessages(errMessage);
                throw new CrinexReadingException(errMessage);
            }

            numberLinesRead++;
            recordReadIn = inputRec;

            if (inputRec.IndexOf("RINEX VERSION / TYPE") != 60) {
                errMessage = "    In line number " + numberLinesRead.ToString() + " of header file found record <" + inputRec +
                ">\r\n    which is not the \"RINEX VERSION / TYPE\" header record.\r\n";
                appendToWarningMessages(errMessage);
                return false;
            }

            sCurrValString = inputRec.Substring(0, 9);
            // If parsing fails, the default of 2.11 stays in place.
            if (getDouble(sCurrValString, out prelimFormatVersion)) {
                m_formatVersion = (float)prelimFormatVersion;
            }

            // Versions 1 to 2.11 are accepted; later ones are flagged.
            if (m_formatVersion < 1 || m_formatVersion > 2.11) {
                errMessage = "    In line number " + numberLinesRead.ToString() + " of header file found record <" + inputRec +
                ">\r\n    RINEX format version number in first record (" + sCurrValString + ") is not supported.\r\n";
                appendToWarningMessages(errMessage);
                bReadError = true;
            }

            m_rinexFileType = inputRec.Substring(20, 1);
            if (m_rinexFileType[0] != 'O' && m_rinexFileType[0] != 'N' && m_rinexFileType[0] != 'M' &&
                m_rinexFileType[0] != 'G' && m_rinexFileType[0] != 'H' && m_rinexFileType[0] != 'C') {
                errMessage = "    In line number " + numberLinesRead.ToString() + " of header file found record <" + inputRec +
                ">\r\n    with a RINEX file type that is not valid for version " + sCurrValString + ".\r\n";
                appendToWarningMessages(errMessage);
                bReadError = true;
            }

            // The system column is checked only for observation files. A blank is accepted along
            // with G, R and M.
            if (rinexFileType[0] == 'O') {
                satSystem = inputRec.Substring(40, 1);
                if (satSystem[0] != 'G' && satSystem[0] != ' ' && satSystem[0] != 'R' && satSystem[0] != 'M') {
                    errMessage = "    In line number " + numberLinesRead.ToString() + " of header file found record <" + inputRec +
                    ">\r\n    where the RINEX version " + sCurrValString + " OBS file has satellite system \"" + satSystem +
                    "\" instead of MIXED/GPS/Glonass.\r\n";
                    appendToWarningMessages(errMessage);
                    bReadError = true;
                }
            }

            return !bReadError;
        }   // validFirstLine

        protected bool getDouble(string input, out double output)
        {
            output = 0;
            string errMsg;
            try
            {
                // TryParse does not throw on bad text, so a failure returns false here and no
                // warning is recorded. It parses with the current culture. A Fortran D exponent,
                // as fortranDFormat writes it, reads as an E exponent.
                return double.TryParse(input.Replace('D', 'E'), out output); // get double value for input...early returning on success...
            }
            catch (Exception e)
            {
                errMsg = e.ToString() + "\r\n    In processing header file in line number " + numberLinesRead + 
                "/r/n    expected value is double, found \"" + input + "\".<br><br>";
                appendToWarningMessages(errMsg);
                return false;
            }
        }// getDouble

        protected bool getLong(string input, out long output)
        {
            output = 0;
            string errMsg;
            try
            {
                return long.TryParse(input, out output); // get long value for input...early returning on success...
            }
            catch (Exception e)
            {
                errMsg = e.ToString() + "\r\n    In processing header file in line number " + numberLinesRead + 
                "/r/n    expected value is long, found \"" + input + "\".<br><br>";
                appendToWarningMessages(errMsg);
                return false;
            }
        }// getLong           

        public static List<int> receiverList 
        {
            get {
                if (!m_bInitReceiverAndAntenna)
                    initReceiverAndAntennaLists();
                return m_NoGPSTypelist;
            }
        }
        public static List<int> antennaList 
        {
            get {
                  if (!m_bInitReceiverAndAntenna)
                      initReceiverAndAntennaLists();

                  return m_AntennaTypelist;
            }
        }

        public string AssemblyCompany
        {
            get {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // This returns an empty string when the attribute is absent, so initialize then
                // keeps the agency empty.
                if (attributes.Length == 0) {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        public string AssemblyTitle
        {
            get {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0) {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "") {
                        return titleAttribute.Title;
                    }
                }
                // When there is no title, or it is empty, this falls back to the assembly file
                // name without its extension.
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        protected float m_formatVersion;

        public float formatVersion 
        { 
            get { 
                return m_formatVersion; 
            } 
            set { 
                m_formatVersion = value; 
            } 
        }

        /// <summary>
        /// Property that contains creation data on date RINEX header file was made...
        /// </summary>
        protected string m_dateFileCreated;
        public string dateFileCreated 
        {
            get { 
                return (m_dateFileCreated); 
            } 
            set { 
                m_dateFileCreated = value; 
            } 
        }

        protected CdateTime m_currentEpoch;
        public CdateTime currentEpoch
        {
            get
            {
                return m_currentEpoch;
            }
            set
            {
                // Epochs outside 1980 to 2079 are not stored. They are replaced with invalidTime,
                // so callers must check for that value.
                if (value >= CdateTime.Jan01_1980 && value <= CdateTime.Dec31_2079)
                    m_currentEpoch = value;
                else
                    m_currentEpoch = CdateTime.invalidTime;
            }
        }

        protected string m_createdByAgency;
        public string createdByAgency 
        { 
            get {
                return (m_createdByAgency); 
            } 
            set { 
                m_createdByAgency = value; 
            } 
        }

        protected string m_pathFilename;
        public string pathFilename 
        { 
            get { 
                return (m_pathFilename); 
            } 
            set { 
                m_pathFilename = value; 
            } 
        }

        protected FileMode m_fileMode;
        public FileMode fileMode 
        { 
            get { 
                return (m_fileMode); 
            } 
            set { 
                m_fileMode = value; 
            } 
        }

        protected ulong m_numberErrors;
        public ulong numberErrors 
        { 
            get { 
                return (m_numberErrors); 
            } 
            set { 
                m_numberErrors = value; 
            } 
        }

        protected ulong m_numberWarnings;
        public ulong numberWarnings 
        { 
            get { 
                return (m_numberWarnings); 
            } 
            set { 
                m_numberWarnings = value; 
            } 
        }
        
        protected string m_programRunBy;
        public string programRunBy 
        { 
            get {
                return (m_programRunBy); 
            } 
            set { 
                m_programRunBy = value; 
            } 
        }

        protected string m_rinexFileType;
        public string rinexFileType 
        { 
            get { 
                return m_rinexFileType; 
            } 
            set { 
                m_rinexFileType = value; 
            } 
        }

        protected CrinexHeader m_rinexHeaderImage;
        public CrinexHeader rinexHeaderImage 
        { 
            get { 
                return (m_rinexHeaderImage); 
            } 
            set { 
                m_rinexHeaderImage = value; 
            } 
        }

        protected string m_rinexProgram;
        public string rinexProgram 
        { 
            get { 
                return (m_rinexProgram); 
            } 
            set { 
                m_rinexProgram = value; 
            } 
        }
        
        protected string m_satSystem;
        public string satSystem 
        { 
            get { 
                return (m_satSystem); 
            } 
            set { 
                m_satSystem = value; 
            } 
        }
        
        public string errorMessages 
        { 
            get { return (m_errorMessages); } 
        }

        protected string m_errorMessages;

        public string warningMessages 
        { 
            get { return (m_warningMessages); } 
        }
        
        protected string m_warningMessages;

        /// <summary>
        /// m_inputStream is a container for a stream for reading from the ascii Rinex brimeto Bernese converted file...
        /// </summary>
        protected StreamReader m_inputStream;

        /// <summary>
        /// m_outputStream is a container for a stream for writing to the ascii Rinex brimeto Bernese converted file...
        /// </summary>
        protected StreamWriter m_outputStream;

        protected ulong m_numberLinesRead;
        public ulong numberLinesRead { get { return m_numberLinesRead; } set { m_numberLinesRead = value; } }

        private static Dictionary<int, Receiver> m_NoGPSType;

        private static ReceiverEnumerator m_receiverEnumerator;

        private static List<int> m_NoGPSTypelist;

        private static AntennaEnumerator m_antennaEnumerator;

        private static List<int> m_AntennaTypelist;
    }   //class CrinexFile
}
