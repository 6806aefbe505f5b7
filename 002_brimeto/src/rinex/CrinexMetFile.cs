using System;
using System.Collections.Generic;
using System.IO;
using brimeto;
using brimeto.file;
using brimeto.datetime;


namespace brimeto.rinex
{
    /// <summary>
    /// Internal representation of a Rinex Meteorological File with comperssion. Inherits from CrinexFile
    /// </summary>
	public class CrinexMetFile: CrinexFile
	{
		private CrecStruct[] m_recordArray;
        private string m_markerName;
        private string m_markerNumber;
        private uint m_headerFields;
        const uint m_MarkerNameLength = 60;
        const uint m_MarkerNumberLength = 20;
        static uint liveInstances = 0;
        private List<metTypeT> m_metTypesList;
        private List<CsensorInfo> m_sensorsList;
        private List<CsensorPosition> m_sensorPositionsList;

        public CrinexMetFile(string path, FileMode mode) : base(path, mode)
        {
            m_recordArray = new CrecStruct[constants.maxMetHeaderRecTypes];
            m_metTypesList = new List<metTypeT>();
            m_sensorsList = new List<CsensorInfo>();
            m_sensorPositionsList = new List<CsensorPosition>();
            initRecordArray();
            liveInstances++;
        }

        /// <summary>
        /// Destructor for CrinexMetFile
        /// </summary>
        ~CrinexMetFile()
        {
            // The finalizer runs on the garbage collector's schedule, so liveInstances drops only
            // when an object is collected, not when it stops being used.
            liveInstances--;
        }

        /// <summary>
        /// Builds the record structures for the header of this compressed Rinex Met File
        /// </summary>
        protected void generateHeaderRecs()
        {
            CheaderRecord rec0, rec1, dlmtrRec, rec3, rec4, typesRec, headerRec, rec12, rec13;

            // The header is rebuilt from scratch, so old records are cleared first; otherwise a
            // second call would append a duplicate set after the first.
            if (rinexHeaderImage.count > 0)
            {
                rinexHeaderImage.clear();
            }

            rec0 = new CheaderRecord();
            rec0.label = m_recordArray[0].recID;
            // Fixed column widths of 9, 11 and 11 characters. For example, a format version of
            // 2.11 with "f2" in a width of 9 becomes "     2.11".
            rec0.first60 = string.Format(m_provider, "{0,9:f2}{1,11:f4}{2,11:f4}", m_formatVersion, m_rinexFileType, m_satSystem);
            rinexHeaderImage.appendRecord(rec0);

            rec1 = new CheaderRecord();
            rec1.label = m_recordArray[1].recID;
            rec1.first60 = string.Format(m_provider, "{0}", m_rinexProgram, m_programRunBy, m_dateFileCreated);
            rinexHeaderImage.appendRecord(rec1);

            dlmtrRec = new CheaderRecord();
            dlmtrRec.label = m_recordArray[2].recID;
            // A delimiter line of 59 dashes goes under the COMMENT label that follows the program
            // line.
            dlmtrRec.first60 = new string('-', 59);
            rinexHeaderImage.appendRecord(dlmtrRec);

            rec3 = new CheaderRecord();
            rec3.label = m_recordArray[3].recID;
            // "{0,-60}" pads the name with spaces to 60 columns but never shortens it; only the
            // markerName setter cuts it to 60.
            rec3.first60 = string.Format(m_provider, "{0,-60}", m_markerName);
            rinexHeaderImage.appendRecord(rec3);

            // The marker number record is optional and is written only when the number is
            // non-empty. m_markerNumber must not be null here, or Length throws.
            if (m_markerNumber.Length > 0)
            {
                rec4 = new CheaderRecord();
                rec4.label = m_recordArray[4].recID;
                rec4.first60 = string.Format(m_provider, "{0,-20}", m_markerNumber);

                rinexHeaderImage.appendRecord(rec4);
            }

            typesRec = new CheaderRecord();
            typesRec.label = m_recordArray[5].recID;
            // The count is right-aligned in 6 columns and each type is left-aligned in 6 more.
            // With the three default types this gives 6 + 3 × 6 = 24 characters.
            typesRec.first60 = string.Format(m_provider, "{0,6}", m_metTypesList.Count);
            foreach (metTypeT type in m_metTypesList)
            {
                typesRec.first60 += string.Format(m_provider, "{0,-6}", type);
            }
            rinexHeaderImage.appendRecord(typesRec);

            // One record is written per sensor, so an empty list writes no sensor records at all.
            foreach (CsensorInfo sensorInformation in m_sensorsList)
            {
                headerRec = new CheaderRecord();
                headerRec.label = m_recordArray[6].recID;
                headerRec.first60 = string.Format(m_provider, "{0,-20:s} {1,-20:s}{2, 10:f2}                  {3,-4}", sensorInformation.model, sensorInformation.type, sensorInformation.accuracy, sensorInformation.metObsType);

                rinexHeaderImage.appendRecord(headerRec);
            }

            // One record is written per stored position. Each call to loadConversionInfo adds
            // another one.
            foreach (CsensorPosition sensorPosition in m_sensorPositionsList)
            {
                rec12 = new CheaderRecord();
                rec12.label = m_recordArray[7].recID;
                rec12.first60 = string.Format(m_provider, "{0,15:f4}{1,15:f4}{2,15:f4}{3,15:f4}                {4,-2}", sensorPosition.x, sensorPosition.y, sensorPosition.z, sensorPosition.h, sensorPosition.metObsType);
                rinexHeaderImage.appendRecord(rec12);
            }

            // The END OF HEADER record is always appended last and is 60 blanks wide, so it closes
            // the header whatever optional records came before it.
            rec13 = new CheaderRecord();
            rec13.label = m_recordArray[8].recID;
            rec13.first60 = new string(' ', 60);
            rinexHeaderImage.appendRecord(rec13);
	   }


