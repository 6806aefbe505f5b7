/*
 * Tests the Brimeto.DiskIO helpers: search-path file lookup, temporary files, deletion, typed
 * options with change events and plug-in pages, signed configuration elements, compound storage
 * files, profile (ini) values, launching by registered extension, mail hand-off and calling
 * exports of a loaded library. SetUp gives each test its own folder under the temp path, and
 * TearDown removes that folder with everything in it. Tests that touch state outside it, such as
 * the app-data folders, the options store and the registry, use GUID-based names and undo their
 * changes in finally blocks.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using NUnit.Framework;
using Brimeto.DiskIO;

namespace tests
{
    /// <summary>An options page as a plug-in assembly hands it in (named in tests/App.config).</summary>
    [OptionsPage]
    public class SampleOptionsPage : OptionsPage, IOptionsPage
    {
        /// <summary>
        /// Fixed values are enough here; the options test only checks that
        /// OptionsManager.OptionsPages finds exactly one page and that it is of this class.
        /// </summary>
        public string HelpTopicName { get { return "sample"; } }
        public string Key { get { return "sample"; } }
        public string PageName { get { return "Sample"; } }
        public string ParentNodeKey { get { return null; } }
        public string ParentNodeName { get { return null; } }
        public bool ApplyChanges() { return true; }
    }

    [TestFixture]
    public class DiskIOTests
    {
        /// <summary>
        /// Recreated for every test with a GUID in its name, so runs and tests never share files.
        /// </summary>
        private string m_dir;

        [SetUp]
        public void MakeFolder()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "diskio" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
        }

        [TearDown]
        public void RemoveFolder()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Creates any parent folders first, so names with subfolders such as "f/sub/b.txt" work;
        /// returns the full path.
        /// </summary>
        private string MakeFile(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Test]
        public void SearchPathFindsFilesInTheSearchFoldersAndListsByExtension()
        {
            string[] folders = SearchPath.GetSearchFolders();
            CollectionAssert.Contains(folders, SearchPath.UserAppDataPath);
            CollectionAssert.Contains(folders, SearchPath.CommonAppDataPath);

            // The same unique subfolder is made in both the user and the common app-data folders
            // so that a.cfg exists twice.
            string sub = "diskio" + Guid.NewGuid().ToString("N");
            string inUser = Path.Combine(SearchPath.UserAppDataPath, sub);
            string inCommon = Path.Combine(SearchPath.CommonAppDataPath, sub);
            Directory.CreateDirectory(inUser);
            Directory.CreateDirectory(inCommon);
            try
            {
                File.WriteAllText(Path.Combine(inUser, "a.cfg"), "user");
                File.WriteAllText(Path.Combine(inCommon, "a.cfg"), "common");
                File.WriteAllText(Path.Combine(inCommon, "b.cfg"), "common");
                // The user copy wins, so the user folder is searched before the common one.
                Assert.AreEqual(Path.Combine(inUser, "a.cfg"), SearchPath.FindFile("a.cfg", sub));
                // FindFilesFirstInstance keeps only the first a.cfg, giving a.cfg and b.cfg (2);
                // FindFiles returns every copy, giving 3.
                Assert.AreEqual(2, SearchPath.FindFilesFirstInstance("*.cfg", sub).Length);
                Assert.AreEqual(3, SearchPath.FindFiles("*.cfg", sub).Length);
            }
            finally
            {
                // These folders live in real app-data locations, so they are removed even when an
                // assertion fails.
                Directory.Delete(inUser, true);
                Directory.Delete(inCommon, true);
            }

            string txt = MakeFile("a.txt", "");
            MakeFile("b.dat", "");
            MakeFile("c.txtx", "");
            // An exact ".txt" extension matches a.txt but not c.txtx; GetFiles with "txt" returns
            // two of the three files, one more than this.
            CollectionAssert.AreEqual(new[] { txt }, SearchPath.GetFilesWithExtension(m_dir, ".txt"));
            Assert.AreEqual(2, SearchPath.GetFiles(m_dir, "txt").Length);
        }

        [Test]
        public void TemporalDirectoryAndGetTempFileNameCreateNewFiles()
        {
            // Each call creates a new empty file, so two calls with the same prefix and extension
            // give two distinct existing files.
            string first = TemporalDirectory.GetTempFileName("pre", ".tmp");
            string second = TemporalDirectory.GetTempFileName("pre", ".tmp");
            Assert.AreNotEqual(first, second);
            Assert.IsTrue(File.Exists(first) && File.Exists(second));
            Assert.AreEqual(TemporalDirectory.Path, Path.GetDirectoryName(first));
            StringAssert.StartsWith("pre", Path.GetFileName(first));

            // Only the first three characters of the prefix are kept and the extension is ".TMP";
            // with a unique number of 0x1F the name is the prefix plus "1F", giving abc1F.TMP.
            string made = Brimeto.DiskIO.UnsafeNativeMethods.GetTempFileName(m_dir, "abcdef", 0);
            Assert.IsTrue(File.Exists(made));
            StringAssert.StartsWith("abc", Path.GetFileName(made));
            StringAssert.EndsWith(".TMP", made);
            Assert.AreEqual(Path.Combine(m_dir, "abc1F.TMP"), Brimeto.DiskIO.UnsafeNativeMethods.GetTempFileName(m_dir, "abc", 0x1F));

            // A folder that does not exist gives an IOException carrying this HResult, and a null
            // folder gives ArgumentNullException.
            IOException e = Assert.Throws<IOException>(() => Brimeto.DiskIO.UnsafeNativeMethods.GetTempFileName(Path.Combine(m_dir, "none"), "abc", 0));
            Assert.AreEqual(unchecked((int)0x80070003), e.HResult);
            Assert.Throws<ArgumentNullException>(() => Brimeto.DiskIO.UnsafeNativeMethods.GetTempFileName(null, "abc", 0));
        }

        [Test]
        public void DeleteRemovesReadOnlyFilesAndFolderContents()
        {
            string file = MakeFile("ro.txt", "x");
            File.SetAttributes(file, FileAttributes.ReadOnly);
            // The read-only attribute does not stop the deletion, and a path that does not exist
            // in the list raises no exception.
            Delete.DeleteFiles(new[] { file, Path.Combine(m_dir, "missing.txt") });
            Assert.IsFalse(File.Exists(file));

            string folder = Path.Combine(m_dir, "f");
            MakeFile("f/a.txt", "a");
            MakeFile("f/sub/b.txt", "b");
            // With one argument the folder's files and subfolders go but the folder stays; passing
            // false also removes the folder itself.
            Delete.DeleteFolder(folder);
            Assert.IsTrue(Directory.Exists(folder));
            Assert.IsEmpty(Directory.GetFileSystemEntries(folder));
            Delete.DeleteFolder(folder, false);
            Assert.IsFalse(Directory.Exists(folder));
        }

        [Test]
        public void OptionsAreTypedSavedReloadedAndReportChanges()
        {
            // OptionsManager is static and saved to a file, so a unique key keeps this test
            // independent of earlier runs.
            string key = "opt" + Guid.NewGuid().ToString("N");
            ArrayList changes = new ArrayList();
            OptionsEventHandler handler = delegate (OptionValueChangeArgs e) { changes.Add(e.Key + ":" + e.OldValue + ">" + e.NewValue); };
            OptionsManager.OptionValueChanged += handler;
            try
            {
                Assert.AreEqual(5, OptionsManager.GetInt(key, 5));
                // Only a change of an existing value is reported: the first set to 7 and the
                // repeated 7 raise no event, so only "7>8" is recorded.
                OptionsManager.SetValue(key, 7);
                OptionsManager.SetValue(key, 7);
                OptionsManager.SetValue(key, 8);
                Assert.AreEqual(8, OptionsManager.GetInt(key));
                CollectionAssert.AreEqual(new[] { key + ":7>8" }, changes);
                // Values keep their type: a stored int cannot be read with GetString until a
                // string is stored under the key.
                Assert.Throws<ArgumentException>(() => OptionsManager.GetString(key));
                OptionsManager.SetValue(key, "text");
                Assert.AreEqual("text", OptionsManager.GetString(key));

                OptionsManager.SetValue(key + "d", 2.5);
                // LoadOptions replaces the unsaved 3.5 with the saved 2.5.
                OptionsManager.SaveOptions();
                OptionsManager.SetValue(key + "d", 3.5);
                OptionsManager.LoadOptions();
                Assert.AreEqual(2.5, OptionsManager.GetDoule(key + "d"));
            }
            finally
            {
                // The handler is detached and the options file deleted so the shared static
                // manager does not carry this test's state into others.
                OptionsManager.OptionValueChanged -= handler;
                File.Delete(OptionsManager.OptionsFile);
            }

            IList pages = OptionsManager.OptionsPages;
            Assert.AreEqual(1, pages.Count);
            Assert.IsInstanceOf<SampleOptionsPage>(pages[0]);
        }

        [Test]
        public void GetObjectReadsBackAValueOfAnyType()
        {
            string key = "obj" + Guid.NewGuid().ToString("N");
            DateTime when = new DateTime(2024, 2, 8, 12, 30, 0);
            // GetObject returns the stored value whatever its type, and the overload with a null
            // default returns it too.
            OptionsManager.SetValue(key, (object)when);
            OptionsManager.SetValue(key + "s", "text");
            Assert.AreEqual(when, OptionsManager.GetObject(key));
            Assert.AreEqual("text", OptionsManager.GetObject(key + "s"));
            Assert.AreEqual("text", OptionsManager.GetObject(key + "s", null));
        }

        [Test]
        public void SignedElementIsSignedWithAKeyPairAndTheEmbeddedKeyStillDecides()
        {
            // The section type is resolved from the convertToRinex assembly; "maxRate" has no
            // signature and "other" has one that is not base64, and neither makes reading the
            // section throw.
            string config = MakeFile("signed.config",
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"signedSettings\" type=\"Brimeto.DiskIO.SignedElementsSection, convertToRinex\"/>" +
                "</configSections><signedSettings><signedElements>" +
                "<signed key=\"maxRate\" value=\"20 Hz\"/><signed key=\"other\" value=\"x\" signature=\"not base64!\"/>" +
                "</signedElements></signedSettings></configuration>");
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = config;
            SignedElementsSection section = (SignedElementsSection)ConfigurationManager
                .OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("signedSettings");
            SignedElement element = section.SignedElements["maxRate"];
            Assert.AreEqual("20 Hz", element.Value);
            Assert.IsFalse(element.SignatureIsValid);
            Assert.IsFalse(section.SignedElements["other"].SignatureIsValid);

            using (RSACryptoServiceProvider key = new RSACryptoServiceProvider(1024))
            {
                // The signature written is base64 over the UTF-16 bytes of the value with SHA-256,
                // which the same key pair verifies.
                element.SignWithKeyPairFromXmlString(key.ToXmlString(true));
                Assert.IsTrue(key.VerifyData(Encoding.Unicode.GetBytes("20 Hz"), typeof(SHA256Managed), Convert.FromBase64String(element.Signature)));
            }
            // Only the program's own key can sign a value that it accepts.
            Assert.IsFalse(element.SignatureIsValid);
        }

        [Test]
        public void CompoundFileStreamsAreWrittenReopenedAndRead()
        {
            string file = Path.Combine(m_dir, "plan.sos");
            using (ComRootStorage storage = new ComRootStorage(file, CompoundDocCreateMode.CreateNew, FileAccess.ReadWrite))
            {
                using (ComStream stream = storage.CreateStream("Data", StreamCreateMode.CreateNew, FileAccess.ReadWrite))
                {
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(12.5);
                    writer.Write("twelve");
                    writer.Flush();
                    // 15 bytes: 8 for the double, 1 length prefix and 6 for "twelve".
                    Assert.AreEqual(15, stream.Length);
                }
                // While the storage is open, a second open of the file gives
                // ShareViolationException, creating an existing stream with CreateNew gives
                // FileAlreadyExistsException, and a missing stream gives an IOException with its
                // code in the message.
                Assert.Throws<ShareViolationException>(() => new ComRootStorage(file, CompoundDocCreateMode.Open, FileAccess.Read));
                Assert.Throws<FileAlreadyExistsException>(() => storage.CreateStream("Data", StreamCreateMode.CreateNew, FileAccess.Write));
                IOException e = Assert.Throws<IOException>(() => storage.OpenStream("Missing", FileAccess.Read));
                StringAssert.Contains("0x80030002", e.Message);
            }
            // After disposal, CreateNew on an existing file and Open on a missing one fail with
            // distinct exceptions.
            Assert.Throws<FileAlreadyExistsException>(() => new ComRootStorage(file, CompoundDocCreateMode.CreateNew, FileAccess.ReadWrite));
            Assert.Throws<FileNotFoundException>(() => new ComRootStorage(file + "x", CompoundDocCreateMode.Open, FileAccess.Read));

            ComRootStorage reopened = new ComRootStorage(file, CompoundDocCreateMode.Open, FileAccess.Read);
            using (ComStream stream = reopened.OpenStream("Data", FileAccess.Read))
            {
                BinaryReader reader = new BinaryReader(stream);
                Assert.AreEqual(12.5, reader.ReadDouble());
                Assert.AreEqual("twelve", reader.ReadString());
                // The stream can seek: position 8 is just past the double, so the string reads
                // again.
                stream.Position = 8;
                Assert.AreEqual("twelve", reader.ReadString());
            }
            reopened.Close();
            // The storage is closed without using, and once closed it refuses to open streams.
            Assert.Throws<ObjectDisposedException>(() => reopened.OpenStream("Data", FileAccess.Read));
        }

        [Test]
        public void ProfileValuesAreWrittenAndReadBack()
        {
            string ini = MakeFile("set.ini", "; settings\r\n[Antenna]\r\nName = \"Choke ring\"\r\n");
            StringBuilder text = new StringBuilder(256);
            // Section and key names match without regard to case, the quotes around the value are
            // removed, and a missing key yields the default.
            ProfileAPI.GetPrivateProfileString("antenna", "NAME", "none", text, 256, ini);
            Assert.AreEqual("Choke ring", text.ToString());
            ProfileAPI.GetPrivateProfileString("Antenna", "Height", "none", text, 256, ini);
            Assert.AreEqual("none", text.ToString());

            Assert.AreNotEqual(0, ProfileAPI.WritePrivateProfileInt("Antenna", "Count", -3, ini));
            ProfileAPI.WritePrivateProfileDouble("Offsets", "North", 0.125, ini);
            ProfileAPI.WritePrivateProfileString("Offsets", "Bad", "n/a", ini);
            Assert.AreEqual(-3, ProfileAPI.GetPrivateProfileInt("Antenna", "Count", 0, ini));
            Assert.AreEqual(9, ProfileAPI.GetPrivateProfileInt("Antenna", "Missing", 9, ini));
            Assert.AreEqual(0.125, ProfileAPI.GetPrivateProfileDouble("Offsets", "North", 1, ini));
            Assert.AreEqual(1, ProfileAPI.GetPrivateProfileDouble("Offsets", "East", 1, ini));
            // A value that is not a number reads as 0 rather than the default; only a missing key
            // ("East") yields the default 1.
            Assert.AreEqual(0, ProfileAPI.GetPrivateProfileDouble("Offsets", "Bad", 1, ini));

            // The section is replaced by NUL-separated pairs ending in a double NUL; writing null
            // deletes the key. The file then keeps the comment, loses the spaces around "=" and
            // gains a new [Offsets] section.
            ProfileAPI.WritePrivateProfileSection("Antenna", "Name=Dome\0Count=2\0", ini);
            ProfileAPI.WritePrivateProfileString("Offsets", "Bad", null, ini);
            Assert.AreEqual("; settings\r\n[Antenna]\r\nName=Dome\r\nCount=2\r\n[Offsets]\r\nNorth=0.125\r\n", File.ReadAllText(ini));
            // The count is 18 characters: "Name=Dome" (9) + NUL + "Count=2" (7) + NUL; the
            // StringBuilder stops at the first NUL, so only "Name=Dome" shows.
            Assert.AreEqual(18, ProfileAPI.GetPrivateProfileSection("Antenna", text, 256, ini));
            Assert.AreEqual("Name=Dome", text.ToString());
        }

        [Test]
        public void ShellExecuteRunsTheProgramRegisteredForTheExtension()
        {
            // A random extension is registered with a file type whose open command quotes both the
            // program and "%1"; GetExeFromExtension returns the program without its quotes.
            string ext = ".t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ext))
                key.SetValue("", ext.Substring(1) + "file");
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ext.Substring(1) + "file\\shell\\open\\command"))
                key.SetValue("", "\"/bin/sh\" \"%1\"");
            try
            {
                Assert.AreEqual("/bin/sh", ShellExecute.GetExeFromExtension(ext));
                string output = Path.Combine(m_dir, "ran.txt");
                // A space in the script name checks that the path reaches the program as one
                // argument.
                string script = MakeFile("my script" + ext, "echo ran > '" + output + "'\n");
                ShellExecute.Execute(script);
                // Execute does not wait for the program, so the test polls up to 100 times at 100
                // ms, about ten seconds, for its output.
                for (int i = 0; i < 100 && !File.Exists(output); i++)
                    Thread.Sleep(100);
                Assert.IsTrue(File.Exists(output));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(ext);
                Registry.ClassesRoot.DeleteSubKeyTree(ext.Substring(1) + "file");
            }
            // Once the keys are deleted the extension has no program, and a path with no extension
            // is rejected as an argument.
            Assert.Throws<InvalidOperationException>(() => ShellExecute.GetExeFromExtension(ext));
            Assert.Throws<ArgumentException>(() => ShellExecute.Execute("noextension"));
        }

        [Test]
        public void MapiMailHandsTheMessageToTheMailService()
        {
            string outbox = Path.Combine(m_dir, "outbox");
            // MAPI32_OUTBOX points the mail service at a folder, where one file per message is
            // expected: a To line for each recipient, the subject, each attachment's path with its
            // file name in parentheses, a blank line and the body.
            Environment.SetEnvironmentVariable("MAPI32_OUTBOX", outbox);
            string attachment = MakeFile("report.txt", "r");
            MapiMail.SendMail("Daily report", "See attached.", new[] { "ops@example.org", "qa@example.org" }, new[] { attachment }, IntPtr.Zero);
            string[] mails = Directory.GetFiles(outbox);
            Assert.AreEqual(1, mails.Length);
            Assert.AreEqual("To: ops@example.org\nTo: qa@example.org\nSubject: Daily report\nAttachment: " + attachment + " (report.txt)\n\nSee attached.\n",
                File.ReadAllText(mails[0]));

            // An attachment that does not exist makes SendMail throw, with the code at the end of
            // the message.
            ApplicationException e = Assert.Throws<ApplicationException>(() =>
                MapiMail.SendMail("s", "t", "ops@example.org", Path.Combine(m_dir, "gone.txt"), IntPtr.Zero));
            StringAssert.EndsWith(": 11", e.Message);
        }

        /// <summary>
        /// Cdecl with a string argument and a pointer-sized result, to match the library export
        /// bound below.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr StrLen(string text);

        [Test]
        public void DllPlugInCallsAnExportOfTheLoadedLibrary()
        {
            // The library is loaded by name and Create binds an export to the delegate type;
            // strlen of "rinex" gives 5. A library that cannot be loaded gives ArgumentException.
            using (DllPlugIn plugIn = new DllPlugIn("libc.so.6"))
            {
                StrLen strlen = plugIn.Create<StrLen>("strlen");
                Assert.AreEqual(5, strlen("rinex").ToInt32());
            }
            Assert.Throws<ArgumentException>(() => new DllPlugIn(Path.Combine(m_dir, "none.so")));
        }
    }
}
