/*
 * Supplies the two antenna-correction labels as a fixed, closed drop-down list for a property
 * editor and converts between those labels and the correction enum. The constructor fills one
 * ArrayList from an embedded resource table, and the list position carries the meaning: index 0
 * pairs with measuredToARP and index 1 with the other correction type. GetName and
 * GetCorrectionType both rely on that order. The three standard-values overrides make the editor
 * offer only these two entries.
 */
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DradeRen
{
	internal partial class AntennaCorrectionTypeConverter : StringConverter
	{
		/// <summary>
		/// Per-instance list of the two labels, typed as object and reached only through AddItem
		/// and GetItem.
		/// </summary>
		private object correctionNames;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AntennaCorrectionTypeConverter() : base()
		{
			InitializeRuntime();
			// The list must exist before the AddItem calls below, which cast it back to ArrayList.
			correctionNames = new ArrayList();
			Ie3LBttiSSGaaFjS84Sa(this);
			ResourceManager resourceManager = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", (Assembly)GetExecutingAssembly());
			// Added in a fixed order: reference point first, then phase centre.
			AddItem(correctionNames, GetResourceString(resourceManager, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(16344)));
			// Lands at index 1, the entry GetName returns for every value other than
			// measuredToARP.
			AddItem(correctionNames, GetResourceString(resourceManager, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(16308)));
		}

		/// <summary>
		/// Any enum value other than measuredToARP, including undefined numeric values, yields the
		/// label at index 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetName(brimeto.rinex.CfileConversionInfo.antCorrTypeT a)
		{
			if (a == brimeto.rinex.CfileConversionInfo.antCorrTypeT.measuredToARP)
			{
				return (string)GetItem(correctionNames, 0);
			}
			return (string)GetItem(correctionNames, 1);
		}
        
		/// <summary>
		/// Only an exact, case-sensitive match with the first label gives measuredToARP; null or
		/// any other text gives measuredToAPC.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public brimeto.rinex.CfileConversionInfo.antCorrTypeT GetCorrectionType(string a)
		{
			if (GetItem(correctionNames, 0).Equals((object)a))
			{
				return brimeto.rinex.CfileConversionInfo.antCorrTypeT.measuredToARP;
			}
			return brimeto.rinex.CfileConversionInfo.antCorrTypeT.measuredToAPC;
		}

		/// <summary>
		/// The editor receives the live list itself, so both labels appear in insertion order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext a)
		{
			return new TypeConverter.StandardValuesCollection((ICollection)correctionNames);
		}
        
		/// <summary>
		/// True keeps the property limited to the listed labels, so free text cannot be typed in.
		/// </summary>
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
		internal static object GetExecutingAssembly()
		{
			return System.Reflection.Assembly.GetExecutingAssembly();
		}
        
		/// <summary>
		/// The cast returns null for anything that is not a ResourceManager, and calling GetString
		/// on that null throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceString(object a, object b)
		{
			// A label named by a hidden string has no resource here; its placeholder stands in.
			return (a as ResourceManager).GetString(b as string) ?? b;
		}
        
		/// <summary>
		/// Returns the index the item was stored at, which the constructor ignores.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddItem(object a, object b)
		{
			return (a as ArrayList).Add(b);
		}
        
		/// <summary>
		/// Throws ArgumentOutOfRangeException if the list holds fewer than b + 1 items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItem(object a, int b)
		{
			return (a as ArrayList)[b];
		}
	}
}
