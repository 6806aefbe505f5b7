/*
 * Converts booleans to and from two localized texts read from the assembly's resources, and offers
 * those texts as a two-item choice list. The static constructor creates the shared ResourceManager
 * before any instance exists, so each instance's field initializers can read the true and false
 * texts once. ConvertFrom and ConvertTo then map between those cached texts and bool, and defer to
 * BooleanConverter for anything else.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Runtime.CompilerServices;
namespace DradeRen.Localization {
    internal class LocalizedBooleanConverter : System.ComponentModel.BooleanConverter {
        // A text named by a hidden string has no resource here; its placeholder stands in.
        private readonly string falseText = Resources.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15856)) ?? DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(15856);
        public static ResourceManager Resources;
        /// <summary>
        /// Texts are read with the UI culture current when the converter is built, so later culture
        /// changes don't update an existing instance.
        /// </summary>
        private readonly string trueText = Resources.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(17316)) ?? DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(17316);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            string text = value as string;
            if (text != null) {
                // Matching is exact and case-sensitive; any other string, such as "True", goes to
                // BooleanConverter's own parsing.
                if (text == trueText) {
                    return true;
                }
                if (text == falseText) {
                    return false;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            if (destinationType == typeof(string) && value != null && value is bool) {
                if ((bool)value) {
                    return trueText;
                }
                return falseText;
            }
            // Non-bool values and target types other than string use the base conversion.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            // True comes first, so choice lists show it above false.
            string[] values = new string[2];
            values[0] = trueText;
            values[1] = falseText;
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(values);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LocalizedBooleanConverter() {
            Resources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
        }
    }
}
