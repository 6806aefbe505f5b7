/*
 * Walks every antenna the enumerator yields, checks that the sixth has an empty description, and
 * requires at least 172 in total.
 */
using NUnit.Framework;

namespace Brimeto.Geodetic.Antenna.UnitTests
{
	/// <summary>
	/// Tests for the antenna EnumInfo.
	/// </summary>
	[TestFixture]
	public class UTAntennaEnum : UTBase
	{
		public UTAntennaEnum ()
		{
		}

		[Test]
		public void TestEnumerator ()
		{
			uint numantennas = 0;
			foreach (Antenna antenna in new AntennaEnumerator ())
			{
				// The count is incremented only after this check, so 5 selects the sixth antenna.
				if (numantennas == 5)
				{
					Assert.AreEqual ("", antenna.Description, "");
				}

				++numantennas;
			}
			
			Assert.IsTrue (numantennas >= 172, "Insufficient number of antennas defined");
		}
	} // UTAntennaEnum
}
