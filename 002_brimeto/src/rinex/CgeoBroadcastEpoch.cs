/*
 * Holds one broadcast message epoch: its time, a 36-byte message buffer with its used length, a
 * signal type, a receiver index and a transmitter system id. Each loadData overload takes a
 * decoded record and stamps the epoch time and PRN. It copies 28 raw bytes behind a lead byte
 * picked from the seconds of week, then appends a 24-bit CRC computed bit by bit through
 * calc24bitCRC. ToString prints the header fields and the message bytes in hex, so its output
 * reflects loaded data once a loadData call has filled the fields.
 */
using System;
using System.Globalization;
using brimeto.datetime;
using brimeto.@file;

namespace brimeto.rinex
{
    public class CgeoBroadcastEpoch
    {
        private static CdateTime minEpochTime;
        private static CdateTime maxEpochTime;
        /// <summary>
        /// Default-constructed format provider for ToString, independent of the thread culture, so
        /// seconds print with a '.' decimal point.
        /// </summary>
        private static NumberFormatInfo numberFormat = new NumberFormatInfo();

        private int _svPrn;

        /// <summary>
        /// Starts with an invalid time, a zeroed 36-byte buffer, signal L1, PRN 999 and system id
        /// GPS_WAAS until a loadData call overwrites them.
        /// </summary>
        public CgeoBroadcastEpoch()
        {
            _epochTime = CdateTime.invalidTime;
            message = new byte[36];
            for (int i = 0; i < 36; i++)
                message[i] = 0;
            obsSigType = obsSigTypeT.L1;
            _svPrn = 999;
            txSystemId = "GPS_WAAS";
        }

        public CdateTime epochTime
        {
            get
            {
                return _epochTime;
            }
            set
            {
                // Times outside the inclusive minEpochTime to maxEpochTime range are replaced by
                // CdateTime.invalidTime instead of raising an error.
                if (value >= minEpochTime && value <= maxEpochTime)
                    _epochTime = value;
                else
                    _epochTime = CdateTime.invalidTime;
            }
        }

        private CdateTime _epochTime;

        public byte[] message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        private byte[] _message;

        public uint msgLength
        {
            get
            {
                return _msgLength;
            }
            set
            {
                _msgLength = value;
            }
        }

        private uint _msgLength;

        public obsSigTypeT obsSigType
        {
            get
            {
                return _obsSigType;
            }
            set
            {
                _obsSigType = value;
            }
        }

        private obsSigTypeT _obsSigType;

        public uint receiverIndex
        {
            get
            {
                return _receiverIndex;
            }
            set
            {
                _receiverIndex = value;
            }
        }

        private uint _receiverIndex;

        public string txSystemId
        {
            get
            {
                return _txSystemId;
            }
            set
            {
                _txSystemId = value;
            }
        }

        private string _txSystemId;

        /// <summary>
        /// Advances a bit-serial 24-bit CRC register by one input bit. It shifts left, puts any
        /// nonzero bit into bit 0, and XORs the fixed polynomial value when bit 24 (16777216) comes
        /// up, then masks back to 24 bits. Callers feed bits most significant first, starting from
        /// 0.
        /// </summary>
        public static ulong calc24bitCRC(ulong crc, byte bit)
        {
            crc <<= 1;
            if (bit != 0)
                crc |= 1;
            if ((crc & 16777216) != 0)
                crc = crc ^ 8801531;
            crc &= 0xFFFFFF;

            return (crc);
        }

        /// <summary>
        /// Fills the epoch from a 25_0 record with no range checks on week or seconds, fixes the
        /// signal type at L1, and returns true.
        /// </summary>
        public Boolean loadData(CdatType25_0 dat)
        {
            GPSTime gpstime = new GPSTime();
            gpstime.gpsWeek = dat.gpsWeek;
            gpstime.secondsOfWeek = dat.gpsTimeOfWeek;
            // setTime is called on the object returned by the epochTime getter, so the range check
            // in the epochTime setter is not applied here.
            epochTime.setTime(gpstime);

            _svPrn = dat.waasSVprn;
            obsSigType = obsSigTypeT.L1;
            receiverIndex = 0;
            txSystemId = "GPS_WAAS";
            msgLength = 28;

            // Clearing first matters because the CRC bits are ORed in later. rawWAASMessage must
            // hold at least 28 bytes and message at least 32.
            Array.Clear(message, 0, message.Length);
            for (int i = 0; i < msgLength; i++)
            {
                // Raw bytes move up one place so that byte 0 can hold the lead byte.
                message[i + 1] = (dat.rawWAASMessage[i]);
            }

            // Example: seconds of week 100 gives 100 % 3 = 1, so byte 0 becomes 0x9a. A negative
            // remainder falls to default and leaves byte 0 at zero.
            int block = (int)(dat.gpsTimeOfWeek % 3);

            switch (block)
            {
                case 0:
                    message[0] = 0x53;
                    break;
                case 1:
                    message[0] = 0x9a;
                    break;
                case 2:
                    message[0] = 0xc6;
                    break;
                default:
                    break;
            }

            UInt64 crc = 0;
            // Walks 256 bit positions, most significant bit first. Positions 0–225 (lead byte plus
            // the first 218 raw bits) feed the CRC, and 226–249 feed 24 zeros so the register ends
            // up holding the remainder. Positions 250–255 are skipped.
            for (int byteNumber = 0; byteNumber < 32; byteNumber++)
            {
                byte testBit = 128;
                for (int bitPos = 0; bitPos < 8; bitPos++)
                {
                    if (byteNumber * 8 + bitPos < 226)
                    {
                        crc = calc24bitCRC(crc, (byte)(message[byteNumber] & testBit));
                    }
                    else if (byteNumber * 8 + bitPos < 250)
                    {
                        crc = calc24bitCRC(crc, 0);
                    }
                    testBit >>= 1;
                }
            }

            // Shifting by 6 aligns the 24 CRC bits to bit positions 226–249. The top 6 land in the
            // low bits of byte 28, the next 16 fill bytes 29–30, and the last 2 go into the top of
            // byte 31, so msgLength ends at 32.
            crc <<= 6;
            message[msgLength] |= (byte)((crc & 0x3F000000) >> 24);
            message[msgLength + 1] |= (byte)((crc & 0xFF0000) >> 16);
            message[msgLength + 2] |= (byte)((crc & 0xFF00) >> 8);
            message[msgLength + 3] |= (byte)(crc & 0xC0);
            msgLength += 4;
            return true;
        }

