/*
 * NUnit tests check how a Receiver is built from no arguments, a name, a short id with and without
 * a boolean flag, or a name plus a second string, and how Equals compares two receivers. Each test
 * builds its own Receiver and compares its properties against fixed values. The failure message
 * ShouldBeEqualTo and the per-test preparation come from the base class UTRecBase.
 */
#region using

using System;
using NUnit.Framework;

#endregion

namespace Brimeto.Geodetic.Receiver.UnitTests
{
    /// <summary>
    /// this is a test fixture for the Receiver class
    /// </summary>
    [TestFixture]
    public class UTReceiver : UTRecBase
    {

        #region public methods

        /// <summary>
        /// prepares each test
        /// </summary>
        [SetUp]
        public override void SetUp()
        {
            // Only delegates, so any preparation the base class does still runs before each test
            // here.
            base.SetUp();
        }

        /// <summary>
        /// test case for the ctor without any parameters
        /// </summary>
        [Test]
        public void UnknownReceiver()
        {
            Receiver rec = new Receiver();

            // With no arguments the receiver falls back to the "Unknown" record; the same five
            // values reappear in SetReceiver_withOldID.
            Assert.AreEqual("Unknown", rec.Name, ShouldBeEqualTo);

            Assert.AreEqual(255, rec.Id, ShouldBeEqualTo);

            Assert.AreEqual("Unknown", rec.Manufacturer, ShouldBeEqualTo);

            Assert.AreEqual(0, rec.ManufacturerId, ShouldBeEqualTo);

            Assert.AreEqual(0, rec.NumberOfAlias, ShouldBeEqualTo);
        }

        /// <summary>
        /// test for setting a receiver by its name
        /// and checking its parameters and serial number
        /// </summary>
        [Test]
        [ExpectedException(typeof(ApplicationException))]
        public void SetReceiver()
        {
            Receiver rec = new Receiver("ReceiverName");

            Assert.AreEqual("ReceiverName", rec.Name, ShouldBeEqualTo);
            Assert.AreEqual(182, rec.Id, ShouldBeEqualTo);
            Assert.AreEqual("Manufacturer", rec.Manufacturer, ShouldBeEqualTo);
            Assert.AreEqual(10, rec.ManufacturerId, ShouldBeEqualTo);
            Assert.AreEqual(2, rec.NumberOfAlias, ShouldBeEqualTo);

            #region observation parameters

            // Ten observation parameters are expected; the length is checked first so the indexed
            // loop below cannot run past the end of rec.ObsParams.
            double[] expectedObsParams =
            {
                0.16, 0.24, 0.01, 0.05, 0.24, 0.0, 0.24, 0.01, 0.01, 0.05
            };

            Assert.AreEqual(expectedObsParams.Length, rec.ObsParams.Length, ShouldBeEqualTo);

            for (int i = 0; i < expectedObsParams.Length; i++)
            {
                Assert.AreEqual(expectedObsParams[i], rec.ObsParams[i], ShouldBeEqualTo);
            }

            #endregion

            #region extended observation parameters

            // ExtendedObsParams is read as 4 rows of 10, so it must hold exactly 40 values.
            int valuesPerRow = 10;
            int rows = 4;

            Assert.AreEqual(valuesPerRow * rows, rec.ExtendedObsParams.Length, ShouldBeEqualTo);

            // Only 32 of the 40 positions are compared; indices 20–23 and 32–35 are skipped. The
            // two arrays are paired by position, so checkedIndices[20] = 24 is compared with
            // expectedExtendedObsParams[20] = 0.01.
            int[] checkedIndices =
            {
                0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
                10, 11, 12, 13, 14, 15, 16, 17, 18, 19,
                24, 25, 26, 27, 28, 29, 30, 31,
                36, 37, 38, 39
            };

            double[] expectedExtendedObsParams =
            {
                0.16, 0.377, 0.0, 0.04, 0.24, 0.622, 0.0, 0.04, 0.01, 1.0,
                20.0, 0.167, 0.05, 1.0, 20.0, 0.167, 0.24, 0.599, 0.0, 0.04,
                0.24, 1.715, 0.0, 0.067, 0.01, 1.0, 20.0, 0.167,
                0.05, 1.0, 20.0, 0.167
            };

            for (int i = 0; i < checkedIndices.Length; i++)
            {
                Assert.AreEqual(
                    expectedExtendedObsParams[i],
                    rec.ExtendedObsParams[checkedIndices[i]],
                    ShouldBeEqualTo);
            }

            #endregion

            #region serial number

            // The fixture expects an ApplicationException, so this test passes only if some step
            // in it throws one. The two serial-number assignments are its last steps.
            rec.SerialNumber = "SerialNumber1";

            rec.SerialNumber = "SerialNumber2";

            #endregion
        }

        /// <summary>
        /// tests the reading of the receiver data from the data base
        /// use the constructor for setting the receiver with oldID
        /// </summary>
        [Test]
        public void SetReceiver_withOldID()
        {
            // Reading for an unknown receiver
            Receiver rec = new Receiver((short)4);

            // Short id 4 without the flag gives the same "Unknown" record as the default
            // constructor, with Id 255.
            Assert.AreEqual("Unknown", rec.Name, ShouldBeEqualTo);
            Assert.AreEqual(255, rec.Id, ShouldBeEqualTo);
            Assert.AreEqual("Unknown", rec.Manufacturer, ShouldBeEqualTo);
            Assert.AreEqual(0, rec.ManufacturerId, ShouldBeEqualTo);
            Assert.AreEqual(0, rec.NumberOfAlias, ShouldBeEqualTo);
        }


        /// <summary>
        /// test for setting the recrod with old ID and L2
        /// </summary>
        [Test]
        public void SetReceiver_withOldID_andL2()
        {
            // Adding true to the same short id 4 selects a known record, with Id 17 and 12 aliases
            // instead of the "Unknown" fallback.
            Receiver rec = new Receiver((short)4, true);

            Assert.AreEqual("Ashtech_ASHTxp10_Extended", rec.Name, ShouldBeEqualTo);
            Assert.AreEqual(17, rec.Id, ShouldBeEqualTo);
            Assert.AreEqual("Ashtech", rec.Manufacturer, ShouldBeEqualTo);
            Assert.AreEqual(1, rec.ManufacturerId, ShouldBeEqualTo);
            Assert.AreEqual(12, rec.NumberOfAlias, ShouldBeEqualTo);
        }

        /// <summary>
        /// test for equals overload
        /// </summary>
        [Test]
        public void EqualTest()
        {
            Receiver recA = new Receiver("Brimeto_ZephyrGNSS_3");
            Receiver recB = new Receiver("Brimeto_ZephyrGNSS_3");

            // Two receivers built from the same name must compare equal through the Equals
            // override.
            Assert.IsTrue(recA.Equals(recB));

            // Same first name but an added second string argument; the receiver must then compare
            // unequal to recA.
            Receiver recC = new Receiver("Brimeto_ZephyrGNSS_3", "Ashtech_Z12_move");

            Assert.IsTrue(!recA.Equals(recC));
        }

        #endregion
    }
}
