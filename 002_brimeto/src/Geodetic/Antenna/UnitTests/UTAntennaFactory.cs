using NUnit.Framework;

namespace Brimeto.Geodetic.Antenna.UnitTests
{
	/// <summary>
	/// Tests for AntennaFactory
	/// </summary>
	[TestFixture]
	public class UTAntennaFactory : UTBase
	{
		public UTAntennaFactory ()
		{
		}

		/// <summary>
		/// Tests the antenna factory creation using a RINEX name.
		/// </summary>
		[Test]
		public void TestRINEXFactory ()
		{
			string rinex = AntennaININames.RINEX_APAPM_Integrated_Name;

			Antenna antenna = Antenna.CreateAntennaByRINEXName (rinex);

			Assert.AreEqual (AntennaININames.RINEX_APAPM_Integrated_Name, antenna.Description, "Null should be returned as antenna");

			// This RINEX name must give no antenna.
			antenna = Antenna.CreateAntennaByRINEXName (AntennaININames.RINEX_CR3_Integrated_3Pin_Name);

			Assert.AreEqual (null, antenna, "Null should be returned as antenna");
		} // TestRINEXFactory

		/// <summary>
		/// Tests the antenna factory creation using an AntennaCode string.
		/// </summary>
		[Test]
		public void TestCodeFactory ()
		{
			Antenna antenna = Antenna.CreateAntennaByCode ("AT1005");

			Assert.AreEqual ("GPS-AT1005", antenna.Description, "Null should have been returned as antenna");

			// An empty code must give no antenna.
			antenna = Antenna.CreateAntennaByCode ("");

			Assert.AreEqual (null, antenna, "Null should have been returned as antenna");
		} // TestCodeFactory

		/// <summary>
		/// Tests the antenna factory creation using an antenna type.
		/// </summary>
		[Test]
		public void TestTypeFactory ()
		{
			// Type 52 and code "AT1005" must both give the same description.
			Antenna antenna = Antenna.CreateAntennaByType (52);

			Assert.AreEqual ("GPS-AT1005", antenna.Description, "Null should have been returned as antenna");

			antenna = Antenna.CreateAntennaByType (111111);

			Assert.AreEqual (null, antenna, "Null should have been returned as antenna");
		} // TestTypeFactory

		/// <summary>
		/// Tests the antenna factory creation using an AntennaINI entry number.
		/// </summary>
		[Test]
		public void TestNameSNRFactory ()
		{
            AntennaINI m_ANTINIfile = new AntennaINI (true);

			// A zero entry number for the empty name and model skips the remaining checks, so the
			// test passes without creating an antenna.
			if (m_ANTINIfile.GetAntennaEntryNumber ("", "") == 0)
			{
				// No further checks
				return;
			}

            Antenna antenna = Antenna.CreateAntenna ("", "");

			Assert.AreEqual ("", antenna.Description, "Wrong default name used");
            
            // A null second argument must give the same antenna as an empty one.
            antenna = Antenna.CreateAntenna ("", null);

			Assert.AreEqual ("", antenna.Description, "Wrong default name used");
		} // TestNameSNRFactory
	} // UTAntennaFactory
}
