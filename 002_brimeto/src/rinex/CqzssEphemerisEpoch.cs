using System;
using brimeto.datetime;
using brimeto.@file;

namespace brimeto.rinex
{
    /// <summary>
    /// QZSS broadcast ephemeris, loaded from a type 28 subtype 5 record and written as a GPS-style
    /// navigation message record of system J.
    /// </summary>
    public class CqzssEphemerisEpoch : CgpsEphemeris
    {
        public CqzssEphemerisEpoch(float formatVersion)
            : base(formatVersion)
        {
        }

        public override bool loadRecord(CdatRecord datRecord)
        {
            if (datRecord.GetType() != typeof(CdatType28_5))
                return false;

            CdatType28_5 record = (CdatType28_5)datRecord;

            m_satelliteSystem = "J";
            // QZSS satellites 193 and up are numbered from 1 in the file
            prnID = (ushort)(record.satelliteID > 192 ? record.satelliteID - 192 : record.satelliteID);

            // time of clock, in the week the record was collected unless it lies half a week or more ahead
            GPSTime clockTime = new GPSTime();
            clockTime.secondsOfWeek = record.toc;
            clockTime.gpsWeek = record.tow - record.toc < 302400 ? record.week : record.week + 1;
            YMDHMS clockDate = new CdateTime(clockTime).getYMDHMS();
            tocYear = Convert.ToUInt16(clockDate.year);
            tocMonth = Convert.ToUInt16(clockDate.month);
            tocDay = Convert.ToUInt16(clockDate.day);
            tocHour = Convert.ToUInt16(clockDate.hour);
            tocMin = Convert.ToUInt16(clockDate.min);
            tocSec = Convert.ToUInt16(clockDate.sec);

            clockBias = record.af0;
            clockDrift = record.af1;
            clockDriftRate = record.af2;
            iode = record.iode;
            crs = record.crs;
            // angles and angle rates are held in semicircles
            deltan = record.deltan * Math.PI;
            m0 = record.msub0 * Math.PI;
            cuc = record.cuc * Math.PI;
            ecc = record.eccent;
            cus = record.cus * Math.PI;
            sqrtA = record.sqrta;
            toe = record.toe;
            toeWeek = record.tow - record.toe < 302400 ? record.week : record.week + 1;
            cic = record.cic * Math.PI;
            bigOmega = record.omegasub0 * Math.PI;
            cis = record.cis * Math.PI;
            i0 = record.isub0 * Math.PI;
            crc = record.crc;
            lilOmega = record.omega * Math.PI;
            bigOmegaDot = record.omegadot * Math.PI;
            idot = record.idot * Math.PI;
            codeOnL2 = Convert.ToDouble((record.flags >> 1) & 3);
            gpsWeek = record.week;
            pDataFlagL2 = Convert.ToDouble(record.flags & 1);
            svAccuracy = Convert.ToDouble((record.flags >> 11) & 15);
            svHealth = Convert.ToDouble((record.flags >> 4) & 63);
            tgd = record.tgd1;
            iodc = record.iodc;
            transmitTime = record.tow;
            // QZSS gives the fit interval flag itself
            fitInterval = Convert.ToDouble((record.flags >> 10) & 1);
            spare1 = 0.0;
            spare2 = 0.0;
            return true;
        }
    }
}
