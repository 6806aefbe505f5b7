using System;
using brimeto.file;

namespace brimeto.rinex
{
	public class CgeoBroadcastFile : CrinexFile
	{
        /// <summary>
        /// One entry per recTypeT value, indexed by casting the enum, so this size and the loop
        /// bound in createHeaderRecs must match the enum's count.
        /// </summary>
        CrecStruct[] m_recs = new CrecStruct[5];
        string m_rcvrVersion;
        int m_receiverIndex = 1;
        string m_rcvrType;

        public CgeoBroadcastFile()
		{
		}

        public CgeoBroadcastFile(string path, System.IO.FileMode mode) : base(path, mode)
        {
            createHeaderRecs();
        }

        ~CgeoBroadcastFile()
        {
        }

        public enum recTypeT
        {
            versionRec,
            pgmRunByRec,
            commentRec,
            rcvrIndexTypeVerRec,
            endHeaderRec
        };

        // ----------------------------------
        // Generate compliant "header" records
        // in the correct order.
        // ----------------------------------
        protected void generateHeaderRecs()
        {
            CheaderRecord verRec;
            CheaderRecord pgmRunByRec;
            CheaderRecord commentRec;
            CheaderRecord satSysRec;
            CheaderRecord endRec;

            // Clearing first makes regeneration replace the header rather than append a second
            // copy of every record.
            if (rinexHeaderImage.count > 0)
            {
                rinexHeaderImage.clear();
            }

            verRec = new CheaderRecord();
            pgmRunByRec = new CheaderRecord();
            commentRec = new CheaderRecord();
            satSysRec = new CheaderRecord();
            endRec = new CheaderRecord();

            verRec.label = m_recs[(int)recTypeT.versionRec].recID;
            // Only three arguments are passed, so the fourth slot {3} has no value and
            // String.Format throws a FormatException when this line runs.
            verRec.first60 = String.Format("{0,9:D}{1,11}{2,-20}{3,-20}", m_formatVersion, m_rinexFileType, m_satSystem);
            rinexHeaderImage.appendRecord(verRec);

            pgmRunByRec.label = m_recs[(int)recTypeT.pgmRunByRec].recID;
            pgmRunByRec.first60 = String.Format("{0,-20}{1,-20}{2,-20}", m_rinexProgram, m_programRunBy, m_dateFileCreated);
            rinexHeaderImage.appendRecord(pgmRunByRec);

            commentRec.label = m_recs[(int)recTypeT.commentRec].recID;
            // A row of 59 dashes acts as a visual separator within the header.
            commentRec.first60 = new string('-', 59);
            rinexHeaderImage.appendRecord(commentRec);

            // The receiver record is optional, so it is written only when a receiver type was
            // loaded; m_rcvrType stays null until loadStatusInfo or loadConversionInfo runs, and
            // reading Length on null throws.
            if (m_rcvrType.Length > 0)
            {
                satSysRec.label = m_recs[(int)recTypeT.rcvrIndexTypeVerRec].recID;
                satSysRec.first60 = String.Format("Receiver: {0,0}, TYPE: {1,0}     VERSION: {2,0}", m_receiverIndex, m_rcvrType, m_rcvrVersion);
                rinexHeaderImage.appendRecord(satSysRec);
            }

            endRec.label = m_recs[(int)recTypeT.endHeaderRec].recID;
            // The end record carries no data, so its first 60 columns are all blanks.
            endRec.first60 = new string(' ', 60);
            rinexHeaderImage.appendRecord(endRec);
        }

        // --------------------------------
        // Create all supported header
        // records and mark which of them
        // are required.
        // --------------------------------
        void createHeaderRecs()
		{
			int i;

            m_rinexFileType = "RINEX_FILE_TYPE";
            m_satSystem = Convert.ToString(svCode.GEO) + "SAT_SYSTEM_SUFFIX";

			for (i = 0; i < 5; i++)
			{
				m_recs[i] = new CrecStruct();
			}

			m_recs[(int)recTypeT.versionRec].recID = "RINEX VERSION / TYPE";
			m_recs[(int)recTypeT.versionRec].required = true;

			m_recs[(int)recTypeT.pgmRunByRec].recID = "PGM / RUN BY / DATE";
			m_recs[(int)recTypeT.pgmRunByRec].required = true;

            m_recs[(int)recTypeT.commentRec].recID = "COMMENT";
			m_recs[(int)recTypeT.commentRec].required = false;

            m_recs[(int)recTypeT.rcvrIndexTypeVerRec].recID = "REC # / TYPE / VERS";
			m_recs[(int)recTypeT.rcvrIndexTypeVerRec].required = false;

			m_recs[(int)recTypeT.endHeaderRec].recID = "END OF HEADER";
			m_recs[(int)recTypeT.endHeaderRec].required = true;
        }

        // --------------------------------
        // Load information needed to
        // generate the Rinex header
        // --------------------------------
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            // The format version is fixed here, whatever the conversion info holds.
            m_formatVersion = 2.1f;
            m_programRunBy = conversionInfo.runBy;
            m_rcvrType = conversionInfo.rcvrType;
            m_rcvrVersion = conversionInfo.rcvrVersion;
        }

        // --------------------------------
        // Load status information
        // into internal buffers for the
        // conversion process.
        // --------------------------------
        public override void loadStatusInfo(CfileStatus fileStatus, CfileConversionInfo conversionInfo)
		{
            m_receiverIndex = 1;
            m_rcvrType = fileStatus.rcvrType.ToString();
            m_rcvrVersion = fileStatus.rcvrVersion;
            // The conversion info is loaded last, so its rcvrType and rcvrVersion overwrite the
            // values just taken from fileStatus.
            loadConversionInfo(conversionInfo);
        }

        // ---------------------------------------------
        // Write out the header, generating the header
        // records first if none exist yet.
        // ---------------------------------------------
        public void writeHeaderImage()
        {
            // The header is built only when the image is empty, so status loaded after the first
            // header write does not reach later headers.
            if (m_rinexHeaderImage.count == 0)
            {
                generateHeaderRecs();
            }

            m_rinexHeaderImage.writeHeaderImage(m_outputStream);
        }

        // ----------------------------------
        // Write one epoch of data
        // ----------------------------------

        public void writeEpoch(CgeoBroadcastEpoch geoEpoch)
        {
            // Each epoch is stamped with the file's current receiver index before it is written,
            // so all epochs share one index.
            geoEpoch.receiverIndex = Convert.ToUInt32(m_receiverIndex);
            m_outputStream.Write(geoEpoch.ToString());
        }

    }
}
