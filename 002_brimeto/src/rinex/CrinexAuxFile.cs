/*
 * Builds and writes the header and epoch records of an auxiliary (tilt sensor) RINEX file on top
 * of the CrinexFile base. The constructor fills a table of header record labels and a default list
 * of file types. loadStatusInfo and loadConversionInfo then copy station and conversion settings
 * into fields. writeHeaderImage turns those fields into header records the first time it runs and
 * writes them to the output stream, and writeEpoch writes each epoch after that.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using brimeto.@file;

namespace brimeto.rinex
{
    public class CrinexAuxFile : CrinexFile
    {
        /// <summary>
        /// Computed header records for sensor data files.
        /// </summary>
        protected void generateHeaderRecs()
        {
            // These positions must match the ones initRecordTypes uses to fill m_recordTypes,
            // because each record's label is read from m_recordTypes by index.
            const int versionTypeIndex = 0;
            const int programIndex = 1;
            const int unitsIndex = 2;
            const int markerNameIndex = 3;
            const int fileTypesIndex = 5;
            const int endOfHeaderIndex = 8;

            CheaderRecord versionTypeRecord;
            CheaderRecord programRecord;
            CheaderRecord unitsRecord;
            CheaderRecord markerNameRecord;
            CheaderRecord fileTypesRecord;
            CheaderRecord endOfHeaderRecord;

            // Clearing first makes a second call rebuild the header rather than append a second
            // copy of every record.
            if (rinexHeaderImage.count > 0)
            {
                rinexHeaderImage.clear();
            }

            // 1st Header Line
            versionTypeRecord = new CheaderRecord();
            versionTypeRecord.label = m_recordTypes[versionTypeIndex].recID;
            // Each record keeps its label apart from first60, the text of its first 60 columns.
            // The text is formatted with CrinexFile.m_provider, so the float m_formatVersion (for
            // example 2.11) is written with that provider's number format rather than the thread's
            // current culture.
            versionTypeRecord.first60 =
                string.Format(
                    CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5312),
                    m_formatVersion, m_rinexFileType, m_satSystem);
            rinexHeaderImage.appendRecord(versionTypeRecord);

            // 2nd Header Line
            programRecord = new CheaderRecord();
            programRecord.label = m_recordTypes[programIndex].recID;
            programRecord.first60 =
                string.Format(
                    CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(5390),
                    m_rinexProgram, m_programRunBy, m_dateFileCreated);
            rinexHeaderImage.appendRecord(programRecord);

            // 3rd Header Line
            unitsRecord = new CheaderRecord();
            unitsRecord.label = m_recordTypes[unitsIndex].recID;
            // The units text is put together from two looked-up strings around CauxEpoch.tiltUnits
            // and passed to the format as a single argument.
            unitsRecord.first60 =
                string.Format(
                    CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2918),
                    DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(7478) + CauxEpoch.tiltUnits +
                    DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(7546));
            rinexHeaderImage.appendRecord(unitsRecord);

            // Marker Name
            markerNameRecord = new CheaderRecord();
            markerNameRecord.label = m_recordTypes[markerNameIndex].recID;
            markerNameRecord.first60 =
                string.Format(
                    CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(2918),
                    m_markerName);
            rinexHeaderImage.appendRecord(markerNameRecord);

            // File types
            fileTypesRecord = new CheaderRecord();
            fileTypesRecord.label = m_recordTypes[fileTypesIndex].recID;
            fileTypesRecord.first60 =
                string.Format(
                    CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(3194),
                    m_fileTypes.Count);
            // The first60 text starts with the count and then gets one formatted entry per type.
            // With the defaults from initRecordTypes this is a count of 3 followed by TE, TN and
            // TT.
            foreach (auxTypeT fileType in m_fileTypes)
            {
                fileTypesRecord.first60 = fileTypesRecord.first60 +
                    string.Format(
                        CrinexFile.m_provider, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(7194),
                        fileType);
            }

            rinexHeaderImage.appendRecord(fileTypesRecord);

            endOfHeaderRecord = new CheaderRecord();
            endOfHeaderRecord.label = m_recordTypes[endOfHeaderIndex].recID;
            // The end-of-header record has no content, so its first 60 columns are filled with
            // spaces.
            endOfHeaderRecord.first60 = new string(' ', 60);
            rinexHeaderImage.appendRecord(endOfHeaderRecord);
        }

        #region Variables Management; subroutines using extended variables

        /// <summary>
        /// Holds the label and required flag of each header record kind. It is created with
        /// constants.maxAuxHeaderRecTypes slots, and initRecordTypes fills slots 0 to 8.
        /// </summary>
        private CrecStruct[] m_recordTypes;

        private string m_markerName;

        private string m_markerNumber;

        /// <summary>
        /// Incremented in the constructor and decremented in the finalizer, so it counts instances
        /// that have not yet been finalized.
        /// </summary>
        private static uint s_instanceCount;
        private List<auxTypeT> m_fileTypes; // file types

        private List<CsensorInfo> m_sensorInfos; // list of sensor info records

        private List<CsensorPosition> m_sensorPositions; // list of sensor positions

        public CrinexAuxFile(string path, FileMode mode) : base(path, mode)
        {
            // The lists must exist before initRecordTypes runs, because it adds the default file
            // types to m_fileTypes.
            m_recordTypes = new CrecStruct[constants.maxAuxHeaderRecTypes];
            m_fileTypes = new List<auxTypeT>();
            m_sensorInfos = new List<CsensorInfo>();
            m_sensorPositions = new List<CsensorPosition>();
            initRecordTypes();
            s_instanceCount++;
        }

        ~CrinexAuxFile()
        {
            s_instanceCount--;
        }

        /// <summary> Initializes the header record labels and the list of
        /// auxiliary file types.</summary>
        private void initRecordTypes()
        {
            const int versionTypeIndex = 0;
            const int programIndex = 1;
            const int unitsIndex = 2;
            const int markerNameIndex = 3;
            const int sensorpositionIndex = 4;
            const int fileTypesIndex = 5;
            const int fixedstepIndex = 6;
            const int normaldataIndex = 7;
            const int endOfHeaderIndex = 8;

            int i;
            // The loop writes nine slots, so constants.maxAuxHeaderRecTypes must be at least 9 or
            // the indexing throws.
            for (i = 0; i < 9; i++)
            {
                m_recordTypes[i] = new CrecStruct();
            }

            // These set the base-class satellite system and file type fields that the first header
            // line formats.
            m_satSystem = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(506);
            m_rinexFileType = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(7558);

            m_recordTypes[versionTypeIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(1734);
            m_recordTypes[versionTypeIndex].@required = true;

            m_recordTypes[programIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(1644);
            m_recordTypes[programIndex].@required = true;

            m_recordTypes[unitsIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(408);
            m_recordTypes[unitsIndex].@required = false;

            m_recordTypes[markerNameIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4090);
            m_recordTypes[markerNameIndex].@required = true;

            m_recordTypes[sensorpositionIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4116);
            m_recordTypes[sensorpositionIndex].@required = false;

            m_recordTypes[fileTypesIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4410);
            m_recordTypes[fileTypesIndex].@required = true;

            m_recordTypes[fixedstepIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(7400);
            m_recordTypes[fixedstepIndex].@required = false;

            m_recordTypes[normaldataIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(7442);
            m_recordTypes[normaldataIndex].@required = false;

            m_recordTypes[endOfHeaderIndex].recID = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(1614);
            m_recordTypes[endOfHeaderIndex].@required = true;

            // Default file types. They are listed in the file-types header record in this order.
            m_fileTypes.Add(auxTypeT.TE);
            m_fileTypes.Add(auxTypeT.TN);
            m_fileTypes.Add(auxTypeT.TT);
        }

        /// <summary>
        /// Maps the output version to m_formatVersion: ver210 gives 2.1, ver302 gives 3.02, and any
        /// other value gives 2.11.
        /// </summary>
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            CsensorPosition sensorPos = null;
            if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver210)
            {
                m_formatVersion = 2.1f;
            }
            else if (conversionInfo.outFileVersion == CfileConversionInfo.verTypeT.ver302)
            {
                m_formatVersion = 3.02f;
            }
            else
            {
                m_formatVersion = 2.11f;
            }

            // These assignments overwrite any marker name and number set earlier, including those
            // from loadStatusInfo.
            this.m_markerName = (string) conversionInfo.markerName;
            this.m_markerNumber = (string) conversionInfo.markerNumber;
            this.m_programRunBy = (string) conversionInfo.runBy;
            // Each call appends a new position with metObsType PR. The approximate marker
            // coordinates become x, y and z, and the antenna offset becomes h. Calling it again
            // adds another entry rather than replacing the first.
            sensorPos = new CsensorPosition();
            sensorPos.x = (double) conversionInfo.markerApproxX;
            sensorPos.y = (double) conversionInfo.markerApproxY;
            sensorPos.z = (double) conversionInfo.markerApproxZ;
            sensorPos.h = (double) conversionInfo.antOffset;
            sensorPos.metObsType = metTypeT.PR;
            this.m_sensorPositions.Add(sensorPos);
        }

        #endregion
        #region Overriding inherited methods

        /// <summary>
        /// The station name and ID from fileStatus are replaced straight away by the marker name
        /// and number in conversionInfo, because loadConversionInfo runs last.
        /// </summary>
        public override void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo)
        {
            this.m_markerName = (string) fileStatus.stnName;
            this.m_markerNumber = (string) fileStatus.stnID;
            loadConversionInfo(conversionInfo);
        }


        /// <summary>
        /// Writes genome aux epoch record to output stream
        /// </summary>
        /// <param name="outputEpoch">auxiliary file output Epoch</param>
        public void writeEpoch(CauxEpoch outputEpoch)
        {
            // Writes the epoch's ToString text with no separator added, so any line ending must
            // come from that text.
            m_outputStream.Write(outputEpoch.ToString());
        }

        public void writeHeaderImage()
        {
            // The header is built only when the image is empty, so repeated calls write the same
            // records. Fields changed after the first build do not show up in the output.
            if (m_rinexHeaderImage.count == 0)
            {
                generateHeaderRecs();
            }

            m_rinexHeaderImage.writeHeaderImage(m_outputStream);
        }

        #endregion
    }
}
