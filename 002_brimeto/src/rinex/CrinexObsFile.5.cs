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
                esqrKQ2P1k[index] = new ConeWaveLenRec();
            }

            qMENG0WgWy3q55I5RRk(GTIDfxvPE6);
            k3d1TxWBRfMTX0B1kh5(AwcD4Gpw7L);
            s2MbS4W8EcermYCM6gT(um7rUg98WU);

            // Exactly 26 records are created, matching the indices 0 to 25 filled below; adding a
            // name means raising this bound too, or the new index will be out of range.
            for (uint index = 0U; index < 26U; index++)
            {
                o0nrpJ24He[index] = new CrecStruct();
            }

            // Each record gets a name and a boolean flag in pairs; the flag values differ per
            // entry, so keep each pair together when reordering.
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[0], "DCBS2");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[0], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[1], "DCBS3");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[1], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[2], "TGDGR2");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[2], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[3], "TGDGR3");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[3], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[4], "TGDG1");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[4], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[5], "TGDG2");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[5], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[6], "TGDHPT");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[6], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[7], "TGDHPC");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[7], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[8], "TGDGI5");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[8], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[9], "TGDGC5");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[9], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[10], "DCBXY2");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[10], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[11], "DCBXP2");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[11], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[12], "#PCVersion");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[12], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[13], "#MeasType");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[13], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[14], "#Cycles");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[14], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[15], "#Epochs");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[15], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[16], "#SVCount");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[16], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[17], "#EpochRecLen");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[17], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[18], "#EpochData");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[18], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[19], "#PRNData");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[19], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[20], "#EpochStart");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[20], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[21], "#EpochEnd");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[21], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[22], "#StartTime");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[22], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[23], "#EndTime");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[23], false);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[24], "#HeaderLen");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[24], true);
            gwwWgfW9Phm67dhCZH3(o0nrpJ24He[25], "#Flag");
            R3HBhkWABvfibrgHssb(o0nrpJ24He[25], true);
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

            aSDrepnk9q = (string)MBLdvuWNTxbrKjODtqv(conversionInfo);
            if (Q1qPVCWnMsI3IsOVfAE(conversionInfo))
            {
                ite5jGW2Psq3ul9TONJ(aSDrepnk9q, 4);
            }

            kCsrP5sb50 = (string)fiyEEcWXsiMrrw32Gwp(conversionInfo);
            // Written as "not less than" so that any version from 3.02 up takes the
            // conversion-info value; this field is left empty for every 2.x output.
            if (!(m_formatVersion < 3.02f))
            {
                gsgrmZ4EHK = GhJOx8Wm6BHItRSFPki(conversionInfo).ToString();
            }
            else
            {
                gsgrmZ4EHK = "";
            }

            JZEDWBS0aY = (string)XVNfPZWIs1BTsfQww3k(conversionInfo);
            Y9oDCKeJxE = (string)o2sV2EWxNqTQGrUALcc(conversionInfo);
            Q8IDjnBBZj = (string)oSf3GhWVAo2qFCVDeVx(conversionInfo);

            // The first source is used only when its length-like result is positive; on zero, or
            // on an empty value, the field falls back to the second getter instead.
            if (fES6XTWePmHA0ONTdUh(wW3DfuWaMAqwTuYYMxW(conversionInfo)) <= 0)
            {
                W0QDModHKO = (string)dvfIKCWOjem9mhR3wfP(conversionInfo);
            }
            else
            {
                W0QDModHKO = (string)wW3DfuWaMAqwTuYYMxW(conversionInfo);
            }

            RjTDF0Bjok = (string)NiItoQW0TGvZeJEJxxv(conversionInfo);
            OpkrqTnl2b = (string)jM6pCIWTqTsBXwONKoy(conversionInfo);
            DrcrGANhPg = GgTZ1wWJqlF70T1GomJ(conversionInfo);
            EsprllBHL1 = O9LXOcWpIOlAtcyWL99(conversionInfo);
            B4qr35m1YK = DvOb8uWLyautXgs1muZ(conversionInfo);
            oeyrO3lfBe = pXphqPWsrNIRoJgmNdI(conversionInfo);
            // These two values are always reset to zero here, whatever the conversion info holds,
            // so nothing from an earlier conversion carries over.
            ppirHlam68 = 0.0;
            AK9rdnMpTy = 0.0;
            rSDrbZNxk9 = TmQ4UqWr4mOxxAsHhqc(conversionInfo);
            TN9rNeU5WU = hhqUe6Wfi6EkxasoDEZ(conversionInfo);
            T4cr2EVI3i = RUb7KgWoipKT6jxAp18(conversionInfo);
            XBbr52dVPB = ltEU6dW1OvItSKyikZw(conversionInfo);
            // This counter always starts at zero for each load of conversion info.
            zaXDZgPr0X = (ushort)0;
            a05rRn612v = tspmELWZ4t9t0yrrRFq(conversionInfo);
            m_programRunBy = (string)LNVMIdW3GCVoVDaTjqw(conversionInfo);
            // These three calls run last, after every field above has been set from the conversion
            // info; moving them earlier would let them see stale or default values.
            UuxrswdMlL();
            jtmrAX0ULj();
            BSKrJZCUry();
        }
    }
}
