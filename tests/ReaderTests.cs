/*
 * Each test builds receiver input files in memory and writes them into a fresh temporary folder.
 * DAT records are written by the record classes themselves, and tcom packets are assembled by hand
 * with big-endian fields and a checksum. Each reader is then driven through performScan and the
 * readRecord loop. CheckDatScanAndRecords holds the expectations shared by the .dat, .t00 and .t01
 * readers, and ReadAll gives the records that loop returns. Further tests cover damaged records,
 * week rollover, occupations built from motion records, and date and GLONASS time conversions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using brimeto.datetime;
using brimeto.file;
using brimeto.rinex;

namespace tests
{
    /// <summary>
    /// The receiver file readers, each driven as the program drives it: performScan, then the
    /// readRecord loop of the conversion. The input files are made here.
    /// </summary>
    [TestFixture]
    public class ReaderTests
    {
        /// <summary>
        /// The GPS week of every record built here: with 345600 s of week it gives 00:00 on the day
        /// that DateTimeConversions and the epoch lines expect.
        /// </summary>
        const ushort Week = 2200;
        /// <summary>
        /// Sensor text shared by the DAT sensor record and the tcom met packet;
        /// CheckDatScanAndRecords expects it scaled, e.g. pressure 1013.2 as 10132 and tilt
        /// temperature 23.45 as 2345.0.
        /// </summary>
        const string MetText = "MET,345602,1013.2,21.5,18.0,65.5,0;TILT,345602,0.5,-0.25,23.45";
        // 45 N, 7.5 E, 250 m on the WGS-84 ellipsoid, rounded to 0.1 mm as the scan rounds.
        const double X = 4479117.527, Y = 589687.0094, Z = 4487525.1856;

        /// <summary>
        /// Folder of the running test, made new by MakeFolder before each test and removed with its
        /// contents by RemoveFolder after it.
        /// </summary>
        string m_dir;

        [SetUp]
        public void MakeFolder()
        {
            // The "N" format gives 32 hex digits without hyphens, so each test gets its own folder
            // name.
            m_dir = Path.Combine(Path.GetTempPath(), "readers" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
        }

        [TearDown]
        public void RemoveFolder()
        {
            // The recursive delete also removes every input file the test wrote.
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void DatFileScansAndReads()
        {
            // 345602 is the time of the last records, the type 27 epoch at 345602000 ms and the
            // sensor record.
            FileInfo info = WriteFile("site.dat", DatRecords());
            using (CdatFile reader = new CdatFile(info, FileMode.Open))
            {
                CheckDatScanAndRecords(reader);
                Assert.AreEqual(345602, reader.fileStatus.stopTimeOfWeek);
            }
        }

        [Test]
        public void T00FileScansAndReadsThroughTheDecoder()
        {
            // The same bytes as the .dat test, so any difference in the scan facts or records
            // comes from the reader.
            FileInfo info = WriteFile("site.t00", DatRecords());
            using (Ct00File reader = new Ct00File(info, FileMode.Open))
            {
                CheckDatScanAndRecords(reader);
            }
        }

        [Test]
        public void T01FileScansAndReadsThroughTheDecoder()
        {
            FileInfo info = WriteFile("site.t01", DatRecords());
            using (Ct01File reader = new Ct01File(info, FileMode.Open))
            {
                CheckDatScanAndRecords(reader);
            }
        }

        [Test]
        public void TcomFileScansAndHandsOnTypedRecords()
        {
            FileInfo info = WriteFile("site.r17", TcomPackets());
            using (CtcomFile reader = new CtcomFile(info, FileMode.Open))
            {
                reader.performScan();
                CfileStatus status = reader.fileStatus;
                Assert.AreEqual(Week, status.currentWeek);
                // The ephemeris collection time and the position packet's 345600000 ms both give
                // 345600; the measurement start comes from the raw epoch at 345601000 ms.
                Assert.AreEqual(345600, status.startTimeOfWeek);
                Assert.AreEqual(345601, status.measStartTimeOfWeek);
                // Position57_1 gives 0.25 and 7.5/180 semicircles, i.e. 45 and 7.5 degrees, and
                // 250 m, which the scan turns into these Earth-centred coordinates.
                Assert.AreEqual(new[] { X, Y, Z }, new[] { status.stnX, status.stnY, status.stnZ });
                Assert.IsTrue(status.haveGPS);
                Assert.IsTrue(status.haveMetData);
                CfileStatus.CsvStatus sv = status.svSummary.Values.Single();
                Assert.AreEqual(svTypeT.GPS, sv.type);
                Assert.AreEqual(5, sv.id);
                Assert.AreEqual(1UL, sv.obsCount[new CobsType(obsTypeV3.C, obsBandV3.B1, obsAttributeV3.C)]);

                List<CdatRecord> records = ReadAll(reader);
                // One record per packet, in packet order: ephemeris 21, position 11, raw 17, met
                // 16, and 29 from the position record with no solution.
                CollectionAssert.AreEqual(new byte[] { 21, 11, 17, 16, 29 }, records.Select(r => r.header.recordType));
                Assert.AreEqual(Week, ((CdatType17)records[2]).gpsWeek);
                // ReadAll builds each copied header with len2 as the subtype, so for this type 16
                // record len2 holds 254.
                Assert.AreEqual(254, records[3].header.len2);
                Assert.AreEqual(10132, ((CdatType16_254)records[3]).pressure);
                // 345 and satellite 5 are the values Position57_7 writes into its RTK and
                // satellite blocks.
                Assert.AreEqual(345u, ((CdatType29)records[4]).nStaticEpochs);
                Assert.AreEqual(new byte[] { 5 }, ((CdatType29)records[4]).svID);
            }
        }

        [Test]
        public void Rt27FileScansAndConvertsThroughTheConverter()
        {
            // The blocks of the first epoch carry a second flag byte that adds 33554431 m to the
            // range; those of the later epochs have none.
            FileInfo info = WriteFile("site.r27", Join(Packet(0x57, Obs57_6(345601000, 128 | 1 | 2 | 4 | 32, 2)),
                Packet(0x57, Obs57_6(345602000)), Packet(0x57, Obs57_6(345603000))));
            CfileStatus status;
            string[] obs = ConversionTests.convertAs(info.FullName, CfileConversionInfo.fileTypeT.rt27File, out status);
            // three epochs of two satellites, counted under one key: the key's format is a hidden string
            Assert.AreEqual(6UL, status.svSummary.Values.Single().obsCount[new CobsType(obsTypeV3.L, obsBandV3.B1, obsAttributeV3.C)]);
            Assert.AreEqual(345601, status.measStartTimeOfWeek);
            Assert.AreEqual(345603, status.measStopTimeOfWeek);
            // The body starts after the header line ending in "#Flag"; 9 lines are three epochs of
            // one epoch line and two satellite lines each.
            string[] body = obs.SkipWhile(l => !l.EndsWith("#Flag")).Skip(1).ToArray();
            Assert.AreEqual(9, body.Length, string.Join("\n", obs));
            // Skip(6) keeps the third epoch at 345603 s, with no second flag byte, so the range is
            // just 21000000.5; the phase 110356789.25 appears negated, the SNR 452 as 45.2 and the
            // Doppler as -1234.5.
            Assert.AreEqual(new[] { "> 2022 03 10 00 00  3.0000000  0  2",
                                    "G05  21000000.500 6     -1234.500 6-110356789.250 6        45.200",
                                    "G12  22000000.500 6     -1234.500 6-110356789.250 6        45.200" }, body.Skip(6).ToArray());
        }

        [Test]
        public void DamagedRecordIsSkippedAndReadingGoesOn()
        {
            // A type 17 header whose length (8192 bytes) is past what a record may hold, and a type
            // 19 header whose length (0) is shorter than the header.
            byte[] badLength = { 0x74, 0x00, 0x20, 0x11, 0x74, 0x00, 0x05, 0x13 };
            // Two damaged headers sit between two good records; reading must drop the damaged ones
            // and still return the type 21 record behind them.
            byte[] dat = Join(DatRecord(Time19(345600)), badLength, DatRecord(Ephemeris21()));
            FileInfo datInfo = WriteFile("bad.dat", dat);
            using (CdatFile reader = new CdatFile(datInfo, FileMode.Open))
            {
                CollectionAssert.AreEqual(new byte[] { 19, 21 }, ReadAll(reader).Select(r => r.header.recordType));
            }
            FileInfo t00Info = WriteFile("bad.t00", dat);
            using (Ct00File reader = new Ct00File(t00Info, FileMode.Open))
            {
                CollectionAssert.AreEqual(new byte[] { 19, 21 }, ReadAll(reader).Select(r => r.header.recordType));
            }

            byte[] badChecksum = Packet(0x57, Raw57_0());
            // The byte before the end marker 3 is the checksum; raising it by one breaks the sum,
            // so only the ephemeris and met packets come through.
            badChecksum[badChecksum.Length - 2]++;
            FileInfo tcomInfo = WriteFile("bad.r17", Join(Packet(0x55, Ephemeris55_1()), badChecksum, Packet(0x57, Met57_3())));
            using (CtcomFile reader = new CtcomFile(tcomInfo, FileMode.Open))
            {
                // Records of type 0 are left out of the comparison, so only 21 and 16 must appear,
                // in that order.
                CollectionAssert.AreEqual(new byte[] { 21, 16 }, ReadAll(reader).Select(r => r.header.recordType).Where(t => t != 0));
            }
        }

        [Test]
        public void WeekRollover()
        {
            CfileStatus status = new CfileStatus();
            // A time near the end of the week against one near its start moves the week by one,
            // forward or back by the order of the two times; 1000 against 2000 keeps it, and week
            // 0 gives -1.
            Assert.AreEqual(Week + 1, status.processWeek(604790, Week, 5));
            Assert.AreEqual(Week - 1, status.processWeek(5, Week, 604790));
            Assert.AreEqual(Week, status.processWeek(1000, Week, 2000));
            Assert.AreEqual(-1, status.processWeek(1000, 0, 2000));

            // A week below 768 is a 10-bit week that rolled over once.
            status.updateTime(100, 152);
            // 152 is below 768, so 1024 is added: 152 + 1024 = 1176 for both the current and the
            // start week.
            Assert.AreEqual(1176, status.currentWeek);
            Assert.AreEqual(1176, status.startWeek);
            status.updateTime(50, 152);
            // The earlier time 50 leaves the current time of week at 100.
            Assert.AreEqual(100, status.currentTimeOfWeek);
        }

        [Test]
        public void OccupationsFollowTheMotionRecords()
        {
            CdatType16_29 station = Station16_29();
            CdatType16_43 height = new CdatType16_43();
            height.header = new CdatHeader(datType.t16, 43);
            height.antennaHeight = "1.5";
            height.heightCode = 'S';
            // Each of the two motion records, 16/1 and 16/2, is followed by a type 17 epoch; the
            // scan must yield a static and then a roving occupation.
            byte[] file = Join(DatRecord(Time19(345600)), DatRecord(station), DatRecord(height),
                DatRecord(new CdatType16_1()), DatRecord(Obs17(345601000)),
                DatRecord(new CdatType16_2()), DatRecord(Obs17(345602000)));
            using (CdatFile reader = new CdatFile(WriteFile("occ.dat", file), FileMode.Open))
            {
                reader.performScan();
                CfileStatus status = reader.fileStatus;
                CollectionAssert.AreEqual(new[] { motionStateT.motionStatic, motionStateT.motionRoving },
                    status.occupationList.Select(o => o.motionState));
                Coccupation site = status.occupationList[0];
                Assert.AreEqual("PILLAR 7", site.markerName);
                Assert.AreEqual('S', site.antennaHtCode);
                Assert.AreEqual(X, site.approxX);
                // The station facts come from the static occupation.
                Assert.AreEqual("PILLAR 7", status.stnName);
                Assert.AreEqual(1.5, status.antHeight);
                Assert.AreEqual('S', status.heightCode);
            }
        }

        [Test]
        public void DateTimeConversions()
        {
            // 345600 + 3723.5 s is 01:02:03.5 on the week's fifth day.
            CdateTime time = new CdateTime(new GPSTime(Week, 345600 + 3723.5));
            YMDHMS ymd = time.getYMDHMS();
            Assert.AreEqual(new[] { 2022, 3, 10, 1, 2 }, new[] { ymd.year, ymd.month, ymd.day, ymd.hour, ymd.min });
            Assert.AreEqual(3.5, ymd.sec, 1e-6);

            GPSTime back = new CdateTime(new YMDHMS(2022, 3, 10, 1, 2, 3.5)).getGPSTime();
            Assert.AreEqual(Week, back.gpsWeek);
            Assert.AreEqual(349323.5, back.secondsOfWeek, 1e-6);

            // GLONASS days count from the start of the four-year period, on a day 3 h ahead.
            GLONASSTime glonass = time.getGLONASSTime();
            Assert.AreEqual(800, glonass.dayNumber);
            // Three hours ahead of 01:02:03.5 is 04:02:03.5, i.e. 4 × 3600 + 123.5 = 14523.5 s of
            // day.
            Assert.AreEqual(14523.5, glonass.secondsOfDay, 1e-6);
            // Converting the GLONASS time back, with the GPS week given alongside, must land on
            // the same instant.
            Assert.AreEqual(0.0, time - new CdateTime(glonass, new GPSTime(Week, 0)), 1e-9);

            // Week 2561 and day number 0 are rejected by the constructors.
            Assert.Throws<ArgumentOutOfRangeException>(() => new CdateTime(new GPSTime(2561, 0)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new CdateTime(new GLONASSTime { dayNumber = 0 }));
        }

        /// <summary>
        /// The facts the scan of the DAT records gives, and the records that the conversion loop
        /// then reads; the same for every reader of DAT records.
        /// </summary>
        static void CheckDatScanAndRecords(CbrimetoFile reader)
        {
            // The scan runs first and fills fileStatus; the readRecord loop in ReadAll then reads
            // the records.
            reader.performScan();
            CfileStatus status = reader.fileStatus;
            Assert.AreEqual(Week, status.currentWeek);
            Assert.AreEqual(Week, status.startWeek);
            Assert.AreEqual(345600, status.startTimeOfWeek);
            Assert.AreEqual(345601, status.measStartTimeOfWeek);
            Assert.AreEqual(345602, status.measStopTimeOfWeek);
            Assert.AreEqual(new[] { X, Y, Z }, new[] { status.stnX, status.stnY, status.stnZ });
            Assert.AreEqual("PILLAR 7", status.stnName);
            Assert.IsTrue(status.haveGPS);
            Assert.IsTrue(status.haveMetData);
            Assert.IsTrue(status.haveTiltData);
            CfileStatus.CsvStatus sv = status.svSummary.Values.Single();
            Assert.AreEqual(svTypeT.GPS, sv.type);
            Assert.AreEqual(5, sv.id);
            // One L1 code from the type 17 epoch and one from the type 27 epoch.
            Assert.AreEqual(2UL, sv.obsCount[new CobsType(obsTypeV3.C, obsBandV3.B1, obsAttributeV3.C)]);
            Assert.AreEqual(345602, sv.stopTime);

            List<CdatRecord> records = ReadAll(reader);
            // The records come in file order: time 19, ephemeris 21, station 16/29, epochs 17 and
            // 27, then sensor 16/254.
            CollectionAssert.AreEqual(new byte[] { 19, 21, 16, 17, 27, 16 }, records.Select(r => r.header.recordType));
            Assert.AreEqual(Week, ((CdatType17)records[3]).gpsWeek);
            Assert.AreEqual(5, ((CdatType27)records[4]).meas[0].header.svID);
            Assert.AreEqual(1, ((CdatType27)records[4]).meas[0].header.antennaNumber);
            CdatType16_254 sensor = (CdatType16_254)records[5];
            // The MET values scaled by ten: 1013.2, 21.5, 18.0 and 65.5 become 10132, 2150, 1800
            // and 655.
            Assert.AreEqual(new[] { 10132, 2150, 1800, 655 }, new int[] { sensor.pressure, sensor.tempDryBulb, sensor.tempWetBulb, sensor.humidity });
            Assert.AreEqual(345602.0, sensor.timeOfWeek);
            Assert.AreEqual(new[] { 0.5, -0.25, 2345.0 }, new[] { sensor.tiltNorth, sensor.tiltEast, sensor.tiltTemp });
        }

        /// <summary>
        /// The readRecord loop of the conversion, keeping the header facts of each record because
        /// a reader may reuse the header object.
        /// </summary>
        static List<CdatRecord> ReadAll(CbrimetoFile reader)
        {
            List<CdatRecord> records = new List<CdatRecord>();
            // Only a starting object; readRecord replaces it through the ref parameter with the
            // record it reads.
            CdatRecord rec = new CdatUnknown();
            while (reader.readRecord(ref rec))
            {
                // The copy keeps only the record type and the len2 byte, which is taken as the
                // subtype.
                CdatHeader header = new CdatHeader((datType)rec.header.recordType, rec.header.len2);
                rec.header = header;
                records.Add(rec);
            }
            return records;
        }

        FileInfo WriteFile(string name, byte[] bytes)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllBytes(path, bytes);
            return new FileInfo(path);
        }

        static byte[] Join(params byte[][] parts)
        {
            // The parts are concatenated in argument order.
            return parts.SelectMany(p => p).ToArray();
        }

        // ---- DAT records, written by the record classes where they can write themselves ----

        static byte[] DatRecords()
        {
            CdatType16_254 met = new CdatType16_254();
            met.met3Message = MetText;
            return Join(DatRecord(Time19(345600)), DatRecord(Ephemeris21()), DatRecord(Station16_29()),
                DatRecord(Obs17(345601000)), Obs27(345602000), DatRecord(met));
        }

        static byte[] DatRecord(CdatRecord record)
        {
            // Header plus body size: len1 takes the low byte, and only type 17 gets the high byte
            // in len2; e.g. a 300-byte type 17 record gives len1 44 and len2 1. Other types keep
            // their subtype in len2.
            int total = record.header.bufferedSize() + record.bufferedSize();
            record.header.len1 = (byte)total;
            if (record.header.recordType == 17)
            {
                record.header.len2 = (byte)(total >> 8);
            }
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            record.header.writeToStream(writer);
            record.writeToStream(writer);
            return stream.ToArray();
        }

        static CdatType19_5 Time19(double timeOfWeek)
        {
            CdatType19_5 time = new CdatType19_5();
            time.gpsWeek = Week;
            time.gpsTimeOfWeek = timeOfWeek;
            return time;
        }

        static CdatType21 Ephemeris21()
        {
            CdatType21 ephemeris = new CdatType21();
            ephemeris.prn = 5;
            ephemeris.week = (short)Week;
            ephemeris.towCollect = 345600;
            return ephemeris;
        }

        static CdatType16_29 Station16_29()
        {
            // The text fields can be set only once the record holds them.
            CdatType16_29 station = new CdatType16_29();
            station.header = new CdatHeader(datType.t16, 29);
            // Reading a zero-filled buffer of the record's own size sets every field to zero,
            // after which the text fields below can be set.
            station.readFromStream(new BinaryReader(new MemoryStream(new byte[station.bufferedSize()])));
            station.stationName = "PILLAR 7";
            station.stationID = "P007";
            station.latitude = "45.0";
            station.longitude = "7.5";
            station.height = "250.0";
            return station;
        }

        static CdatType17 Obs17(double tmeasMs)
        {
            CdatType17 obs = new CdatType17();
            obs.tmeasRCVR = tmeasMs;
            obs.nMeasurementSets = 1;
            // svMeas must be sized before its first entry is filled.
            obs.svMeasResize(1);
            obs.svMeas[0].prn = 5;
            obs.svMeas[0].flags1 = 64;
            obs.svMeas[0].elevationDeg = 30;
            obs.svMeas[0].snCountsL1 = 45.0;
            obs.svMeas[0].pseudorange = 2.2e7;
            return obs;
        }

        /// <summary>
        /// A type 27 epoch with one GPS satellite, on antenna 1, and one L1 block that carries a
        /// second flag byte.
        /// </summary>
        static byte[] Obs27(double tmeasMs)
        {
            CdatType27 record = new CdatType27();
            record.epochHeader.week = Week;
            record.epochHeader.tmeasRCVR = tmeasMs;
            record.epochHeader.nSVs = 1;
            CdatType27.measT meas = new CdatType27.measT();
            // The satellite header block is 10 bytes long; the elevation and azimuth are stored as
            // 3000 and 12000.
            meas.header.blockLength = 10; meas.header.svID = 5; meas.header.antennaNumber = 1;
            meas.header.svChannel = 1; meas.header.nBlocks = 1; meas.header.elevation = 3000; meas.header.azimuth = 12000;
            CdatType27.measBlockT block = new CdatType27.measBlockT();
            // Block length 28 includes the second flag byte that flag bit 128 announces.
            block.blockLength = 28; block.snr = 450; block.range = 2.2e7; block.phase = 1.1e8;
            block.flags = 128 | 1 | 2 | 4 | 32;
            meas.data = new[] { block };
            record.meas = new[] { meas };
            return DatRecord(record);
        }

        // ---- tcom packets: big-endian fields, checksum over status, type, length and data ----

        static byte[] Packet(byte type, byte[] data)
        {
            // The status byte is 0 and adds nothing, so the sum covers the type, the length and
            // the data, wrapping mod 256 in the byte. E.g. type 0x57 with data {6, 0x11, 1, 0}
            // gives 87 + 4 + 24 = 115.
            byte sum = (byte)(type + data.Length);
            foreach (byte b in data)
            {
                sum += b;
            }
            // The frame is 2, status 0, type, one length byte, the data, the checksum, then 3;
            // data longer than 255 bytes would not fit the length byte.
            return Join(new byte[] { 2, 0, type, (byte)data.Length }, data, new byte[] { sum, 3 });
        }

        static byte[] TcomPackets()
        {
            return Join(Packet(0x55, Ephemeris55_1()), Packet(0x57, Position57_1()), Packet(0x57, Raw57_0()),
                Packet(0x57, Met57_3()), Packet(0x57, Position57_7()));
        }

        /// <summary>
        /// BitConverter gives the machine's byte order, little-endian on the usual platforms;
        /// reversing it gives the big-endian order of the tcom fields.
        /// </summary>
        static byte[] BE(double value) { return Reverse(BitConverter.GetBytes(value)); }
        static byte[] BE(uint value) { return Reverse(BitConverter.GetBytes(value)); }
        static byte[] BE(ushort value) { return Reverse(BitConverter.GetBytes(value)); }
        static byte[] BE(short value) { return Reverse(BitConverter.GetBytes(value)); }

        static byte[] Reverse(byte[] bytes)
        {
            Array.Reverse(bytes);
            return bytes;
        }

        static byte[] Ephemeris55_1()
        {
            // subtype, prn, week, iodc, reserved, iode, towCollect, toc, toe, 19 doubles, flags
            return Join(new byte[] { 1, 5 }, BE(Week), BE((ushort)0), new byte[] { 0, 0 }, BE(345600u),
                BE(0u), BE(0u), new byte[19 * 8], BE(0u));
        }

        /// <summary>
        /// The common part of a raw data packet: subtype, page 1 of 1, reply number, flags.
        /// </summary>
        static byte[] Raw(byte subtype)
        {
            return new byte[] { subtype, 0x11, 1, 0 };
        }

        static byte[] Position57_1()
        {
            // Latitude and longitude in semicircles, then height, clock, frequency, PDOP, rates.
            return Join(Raw(1), BE(0.25), BE(7.5 / 180.0), BE(250.0), new byte[6 * 8], BE(345600000u), new byte[] { 0, 0 });
        }

        /// <summary>
        /// A position record (0x57/7) with no solution: header block, a zero position block, an
        /// RTK block that carries only the static epoch count (345), and satellite 5.
        /// </summary>
        static byte[] Position57_7()
        {
            return Join(Raw(7), new byte[] { 14 }, BE(Week), BE(345602000u), new byte[] { 0, 1, 1, 0, 0, 0, 3, 0, 52 },
                new byte[52], new byte[] { 4, 0, 0, 0, 4 }, BE(345u), new byte[] { 4, 5, 0, 0 });
        }

        static byte[] Raw57_0()
        {
            // A single satellite, prn 5, with the L1 values the tcom test counts as one L1 code.
            return Join(Raw(0), BE(345601000.0), BE(0.0), new byte[] { 1 },
                new byte[] { 5, 64, 0, 0 }, BE((short)30), BE((ushort)120), BE(45.0), BE(2.2e7), new byte[3 * 8]);
        }

        /// <summary>
        /// A raw observation epoch (0x57/6) with GPS 5 and 12, one L1 block each: epoch header
        /// (length, week, time in ms, clock offset, satellites, flags), then per satellite its
        /// header (length, prn, type, channel, blocks, elevation, azimuth / 2, flags) and block
        /// (length, type, track, SNR * 10, range * 2^7, phase * 2^15, slips, flag bytes, Doppler * 2^8).
        /// </summary>
        static byte[] Obs57_6(uint towMs, params byte[] flags)
        {
            byte[] epoch = Join(Raw(6), new byte[] { 12 }, BE(Week), BE(towMs), new byte[] { 0, 0, 0, 2, 0 });
            if (flags.Length == 0)
            {
                // Without a flag argument each block gets one flag byte without bit 128, so no
                // second flag byte follows.
                flags = new byte[] { 1 | 2 | 4 | 32 };
            }
            return Join(epoch, Sv57_6(5, 21000000.5, flags), Sv57_6(12, 22000000.5, flags));
        }

        static byte[] Sv57_6(byte prn, double range, byte[] flags)
        {
            // 110356789.25 × 2^15 is taken as a 64-bit integer; its low six bytes, reversed, form
            // the big-endian 48-bit phase field.
            byte[] phase = BitConverter.GetBytes((long)(110356789.25 * 32768)).Take(6).Reverse().ToArray();
            // -1234.5 × 256 = -316032; its low three bytes in two's complement, reversed, form the
            // 24-bit Doppler field.
            byte[] doppler = BitConverter.GetBytes((int)(-1234.5 * 256)).Take(3).Reverse().ToArray();
            // 452 is the SNR × 10 read back as 45.2, and 21000000.5 × 128 = 2688000064 still fits
            // the uint range field.
            return Join(new byte[] { 8, prn, 0, 1, 1, 30, 60, 0, 20, 0, 0 }, BE((ushort)452), BE((uint)(range * 128)),
                phase, new byte[] { 0 }, flags, doppler);
        }

        static byte[] Met57_3()
        {
            // The time of 345602000 ms, then the sensor text in ASCII ended by a zero byte.
            return Join(Raw(3), BE(345602000u), System.Text.Encoding.ASCII.GetBytes(MetText), new byte[] { 0 });
        }
    }
}
