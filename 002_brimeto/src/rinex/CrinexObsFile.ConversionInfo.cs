/*
 * Prepares a CrinexObsFile's state in two steps: loadDefaults resets per-file data and fills a
 * fixed table of 26 header records with IDs and required flags, and loadConversionInfo copies
 * settings from a CfileConversionInfo into the file's fields. loadConversionInfo sets the format
 * version first because the marker type depends on it. It ends with refSVlist, updateSnrTypes and
 * sortObsTypes once all fields are assigned.
 */
using System.Runtime.CompilerServices;
using brimeto.rinex;
#pragma warning disable 1591

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void loadDefaults()
        {
            // The file type code is fixed here; the satellite system starts as the GPS code name
            // with an empty string appended.
            m_rinexFileType = "O";
            m_satSystem = (string)concatText(svCodeName(svCode.GPS), "");

            // Fills all 32 slots with fresh ConeWaveLenRec objects so no record from an earlier
            // use survives; CRinEX_WAVE_LEN must hold at least 32 entries.
            for (uint index = 0U; index < 32U; index++)
            {
                CRinEX_WAVE_LEN[index] = new ConeWaveLenRec();
            }

            // The satellite list and both per-satellite dictionaries are emptied so data from a
            // previous load is not mixed in.
            clearList(m_lSVlist);
            clearDictionary(m_rCurEpochSV);
            clearDictionary(m_RXC_SV_Dict);

            // Each of the 26 header slots gets a new CrecStruct before setRecID and setRequired
            // touch it, so the indices 0 to 25 below must stay within this bound.
            for (uint index = 0U; index < 26U; index++)
            {
                m_hdr_rec[index] = new CrecStruct();
            }

            // The slot index is all that ties an ID to its position, so reordering these pairs
            // changes which slot holds which ID and flag.
            setRecID(m_hdr_rec[0], "DCBS2");
            setRequired(m_hdr_rec[0], true);
            setRecID(m_hdr_rec[1], "DCBS3");
            setRequired(m_hdr_rec[1], true);
            setRecID(m_hdr_rec[2], "TGDGR2");
            setRequired(m_hdr_rec[2], false);
            setRecID(m_hdr_rec[3], "TGDGR3");
            setRequired(m_hdr_rec[3], true);
            setRecID(m_hdr_rec[4], "TGDG1");
            setRequired(m_hdr_rec[4], false);
            setRecID(m_hdr_rec[5], "TGDG2");
            setRequired(m_hdr_rec[5], false);
            setRecID(m_hdr_rec[6], "TGDHPT");
            setRequired(m_hdr_rec[6], true);
            setRecID(m_hdr_rec[7], "TGDHPC");
            setRequired(m_hdr_rec[7], true);
            setRecID(m_hdr_rec[8], "TGDGI5");
            setRequired(m_hdr_rec[8], true);
            setRecID(m_hdr_rec[9], "TGDGC5");
            setRequired(m_hdr_rec[9], true);
            setRecID(m_hdr_rec[10], "DCBXY2");
            setRequired(m_hdr_rec[10], true);
            setRecID(m_hdr_rec[11], "DCBXP2");
            setRequired(m_hdr_rec[11], false);
            setRecID(m_hdr_rec[12], "#PCVersion");
            setRequired(m_hdr_rec[12], true);
            setRecID(m_hdr_rec[13], "#MeasType");
            setRequired(m_hdr_rec[13], true);
            setRecID(m_hdr_rec[14], "#Cycles");
            setRequired(m_hdr_rec[14], false);
            setRecID(m_hdr_rec[15], "#Epochs");
            setRequired(m_hdr_rec[15], false);
            setRecID(m_hdr_rec[16], "#SVCount");
            setRequired(m_hdr_rec[16], true);
            setRecID(m_hdr_rec[17], "#EpochRecLen");
            setRequired(m_hdr_rec[17], false);
            setRecID(m_hdr_rec[18], "#EpochData");
            setRequired(m_hdr_rec[18], false);
            setRecID(m_hdr_rec[19], "#PRNData");
            setRequired(m_hdr_rec[19], true);
            setRecID(m_hdr_rec[20], "#EpochStart");
            setRequired(m_hdr_rec[20], true);
            setRecID(m_hdr_rec[21], "#EpochEnd");
            setRequired(m_hdr_rec[21], false);
            setRecID(m_hdr_rec[22], "#StartTime");
            setRequired(m_hdr_rec[22], false);
            setRecID(m_hdr_rec[23], "#EndTime");
            setRequired(m_hdr_rec[23], false);
            setRecID(m_hdr_rec[24], "#HeaderLen");
            setRequired(m_hdr_rec[24], true);
            setRecID(m_hdr_rec[25], "#Flag");
            setRequired(m_hdr_rec[25], true);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            // ver210 gives 2.1 and ver302 gives 3.02; any other version type falls back to 2.11.
            if (getOutFileVersion(conversionInfo) == CfileConversionInfo.verTypeT.ver210)
            {
                m_formatVersion = 2.1f;
            }
            else if (getOutFileVersion(conversionInfo) == CfileConversionInfo.verTypeT.ver302)
            {
                m_formatVersion = 3.02f;
            }
            else
            {
                m_formatVersion = 2.11f;
            }

            m_marker_name = (string)getMarkerName(conversionInfo);
            // When truncation is enabled, the name is passed through truncateText with a limit of
            // 4.
            if (getTruncateMarkerNames(conversionInfo))
            {
                m_marker_name = truncateText(m_marker_name, 4);
            }

            m_markerNumber = (string)getMarkerNumber(conversionInfo);
            // Marker type is kept only for version 3.02 or later; with 2.1 or 2.11 chosen above it
            // becomes an empty string, so this test relies on m_formatVersion being set first.
            if (!(m_formatVersion < 3.02f))
            {
                m_mark_type = getMarkerType(conversionInfo).ToString();
            }
            else
            {
                m_mark_type = "";
            }

            m_observer = (string)getObserver(conversionInfo);
            m_agency = (string)getAgency(conversionInfo);
            m_receiverNumber = (string)getRcvrSerialNumber(conversionInfo);

            // A display name with any length wins; an empty one falls back to the plain receiver
            // type.
            if (textLength(getRcvrDisplayName(conversionInfo)) <= 0)
            {
                m_receiverType = (string)getRcvrType(conversionInfo);
            }
            else
            {
                m_receiverType = (string)getRcvrDisplayName(conversionInfo);
            }

            m_receiverVersion = (string)getRcvrVersion(conversionInfo);
            m_antennaNumber = (string)getAntSerialNumber(conversionInfo);
            m_approxX = getMarkerApproxX(conversionInfo);
            m_approxY = getMarkerApproxY(conversionInfo);
            m_approxZ = getMarkerApproxZ(conversionInfo);
            // Only the height offset comes from the conversion info; east and north are reset to
            // zero on every call.
            m_antennaDeltaH = getAntOffset(conversionInfo);
            m_antennaDeltaE = 0.0;
            m_antennaDeltaN = 0.0;
            m_SUVEchoSOH = getLogDoppler(conversionInfo);
            m_logSNR = getLogSNR(conversionInfo);
            m_writeLeapSeconds = getLogClockOffset(conversionInfo);
            m_logContinuousClock = getLogContinuousClock(conversionInfo);
            // The receiver clock offset flag is reset to 0 regardless of the conversion settings.
            m_rcvClockOffsApplied = (ushort)0;
            m_logOnlyGPS = getLogOnlyGPS(conversionInfo);
            m_programRunBy = (string)getRunBy(conversionInfo);
            // These three calls come after every assignment above, so anything they read from
            // these fields sees the newly loaded values.
            refSVlist();
            updateSnrTypes();
            sortObsTypes();
        }
    }
}
