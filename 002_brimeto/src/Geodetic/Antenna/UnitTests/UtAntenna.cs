/*
 * NUnit tests for the Antenna class, built by name, by numeric type or as an unknown antenna,
 * checking its properties, PCT entry lookup, RINEX name list, true vertical height and supported
 * method strings. The last test changes a global current antenna model through AntennaModel and
 * checks that an existing antenna's phase table follows it. That test resets the global model at
 * its end, so the tests do not depend on the order they run in.
 */
using System;
using NUnit.Framework;
using Brimeto.Geodetic.Antenna;
namespace Brimeto.Geodetic.Antenna.UnitTests
{
  /// <summary>
  /// Antenna unit tests.
  /// </summary>
  [TestFixture]
  public class UTAntenna : UTBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public UTAntenna() : base() { }

    /// <summary>
    /// Test Properties.
    /// </summary>
    [Test]
    public void TestProperties()
    {
      Antenna a;

      // Test constructor with antenna name.
      a = new Antenna("TRM55971.00 SCIS-2");
      string lName = a.Name;
      Assert.AreEqual("TRM55971.00 SCIS-2", lName, "Antenna name");
      string lDescription = a.Description;
      Assert.AreEqual("TRM55971.00", lDescription, "Antenna description");
      string lGraphicsFilePath = a.GraphicsFilePath;
      // Only the file name ending is checked, so the test passes whatever directory the graphics
      // files sit in.
      Assert.AreEqual(true, lGraphicsFilePath.EndsWith("TRM55971.00 SCIS-2.png"), "Invalid graphics file path");
      int lType = a.Type;
      Assert.AreEqual(5, lType, "Antenna type");
      bool lIsCustom = a.IsCustom;
      Assert.AreEqual(false, lIsCustom, "Custom antenna");
      string lModel = a.DCName;
      Assert.AreEqual("TRM55971.00", lModel, "DC name");
      int lRINEXMethodCode = a.RINEXMethod;
      Assert.AreEqual(2, lRINEXMethodCode, "RINEX method");

      // True vertical height
      Antenna b = new Antenna("TRM29659.00");
      Assert.AreEqual(0, b.RINEXMethod, "RINEX method");
      // With a base height of 0.0, the result is just this antenna's own correction under method
      // 0, here 0.11.
      Assert.AreEqual(0.11, b.GetTrueVerticalHeight(b.RINEXMethod, 0.0), "True vertical height");
      // This antenna has an empty DC name, while the next two return their own model names.
      Assert.AreEqual("", b.DCName, "DC name");

      Antenna c = new Antenna("TRM57970.00");
      Assert.AreEqual(0, c.RINEXMethod, "RINEX method");
      Assert.AreEqual(0.035, c.GetTrueVerticalHeight(c.RINEXMethod, 0.0), "True vertical height");
      Assert.AreEqual("TRM57970.00", c.DCName, "DC name");

      Antenna d = new Antenna("TRM41249.00");
      Assert.AreEqual(0, d.RINEXMethod, "RINEX method");
      Assert.AreEqual(0.03481, d.GetTrueVerticalHeight(d.RINEXMethod, 0.0), "True vertical height");
      Assert.AreEqual("TRM41249.00", d.DCName, "DC name");

      // The factory's return value has to be cast back to Antenna to reach its members.
      Antenna e = (Antenna)Antenna.CreateUnknownAntenna();
      Assert.AreEqual(true, e.HasRINEXMethod, "Has RINEX Method Code");
      // The unknown antenna adds no correction: 0.0 in gives 0.0 out.
      Assert.AreEqual(0.0, e.GetTrueVerticalHeight(0, 0.0), "True vertical height");
      Assert.AreEqual("Unknown", e.DCName, "DC name");
    }

    [Test]
    public void TestPCTFilesIterator()
    {
      Antenna a;

      // Constructor
      a = new Antenna("TRM22020.00+GP SCIT-2");

      // A combined name with a '+' is expected to give two PCT entries.
      var lPCTEntries = a.PCTEntries;
      Assert.AreEqual(2, lPCTEntries.Count, "Invalid count");

      Antenna.PCTEntry lPCTEntry;

      // Get from index
      lPCTEntry = lPCTEntries["TRM55971.00"] as Antenna.PCTEntry;
      Assert.AreEqual("TRM55971.00.pct", lPCTEntry.File, "Invalid PCT file");
      Assert.AreEqual("TRM55971.00", lPCTEntry.Model, "Invalid PCT model");

      // Search model
      lPCTEntry = lPCTEntries["TRM55971.00 SCIS-1"] as Antenna.PCTEntry;
      Assert.AreEqual("TRM55971.00 SCIS-1.pct", lPCTEntry.File, "Invalid PCT file of custom model");
      Assert.AreEqual("TRM55971.00 SCIS-1", lPCTEntry.Model, "Invalid PCT model of custom model");
    }