        /// <summary>
        /// This method initializes the current epoch information with time and measurements.
        /// </summary>
        /// <param name="epoch">CmetEpoch object initialized in this method</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void initEpochInfo(out CmetEpoch epoch)
        {
            CmetEpoch curEpoch, newEpoch;
            newEpoch = new CmetEpoch();
            // invalidTime marks the epoch as not yet having a time, so callers can tell an epoch
            // that has not been filled in.
            newEpoch.epochTime = CdateTime.invalidTime;
            curEpoch = newEpoch;
            curEpoch.metList.Clear();
            epoch = curEpoch;
        }

        /// <summary>
        /// Sets up record structure array readyto scan Rinex Met header records.
        /// </summary>
        private void initRecordArray()
        {
            m_rinexFileType = "Meteorological";
            m_satSystem = "MET";

            // PR, TD and HR are the default observation types. m_metTypesList and m_recordArray
            // must already exist before this method runs, and calling it twice adds the types
            // again.
            m_metTypesList.Add(metTypeT.PR);
            m_metTypesList.Add(metTypeT.TD);
            m_metTypesList.Add(metTypeT.HR);

            m_recordArray[0] = new CrecStruct();
            m_recordArray[0].recID = "VERSION / TYPE";
            m_recordArray[0].required = true;

            m_recordArray[1] = new CrecStruct();
            m_recordArray[1].recID = "PGM / RUN BY / DATE";
            m_recordArray[1].required = true;

            m_recordArray[2] = new CrecStruct();
            m_recordArray[2].recID = "COMMENT";
            m_recordArray[2].required = false;

            m_recordArray[3] = new CrecStruct();
            m_recordArray[3].recID = "MARKER NAME";
            m_recordArray[3].required = true;

            m_recordArray[4] = new CrecStruct();
            m_recordArray[4].recID = "MARKER NUMBER";
            m_recordArray[4].required = false;

            m_recordArray[5] = new CrecStruct();
            m_recordArray[5].recID = "SENSOR MOD/TYPE/ACC";
            m_recordArray[5].required = true;

            m_recordArray[6] = new CrecStruct();
            m_recordArray[6].recID = "SENSOR POS XYZ/H";
            m_recordArray[6].required = false;

            m_recordArray[7] = new CrecStruct();
            m_recordArray[7].recID = "# / TYPES OF DATA";
            m_recordArray[7].required = false;

            m_recordArray[8] = new CrecStruct();
            m_recordArray[8].recID = "END OF HEADER";
            m_recordArray[8].required = true;
        }

        /// <summary>
        /// Sets up record structure array using conversion info.
        /// </summary>
        /// <param name="conversionInfo">Conversion info that is used to set up recordArray</param>
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            CsensorPosition sensorPositionInfo = new CsensorPosition();
            sensorPositionInfo.x = conversionInfo.markerApproxX;
            sensorPositionInfo.y = conversionInfo.markerApproxY;
            sensorPositionInfo.z = conversionInfo.markerApproxZ;
            // The height field takes the antenna offset from the conversion settings. The position
            // is always tagged with the PR observation type.
            sensorPositionInfo.h = conversionInfo.antOffset;
            sensorPositionInfo.metObsType = metTypeT.PR;

