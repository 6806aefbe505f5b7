/*
 * Builds a sorted, closed list of antenna names for a property editor drop-down. The constructor
 * walks the type codes in the shared RINEX antenna list and looks up each antenna. It keeps a name
 * only when the antenna's manufacturer equals one of three fixed strings, and then sorts the list
 * once. The three standard-values overrides hand that list to the editor and limit input to it.
 */
using Brimeto.Geodetic.Antenna;
using System.ComponentModel;
using System.Collections;
using System.Runtime.CompilerServices;

namespace DradeRen
{
	internal partial class AntennaNameConverter : StringConverter
	{
		/// <summary>
		/// Filled and sorted only in the constructor; later calls read it without changing it.
		/// </summary>
		private object antennaNames;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AntennaNameConverter() : base()
		{
			InitializeRuntime();
			antennaNames = new ArrayList();
			yK1flettzW4FFHd8hqVl(this);
			foreach (int antennaType in brimeto.rinex.CrinexFile.antennaList)
			{
				Antenna antenna = (Antenna)GetAntenna(antennaType);
				// The manufacturer is read afresh for each comparison, and the check stops at the
				// first match.
				if (AreEqual(GetManufacturer(antenna), DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29158))
					|| AreEqual(GetManufacturer(antenna), DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29176))
					|| AreEqual(GetManufacturer(antenna), DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(4892)))
				{
					// Names are added without checking for duplicates, so two antennas with the
					// same name both appear in the list.
					AddItem(antennaNames, GetAntennaName(antenna));
				}
			}
			// The sort uses the default comparer, so the editor shows the names in culture-aware
			// string order whatever order the source list had.
			SortItems(antennaNames);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext a)
		{
			return new TypeConverter.StandardValuesCollection(antennaNames as ICollection);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext a)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool GetStandardValuesSupported(ITypeDescriptorContext a)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAntenna(int antennaType)
		{
			return brimeto.rinex.CrinexFile.getAntenna(antennaType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManufacturer(object a)
		{
			return ((Antenna)a).Manufacturer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreEqual(object a, object b)
		{
			// The operator compares string contents, and two nulls count as equal; a non-string
			// argument throws InvalidCastException.
			return (string)a == (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAntennaName(object a)
		{
			return ((Antenna)a).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddItem(object a, object b)
		{
			return (a as ArrayList).Add(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SortItems(object a)
		{
			(a as ArrayList).Sort();
		}
	}
}
