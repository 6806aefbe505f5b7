using System.Runtime.CompilerServices;
using brimeto.rinex;
#pragma warning disable 1591

namespace brimeto.rinex
{
    public partial class CrinexObsFile : CrinexFile
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void jo9rS3w1Sd()
        {
            m_rinexFileType = "O";
            m_satSystem = (string)eKayD4WSNHglFbgsGOG(mbVKj0WqCk8txqDJlNS(svCode.GPS), "");

            // The bound of 32 fixes the size of the wavelength table; every slot gets a fresh
            // record, so later code can index any entry from 0 to 31 without a null check.
            for (uint index = 0U; index < 32U; index++)
            {
                CRinEX_WAVE_LEN[index] = new ConeWaveLenRec();
            }

            qMENG0WgWy3q55I5RRk(m_lSVlist);
            k3d1TxWBRfMTX0B1kh5(m_rCurEpochSV);
            s2MbS4W8EcermYCM6gT(m_RXC_SV_Dict);

            // Exactly 26 records are created, matching the indices 0 to 25 filled below; adding a
            // name means raising this bound too, or the new index will be out of range.
            for (uint index = 0U; index < 26U; index++)
            {
                m_hdr_rec[index] = new CrecStruct();
            }

            // Each record gets a name and a boolean flag in pairs; the flag values differ per
            // entry, so keep each pair together when reordering.
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[0], "DCBS2");
            R3HBhkWABvfibrgHssb(m_hdr_rec[0], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[1], "DCBS3");
            R3HBhkWABvfibrgHssb(m_hdr_rec[1], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[2], "TGDGR2");
            R3HBhkWABvfibrgHssb(m_hdr_rec[2], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[3], "TGDGR3");
            R3HBhkWABvfibrgHssb(m_hdr_rec[3], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[4], "TGDG1");
            R3HBhkWABvfibrgHssb(m_hdr_rec[4], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[5], "TGDG2");
            R3HBhkWABvfibrgHssb(m_hdr_rec[5], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[6], "TGDHPT");
            R3HBhkWABvfibrgHssb(m_hdr_rec[6], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[7], "TGDHPC");
            R3HBhkWABvfibrgHssb(m_hdr_rec[7], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[8], "TGDGI5");
            R3HBhkWABvfibrgHssb(m_hdr_rec[8], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[9], "TGDGC5");
            R3HBhkWABvfibrgHssb(m_hdr_rec[9], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[10], "DCBXY2");
            R3HBhkWABvfibrgHssb(m_hdr_rec[10], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[11], "DCBXP2");
            R3HBhkWABvfibrgHssb(m_hdr_rec[11], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[12], "#PCVersion");
            R3HBhkWABvfibrgHssb(m_hdr_rec[12], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[13], "#MeasType");
            R3HBhkWABvfibrgHssb(m_hdr_rec[13], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[14], "#Cycles");
            R3HBhkWABvfibrgHssb(m_hdr_rec[14], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[15], "#Epochs");
            R3HBhkWABvfibrgHssb(m_hdr_rec[15], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[16], "#SVCount");
            R3HBhkWABvfibrgHssb(m_hdr_rec[16], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[17], "#EpochRecLen");
            R3HBhkWABvfibrgHssb(m_hdr_rec[17], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[18], "#EpochData");
            R3HBhkWABvfibrgHssb(m_hdr_rec[18], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[19], "#PRNData");
            R3HBhkWABvfibrgHssb(m_hdr_rec[19], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[20], "#EpochStart");
            R3HBhkWABvfibrgHssb(m_hdr_rec[20], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[21], "#EpochEnd");
            R3HBhkWABvfibrgHssb(m_hdr_rec[21], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[22], "#StartTime");
            R3HBhkWABvfibrgHssb(m_hdr_rec[22], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[23], "#EndTime");
            R3HBhkWABvfibrgHssb(m_hdr_rec[23], false);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[24], "#HeaderLen");
            R3HBhkWABvfibrgHssb(m_hdr_rec[24], true);
            gwwWgfW9Phm67dhCZH3(m_hdr_rec[25], "#Flag");
            R3HBhkWABvfibrgHssb(m_hdr_rec[25], true);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void loadConversionInfo(CfileConversionInfo conversionInfo)
        {
            // Anything other than the two named version types falls through to 2.11, so an
            // unrecognised or newly added version type gets 2.11 output rather than an error.
            if (ebZIEuWFdnFbZxTUZ7F(conversionInfo) == CfileConversionInfo.verTypeT.ver210)
            {
                m_formatVersion = 2.1f;
            }
            else if (ebZIEuWFdnFbZxTUZ7F(conversionInfo) == CfileConversionInfo.verTypeT.ver302)
            {
                m_formatVersion = 3.02f;
            }
            else
            {
                m_formatVersion = 2.11f;
            }

            m_marker_name = (string)MBLdvuWNTxbrKjODtqv(conversionInfo);
            if (Q1qPVCWnMsI3IsOVfAE(conversionInfo))
            {
                m_marker_name = ite5jGW2Psq3ul9TONJ(m_marker_name, 4);
            }

            m_markerNumber = (string)fiyEEcWXsiMrrw32Gwp(conversionInfo);
            // Written as "not less than" so that any version from 3.02 up takes the
            // conversion-info value; this field is left empty for every 2.x output.
            if (!(m_formatVersion < 3.02f))
            {
                m_mark_type = GhJOx8Wm6BHItRSFPki(conversionInfo).ToString();
            }
            else
            {
                m_mark_type = "";
            }

            m_observer = (string)XVNfPZWIs1BTsfQww3k(conversionInfo);
            m_agency = (string)o2sV2EWxNqTQGrUALcc(conversionInfo);
            m_receiverNumber = (string)oSf3GhWVAo2qFCVDeVx(conversionInfo);

            // The first source is used only when its length-like result is positive; on zero, or
            // on an empty value, the field falls back to the second getter instead.
            if (fES6XTWePmHA0ONTdUh(wW3DfuWaMAqwTuYYMxW(conversionInfo)) <= 0)
            {
                m_receiverType = (string)dvfIKCWOjem9mhR3wfP(conversionInfo);
            }
            else
            {
                m_receiverType = (string)wW3DfuWaMAqwTuYYMxW(conversionInfo);
            }

            m_receiverVersion = (string)NiItoQW0TGvZeJEJxxv(conversionInfo);
            m_antennaNumber = (string)jM6pCIWTqTsBXwONKoy(conversionInfo);
            m_approxX = GgTZ1wWJqlF70T1GomJ(conversionInfo);
            m_approxY = O9LXOcWpIOlAtcyWL99(conversionInfo);
            m_approxZ = DvOb8uWLyautXgs1muZ(conversionInfo);
            m_antennaDeltaH = pXphqPWsrNIRoJgmNdI(conversionInfo);
            // These two values are always reset to zero here, whatever the conversion info holds,
            // so nothing from an earlier conversion carries over.
            m_antennaDeltaE = 0.0;
            m_antennaDeltaN = 0.0;
            m_SUVEchoSOH = TmQ4UqWr4mOxxAsHhqc(conversionInfo);
            m_logSNR = hhqUe6Wfi6EkxasoDEZ(conversionInfo);
            m_writeLeapSeconds = RUb7KgWoipKT6jxAp18(conversionInfo);
            m_logContinuousClock = ltEU6dW1OvItSKyikZw(conversionInfo);
            // This counter always starts at zero for each load of conversion info.
            m_rcvClockOffsApplied = (ushort)0;
            m_logOnlyGPS = tspmELWZ4t9t0yrrRFq(conversionInfo);
            m_programRunBy = (string)LNVMIdW3GCVoVDaTjqw(conversionInfo);
            // These three calls run last, after every field above has been set from the conversion
            // info; moving them earlier would let them see stale or default values.
            refSVlist();
            jtmrAX0ULj();
            sortObsTypes();
        }
    }
}