    [Test]
    public void TestRINEXNameIterator()
    {
      Antenna a = new Antenna("Evvelio 55971.00 AS");
      Assert.AreEqual("Evvelio 55971.00 AS", a.Name, "Antenna name");
      // Six names are expected, but only the first four are checked by value.
      Assert.AreEqual(6, a.RINEXNames.Count, "Invalid count");
      Assert.AreEqual("TRM55971.00", a.RINEXNames[0], "Invalid first RINEX name");
      Assert.AreEqual("TRM55971.00   SCIS", a.RINEXNames[1], "Invalid RINEX name");
      Assert.AreEqual("TRM55971.00   SCIT", a.RINEXNames[2], "Invalid RINEX name");
      Assert.AreEqual("TRM10669.00   SCIS", a.RINEXNames[3], "Invalid RINEX name");
    }

    [Test]
    public void TestTVCorrection()
    {
      Antenna a = (Antenna)Antenna.CreateAntennaByType(85);
      const double height = 1.0;
      double dh = a.GetTrueVerticalHeight(0, height);
      // Type 85 under method 0 with an input height of 1.0 gives 1.046.
      Assert.AreEqual(dh, 1.046, "True vertical height correction");
    }

    /// <summary>
    /// Test supported methods.
    /// </summary>
    [Test]
    public void SupportedMethodTest()
    {
      Antenna a = (Antenna)Antenna.CreateAntennaByType(85);
      // Of the multipole variants, only types A and C are expected to be supported; B, D, NONE and
      // UNKNOWN are not.
      Assert.IsTrue(a.IsMethodStringSupported("ELEVATION-RANGE"));
      Assert.IsTrue(a.IsMethodStringSupported("ALTIMUTH"));
      Assert.IsTrue(!a.IsMethodStringSupported("UNKNOWN"));
      Assert.IsTrue(a.IsMethodStringSupported("TRUE AZIMUTH"));
      Assert.IsTrue(a.IsMethodStringSupported("MULTIPOLE TYPE A"));
      Assert.IsTrue(a.IsMethodStringSupported("MULTIPOLE TYPE C"));
      Assert.IsTrue(!a.IsMethodStringSupported("MULTIPOLE TYPE B"));
      Assert.IsTrue(!a.IsMethodStringSupported("MULTIPOLE TYPE D"));
      Assert.IsTrue(!a.IsMethodStringSupported("NONE"));
    }

    [Test]
    public void ChangeAntennaModel()
    {
      // [TRM55971.00]
      Assert.IsTrue(AntennaModel.SetCurrentAntennaMethod("TRM55971.00"));
      Assert.AreEqual("TRM55971.00", AntennaModel.GetCurrentAntennaModel());

      Antenna a = (Antenna)Antenna.CreateAntennaByName("TRM57971.00 SCIS-2");
      Assert.IsTrue(a.IsPhaseCorrAvailable);
      var lPhaseTable = (AntennaPhaseTable)a.PhaseTable;
      // The antenna is named TRM57971.00, yet its table file follows the current global model
      // TRM55971.00.
      Assert.IsTrue(lPhaseTable.FileName.ToLower().EndsWith("trm55971.00.pct"));

      var lOffset = (double[])lPhaseTable.GetNominalOffset(Frequency.L1);
      // The three offset components for L1 are compared exactly against the values from the PCT
      // file.
      Assert.AreEqual(0.0008, lOffset[0]);
      Assert.AreEqual(0.0005, lOffset[1]);
      Assert.AreEqual(0.0233, lOffset[2]);

      // [TRM55971.00 SCIS-1]
      Assert.IsTrue(AntennaModel.SetCurrentAntennaMethod("TRM55971.00 SCIS-1"));
      Assert.AreEqual("TRM55971.00 SCIS-1", AntennaModel.GetCurrentAntennaModel());

      // PhaseTable is read again on the same antenna after the model change, and it now returns
      // the SCIS-1 file. The table is therefore chosen when the property is read, not when the
      // antenna is built.
      lPhaseTable = (AntennaPhaseTable)a.PhaseTable;
      Assert.IsTrue(lPhaseTable.FileName.ToLower().EndsWith("trm55971.00 scis-1.pct"));

      lOffset = (double[])lPhaseTable.GetNominalOffset(Frequency.L1);
      Assert.AreEqual(0.000, lOffset[0]);
      Assert.AreEqual(0.0002, lOffset[1]);
      Assert.AreEqual(0.0252, lOffset[2]);

      // Restore the current antenna model.
      Assert.IsTrue(AntennaModel.SetCurrentAntennaMethod("TRM55971.00"));
    }
  }
}