            // Only ver210 and ver302 are mapped explicitly, to 2.1 and 3.02. Every other value,
            // including ver211 or any value added later, becomes 2.11.
            if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver210){              
                    m_formatVersion = 2.1f;
                
                
            }
            else if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302){               
                    m_formatVersion = 3.02f;
              
            }
            else
            {
                m_formatVersion = 2.11f;
            }
            // These assignments replace any marker name and number set earlier, including the ones
            // loadStatusInfo has just set from the station status.
            m_markerName = conversionInfo.markerName;
            m_markerNumber = conversionInfo.markerNumber;
            m_programRunBy = conversionInfo.runBy;
          
            // Positions accumulate in the list, so loading conversion info twice produces two
            // position records in the header.
            m_sensorPositionsList.Add(sensorPositionInfo);
        }


        /// <summary>
        /// Sets up record structure array using the status file information.
        /// </summary>
        /// <param name="fileStatus">Status file information that is used to set up recordArray</param>
        /// <param name="conversionInfo">Conversion info that is used to set up recordArray</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo)
        {
            // The station name and ID are assigned first, but loadConversionInfo on the next line
            // overwrites both, so the conversion settings always win.
            m_markerName = fileStatus.stnName;
            m_markerNumber = fileStatus.stnID;
            this.loadConversionInfo(conversionInfo);
        }

        /// <summary>
        /// Reads epoch with Met Measurements attached from input stream if possible. Also part of the debugging facilities of the CrinexFile class
        /// </summary>
        /// <param name="epoch">CmetEpoch object to store read data from input stream into</param>
        /// <returns>true if epoch was read. false if it was unsuccessful</returns>
        public bool readEpoch(out CmetEpoch epoch)
        {
            epoch = new CmetEpoch();
            return false;
        }

        /// <summary>
        /// Reads header records from input stream if possible. Also part of the debugging
        /// facilities of the CrinexFile class.
        /// </summary>
        /// <returns>Bool, header file has been read</returns>
        public bool readHeader()
        {
            return false;
        }

        private bool parseHeaderLine(string line) { return false; }

        /// <summary>
        /// Writes epoch information to output stream. Also part of the debugging facilities of the CrinexFile class
        /// </summary>
        /// <param name="outputEpoch">CmetEpoch object to be written</param>
        public void writeEpoch(CmetEpoch outputEpoch)
        {
            // The epoch is written exactly as its ToString() returns it, with no line ending added
            // here.
            m_outputStream.Write(outputEpoch.ToString());
        }

        /// <summary>
        /// Writes header information to output file stream. Also part of the debugging facilities of the CrinexFile class.
        /// </summary>
        public void writeHeaderImage()
        {
            // The header is generated only if the image is still empty, so an image that was built
            // or filled earlier is written unchanged.
            if (m_rinexHeaderImage.count == 0)
            {
                generateHeaderRecs();
            }
            m_rinexHeaderImage.writeHeaderImage(m_outputStream);
        }

        /// <summary>
        /// Values longer than 60 characters are cut to their first 60; for example, a 75-character
        /// name keeps characters 0 to 59. A null value is stored as null.
        /// </summary>
        private string markerName { get { return m_markerName; } set { m_markerName = (value != null && value.Length > (int)m_MarkerNameLength) ? value.Substring(0, (int)m_MarkerNameLength) : value; } }
        /// <summary>
        /// The same rule applies with a limit of 20 characters, so a 25-character number keeps its
        /// first 20.
        /// </summary>
        private string markerNumber { get { return m_markerNumber; } set { m_markerNumber = (value != null && value.Length > (int)m_MarkerNumberLength) ? value.Substring(0, (int)m_MarkerNumberLength) : value; } }
        private static uint instanceCount { get { return liveInstances; } set { liveInstances = value; } }
        private uint headerFields { get { return m_headerFields; } set { m_headerFields = value; } }
        private int metTypeCount { get { return m_metTypesList.Count; } }
        private System.Collections.Generic.List<metTypeT> metTypesList { get { return m_metTypesList; } set { m_metTypesList = value; } }
        private System.Collections.Generic.List<CsensorInfo> sensorsList { get { return m_sensorsList; } set { m_sensorsList = value; } }
        private System.Collections.Generic.List<CsensorPosition> sensorPositionsList { get { return m_sensorPositionsList; } set { m_sensorPositionsList = value; } }
    }
}
