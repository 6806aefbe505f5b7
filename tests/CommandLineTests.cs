/*
 * Tests command-line parsing by CcommandLine, and the parameter file that sets
 * convertToRinex.Default and that Cprogram.Main reports on when a value is bad.
 */
using System;
using System.IO;
using NUnit.Framework;
using brimeto.convertToRinex;

namespace tests
{
    [TestFixture]
    public class CommandLineTests
    {
        [Test]
        public void SwitchesParameterFileAndFileNames()
        {
            // A switch takes the next argument as its value unless that argument is also a switch,
            // so "-x" has no value; the "@" argument becomes the parameter file without its "@",
            // and the remaining arguments are file names in order.
            CcommandLine commandLine = new CcommandLine(new[] { "-ve", "3", "-x", "@p.txt", "a.dat", "b.dat" });
            Assert.AreEqual(3, commandLine.getSwitchInt("ve"));
            Assert.IsTrue(commandLine.switchExists("x"));
            Assert.AreEqual(string.Empty, commandLine.getSwitchString("x"));
            Assert.AreEqual("p.txt", commandLine.parameterFile);
            CollectionAssert.AreEqual(new[] { "a.dat", "b.dat" }, commandLine.fileNames);
        }

        [Test]
        public void ParameterFileSetsTypedSettingsAndReportsABadNumber()
        {
            string dir = Path.Combine(Path.GetTempPath(), "params" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string good = Path.Combine(dir, "params.txt");
            // The unknown NoSuchSetting line does not stop loading; the known keys are still read
            // into the typed settings, with "T" read as true.
            File.WriteAllText(good, "# run settings\nAgency = Survey Office\nLogSNR = T\nOutFileVersion = 3\nTimeOffset = 1.5\nNoSuchSetting = 7\n");
            Cprogram.loadParameterFile(good);
            Assert.AreEqual("Survey Office", convertToRinex.Default.Agency);
            Assert.IsTrue(convertToRinex.Default.LogSNR);
            Assert.AreEqual((byte)3, convertToRinex.Default.OutFileVersion);
            Assert.AreEqual(1.5, convertToRinex.Default.TimeOffset);

            string bad = Path.Combine(dir, "bad.txt");
            File.WriteAllText(bad, "Agency = Other\nOutFileVersion = three\n");
            StringWriter error = new StringWriter();
            // Console.Error is restored in finally so later tests write to the real stream even if
            // Main throws.
            TextWriter stderr = Console.Error;
            Console.SetError(error);
            int rc;
            try { rc = Cprogram.Main(new[] { "@" + bad }); }
            finally { Console.SetError(stderr); }
            // A non-zero exit code and a message on standard error that names the file are
            // expected; the bad number sits on the file's second line.
            Assert.AreNotEqual(0, rc);
            StringAssert.Contains(bad, error.ToString());
            StringAssert.Contains("onLine2", error.ToString());
            Directory.Delete(dir, true);
        }
    }
}
