/*
 * Maps the RINEX file-extension enum to and from two display labels and offers them as a closed
 * drop-down list. The labels sit in a static ArrayList that the static constructor builds once.
 * Every instance shares that list, and the static GetName and GetExtensionType work without any
 * instance. Index 0 pairs with yyo_yyn_yym, and index 1 with obs_nav_met.
 */
using System.ComponentModel;
using System.Collections;
using System.Runtime.CompilerServices;

namespace DradeRen
{
	internal partial class ExtensionTypeConverter : StringConverter
	{
		/// <summary>
		/// Shared by all instances; the instance constructor never touches it.
		/// </summary>
		private static object extensionNames;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetName(brimeto.rinex.CfileConversionInfo.extTypeT a)
		{
			// Any value other than yyo_yyn_yym, including undefined numeric values, gets the label
			// at index 1.
			if (a == brimeto.rinex.CfileConversionInfo.extTypeT.yyo_yyn_yym)
			{
				return (string)GetItem(extensionNames, 0);
			}
			return (string)GetItem(extensionNames, 1);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static brimeto.rinex.CfileConversionInfo.extTypeT GetExtensionType(object a)
		{
			// The string's Equals compares contents, so only an equal string matches; null, other
			// text or a non-string value all fall through to obs_nav_met.
			if (GetItem(extensionNames, 0).Equals(a))
			{
				return brimeto.rinex.CfileConversionInfo.extTypeT.yyo_yyn_yym;
			}
			return brimeto.rinex.CfileConversionInfo.extTypeT.obs_nav_met;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext a)
		{
			// Each instance hands out the same shared list.
			return new TypeConverter.StandardValuesCollection((ICollection)extensionNames);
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
		public ExtensionTypeConverter() : base()
		{
			InitializeRuntime();
			OvLu3RtiH60dLI3uqxGq(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ExtensionTypeConverter()
		{
			// The runtime runs the static constructor once, before the first use of a static
			// member, so GetName never sees an empty list.
			InitializeRuntime();
			string[] a = new string[2];
			a[0] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29214);
			a[1] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29244);
			// The ArrayList copies the array in order, which fixes the index-to-enum pairing used
			// above.
			extensionNames = new ArrayList(a);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItem(object a, int b)
		{
			return (a as ArrayList)[b];
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
		}
	}
}
