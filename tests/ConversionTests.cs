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
    /// Conversion from the command line: .dat files written with the record classes, converted
    /// through Cprogram.Main as a user runs it, and the RINEX files it writes read back.
    /// </summary>
    [TestFixture]
    public class ConversionTests
    {
        private const ushort Week = 2300;            // 2024-02-04
        private const double Tow = 345600.0;         // Wednesday 00:00:00

        private string m_dir;

        [SetUp]
        public void SetUp()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "conv" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(m_dir, true);
        }

        private static CdatType17.measT meas17(byte prn, double range)
        {
            CdatType17.measT m = new CdatType17.measT();
            m.prn = prn;
            // L2 present, L1 phase, L2 code and L1 code valid; civil L2 code
            m.flags1 = 1 | 16 | 32 | 64;
            m.pseudorange = range;
            m.phaseL1 = -110356789.25;
            m.phaseL2 = -85992345.5;
            m.doppler = -1234.5;
            m.snCountsL1 = 47.0;
            m.snCountsL2 = 30.0;
            m.pCodeL2minusCcodeL1 = 2.5;
            return m;
        }

        private static void epoch17(BinaryWriter w, double towMs, params CdatType17.measT[] sats)
        {
            CdatType17 rec = new CdatType17();
            rec.tmeasRCVR = towMs;
            rec.clockOffset = -0.125;            // ms
            rec.nMeasurementSets = (byte)sats.Length;
            rec.svMeas = sats;
            write(w, rec, datType.t17, 0);
        }

        /// <summary>A type 27 epoch with one GPS satellite and one L1 C/A block. The satellite
        /// header is written as the reader reads it.</summary>
        private static void epoch27(BinaryWriter w, double towMs, byte svID, double range)
        {
            CdatType27.epochHeaderT epoch = new CdatType27.epochHeaderT();
            epoch.week = Week;
            epoch.tmeasRCVR = towMs;
            epoch.nSVs = 1;
            CdatType27.measBlockT block = new CdatType27.measBlockT();
            block.blockLength = 27;
            block.snr = 450;
            block.range = range;
            block.phase = 115000000.75;
            block.doppler = 321.5f;
            block.flags = 1 | 2 | 4 | 32;
            MemoryStream body = new MemoryStream();
            BinaryWriter b = new BinaryWriter(body);
            epoch.writeToStream(b);
            b.Write(new byte[] { 10, svID, 0, 3, 1, 0x10, 0x27, 0x20, 0x4e, 0 });
            block.writeToStream(b);
            write(w, body.ToArray(), datType.t27, 0);
        }

        /// <summary>time, two type 17 epochs, an event, then a type 27 epoch; the given records
        /// after the first epoch</summary>
        private string writeObservations(string name, Action<BinaryWriter> records = null)
        {
            string path = Path.Combine(m_dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                CdatType19_5 time = new CdatType19_5();
                time.gpsWeek = Week;
                time.gpsTimeOfWeek = Tow;
                write(w, time, datType.t19, 5);
                epoch17(w, Tow * 1000, meas17(5, 21000000.125), meas17(12, 22000000.5));
                records?.Invoke(w);
                epoch17(w, Tow * 1000 + 1000, meas17(5, 21000100.25), meas17(12, 22000100.75));
                CdatType19_0 evt = new CdatType19_0();
                evt.gpsTime = Tow + 1.5;
                evt.markID = 7;
                write(w, evt, datType.t19, 0);
                epoch27(w, Tow * 1000 + 2000, 7, 23000000.375);
            }
            return path;
        }

        private string writeParams(string text)
        {
            string path = Path.Combine(m_dir, "params.txt");
            File.WriteAllText(path, text);
            return "@" + path;
        }

        /// <summary>Runs the program as a user does; returns the exit code, with what it wrote to
        /// the console</summary>
        private static int run(out string output, params string[] args)
        {
            TextWriter stdout = Console.Out, stderr = Console.Error;
            Action<string, string> warningReport = CrinexConverter.warningReport;
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            Console.SetError(console);
            int rc;
            try { rc = Cprogram.Main(args); }
            finally { Console.SetOut(stdout); Console.SetError(stderr); CrinexConverter.warningReport = warningReport; }
            output = console.ToString();
            return rc;
        }

        /// <summary>Scans and converts a file as the program does, with the reader of the given
        /// type, into RINEX 3.02 with SNR and Doppler; returns the observation file's lines</summary>
        internal static string[] convertAs(string path, CfileConversionInfo.fileTypeT type, out CfileStatus status)
        {
            CrinexConverter converter = new CrinexConverter(null, delegate { });
            CfileConversionInfo info = CrinexConverter.fileConversionInfo(path);
            info.inFileType = type;
            info.outFileVersion = CfileConversionInfo.verTypeT.ver302;
            info.logSNR = info.logDoppler = true;
            status = converter.scanFile(info);
            converter.convert(info, status);
            return File.ReadAllLines(Path.ChangeExtension(path, ".iaa"));
        }

        private string[] lines(string name)
        {
            string path = Path.Combine(m_dir, name);
            Assert.IsTrue(File.Exists(path), name + " was not written");
            return File.ReadAllLines(path);
        }

        private static string[] header(string[] file)
        {
            int end = Array.FindIndex(file, l => l.EndsWith("#Flag"));
            Assert.Greater(end, 0, "no end of header");
            return file.Take(end + 1).ToArray();
        }

        private static int count(string[] file, string label)
        {
            return file.Count(l => l.EndsWith(label));
        }

        [Test]
        public void ObservationsToRinex211()
        {
            string input = writeObservations("site.dat");
            string output;
            int rc = run(out output, writeParams("OutFileVersion = 2\nLogSNR = T\nLogL1Doppler = T\nLogClockOffset = T\n"), input);
            Assert.AreEqual(0, rc, output);

            string[] obs = lines("site.iaa");
            string[] head = header(obs);
            // version, program, marker name and number, observer, receiver, antenna, position,
            // antenna delta, types of observation, first and last observation
            foreach (string label in new[] { "DCBS2", "DCBS3", "TGDGR3", "TGDG1", "TGDHPT", "TGDHPC", "TGDGI5",
                                             "TGDGC5", "DCBXY2", "#PCVersion", "#SVCount", "#EpochRecLen" })
                Assert.AreEqual(1, count(head, label), label);
            Assert.AreEqual(0, count(head, "#MeasType"), "version 3 observation types");

            // seven types (C1 C2 D1 L1 L2 S1 S2): two lines a satellite, values in 16 columns
            string[] body = obs.Skip(head.Length).Select(l => l.TrimEnd()).ToArray();
            string text = string.Join("\n", body);
            // satellites in 12 slots of three columns, then the clock offset in seconds
            Assert.AreEqual(new[] { "> 24 02 08 00 00   0.0000000 0  2G05G12" + new string(' ', 30) + "-0.000125000", "  21000000.125 6  21000002.6254"
                                    + "7     -1234.500 6 110356789.250 6  85992345.50047", "        47.000          30.000" },
                            body.Take(3).ToArray(), text);
            StringAssert.StartsWith("> 24 02 08 00 00   1.0000000 0  2G05G12", body[5], text);
            StringAssert.StartsWith("  22000100.750 6", body[8], text);
            // the event: its mark as a special record, then its time
            StringAssert.Contains(" 4  1\nCOBS.MARK N=007, M=02", text);
            StringAssert.Contains("> 24 02 08 00 00   1.5000000 5", text);
            // the type 27 epoch
            StringAssert.EndsWith("> 24 02 08 00 00   2.0000000 0  1G07\n  23000000.375 6                       321.500 6-115000000.750 6\n        45.000", text);
        }

        [Test]
        public void ObservationsToRinex302()
        {
            string input = writeObservations("site.dat");
            string output;
            int rc = run(out output, writeParams("OutFileVersion = 3\nLogSNR = T\nLogL1Doppler = T\nLogClockOffset = F\n"), input);
            Assert.AreEqual(0, rc, output);

            string[] obs = lines("site.iaa");
            string[] head = header(obs);
            StringAssert.StartsWith("3.02           O", head[0]);
            // marker name, number and type, observer, receiver, antenna, position, antenna delta,
            // types per system, first and last observation
            foreach (string label in new[] { "DCBS3", "TGDGR3", "TGDG1", "TGDG2", "TGDHPT", "TGDHPC", "TGDGI5",
                                             "TGDGC5", "DCBXY2", "#MeasType", "#SVCount", "#EpochRecLen" })
                Assert.AreEqual(1, count(head, label), label);
            Assert.AreEqual(0, count(head, "#PCVersion"), "version 2 observation types");

            // one line a satellite, in the order of the types of G: C1C C2X D1C L1C L2X S1C S2X
            string[] body = obs.Skip(head.Length).ToArray();
            string text = string.Join("\n", body);
            Assert.AreEqual(new[] { "> 2024 02 08 00 00  0.0000000  0  2",
                                    "G05  21000000.125 6  21000002.62547     -1234.500 6 110356789.250 6  85992345.50047        47.000          30.000",
                                    "G12  22000000.500 6  22000003.00047     -1234.500 6 110356789.250 6  85992345.50047        47.000          30.000",
                                    "> 2024 02 08 00 00  1.0000000  0  2" },
                            body.Take(4).ToArray(), text);
            StringAssert.Contains("> 2024 02 08 00 00  1.5000000  5  0", text);
            StringAssert.Contains(">                              4  1\nCOBS.MARK N=007, M=02", text);
            StringAssert.EndsWith("> 2024 02 08 00 00  2.0000000  0  1\nG07  23000000.375 6                       321.500 6-115000000.750 6                        45.000", text);
        }

        [Test]
        public void DiagnosticsAndReceiverSetupRecordsDoNotStopAConversion()
        {
            // a .dat file with a diagnostics record of two readings, from the command line
            string dat = writeObservations("site.dat", w =>
            {
                MemoryStream body = new MemoryStream();
                BinaryWriter b = new BinaryWriter(body);
                b.Write((short)Week); b.Write((int)Tow); b.Write((byte)2);
                b.Write((byte)1); b.Write(12.5); b.Write((byte)2); b.Write(-3.25);
                write(w, body.ToArray(), datType.t40, 0);
            });
            string output;
            Assert.AreEqual(0, run(out output, writeParams("OutFileVersion = 3\n"), dat), output);
            Assert.AreEqual(4, lines("site.iaa").Count(l => l.StartsWith("> 2024")));

            // a .t01 file with a receiver setup record
            string t01 = writeObservations("base.t01", w => write(w, new byte[64], datType.t12, 0));
            CfileStatus status;
            Assert.AreEqual(4, convertAs(t01, CfileConversionInfo.fileTypeT.t01File, out status).Count(l => l.StartsWith("> 2024")));
        }

        [Test]
        public void GpsEphemerisToNavigationFile()
        {
            string path = Path.Combine(m_dir, "site.dat");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                CdatType19_5 time = new CdatType19_5();
                time.gpsWeek = Week;
                time.gpsTimeOfWeek = Tow;
                write(w, time, datType.t19, 5);
                epoch17(w, Tow * 1000, meas17(5, 21000000.125));
                CdatType21 eph = new CdatType21();
                eph.prn = 5;
                eph.week = (short)Week;
                eph.towCollect = (int)Tow;
                eph.toc = (int)Tow + 7200;
                eph.toe = (int)Tow + 7200;
                eph.af0 = -1.25e-4;
                eph.af1 = 3.5e-12;
                eph.sqrta = 5153.625;
                eph.eccent = 0.0125;
                eph.msub0 = 0.5;             // semicircles
                eph.iode = 42;
                eph.iodc = 42;
                write(w, eph, datType.t21, 0);
                CdatType15 utc = new CdatType15();
                utc.tsub0T = 405504;
                write(w, utc, datType.t15, 0);
            }
            string output;
            int rc = run(out output, writeParams("OutFileVersion = 2\n"), path);
            Assert.AreEqual(0, rc, output);

            string[] nav = lines("site.rxa");
            int end = Array.FindIndex(nav, l => l.EndsWith("END OF HEADER"));
            Assert.AreEqual(8, nav.Length - end - 1, string.Join("\n", nav));
            Assert.AreEqual(" 5 24 02 08 02 00  0.0-0.125000000000D-03 0.350000000000D-11 0.000000000000D+00", nav[end + 1]);
            // IODE, Crs, delta n, M0 (radians)
            Assert.AreEqual("    0.420000000000D+02 0.000000000000D+00 0.000000000000D+00 0.157079632679D+01", nav[end + 2]);
            // Cuc, e, Cus, sqrt(A)
            Assert.AreEqual("    0.000000000000D+00 0.125000000000D-01 0.000000000000D+00 0.515362500000D+04", nav[end + 3]);
            StringAssert.StartsWith("    0.352800000000D+06", nav[end + 4]);
            // UTC reference time and week as plain integers
            Assert.AreEqual("   405504      2300", nav.Single(l => l.EndsWith("DELTA-UTC: A0,A1,T,W")).Substring(40, 19));
        }

        [Test]
        public void ParameterFileChangesHeaderLines()
        {
            string input = writeObservations("site.dat");
            string output;
            int rc = run(out output, writeParams("Agency = Survey Office\nObserver = J. Smith\nRunBy = Field Crew\nOutFileVersion = 2\n"), input);
            Assert.AreEqual(0, rc, output);

            string program = lines("site.rxa").Single(l => l.EndsWith("PGM / RUN BY / DATE"));
            StringAssert.StartsWith("rinexConverter      Field Crew          ", program);
            // the observer / agency record of the observation header is formatted by a hidden
            // string, so the values are checked where that record takes them from
            Assert.AreEqual("Survey Office", CrinexConverter.fileConversionDefaults.agency);
            Assert.AreEqual("J. Smith", CrinexConverter.fileConversionDefaults.observer);
        }

        [Test]
        public void MissingAndEmptyFilesAreReportedAndTheOthersConvert()
        {
            string empty = Path.Combine(m_dir, "empty.dat");
            File.WriteAllBytes(empty, new byte[0]);
            string missing = Path.Combine(m_dir, "missing.dat");
            string input = writeObservations("site.dat");
            string output;
            int rc = run(out output, writeParams("OutFileVersion = 2\n"), missing, empty, input);
            Assert.AreEqual(1, rc);
            StringAssert.Contains(missing + ": ", output);
            StringAssert.Contains(empty + ": ", output);
            Assert.Greater(lines("site.iaa").Length, 25);
        }

        [Test]
        public void FortranDFormat()
        {
            // mantissa below one, exponent of two digits with its sign, in the field width
            Assert.AreEqual(" 0.515362500000D+04", CrinexEphemeris.fortranDFormat(5153.625, 19, 12));
            Assert.AreEqual("-0.125000000000D-03", CrinexEphemeris.fortranDFormat(-1.25e-4, 19, 12));
            Assert.AreEqual(" 0.100000000000D+01", CrinexEphemeris.fortranDFormat(1.0, 19, 12));
            Assert.AreEqual(" 0.000000000000D+00", CrinexEphemeris.fortranDFormat(0.0, 19, 12));
            Assert.AreEqual(" 0.1250D+00", CrinexEphemeris.fortranDFormat(0.125, 11, 4));
            // the navigation headers' twin gives the same
            Assert.AreEqual(CrinexEphemeris.fortranDFormat(-3.5e-12, 19, 12), CrinexFile.fortranDFormat(-3.5e-12, 19, 12));
        }

        [Test]
        public void ObservationTypeCodes()
        {
            // version 3: type, band number, attribute
            Assert.AreEqual("C1C", CobsType.obsTypeFactory(0, obsTypeV3.C, 0, 0).ToString());
            Assert.AreEqual("L2W", CobsType.obsTypeFactory(0, obsTypeV3.L, 1, 2).ToString());
            Assert.AreEqual("C5Q", CobsType.obsTypeFactory(0, obsTypeV3.C, 2, 7).ToString());
            Assert.AreEqual("S7I", CobsType.obsTypeFactory(3, obsTypeV3.S, 3, 13).ToString());
            // version 2: type and band; a code of P, W, Y, M or D tracking is a P code
            Assert.AreEqual("C1", new CobsType(obsTypeV3.C, obsBandV3.B1).ToString());
            Assert.AreEqual("L2", new CobsType(obsTypeV3.L, obsBandV3.E2).ToString());
            CobsType p2 = CobsType.obsTypeFactory(0, obsTypeV3.C, 1, 2);
            p2.version2 = true;
            Assert.AreEqual("P2", p2.ToString());
            CobsType c1 = CobsType.obsTypeFactory(0, obsTypeV3.C, 0, 0);
            c1.version2 = true;
            Assert.AreEqual("C1", c1.ToString());
        }
    }
}
