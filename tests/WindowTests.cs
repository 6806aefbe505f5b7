/*
 * Tests of the converter's main window, run on an STA thread. SetUp gives each test a fresh
 * temporary directory; the tests write binary .dat files into it built from Cdat records, show the
 * window, and press its private menu items and buttons, found by field name through reflection. A
 * modal dialog blocks the click that opens it, so each test arms whenDialogOpens before that
 * click; a UI timer then answers the dialog from inside its message loop. TearDown disposes any
 * window the test kept and deletes the directory with every file the conversion wrote.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using brimeto.convertToRinex;
using brimeto.convertToRinex.Properties;
using brimeto.file;
using brimeto.rinex;

namespace tests
{
    /// <summary>
    /// The main window, driven as a user drives it: menu items clicked, the open dialog answered
    /// with files the test writes, the Options dialog's OK or Cancel pressed.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class WindowTests
    {
        /// <summary>
        /// Holds the test's .dat inputs and, after a conversion, the RINEX outputs written beside
        /// them.
        /// </summary>
        private string m_dir;
        /// <summary>
        /// Stays null unless a test creates the window itself; the Start test leaves the window to
        /// Main and keeps it in a local.
        /// </summary>
        private convert2Rinex m_window;

        [SetUp]
        public void SetUp()
        {
            // The "N" format gives 32 hex digits with no hyphens, so repeated or parallel runs
            // never share a directory.
            m_dir = Path.Combine(Path.GetTempPath(), "window" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
        }

        [TearDown]
        public void TearDown()
        {
            if (m_window != null)
                m_window.Dispose();
            // Runs after the window is disposed, and deletes recursively so the outputs go too.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Finds only instance non-public fields of the object's runtime type, by exact name; a
        /// renamed field makes GetField return null and the call throw, and a different field type
        /// fails the cast.
        /// </summary>
        private static T field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Answers the next modal dialog that opens, from the window's own message loop</summary>
        internal static void whenDialogOpens(Action<Form> answer)
        {
            // A Forms timer ticks on the UI thread, so it keeps firing inside the modal loop of a
            // dialog that is blocking the caller.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Takes the most recently opened modal form; until one exists, the tick returns
                // and the timer polls again 100 ms later.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // Stopped before answering, so each call answers exactly one dialog.
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Sets the header's length bytes from the header and body sizes, then writes header and
        /// body in that order. With a total of 300, len1 gets 44 (300 mod 256) and, for type 17,
        /// len2 gets 1; other record types store only the low byte.
        /// </summary>
        private static void write(BinaryWriter w, CdatRecord record)
        {
            int total = record.header.bufferedSize() + record.bufferedSize();
            record.header.len1 = (byte)total;
            if (record.header.recordType == 17)
                record.header.len2 = (byte)(total >> 8);
            record.header.writeToStream(w);
            record.writeToStream(w);
        }

        /// <summary>A .dat file: time, station, receiver RX-500, antenna B2 with its height,
        /// a diagnostics record and two epochs of one satellite</summary>
        private string writeDat(string name)
        {
            string path = Path.Combine(m_dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                CdatType19_5 time = new CdatType19_5();
                time.gpsWeek = 2300;
                time.gpsTimeOfWeek = 345600;
                write(w, time);
                CdatType16_29 station = new CdatType16_29();
                station.header = new CdatHeader(datType.t16, 29);
                // Decoding an all-zero buffer of the record's own size sets every field, so fields
                // not assigned below keep the values a zeroed record decodes to.
                station.readFromStream(new BinaryReader(new MemoryStream(new byte[station.bufferedSize()])));
                station.stationName = "PILLAR 7";
                station.latitude = "45.0";
                station.longitude = "7.5";
                station.height = "250.0";
                write(w, station);
                byte[] receiver = new byte[24];
                receiver[20] = 30;
                CdatType05_2 rx = new CdatType05_2();
                rx.readFromStream(new BinaryReader(new MemoryStream(receiver)));
                write(w, rx);
                CdatType16_27 antenna = new CdatType16_27();
                antenna.header = new CdatHeader(datType.t16, 27);
                antenna.readFromStream(new BinaryReader(new MemoryStream(new byte[antenna.bufferedSize()])));
                antenna.antennaType = "B2";
                write(w, antenna);
                // The diagnostics record is written from a raw payload as type 40 through
                // DatWriter rather than as a Cdat record.
                DatWriter.write(w, new byte[] { 0xfc, 8, 0, 0x46, 5, 0, 1, 7, 0, 0, 0, 0, 0, 0, 0xf0, 0x3f }, datType.t40, 0);
                // Two epochs of the same satellite, one receiver-time step of 1000 apart
                // (345601000, then 345602000), with pseudoranges differing by 1.
                for (int i = 0; i < 2; i++)
                {
                    CdatType17 obs = new CdatType17();
                    obs.tmeasRCVR = 345601000 + i * 1000;
                    obs.nMeasurementSets = 1;
                    // Sizes svMeas to one element before it is indexed, matching nMeasurementSets.
                    obs.svMeasResize(1);
                    obs.svMeas[0].prn = 5;
                    obs.svMeas[0].flags1 = 64;
                    obs.svMeas[0].snCountsL1 = 45.0;
                    obs.svMeas[0].pseudorange = 2.2e7 + i;
                    write(w, obs);
                }
            }
            return path;
        }

        /// <summary>Shows the window and opens two files through File > Open</summary>
        private void openTwoFiles()
        {
            // Both files have the same content and differ only in name.
            string first = writeDat("site1.dat"), second = writeDat("site2.dat");
            m_window = new convert2Rinex();
            m_window.Show();
            // Armed before the click below, because that click does not return until the answer
            // presses Open.
            whenDialogOpens(dialog =>
            {
                // The editable combo is the file-name box; quoting each path lets two full paths
                // share the one text box.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text =
                    "\"" + first + "\" \"" + second + "\"";
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            field<ToolStripMenuItem>(m_window, "openToolStripMenuItem").PerformClick();
        }

        /// <summary>
        /// Goes through TypeDescriptor and the property's own converter, as the PropertyGrid does,
        /// so the text is parsed the way the grid would parse it; an unknown property name fails on
        /// the null descriptor.
        /// </summary>
        private static void setGridValue(object options, string property, string text)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(options)[property];
            descriptor.SetValue(options, descriptor.Converter.ConvertFrom(text));
        }

        [Test]
        public void StartOpensTheWindowAndExitClosesIt()
        {
            convert2Rinex window = null;
            string[] menus = null;
            bool toolbar = false, panesFill = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            // Main blocks in its message loop, so the window is inspected from a timer tick; the
            // values are kept in locals and asserted only after Main returns.
            timer.Tick += delegate
            {
                window = Application.OpenForms.OfType<convert2Rinex>().FirstOrDefault();
                if (window == null || !window.Visible)
                    return;
                timer.Stop();
                // Removes the ampersands that mark menu mnemonics.
                menus = field<MenuStrip>(window, "menuStrip").Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")).ToArray();
                toolbar = field<ToolStrip>(window, "toolStrip").Visible;
                SplitContainer main = field<SplitContainer>(window, "mainSplitContainer");
                // True only when the split container exactly fills the client area and each of the
                // three panes has a nonzero size.
                panesFill = main.Size == window.ClientSize && field<PropertyGrid>(window, "propertyGrid").Width > 0
                    && field<TreeView>(window, "fileTreeView").Height > 0 && field<TextBox>(window, "messageView").Height > 0;
                // Exit has to end Main's loop, or Main would never return.
                field<ToolStripMenuItem>(window, "exitToolStripMenuItem").PerformClick();
            };
            timer.Start();

            Assert.AreEqual(0, Cprogram.Main(new string[0]));
            CollectionAssert.AreEqual(new[] { "File", "Tools", "Help" }, menus);
            Assert.IsTrue(toolbar);
            Assert.IsTrue(panesFill);
            Assert.IsTrue(window.IsDisposed);
        }

        [Test]
        public void OpenScansEachFileAndTheGridEditsItsOptions()
        {
            openTwoFiles();
            TreeView tree = field<TreeView>(m_window, "fileTreeView");
            // The single root node holds one child per opened file, in the order they were opened.
            CollectionAssert.AreEqual(new[] { "site1.dat", "site2.dat" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            string log = field<TextBox>(m_window, "messageView").Text;
            StringAssert.Contains("site1.dat", log);
            StringAssert.Contains("site2.dat", log);

            // Selecting a file's node puts that file's CfileConversionInfo in the grid, filled
            // from its station, receiver and antenna records.
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            PropertyGrid grid = field<PropertyGrid>(m_window, "propertyGrid");
            CfileConversionInfo options = (CfileConversionInfo)grid.SelectedObject;
            Assert.AreEqual("site2.dat", options.inFileinfo.Name);
            Assert.AreEqual("PILLAR 7", options.markerName);
            Assert.AreEqual("RX-500", options.rcvrType);
            Assert.AreEqual("Generic Base B2", options.antennaType);

            // as the grid does with what the user types or picks from a drop-down
            setGridValue(options, "observer", "A. Surveyor");
            PropertyDescriptor antenna = TypeDescriptor.GetProperties(options)["antennaType"];
            // The value to pick has to be one of the drop-down's standard values.
            CollectionAssert.Contains(antenna.Converter.GetStandardValues(), "Generic Choke C3");
            setGridValue(options, "antennaType", "Generic Choke C3");
            PropertyDescriptor snr = TypeDescriptor.GetProperties(options)["logSNR"];
            bool wasLogSNR = options.logSNR;
            // The boolean goes through the converter's text form and back, flipping whatever the
            // default was.
            setGridValue(options, "logSNR", (string)snr.Converter.ConvertTo(!wasLogSNR, typeof(string)));

            // Selecting away and back shows the edits were kept on the file's object, not only in
            // the grid.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            options = (CfileConversionInfo)grid.SelectedObject;
            Assert.AreEqual("A. Surveyor", options.observer);
            Assert.AreEqual("Generic Choke C3", options.antennaType);
            Assert.AreEqual(!wasLogSNR, options.logSNR);
        }

        [Test]
        public void ConvertWritesTheRinexFilesBesideTheInput()
        {
            openTwoFiles();
            ToolStripProgressBar progress = field<ToolStripProgressBar>(m_window, "progressBar");
            TextBox log = field<TextBox>(m_window, "messageView");
            TreeView tree = field<TreeView>(m_window, "fileTreeView");
            string before = log.Text;
            int highest = 0;
            string[] treeAtSecond = null;
            // The assertions follow the click directly, so the conversion is done by the time it
            // returns; this handler samples the progress bar and the tree whenever the log changes
            // during it.
            log.TextChanged += delegate
            {
                highest = Math.Max(highest, progress.Value);
                // Searching from the old length looks only at text added by this conversion.
                if (treeAtSecond == null && log.Text.IndexOf("site2", before.Length) >= 0)
                    treeAtSecond = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
            };

            field<ToolStripButton>(m_window, "convertToolStripButton").PerformClick();

            Assert.Greater(highest, 0, "the progress bar never stepped");
            foreach (string site in new[] { "site1", "site2" })
            {
                // the observation and navigation files, named as the command line names them
                Assert.IsTrue(File.Exists(Path.Combine(m_dir, site + ".iaa")), site + ": no observation file");
                Assert.IsTrue(File.Exists(Path.Combine(m_dir, site + ".rxa")), site + ": no navigation file");
                StringAssert.Contains(site, log.Text.Substring(before.Length));
            }
            // the first file left the tree once converted
            CollectionAssert.AreEqual(new[] { "site2.dat" }, treeAtSecond);
            // Once both files are converted, even the root node is gone.
            Assert.AreEqual(0, tree.Nodes.Count);
        }

        [Test]
        public void OptionsOkAppliesAndSavesTheDefaultsCancelChangesNothing()
        {
            // Settings persist between runs, so the original agency is restored and saved in the
            // finally block.
            string agency = Settings.Default.Agency;
            openTwoFiles();
            try
            {
                whenDialogOpens(dialog =>
                {
                    setGridValue(dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject, "agency", "Survey Office");
                    dialog.AcceptButton.PerformClick();
                });
                field<ToolStripMenuItem>(m_window, "optionsToolStripMenuItem").PerformClick();
                foreach (CfileConversionInfo file in field<CfileConversionInfo[]>(m_window, "fileConversionInfos"))
                    Assert.AreEqual("Survey Office", file.agency);
                // Reload rereads the stored settings, so the check shows that OK saved the new
                // agency, not just set it in memory.
                Settings.Default.Reload();
                Assert.AreEqual("Survey Office", Settings.Default.Agency);

                whenDialogOpens(dialog =>
                {
                    setGridValue(dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject, "agency", "Other Office");
                    dialog.CancelButton.PerformClick();
                });
                field<ToolStripMenuItem>(m_window, "optionsToolStripMenuItem").PerformClick();
                // The static defaults and every open file keep the agency from the earlier OK, so
                // Cancel applied nothing.
                Assert.AreEqual("Survey Office", convert2Rinex.fileConversionDefaults.agency);
                foreach (CfileConversionInfo file in field<CfileConversionInfo[]>(m_window, "fileConversionInfos"))
                    Assert.AreEqual("Survey Office", file.agency);
            }
            finally
            {
                Settings.Default.Agency = agency;
                Settings.Default.Save();
            }
        }

        [Test]
        public void AboutShowsTheTitleAndVersion()
        {
            m_window = new convert2Rinex();
            m_window.Show();
            string title = null, text = null;
            whenDialogOpens(dialog =>
            {
                title = dialog.Text;
                // Joins the texts of the controls inside the dialog's first control, so the
                // version can be found in any of them.
                text = string.Join("|", dialog.Controls[0].Controls.Cast<Control>().Select(c => c.Text));
                dialog.Close();
            });
            field<ToolStripMenuItem>(m_window, "aboutToolStripMenuItem").PerformClick();
            StringAssert.Contains("EvvelioGCSDataConverter", title);
            StringAssert.Contains(typeof(convert2Rinex).Assembly.GetName().Version.ToString(), text);
        }
    }
}
