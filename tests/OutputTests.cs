using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using brimeto.convertToRinex;
using brimeto.file;
using brimeto.rinex;
using static tests.DatWriter;

namespace tests
{
    /// <summary>
    /// The other outputs of a conversion: navigation files of GLONASS, Galileo, QZSS, BeiDou,
    /// IRNSS and SBAS, the SBAS broadcast, met and aux files, from a .dat file converted through
    /// Cprogram.Main; and a RINEX clock file written and read back.
    /// </summary>
    [TestFixture]
    public class OutputTests
    {
        private const ushort Week = 2300;            // 2024-02-04
        private const double Tow = 345600.0;         // Thursday 2024-02-08 00:00:00

        private string m_dir;

        /// <summary>Converts one file with every kind of record, as RINEX 2.11 into v2/ and as
        /// RINEX 3.02 into v3/</summary>
        [OneTimeSetUp]
        public void ConvertAll()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "outputs" + Guid.NewGuid().ToString("N"));
            foreach (string version in new[] { "2", "3" })
            {
                string dir = Path.Combine(m_dir, "v" + version);
                Directory.CreateDirectory(dir);
                string path = Path.Combine(dir, "site.dat");
                using (BinaryWriter w = new BinaryWriter(File.Create(path)))
                {
                    writeAll(w, "MET,345601,1013.2,21.5,18,65.5,3;TILT,345601,0.5,-0.25,23.45");
                }
                string output;
                Assert.AreEqual(0, run(out output, dir, "OutFileVersion = " + version, path), output);
            }
        }

        [OneTimeTearDown]
        public void TearDown()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>A type 27 epoch with one L1 block for each satellite, given as pairs of
        /// satellite type and number</summary>
        private static void epoch27(BinaryWriter w, double towMs, params byte[] typesAndIds)
        {
            CdatType27.epochHeaderT epoch = new CdatType27.epochHeaderT();
            epoch.week = Week;
            epoch.tmeasRCVR = towMs;
            epoch.nSVs = (byte)(typesAndIds.Length / 2);
            MemoryStream body = new MemoryStream();
            BinaryWriter b = new BinaryWriter(body);
            epoch.writeToStream(b);
            for (int i = 0; i < typesAndIds.Length; i += 2)
            {
                CdatType27.measBlockT block = new CdatType27.measBlockT();
                block.blockLength = 27;
                block.snr = 450;
                block.range = 21000000.5 + i;
                block.phase = 115000000.75;
                block.flags = 1 | 2 | 4 | 32;
                b.Write(new byte[] { 10, typesAndIds[i + 1], typesAndIds[i], 3, 1, 0x10, 0x27, 0x20, 0x4e, 0 });
                block.writeToStream(b);
            }
            write(w, body.ToArray(), datType.t27, 0);
        }

        /// <summary>The time, an epoch with a satellite of each system, the ephemerides of the
        /// systems, two SBAS messages, sensor data with the given text and a met record</summary>
        private static void writeAll(BinaryWriter w, string sensorText)
        {
            CdatType19_5 time = new CdatType19_5();
            time.gpsWeek = Week;
            time.gpsTimeOfWeek = Tow;
            write(w, time, datType.t19, 5);
            // GPS 5, SBAS 131, GLONASS 3, Galileo 11, QZSS 193, BeiDou 14, IRNSS 194
            epoch27(w, Tow * 1000, 0, 5, 1, 131, 2, 3, 3, 11, 4, 193, 7, 14, 9, 194);

            CdatType28_1 sbas = new CdatType28_1();
            sbas.subType = 1; sbas.satelliteID = 131; sbas.week = Week; sbas.toe = (uint)Tow + 60;
            sbas.IODE = 7; sbas.ura = 2; sbas.af0 = 1.5e-8; sbas.af1 = -2.5e-12;
            sbas.xPos = 24500000.5; sbas.xVel = 1.25; sbas.xAcc = 0.0005; sbas.yPos = -33000000.25; sbas.zPos = 1500.75;
            write(w, sbas, datType.t28, 1);

            CdatType28_2 glo = new CdatType28_2();
            glo.subType = 2; glo.satelliteID = 3; glo.week = Week; glo.towCollect = (uint)Tow + 60;
            glo.dayNumber = 39; glo.toe = 4; glo.tk = 3600; glo.fdmaChannel = -4; glo.aod = 2;
            glo.a0 = 1.25e-5; glo.a1 = 9.0e-13; glo.A0 = 2.5e-8;
            glo.xPos = 12345678.5; glo.xVel = 2345.25; glo.yPos = -23456789.75; glo.zPos = 5000000.0;
            write(w, glo, datType.t28, 2);

            CdatType28_4 gal = new CdatType28_4();
            gal.subType = 4; gal.satelliteID = 11; gal.week = Week; gal.tow = (int)Tow + 60;
            gal.toe = (int)Tow + 600; gal.toc = (uint)Tow + 600; gal.iodnav = 77;
            gal.af0 = 2.5e-4; gal.af1 = -1.5e-11; gal.sqrta = 5440.625; gal.eccent = 0.0002; gal.msub0 = 0.25; gal.bgd1 = 3.5e-9;
            write(w, gal, datType.t28, 4);

            // QZSS and IRNSS: clock and ephemeris an hour after the message, in the same week
            CdatType28_5 qzss = new CdatType28_5();
            qzss.subType = 5; qzss.satelliteID = 193; qzss.week = Week; qzss.tow = (uint)Tow + 60;
            qzss.toe = (uint)Tow + 3600; qzss.toc = (uint)Tow + 3600; qzss.iode = 12; qzss.iodc = 12;
            qzss.af0 = -3.25e-5; qzss.sqrta = 6493.5; qzss.eccent = 0.075;
            write(w, qzss, datType.t28, 5);

            CdatType28_11 bds = new CdatType28_11();
            bds.subType = 11; bds.satelliteID = 14; bds.week = Week; bds.tow = (uint)Tow + 60;
            bds.toe = (uint)Tow; bds.toc = (uint)Tow; bds.iode = 1; bds.iodc = 1; bds.flags = 3 << 11;
            bds.af0 = 4.5e-4; bds.sqrta = 5282.625; bds.eccent = 0.001;
            write(w, bds, datType.t28, 11);

            CdatType28_13 irnss = new CdatType28_13();
            irnss.subType = 13; irnss.satelliteID = 194; irnss.week = Week; irnss.tow = (uint)Tow + 60;
            irnss.toe = (uint)Tow + 3600; irnss.toc = (uint)Tow + 3600; irnss.iode = 3; irnss.iodc = 3; irnss.flags = 2 << 11;
            irnss.af0 = 6.5e-4; irnss.sqrta = 6493.25; irnss.eccent = 0.002; irnss.cuc = 1e-6; irnss.cus = 2e-6;
            write(w, irnss, datType.t28, 13);

            CdatType25_0 l1 = new CdatType25_0();
            l1.gpsWeek = Week; l1.gpsTimeOfWeek = (uint)Tow + 1; l1.waasSVprn = 131;
            l1.rawWAASMessage = Enumerable.Range(0, 28).Select(i => (byte)(i * 9)).ToArray();
            write(w, l1, datType.t25, 0);
            CdatType25_2 l5 = new CdatType25_2();
            l5.gpsWeek = Week; l5.gpsTimeOfWeek = (uint)Tow + 2; l5.waasSVprn = 133; l5.waasFlags = 1;
            l5.rawWAASMessage = Enumerable.Range(0, 28).Select(i => (byte)(255 - i)).ToArray();
            write(w, l5, datType.t25, 2);

            CdatType16_254 sensor = new CdatType16_254();
            sensor.met3Message = sensorText;
            write(w, sensor, datType.t16, 254);
            CdatType20_0 met = new CdatType20_0();
            met.timeOfWeek = Tow + 2; met.pressure = 10120; met.tempDryBulb = 2200; met.tempWetBulb = 1900; met.humidity = 600;
            write(w, met, datType.t20, 0);
        }

        /// <summary>Runs the program with a parameter file of one setting; returns the exit code,
        /// with what it wrote to the console</summary>
        private static int run(out string output, string dir, string setting, string input)
        {
            string parameters = Path.Combine(dir, "params.txt");
            File.WriteAllText(parameters, setting + "\n");
            TextWriter stdout = Console.Out, stderr = Console.Error;
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            Console.SetError(console);
            int rc;
            try { rc = Cprogram.Main(new[] { "@" + parameters, input }); }
            finally { Console.SetOut(stdout); Console.SetError(stderr); }
            output = console.ToString();
            return rc;
        }

        /// <summary>The header of an output file, checked for its version record, and its body</summary>
        private string[] body(string version, string name, out string[] header)
        {
            string path = Path.Combine(m_dir, "v" + version, name);
            Assert.IsTrue(File.Exists(path), name + " was not written");
            string[] file = File.ReadAllLines(path);
            int end = Array.FindIndex(file, l => l.EndsWith("END OF HEADER"));
            Assert.Greater(end, 0, string.Join("\n", file));
            header = file.Take(end + 1).ToArray();
            return file.Skip(end + 1).ToArray();
        }

        private string[] body(string version, string name)
        {
            string[] header;
            string[] lines = body(version, name, out header);
            StringAssert.EndsWith("RINEX VERSION / TYPE", header[0]);
            return lines;
        }

        [Test]
        public void GlonassNavigationFile()
        {
            string[] header;
            string[] lines = body("2", "site.4ya", out header);
            StringAssert.StartsWith("2.11     G", header[0]);
            Assert.AreEqual("18", header.Single(l => l.EndsWith("LEAP SECONDS")).Substring(0, 6).Trim());
            // reference date of the message (its 01:00 Moscow time is on the day before in UTC)
            // and the time scale correction, negated
            Assert.AreEqual("  2024     2     7   -0.250000000000D-07", header.Single(l => l.EndsWith("TIME SYSTEM CORR")).Substring(0, 40));
            // the epoch line is formatted by hidden strings; clock bias negated, frequency bias,
            // frame time (tk less three hours); position, velocity, acceleration in km and health,
            // frequency number, age
            Assert.AreEqual(4, lines.Length, string.Join("\n", lines));
            StringAssert.EndsWith("-0.125000000000D-04 0.900000000000D-12 0.792000000000D+05", lines[0]);
            StringAssert.EndsWith(" 0.123456785000D+05 0.234525000000D+01 0.000000000000D+00 0.000000000000D+00", lines[1]);
            StringAssert.EndsWith("-0.234567897500D+05 0.000000000000D+00 0.000000000000D+00-0.400000000000D+01", lines[2]);
            StringAssert.EndsWith(" 0.500000000000D+04 0.000000000000D+00 0.000000000000D+00 0.200000000000D+01", lines[3]);

            // version 3: type and system, correction with reference time and week
            body("3", "site.4ya", out header);
            StringAssert.StartsWith("3.02     N          R", header[0]);
            StringAssert.StartsWith("-0.250000000000D-07 0.000000000000D+00      0 2300", header.Single(l => l.EndsWith("TIME SYSTEM CORR")));
        }

        [Test]
        public void GalileoNavigationFile()
        {
            string[] lines = body("2", "site.yea");
            Assert.AreEqual(new[] {
                "G011 24 02 08 00 10  0.0 0.250000000000D-03-0.150000000000D-10 0.000000000000D+00",
                "    0.770000000000D+02 0.000000000000D+00 0.000000000000D+00 0.785398163397D+00",
                "    0.000000000000D+00 0.200000000000D-03 0.000000000000D+00 0.544062500000D+04",
                "    0.346200000000D+06 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00",
                "    0.000000000000D+00 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00",
                "    0.000000000000D+00 0.516000000000D+03 0.230000000000D+04 0.000000000000D+00",
                "    0.000000000000D+00 0.000000000000D+00 0.350000000000D-08 0.000000000000D+00",
                "    0.345660000000D+06 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00" }, lines);
            // version 3: the ionospheric record under its label, then the time system correction
            string[] header;
            body("3", "site.yea", out header);
            CollectionAssert.AreEqual(new[] { "ION ALPHA", "TIME SYSTEM CORR" }, header.Skip(3).Take(2).Select(l => l.Substring(60)));
            Assert.AreEqual("      0    0", header[4].Substring(34, 12));
        }

        [Test]
        public void QzssNavigationFile()
        {
            // QZSS 193 is J01; the clock an hour after the message lies in the same week
            string[] lines = body("2", "site.qza");
            Assert.AreEqual(8, lines.Length, string.Join("\n", lines));
            Assert.AreEqual(" 1 24 02 08 01 00  0.0-0.325000000000D-04 0.000000000000D+00 0.000000000000D+00", lines[0]);
            Assert.AreEqual("    0.000000000000D+00 0.750000000000D-01 0.000000000000D+00 0.649350000000D+04", lines[2]);
            // toe week, then accuracy in metres and IODC, transmission time
            Assert.AreEqual("    0.000000000000D+00 0.000000000000D+00 0.230000000000D+04 0.000000000000D+00", lines[5]);
            Assert.AreEqual("    0.240000000000D+01 0.000000000000D+00 0.000000000000D+00 0.120000000000D+02", lines[6]);
            StringAssert.StartsWith("    0.345660000000D+06", lines[7]);
            StringAssert.StartsWith("J01 2024 02 08 01 00 00-0.325000000000D-04", body("3", "site.qza")[0]);
        }

        [Test]
        public void BeiDouNavigationFile()
        {
            string[] header;
            string[] lines = body("2", "site.cpa", out header);
            // no ionospheric, UTC or leap second records without such data in the input
            Assert.AreEqual(4, header.Length, string.Join("\n", header));
            Assert.AreEqual(8, lines.Length, string.Join("\n", lines));
            // the epoch line is formatted by hidden strings; times 14 s earlier, week from 2006
            StringAssert.EndsWith(" 0.450000000000D-03 0.000000000000D+00 0.000000000000D+00", lines[0]);
            StringAssert.EndsWith(" 0.100000000000D+01 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00", lines[1]);
            StringAssert.EndsWith(" 0.000000000000D+00 0.100000000000D-02 0.000000000000D+00 0.528262500000D+04", lines[2]);
            StringAssert.EndsWith(" 0.345586000000D+06 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00", lines[3]);
            StringAssert.EndsWith(" 0.000000000000D+00 0.000000000000D+00 0.944000000000D+03 0.000000000000D+00", lines[5]);
            // URA index 3 in metres
            StringAssert.EndsWith(" 0.685000000000D+01 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00", lines[6]);
            StringAssert.EndsWith(" 0.345646000000D+06 0.100000000000D+01 0.000000000000D+00 0.000000000000D+00", lines[7]);
        }

        [Test]
        public void IrnssNavigationFile()
        {
            // IRNSS 194 is I02; the clock an hour after the message lies in the same week
            string[] lines = body("2", "site.ia");
            Assert.AreEqual(new[] {
                "02 24 02 08 01 00 00  0.650000000000D-03 0.000000000000D+00 0.000000000000D+00",
                "    0.300000000000D+01 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00",
                "    0.314159265359D-05 0.200000000000D-02 0.628318530718D-05 0.649325000000D+04",
                "    0.349200000000D+06 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00",
                "    0.000000000000D+00 0.000000000000D+00 0.000000000000D+00 0.000000000000D+00",
                "    0.000000000000D+00 0.000000000000D+00 0.230000000000D+04 0.000000000000D+00",
                "    0.485000000000D+01 0.000000000000D+00 0.000000000000D+00 0.300000000000D+01",
                "    0.345660000000D+06 0.400000000000D+01 0.000000000000D+00 0.000000000000D+00" },
                lines.Select(l => l.TrimEnd()));
            StringAssert.StartsWith("I02 2024 02 08 01 00 00  0.650000000000D-03", body("3", "site.ia")[0]);
        }

        [Test]
        public void SbasNavigationFile()
        {
            string[] header;
            string[] lines = body("2", "site.gx.Out.27ha", out header);
            // the version right-aligned in nine columns, then the type; program, run by and date
            // in 20 columns each
            StringAssert.StartsWith("     2.11           GEO", header[0]);
            StringAssert.IsMatch(@"^rinexConverter {6}.{20}\d\d-\w{3}-\d{4}", header[1]);
            // S31: clock, position, velocity and acceleration in km, health, accuracy, IODN
            Assert.AreEqual(new[] {
                "31  24   2   8   0   1  0.0 0.150000000000D-07-0.250000000000D-11 0.345660000000D+06",
                "    0.245000005000D+05 0.125000000000D-02 0.500000000000D-06 0.000000000000D+00",
                "   -0.330000002500D+05 0.000000000000D+00 0.000000000000D+00 0.200000000000D+01",
                "    0.150075000000D+01 0.000000000000D+00 0.000000000000D+00 0.700000000000D+01" }, lines);
            StringAssert.StartsWith("S31 2024   2   8   0   1   0 0.150000000000D-07", body("3", "site.gx.Out.27ha", out header)[0]);
            StringAssert.StartsWith("     3.02           N                   S", header[0]);
        }

        [Test]
        public void SbasBroadcastFile()
        {
            string[] header;
            string[] lines = body("2", "site.oaa", out header);
            StringAssert.StartsWith("     2.10", header[0]);
            // per message: satellite, time, band, length, receiver, system; the message type and
            // the frame in hex, its last 24 bits the CRC
            Assert.AreEqual(new[] {
                "131240208000001.0000000L1321GPS_WAAS",
                "009A0009121B242D363F48515A636C757E8790",
                "    99A2ABB4BDC6CFD8E1EAFBD7D500",
                "133240208000002.0000000L5321GPS_WAAS",
                "63C6FFFEFDFCFBFAF9F8F7F6F5F4F3F2F1F0EF",
                "    EEEDECEBEAE9E8E7E6E5EFCC6840" }, lines);
        }

        [Test]
        public void MetFile()
        {
            string[] header;
            string[] lines = body("2", "site.maa", out header);
            StringAssert.StartsWith("     3PR    TD    HR", header.Single(l => l.EndsWith("# / TYPES OF DATA")));
            // one line for the sensor record and one for the type 20 record, each formatted by
            // hidden strings
            Assert.AreEqual(2, lines.Length, string.Join("\n", lines));
            // the values of a line: pressure, dry temperature, humidity
            CdatType16_254 sensor = new CdatType16_254();
            sensor.met3Message = "MET,345601,1013.2,21.5,18,65.5,3";
            CmetEpoch epoch = new CmetEpoch();
            Assert.IsTrue(epoch.loadData(sensor));
            CollectionAssert.AreEqual(new[] { 1013.2, 21.5, 65.5 }, epoch.metList.Select(m => Math.Round(m.observation, 6)));
        }

        [Test]
        public void AuxFile()
        {
            // a header formatted by hidden strings, then a line for the sensor record: the tilt
            // east and north in tenths of a milliradian, the temperature
            string[] file = File.ReadAllLines(Path.Combine(m_dir, "v2", "site.xaa"));
            Assert.AreEqual("24 02 08 00 00 01 -43.63 87.27 23.45 ", file.Last());
            Assert.AreEqual(1, file.Count(l => l.StartsWith("24 ")), string.Join("\n", file));
        }

        [Test]
        public void MetFileGenerationNeverAndIfPresent()
        {
            CfileConversionInfo defaults = CrinexConverter.fileConversionDefaults;
            string[] names = { "never.dat", "present.dat" };
            string dir = Path.Combine(m_dir, "metGeneration");
            Directory.CreateDirectory(dir);
            try
            {
                // never: met and tilt data in the input, but no met or aux file
                defaults.metFileGeneration = CfileConversionInfo.metGenTypeT.doNotCreate;
                convert(dir, "never.dat", "MET,345601,1013.2,21.5,18,65.5,3;TILT,345601,0.5,-0.25,23.45");
                // if present: met data but no tilt data, a met file and no aux file
                defaults.metFileGeneration = CfileConversionInfo.metGenTypeT.createIfPresentInInput;
                convert(dir, "present.dat", "MET,345601,1013.2,21.5,18,65.5,3");
            }
            finally
            {
                defaults.metFileGeneration = CfileConversionInfo.metGenTypeT.createIfPresentInInput;
            }
            CollectionAssert.AreEquivalent(new[] { "never.iaa", "present.iaa", "present.maa" },
                Directory.GetFiles(dir).Select(Path.GetFileName).Where(f => f.EndsWith("iaa") || f.EndsWith("maa") || f.EndsWith("xaa")));
        }

        private static void convert(string dir, string name, string sensorText)
        {
            string path = Path.Combine(dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                writeAll(w, sensorText);
            }
            string output;
            Assert.AreEqual(0, run(out output, dir, "OutFileVersion = 2", path), output);
        }

        private static CclkEpoch clockEpoch(clkTypeT type, string name, double second, params double[] values)
        {
            CclkEpoch epoch = new CclkEpoch();
            epoch.clockDataType = type;
            epoch.rcvrSatName = name;
            epoch.epochTime = new brimeto.datetime.CdateTime(2024, 2, 8, 0, 5, second);
            epoch.numDataValues = (ushort)values.Length;
            double[] all = values.Concat(new double[6]).ToArray();
            epoch.clockBias = all[0];
            epoch.clockBiasSigma = all[1];
            epoch.clockRate = all[2];
            epoch.clockRateSigma = all[3];
            epoch.clockAcceleration = all[4];
            epoch.clockAccelSigma = all[5];
            return epoch;
        }

        [Test]
        public void ClockFileWrittenAndReadBack()
        {
            CclkEpoch[] written = { clockEpoch(clkTypeT.AR, "ALGO", 30.0, -1.25e-4, 3.5e-11),
                                    clockEpoch(clkTypeT.AS, "G05 ", 30.5, 2.5e-5, 1.5e-11, -4.25e-12, 2.0e-13, 1.5e-18, 6.25e-19) };
            string path = Path.Combine(m_dir, "clock.clk");
            CclockDataFile output = new CclockDataFile(path, FileMode.Create);
            output.formatVersion = 2.0f;
            output.leapSec = 18;
            output.clkTypeList = new[] { clkTypeT.AR, clkTypeT.AS };
            output.writeHeaderImage();
            foreach (CclkEpoch epoch in written)
                output.writeEpoch(epoch);
            output.Close();

            // A RINEX file is opened by the plain labels of its version and program records,
            // which this writer takes from hidden strings: the pair goes ahead of the file.
            string text = string.Format("{0,-60}RINEX VERSION / TYPE\n{1,-60}PGM / RUN BY / DATE\n", "     2.11           C", "test")
                        + File.ReadAllText(path);
            File.WriteAllText(path, text);
            CclockDataFile input = new CclockDataFile(path, FileMode.Open);
            Assert.AreEqual(0, input.readHeader());
            Assert.AreEqual(18, input.leapSec);
            foreach (CclkEpoch expected in written)
            {
                CclkEpoch epoch;
                Assert.AreEqual(1, input.readEpoch(out epoch), text);
                Assert.AreEqual(expected.rcvrSatName, epoch.rcvrSatName);
                Assert.IsTrue(expected.epochTime == epoch.epochTime, epoch.epochTime.getYMDHMS().sec.ToString());
                Assert.AreEqual(expected.numDataValues, epoch.numDataValues);
                CollectionAssert.AreEqual(new[] { expected.clockBias, expected.clockBiasSigma, expected.clockRate, expected.clockRateSigma, expected.clockAcceleration, expected.clockAccelSigma },
                                          new[] { epoch.clockBias, epoch.clockBiasSigma, epoch.clockRate, epoch.clockRateSigma, epoch.clockAcceleration, epoch.clockAccelSigma });
            }
            CclkEpoch none;
            Assert.AreEqual(0, input.readEpoch(out none));
            input.Close();

            // an empty file is reported as a file without its version record
            File.WriteAllText(path, "");
            Assert.Throws<CrinexReadingException>(() => new CclockDataFile(path, FileMode.Open));
        }
    }
}
