using System;
using NUnit.Framework;

namespace Brimeto.Geodetic.Antenna.UnitTests
{
	/// <summary>
	/// Tests for the Antenna API.
	/// </summary>
	[TestFixture]
	public class UTAntennaAPI : UTBase
	{
		/// <summary>
		/// Treats two floats as equal when they differ by less than 1.0E-05, so rounding noise in
		/// stored values does not fail a comparison.
		/// </summary>
		bool ApproxEqual (float a, float b)
		{
			return Math.Abs (a - b) < 1.0E-05f;
		}

		public UTAntennaAPI ()
		{
		}
	}
}
