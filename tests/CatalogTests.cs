/*
 * Exercises the antenna and receiver catalogs through their lookups by RINEX name, name, type,
 * code and id, through their enumerators, and through the lookups that the conversion code makes
 * on them. Every expected value is a fixed entry of the sample tables, so a change to those tables
 * changes the assertions here. The last test runs in a single-threaded apartment because an
 * invalid height code opens a message box, which a watcher closes so that the call can return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using NUnit.Framework;
using Brimeto.Geodetic.Antenna;
using Brimeto.Geodetic.Receiver;
using brimeto.rinex;

namespace tests
{
    /// <summary>
    /// The antenna and receiver catalogs, read from the sample tables of the antenn32 and
    /// rxinfo32 stand-ins.
    /// </summary>
    [TestFixture]
    public class CatalogTests
    {
        [Test]
        public void AntennasByRINEXNameNameTypeAndCode()
        {
            // The model name is padded to sixteen columns, and the radome field NONE takes the
            // last four columns of the RINEX antenna type.
            Antenna rover = Antenna.CreateAntennaByRINEXName("GENR1           NONE");
            Assert.AreEqual("Generic Rover R1", rover.Name);
            Assert.AreEqual(1, rover.Type);
            Assert.AreEqual("GR1", rover.CharCode);
            Assert.AreEqual("Generic rover antenna", rover.Description);
            Assert.AreEqual("GENERIC", rover.Manufacturer);

            Assert.AreEqual("GENB2           NONE", Antenna.CreateAntennaByName("Generic Base B2").RINEXName);
            Assert.AreEqual("Generic Choke C3", Antenna.CreateAntennaByType(300).Name);
            // Three hex digits name types from 0x100 up.
            Assert.AreEqual(300, Antenna.CreateAntennaByCode("12C").Type);
            // A single character still reads as the plain type; the 12C above is 0x12C = 256 + 32
            // + 12 = 300.
            Assert.AreEqual(2, Antenna.CreateAntennaByCode("2").Type);

            // A RINEX name with a serial number gives the antenna registered under name and serial.
            Antenna serial = Antenna.CreateAntenna("GENC3           SCIS", "7001");
            // The serial entry has its own type, 10001, but keeps the name of the type 300
            // antenna.
            Assert.AreEqual(10001, serial.Type);
            Assert.AreEqual("7001", serial.SerialNumber);
            Assert.AreEqual("Generic Choke C3", serial.Name);

            // An unknown key gives null, not the unknown antenna; only CreateUnknownAntenna gives
            // type 0.
            Assert.IsNull(Antenna.CreateAntennaByRINEXName("NOSUCH"));
            Assert.IsNull(Antenna.CreateAntennaByName("No such antenna"));
            Assert.IsNull(Antenna.CreateAntennaByType(999));
            Assert.AreEqual(0, Antenna.CreateUnknownAntenna().Type);
        }

        [Test]
        public void EnumeratorListsEveryAntenna()
        {
            List<string> names = new List<string>();
            foreach (Antenna antenna in new AntennaEnumerator())
                names.Add(antenna.Key);
            // AreEqual compares order, so the unknown antenna must come first and the serial entry
            // must follow its base antenna, keyed by name plus serial.
            CollectionAssert.AreEqual(new[] { "UNKNOWN", "Generic Rover R1", "Generic Base B2", "Generic Choke C3",
                "Generic Choke C3 7001", "Generic Patch P4" }, names);
        }

        [Test]
        public void MeasurementMethodsAndTrueVerticalHeight()
        {
            Antenna rover = Antenna.CreateAntennaByType(1);
            // AreEquivalent ignores order, so only the set of method indexes is fixed.
            CollectionAssert.AreEquivalent(new[] { 0, 1, 2 }, rover.SupportedMethods);
            Assert.AreEqual("Top of notch", rover.GetMeasurementMethod(2));
            Assert.AreEqual(0, rover.GetMeasurementMethod("slant to bumper edge"));
            // Spaces around the method string do not stop it from matching.
            Assert.IsTrue(rover.IsMethodStringSupported(" Bottom of antenna mount "));
            Assert.IsFalse(rover.IsMethodIndexSupported(3));
            Assert.IsTrue(rover.HasRINEXMethod);
            Assert.AreEqual(1, rover.RINEXMethod);

            // Vertical: the height plus the method's offset; slant: reduced by the radius first.
            Assert.AreEqual(1.56, rover.GetTrueVerticalHeight(1, 1.5), 1e-9);
            // Slant method 0 with radius 0.12 and offset 0.065 gives sqrt(2.25 - 0.0144) + 0.065,
            // about 1.4952 + 0.065 = 1.5602.
            Assert.AreEqual(Math.Sqrt(1.5 * 1.5 - 0.12 * 0.12) + 0.065, rover.GetTrueVerticalHeight(0, 1.5), 1e-9);
            // A zero height still gets the 0.06 offset of method 1.
            Assert.AreEqual(0.06, rover.GetTrueVerticalHeight(1, 0.0), 1e-9);
            // The cache keeps results per antenna: another antenna with the same method and height
            // gets its own.
            Assert.AreEqual(1.535, Antenna.CreateAntennaByType(2).GetTrueVerticalHeight(1, 1.5), 1e-9);
            // Method 3 is not in SupportedMethods, so the call throws instead of returning a
            // height.
            Assert.Throws<InvalidOperationException>(() => rover.GetTrueVerticalHeight(3, 1.5));
            // A slant of 0.1 is shorter than the 0.12 radius, which leaves no real vertical leg,
            // so the call throws.
            Assert.Throws<InvalidTrueVerticalHeightException>(() => rover.GetTrueVerticalHeight(0, 0.1));
        }

        [Test]
        public void ReceiversByNameIdAndOldId()
        {
            Receiver byName = new Receiver("RX-500");
            Assert.AreEqual(30, byName.Id);
            Assert.AreEqual("Maker Two", byName.Manufacturer);
            Assert.AreEqual(11, byName.ManufacturerId);
            Assert.AreEqual(2, byName.NumberOfAlias);
            // OldId is -1 for a receiver that has no old id.
            Assert.AreEqual(-1, byName.OldId);

            Receiver byId = new Receiver((short)20);
            Assert.AreEqual("RX-100", byId.Name);
            Assert.AreEqual(3, byId.OldId);
            Assert.AreEqual(0u, byId.Flag);

            // Two receivers share old id 3: the flag picks the one with L2.
            Assert.AreEqual(21, new Receiver((short)3, true).Id);
            Assert.AreEqual(20, new Receiver((short)3, false).Id);

            // The Receiver constructor throws on an unknown id, whereas CrinexFile.getReceiver
            // falls back to id 255 below.
            Assert.Throws<InvalidOperationException>(() => new Receiver((short)99));
        }

        [Test]
        public void ReceiverObservationParameters()
        {
            Receiver receiver = new Receiver((short)30);
            CollectionAssert.AreEqual(new[] { 0.16, 0.24, 0.01, 0.05, 0.24, 0.0, 0.24, 0.01, 0.01, 0.05 }, receiver.ObsParams);
            // The forty extended values form four rows of ten.
            Assert.AreEqual(40, receiver.ExtendedObsParams.Length);
            // Rows of ten values: row 2, column 5 is value 25.
            Assert.AreEqual(1.715, receiver.GetExtObsElement(2, 5));
            // The index is row times ten plus column, so row 1, column 2 is index 12.
            Assert.AreEqual(receiver.ExtendedObsParams[12], receiver.GetExtObsElement(1, 2));

            // A receiver whose table gives no extended parameters still has its record, all zero.
            CollectionAssert.AreEqual(new double[40], new Receiver((short)20).ExtendedObsParams);
        }

        [Test]
        public void ReceiverEnumeratorGivesEachEntry()
        {
            Dictionary<int, string> makers = new Dictionary<int, string>();
            // Dictionary.Add throws on a repeated key, so this loop also checks that each id is
            // unique, even where names repeat.
            foreach (Receiver receiver in new ReceiverEnumerator())
                makers.Add(receiver.Id, receiver.Manufacturer);
            CollectionAssert.AreEquivalent(new[] { 255, 20, 21, 30, 40, 41 }, makers.Keys);
            Assert.AreEqual("Unknown", makers[255]);
            // Two receivers share the name RX-700; each keeps its own maker.
            Assert.AreEqual("#29158", makers[40]);
            Assert.AreEqual("Maker Two", makers[41]);
        }

        [Test]
        public void ConversionLooksUpReceiversAndAntennas()
        {
            Assert.AreEqual("RX-500", CrinexFile.getReceiver(30).Name);
            Assert.AreEqual("Maker Two", CrinexFile.getReceiver(30).Manufacturer);
            // An unknown id falls back to the entry with id 255, which the enumerator test shows
            // as maker Unknown.
            Assert.AreEqual(255, CrinexFile.getReceiver(99).Id);

            Assert.AreEqual("Generic Choke C3", CrinexFile.getAntenna(300).Name);
            Assert.AreEqual(300, CrinexFile.getAntenna("GC3").Type);
            Assert.AreEqual(300, CrinexFile.getAntennaID("Generic Choke C3"));
            // no RINEX name, an unknown code, an unknown name: the unknown antenna
            Assert.AreEqual(0, CrinexFile.getAntenna(4).Type);
            Assert.AreEqual(0, CrinexFile.getAntenna("ZZ").Type);
            Assert.AreEqual(0, CrinexFile.getAntennaID("No Such Antenna"));
        }

        [Test, Apartment(ApartmentState.STA)]
        public void ArpHeightByHeightCode()
        {
            new CrinexConverter(null, null);
            // 1.44 is 1.5 less 0.06, the same figure that method 1 adds in GetTrueVerticalHeight
            // above; code R leaves the height unchanged.
            Assert.AreEqual(1.44, CrinexConverter.arpHeight(1, 1.5, 'V'));
            Assert.AreEqual(1.5002, CrinexConverter.arpHeight(1, 1.5, 'S'));
            Assert.AreEqual(1.518, CrinexConverter.arpHeight(1, 1.5, '2'));
            Assert.AreEqual(1.5, CrinexConverter.arpHeight(1, 1.5, 'R'));

            // an invalid code: a message box says so, the height stays
            string caption = null;
            // The handler has to close the box, because the modal message box would otherwise keep
            // arpHeight from returning.
            WindowTests.whenDialogOpens(box =>
            {
                caption = box.Text;
                box.Close();
            });
            Assert.AreEqual(1.5, CrinexConverter.arpHeight(1, 1.5, 'X'));
            // The caption is checked as the exact string that the message box shows.
            Assert.AreEqual("brimeto.rinex.sGRQsr7wLJ1JOepsBl.cnsl029", caption);
        }
    }
}
