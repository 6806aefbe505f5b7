/*
 * Checks lookups on a ReceiverList against fixed receiver, manufacturer, alias, blue book and
 * extended observation data that the list is expected to hold. A new list is built before each
 * test, after the base fixture's own setup runs. Lookup tests fetch one entry by name, id, alias
 * or old TNL id and compare its fields. Cursor tests start an IntPtr at zero and pass it by ref to
 * a Get-next method several times, then check either the entry reached or that stepping past the
 * end throws InvalidOperationException. Two private helpers compare a whole receiver entry or a
 * slice of a double array.
 */
using System;
using NUnit.Framework;

namespace Brimeto.Geodetic.Receiver.UnitTests
{
    /// <summary>Unit tests that read receiver.ini config file</summary>
    [TestFixture]
    public class UTReadReceiverINI : UTRecBase
    {
        /// <summary>
        /// Rebuilt in SetUp, so each test works on its own instance.
        /// </summary>
        private ReceiverList _ReceiverList;
        [NUnit.Framework.SetUp]
        public override void SetUp()
        {
            // Base setup runs first, so the list is constructed only after the base fixture has
            // prepared whatever it needs.
            base.SetUp();
            _ReceiverList = new ReceiverList();
        }
        /// <summary>Test that GetReceiverEntryByName method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetReceiverEntryByName()
        {
            ReceiverEntry result = _ReceiverList.GetReceiverEntryByName("C12_6");
            Assert.AreEqual("C12_6", result.Name, "C12_6 model name");
            Assert.AreEqual("Brimeto", result.Manufacturer, "C12_6 manufacturer");
        }
        /// <summary>Test the GetNextReceiverEntry method</summary>
        [NUnit.Framework.Test]
        public void GetNextReceiverEntry()
        {
            bool recalc = true;
            IntPtr iterator = IntPtr.Zero;
            // The iterator starts at IntPtr.Zero and each call moves it on through ref; only the
            // entry returned by the fourth call is checked.
            ReceiverEntry result = _ReceiverList.GetNextReceiverEntry(ref iterator, recalc);
            result = _ReceiverList.GetNextReceiverEntry(ref iterator, recalc);
            result = _ReceiverList.GetNextReceiverEntry(ref iterator, recalc);
            result = _ReceiverList.GetNextReceiverEntry(ref iterator, recalc);
            Assert.AreEqual(result.Name, "C12", "C12 name");
            Assert.AreEqual(result.Manufacturer, "Brimeto", "T12 Manufacturer");
            Assert.AreEqual(result.Id, 13, "C12 Id");
            Assert.AreEqual(result.TnlId, 2, "T12 TNL Id");
            Assert.AreEqual(result.NumChannels, 8, "T12 numchans default");
            Assert.AreEqual(result.NumFixes, 1, "T12 Fixes size");
            // Checks ten values from index 0; the Limits length is not asserted here, so a shorter
            // array would fail with IndexOutOfRangeException inside AssertValues rather than with
            // an assertion message.
            AssertValues(result.Limits, 0, "C12 setting count", 0, 1.4, 0.01, 0.05, 0, 0, 0, 0, 0, 0);
        }
        /// <summary>Test the GetNextTNLReceiverEntry method</summary>
        [ExpectedException(typeof(InvalidOperationException))]
        [NUnit.Framework.Test]
        public void GetNextTNLReceiverEntry()
        {
            bool m_bRecalc = true;
            IntPtr iterator = IntPtr.Zero;
            int manufacturerCount = 0;
            // The final call below is expected to throw InvalidOperationException, so the loop
            // must step exactly as many times as there are Brimeto receivers, counted here from
            // the enumerator.
            foreach (Receiver rcvr in new ReceiverEnumerator())
            {
                // Exact, case-sensitive comparison, so the count covers only entries whose
                // manufacturer is spelled exactly this way.
                if (rcvr.Manufacturer == "Brimeto")
                {
                    manufacturerCount++;
                }
            }
            for (int i = 0; i < manufacturerCount; i++)
            {
                _ReceiverList.GetNextTNLReceiverEntry(ref iterator, m_bRecalc);
            }
            Console.WriteLine("do nothing");
            // After manufacturerCount steps the iterator is past the last TNL entry, so this call
            // is the one meant to throw.
            _ReceiverList.GetNextTNLReceiverEntry(ref iterator, m_bRecalc);
        }
        /// <summary>Test the GetNextAliasEntry method</summary>
        [ExpectedException(typeof(InvalidOperationException))]
        [NUnit.Framework.Test]
        public void GetNextAliasEntry()
        {
            IntPtr iterator = IntPtr.Zero;
            // Id 182 is expected to have exactly two aliases, so the third call on the same
            // iterator must throw; a failing assert before it raises NUnit's AssertionException,
            // which does not match the expected type, so the test then fails.
            AliasEntry alias = _ReceiverList.GetNextAliasEntry(182, ref iterator);
            Assert.AreEqual("a770", alias.Alias, "alias");
            alias = _ReceiverList.GetNextAliasEntry(182, ref iterator);
            Assert.AreEqual("next alias", alias.Alias, "alias");
            _ReceiverList.GetNextAliasEntry(182, ref iterator);
        }
        /// <summary>Test that GetReceiverEntryById method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetReceiverEntryById()
        {
            Int16 id = 13;
            // Expected to be the same entry reached by the fourth step in GetNextReceiverEntry;
            // here the Limits length of 10 is also checked.
            ReceiverEntry result1 = _ReceiverList.GetReceiverEntryById(id);
            Assert.AreEqual(result1.Name, "C12", "C12 name");
            Assert.AreEqual(result1.Manufacturer, "Brimeto", "T12 Manufacturer");
            Assert.AreEqual(result1.Id, 13, "C12 Id");
            Assert.AreEqual(result1.TnlId, 2, "T12 TNL Id");
            Assert.AreEqual(result1.NumChannels, 8, "T12 numchans default");
            Assert.AreEqual(result1.NumFixes, 1, "T12 Fixes size");
            Assert.AreEqual(result1.Limits.Length, 10, "C12 setting count");
            AssertValues(result1.Limits, 0, "C12 setting count", 0, 1.4, 0.01, 0.05, 0, 0, 0, 0, 0, 0);
        }
        /// <summary>Test that GetReceiverEntryByNameOrAlias method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetReceiverEntryByNameOrAlias()
        {
            // Three different inputs (the model name itself, a second name and the alias a770)
            // must all resolve to one entry, so every check expects the name C12_8APC.
            string inputName = "C12_8APC";
            ReceiverEntry result = _ReceiverList.GetReceiverEntryByNameOrAlias(inputName);
            CheckNameOrAliasEntry(result, "C12_8APC");
            inputName = "T12No board";
            result = _ReceiverList.GetReceiverEntryByNameOrAlias(inputName);
            CheckNameOrAliasEntry(result, "C12_8APC");
            inputName = "a770";
            result = _ReceiverList.GetReceiverEntryByNameOrAlias(inputName);
            CheckNameOrAliasEntry(result, "C12_8APC");
        }
        /// <summary>Test that GetReceiverEntryByOldTNLId method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetReceiverEntryByOldTNLId()
        {
            // The flag picks between two entries sharing TNL id 2: false gives C12 (Id 13, 8
            // channels) and true gives Challenger (Id 14, 7 channels, with nonzero limits at
            // indices 4, 7 and 8).
            Int16 TNLId = 2;
            bool DNAFirst = false;
            ReceiverEntry result1 = _ReceiverList.GetReceiverEntryByOldTNLId(TNLId, DNAFirst);
            Assert.AreEqual(DNAFirst, false, "scintillator");
            Assert.AreEqual(result1.Name, "C12", "C12 name");
            Assert.AreEqual(result1.Manufacturer, "Brimeto", "T12 Manufacturer");
            Assert.AreEqual(result1.Id, 13, "C12 Id");
            Assert.AreEqual(result1.TnlId, 2, "T12 TNL Id");
            Assert.AreEqual(result1.NumChannels, 8, "T12 numchans default");
            Assert.AreEqual(result1.NumFixes, 1, "T12 Fixes size");
            Assert.AreEqual(result1.Limits.Length, 10, "C12 setting count");
            AssertValues(result1.Limits, 0, "C12 setting count", 0, 1.4, 0.01, 0.05, 0, 0, 0, 0, 0, 0);

            DNAFirst = true;
            result1 = _ReceiverList.GetReceiverEntryByOldTNLId(TNLId, DNAFirst);
            Assert.AreEqual(DNAFirst, true, "scintillator");
            Assert.AreEqual(result1.Name, "Challenger", "C12 name");
            Assert.AreEqual(result1.Manufacturer, "Brimeto", "T12 Manufacturer");
            Assert.AreEqual(result1.Id, 14, "C12 Id");
            Assert.AreEqual(result1.TnlId, 2, "T12 TNL Id");
            Assert.AreEqual(result1.NumChannels, 7, "T12 numchans default");
            Assert.AreEqual(result1.NumFixes, 1, "T12 Fixes size");
            Assert.AreEqual(result1.Limits.Length, 10, "C12 setting count");
            AssertValues(result1.Limits, 0, "C12 setting count", 0, 1.4, 0.01, 0.05, 0.24, 0, 0, 0.01, 0.02, 0);
        }
        /// <summary>Test that GetManufacturerEntryByName method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetManufacturerEntryByName()
        {
            String name = "Brimeto";
            Manufacturer result1 = _ReceiverList.GetManufacturerEntryByName(name);
            Assert.AreEqual(result1.Name, "Brimeto", "Manufacturer name");
            Assert.AreEqual(result1.Id, 10, "Manufacturer FMC array size");
        }
        /// <summary>Test that GetManufacturerEntryById method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetManufacturerEntryById()
        {
            Int16 mfcId = 13;
            Manufacturer result1 = _ReceiverList.GetManufacturerEntryById(mfcId);
            // Id 13 maps to a different manufacturer from the Brimeto entry, whose lookup by name
            // expects Id 10.
            Assert.AreEqual(result1.Name, "Male Name", "Manufacturer name");
            Assert.AreEqual(result1.Id, 13, "Manufacturer FMC array size");
        }
        /// <summary>Test the GetNextManufacturerEntry method</summary>
        [NUnit.Framework.Test]
        public void GetNextManufacturerEntry()
        {
            IntPtr it = IntPtr.Zero;
            Manufacturer m1 = _ReceiverList.GetNextManufacturerEntry(ref it);
            m1 = _ReceiverList.GetNextManufacturerEntry(ref it);
            m1 = _ReceiverList.GetNextManufacturerEntry(ref it);
            m1 = _ReceiverList.GetNextManufacturerEntry(ref it);
            // The fourth and fifth steps both return the name Brimeto but with Ids 3 and 4, so in
            // this sequence the name alone does not identify an entry.
            Assert.AreEqual("Brimeto", m1.Name, "Manufacturer name");
            Assert.AreEqual(3, m1.Id, "Manufacturer name");
            m1 = _ReceiverList.GetNextManufacturerEntry(ref it);
            Assert.AreEqual(m1.Name, "Brimeto", "Manufacturer name");
            Assert.AreEqual(m1.Id, 4, "Manufacturer name");
        }
        /// <summary>Test the GetBlueBookEntryById method</summary>
        [NUnit.Framework.Test]
        public void GetBlueBookEntryById()
        {
            Int16 bbdId = 89;
            BlueBook result1 = _ReceiverList.GetBlueBookEntryById(bbdId);
            Assert.AreEqual(result1.Id, 89, "bluebook id");
            Assert.AreEqual(result1.LinearInformation, "bluebook linear info", "Manufacturer name");
            Assert.AreEqual(result1.FixInformation, "96 space-imager private", "bluebook id");
            // These fields are strings, so the value is compared as text including its unit.
            Assert.AreEqual(result1.CarrierRms, "1mm", "bluebook id");
        }
        /// <summary>Test that GetExtendedObsParms method works correctly</summary>
        [NUnit.Framework.Test]
        public void GetExtendedObsParms()
        {
            int version = 10;
            int mask = 4;
            Int16 iId = 100;
            // The cast throws InvalidCastException if Values holds anything other than a double
            // array.
            double[] parms = (double[])_ReceiverList.GetExtendedObsParms(iId).Values;
            // 10 times 4 gives 40 expected values.
            Assert.AreEqual(parms.Length, version * mask, "extended obs parameter size");
            // Covers indices 0 to 19 as five groups of four.
            AssertValues(parms, 0, "extended obs param",
                0.16, 0.377, 0d, 0.04,
                0.24, 0.622, 0d, 0.04,
                0.01, 1d, 20d, 0.167,
                0.05, 1d, 20d, 0.167,
                0.24, 0.599, 0d, 0.04);
            // Covers indices 24 to 31; indices 20 to 23 and 32 to 39 are not compared by this
            // test.
            AssertValues(parms, 24, "extended obs param",
                0.24, 1.715, 0d, 0.067,
                0.01, 1d, 20d, 0.167);
        }

