/*
 * Tests AntennaINI and AntennaModel against INI files that SetUp writes into a new temporary
 * folder, which it also makes the current directory. Antenna.ini names the standard and custom
 * files by absolute paths. The standard file holds three models plus a Gaps section with a missing
 * key and an entry without a comma. The custom file holds one model. TearDown restores the
 * directory and removes the folder, so edits that one test writes to Custom.ini do not carry over.
 * The last test also writes a phase table beside the test assembly and deletes it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using Brimeto.Geodetic.Antenna;

namespace tests
{
    /// <summary>
    /// The antenna INI files (AntennaINI) and the antenna models listed in them (AntennaModel), on
    /// files each test makes: Antenna.ini in the current folder names the standard and the custom
    /// file.
    /// </summary>
    [TestFixture]
    public class AntennaIniTests
    {
        private string m_dir;
        private string m_oldDir;

        [SetUp]
        public void MakeFiles()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "antini" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            m_oldDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = m_dir;
            // AntennaINI is expected to look up these two paths under Antenna.ini's [Default] keys
            // Path and CustomPath.
            File.WriteAllText(Path.Combine(m_dir, "Antenna.ini"), "[Default]\r\nPath=" + Path.Combine(m_dir, "Standard.ini")
                + "\r\nCustomPath=" + Path.Combine(m_dir, "Custom.ini") + "\r\n");
            // Each entry is read as name, description and phase table file, separated by commas.
            // In Gaps, Entry4 is missing and Entry2 has no comma.
            File.WriteAllText(Path.Combine(m_dir, "Standard.ini"), "[Default]\r\n"
                + "Entry1=Model A, first model, Model A.pct\r\n"
                + "Entry2=Model B, second model, Model B.pct\r\n"
                + "Entry3=Model C, third model, Model C.pct\r\n"
                + "[Gaps]\r\nEntry1=One, x\r\nEntry2=NoComma\r\nEntry3=Three, x\r\nEntry5=Five, x\r\n");
            File.WriteAllText(Path.Combine(m_dir, "Custom.ini"), "[Default]\r\nEntry1=Own Model, own model, Own Model.pct\r\n");
        }

        [TearDown]
        public void RemoveFiles()
        {
            Environment.CurrentDirectory = m_oldDir;
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void EntriesAreCountedReadFoundAndWrittenToTheCustomFile()
        {
            // false selects Standard.ini and true selects Custom.ini, as the write below and its
            // read-back show.
            AntennaINI standard = new AntennaINI(false);
            Assert.AreEqual(3, standard.GetAntennaCount("Default"));
            Assert.AreEqual("Model B, second model, Model B.pct", standard.GetString("Default", "Entry2"));
            // Entry numbers count from 0.
            Assert.AreEqual(2, standard.GetAntennaEntryNumber("Default", "Model C"));
            Assert.IsTrue(standard.Contains("Default"));

            AntennaINI custom = new AntennaINI(true);
            Assert.IsTrue(custom.WriteString("Default", "Entry2", "Second Own, second own model, Second Own.pct"));
            // A fresh instance reads the value back, so the write must already be in Custom.ini.
            Assert.AreEqual("Second Own, second own model, Second Own.pct", new AntennaINI(true).GetString("Default", "Entry2"));
            Assert.AreEqual(2, custom.GetAntennaCount("Default"));
            Assert.AreEqual(1, custom.GetAntennaEntryNumber("Default", "Second Own"));
            // The write went only to the custom file, so the standard count stays at 3.
            Assert.AreEqual(3, standard.GetAntennaCount("Default"));
        }

        [Test]
        public void MissingEntriesAreNotFound()
        {
            AntennaINI standard = new AntennaINI(false);
            // A key that is missing throws rather than giving an empty string.
            Assert.Throws<InvalidOperationException>(() => standard.GetString("Default", "Entry4"));
            // A name that no entry has gives 0, as the first entry does.
            Assert.AreEqual(0, standard.GetAntennaEntryNumber("Default", "No such model"));
            Assert.AreEqual(0, standard.GetAntennaEntryNumber("Default", "Model A"));
            Assert.IsFalse(standard.Contains("No such group"));

            // Counting stops at the first missing key, the search also at an entry without a name.
            Assert.AreEqual(3, standard.GetAntennaCount("Gaps"));
            Assert.AreEqual(0, standard.GetAntennaEntryNumber("Gaps", "Three"));

            // Without Antenna.ini no file is named, and nothing is found.
            File.Delete(Path.Combine(m_dir, "Antenna.ini"));
            Assert.AreEqual(0, new AntennaINI(false).GetAntennaCount("Default"));
        }

        [Test]
        public void ModelsAreListedCreatedByNameAndMadeCurrent()
        {
            List<string> names = new List<string>();
            // Models are expected in file order, with the standard entries first and then the
            // custom ones.
            foreach (AntennaModel model in new AntennaModelEnumerator())
                names.Add(model.Name);
            CollectionAssert.AreEqual(new[] { "Model A", "Model B", "Model C", "Own Model" }, names);

            // The name lookup ignores case, since "model b" finds Model B.
            AntennaModel b = AntennaModel.CreateObject("model b");
            Assert.AreEqual("Model B", b.Name);
            Assert.AreEqual("second model", b.Description);
            Assert.AreEqual("Model B.pct", b.PCTEntry);
            Assert.Throws<ArgumentException>(() => AntennaModel.CreateObject("No such model"));

            Assert.IsTrue(AntennaModel.SetCurrentAntennaMethod("Own Model"));
            Assert.AreEqual("Own Model", AntennaModel.GetCurrentAntennaModel());
            // An unknown name gives false and leaves the current model unchanged.
            Assert.IsFalse(AntennaModel.SetCurrentAntennaMethod("No such model"));
            Assert.AreEqual("Own Model", AntennaModel.GetCurrentAntennaModel());

            // The antennas' phase tables are those of the current model, beside the antenna library.
            string pct = Path.Combine(TestContext.CurrentContext.TestDirectory, "Own Model.pct");
            // OFFSET_L1's third value of 23.3 is expected back as 0.0233, that is 23.3 / 1000.
            File.WriteAllText(pct, "OFFSET_L1 0.8 0.5 23.3\nELEVATION 0 90 45\nAZIMUTH 360\nPCV_L1 0 1.5 3\n");
            try
            {
                AntennaPhaseTable table = Antenna.CreateAntennaByType(300).PhaseTable;
                Assert.AreEqual(pct, table.FileName);
                Assert.AreEqual("Own Model", table.Model.Name);
                Assert.AreEqual(0.0233, table.GetNominalOffset(Frequency.L1)[2], 1e-9);
            }
            finally
            {
                // This file is not in the temporary folder, so only this delete removes it after
                // the test.
                File.Delete(pct);
            }
        }
    }
}