        /// <summary>
        /// Packs the message the same way as the 25_0 overload. It returns false with every field
        /// unchanged if the week is outside 0–2560 or the seconds of week are outside 0–604800, and
        /// it takes the signal type from waasFlags.
        /// </summary>
        public Boolean loadData(CdatType25_2 dat)
        {
            GPSTime gpstime = new GPSTime();
            gpstime.gpsWeek = dat.gpsWeek;
            gpstime.secondsOfWeek = dat.gpsTimeOfWeek;

            if (gpstime.gpsWeek < 0)
                return false;
            if (gpstime.gpsWeek > 2560)
                return false;
            if (gpstime.secondsOfWeek < 0.0)
                return false;
            if (gpstime.secondsOfWeek > 604800.0)
                return false;

            epochTime.setTime(gpstime);

            _svPrn = dat.waasSVprn;

            // The low two flag bits pick the signal: 00 gives L1, and bit 0 set gives L5 even when
            // bit 1 is also set (0x3 gives L5). Bit 1 alone gives L1.
            if ((dat.waasFlags & 0x3) == (0x0))
            {
                obsSigType = obsSigTypeT.L1;
            }
            else if ((dat.waasFlags & 0x1) == (0x1))
            {
                obsSigType = obsSigTypeT.L5;
            }
            else if ((dat.waasFlags & 0x2) == (0x2))
            {
                obsSigType = obsSigTypeT.L1;
            }
            else
            {
                obsSigType = obsSigTypeT.L1;
            }

            receiverIndex = 0;
            txSystemId = "GPS_WAAS";
            msgLength = 28;

            Array.Clear(message, 0, message.Length);
            for (int i = 0; i < msgLength; i++)
            {
                message[i + 1] = (dat.rawWAASMessage[i]);
            }

            int block = (int)(dat.gpsTimeOfWeek % 3);

            switch (block)
            {
                case 0:
                    message[0] = 0x53;
                    break;
                case 1:
                    message[0] = 0x9a;
                    break;
                case 2:
                    message[0] = 0xc6;
                    break;
                default:
                    break;
            }

            UInt64 crc = 0;
            for (int byteNumber = 0; byteNumber < 32; byteNumber++)
            {
                byte testBit = 128;
                for (int bitPos = 0; bitPos < 8; bitPos++)
                {
                    if (byteNumber * 8 + bitPos < 226)
                    {
                        crc = calc24bitCRC(crc, (byte)(message[byteNumber] & testBit));
                    }
                    else if (byteNumber * 8 + bitPos < 250)
                    {
                        crc = calc24bitCRC(crc, 0);
                    }
                    testBit >>= 1;
                }
            }

            crc <<= 6;
            message[msgLength] |= (byte)((crc & 0x3F000000) >> 24);
            message[msgLength + 1] |= (byte)((crc & 0xFF0000) >> 16);
            message[msgLength + 2] |= (byte)((crc & 0xFF00) >> 8);
            message[msgLength + 3] |= (byte)(crc & 0xC0);
            msgLength += 4;
            return true;
        }

        /// <summary>
        /// The first line joins PRN, two-digit year since 2000 (2012 gives 12), month, day, hour,
        /// minute, seconds with seven decimals, signal type, length, receiver index and system id,
        /// with no separators.
        /// </summary>
        public override String ToString()
        {
            System.IO.StringWriter output = new System.IO.StringWriter(numberFormat);
            YMDHMS obsTime = epochTime.getYMDHMS();
            output.Write("{0}", _svPrn);

            output.Write("{0:00}", obsTime.year - 2000);

            output.Write("{0:00}", obsTime.month);

            output.Write("{0:00}", obsTime.day);

            output.Write("{0:00}", obsTime.hour);

            output.Write("{0:00}", obsTime.min);

            output.Write("{0:00.0000000}", obsTime.sec);
            output.Write("{0}", obsSigType);
            output.Write("{0}", msgLength);
            output.Write("{0}", receiverIndex);
            output.Write("{0}", txSystemId);
            output.WriteLine();
            // Prints the top six bits of byte 1 as a two-digit number, then bytes 0–17 in hex. The
            // third line, indented four spaces, holds bytes from 18 on. Each loop also stops at
            // msgLength, so 32 gives bytes 18–31.
            output.Write("{0:00}", (message[1] & 0xFC) >> 2);
            for (int k = 0; k < 18 && k < msgLength; k++)
                output.Write("{0:X2}", message[k]);
            output.WriteLine();
            output.Write("    ");
            for (int k = 18; k < 36 && k < msgLength; k++)
                output.Write("{0:X2}", message[k]);
            output.WriteLine();
            return output.ToString();
        }
    }
}