        /// <summary>
        /// Shared by the three lookups in GetReceiverEntryByNameOrAlias; only the name varies, and
        /// every other field is fixed to the entry with Id 161.
        /// </summary>
        private static void CheckNameOrAliasEntry(ReceiverEntry result, string name)
        {
            Assert.AreEqual(result.Name, name, "C12_6 model name");
            Assert.AreEqual(result.Manufacturer, "Brimeto", "C12_6 manufacturer");
            Assert.AreEqual(result.Id, 161, "C12 Id");
            Assert.AreEqual(result.TnlId, 255, "T12 TNL Id");
            Assert.AreEqual(result.NumChannels, 3, "T12 numchans default");
            Assert.AreEqual(result.NumFixes, 8, "T12 Fixes size");
            Assert.AreEqual(result.Limits.Length, 10, "C12 setting count");
            AssertValues(result.Limits, 0, "C12 setting count", 0.16, 1.4, 0.01, 0.05, 0.24, 0, 0, 0.01, 0.02, 0.05);
        }

        /// <summary>
        /// Compares expected.Length items of values starting at index start, so the array may be
        /// longer than the check; for example, start 24 with eight expected values reads values[24]
        /// through values[31].
        /// </summary>
        private static void AssertValues(double[] values, int start, string message, params object[] expected)
        {
            for (int i = 0; i < expected.Length; i++)
            {
                // Throws IndexOutOfRangeException if start plus expected.Length exceeds
                // values.Length.
                Assert.AreEqual(values[start + i], expected[i], message);
            }
        }
    }
}
