/*
 * Two EnumConverter subclasses translate between enum values nested in CfileConversionInfo and
 * display strings taken from THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl, so ComponentModel
 * type-descriptor consumers can show and accept those strings. Each converter keeps a three-entry
 * displayNames array, and its index order must match the enum order used by ConvertFrom, ConvertTo
 * and GetStandardValues. A source value that is not a string, or a target type other than string,
 * is handed to the EnumConverter base.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace brimeto.rinex
{
    internal partial class metGenTypeConv : EnumConverter
    {
        /// <summary>
        /// Index 0, 1 and 2 pair with doNotCreate, alwaysCreate and createIfPresentInInput, so
        /// reordering this array without also changing ConvertFrom and ConvertTo swaps the
        /// meanings.
        /// </summary>
        private static readonly string[] displayNames = { THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strMetGenDoNotCreate,
            THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strMetGenAlwaysCreate, THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strMetGenCreateIfPresentInInput };

        /// <summary>
        /// Passing the enum type lets the base converter handle non-string conversions and
        /// validation against metGenTypeT.
        /// </summary>
        public metGenTypeConv() : base(typeof(CfileConversionInfo.metGenTypeT)) { }

        /// <summary>
        /// Strings are always accepted, and any other source type is left to the base converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            bool boolTemp = (sourceType == typeof(string)) ? true : false;

            return ( boolTemp || base.CanConvertFrom(context, sourceType) );
        }

        /// <summary>
        /// The same rule holds on the target side, where string is always reported as supported.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool boolTemp = (destinationType == typeof(string)) ? true : false;

            return ( boolTemp || base.CanConvertTo(context, destinationType) );
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
        {
            // The as-cast yields null for any non-string input, and for null itself, which then
            // goes to the base converter.
            string string_ver = value as string;
            CfileConversionInfo.metGenTypeT retVal;

            if (string_ver == null)
                return base.ConvertFrom(context, info, value);

            // Equals compares exactly and case-sensitively, so a string equal to neither of the
            // first two names, such as one with different casing, becomes createIfPresentInInput
            // instead of raising an error.
            if (displayNames[0].Equals (string_ver))
                retVal = CfileConversionInfo.metGenTypeT.doNotCreate;
            else if (displayNames[1].Equals (string_ver))
                retVal = CfileConversionInfo.metGenTypeT.alwaysCreate;
            else 
                retVal = CfileConversionInfo.metGenTypeT.createIfPresentInInput;

            return retVal;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value, Type destinationType)
        {
            object retVal;
            if (destinationType == typeof(string)) {
                // A null value, or one that is not a metGenTypeT, falls through to the base
                // converter.
                if (value != null)
                {
                    if (value is CfileConversionInfo.metGenTypeT) {
                        // Any enum value other than the first two, including an undefined number
                        // cast to the enum, gets displayNames[2].
                        if ((CfileConversionInfo.metGenTypeT)value == CfileConversionInfo.metGenTypeT.doNotCreate)
                            retVal = (string)displayNames[0];
                        else if ((CfileConversionInfo.metGenTypeT)value == CfileConversionInfo.metGenTypeT.alwaysCreate)
                            retVal = (string)displayNames[1];
                        else
                            retVal = (string)displayNames[2];
                    } else
                        retVal = base.ConvertTo(context, info, value, destinationType);
                } else
                    retVal = base.ConvertTo(context, info, value, destinationType);
            } else
                retVal = base.ConvertTo(context, info, value, destinationType);

            return retVal;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Enum[] enumArray;

            // A new list is built on every call, in the fixed order doNotCreate, alwaysCreate,
            // createIfPresentInInput, which is the order the values are offered.
            enumArray = new Enum[3];
            enumArray[0] = CfileConversionInfo.metGenTypeT.doNotCreate;
            enumArray[1] = CfileConversionInfo.metGenTypeT.alwaysCreate;
            enumArray[2] = CfileConversionInfo.metGenTypeT.createIfPresentInInput;
            return new StandardValuesCollection ( new ArrayList (enumArray) );
        }
    }

    internal partial class verTypeConv : EnumConverter
    {
        /// <summary>
        /// Index 0, 1 and 2 pair with ver210, ver211 and ver302 in ConvertFrom and ConvertTo.
        /// </summary>
        private static readonly string[] displayNames = { THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strRinexVer210,
            THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strRinexVer211, THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strRinexver302 };

        public verTypeConv() : base(typeof(CfileConversionInfo.verTypeT)) { }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            bool boolTemp = (sourceType == typeof(string)) ? true : false;

            return ( boolTemp || base.CanConvertFrom(context, sourceType) );
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool boolTemp = (destinationType == typeof(string)) ? true : false;

            return ( boolTemp || base.CanConvertTo(context, destinationType) );
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
        {
            string string_ver = value as string;
            CfileConversionInfo.verTypeT verRetVal;

            if (string_ver == null)
                return base.ConvertFrom(context, info, value);

            // The comparison is exact and case-sensitive, so a string equal to neither of the
            // first two names, for example one with extra spaces, maps to ver302.
            if (displayNames[0].Equals (string_ver))
                verRetVal = CfileConversionInfo.verTypeT.ver210;
            else if (displayNames[1].Equals (string_ver))
                verRetVal = CfileConversionInfo.verTypeT.ver211;
            else 
                verRetVal = CfileConversionInfo.verTypeT.ver302;

            return verRetVal;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value, Type destinationType)
        {
            object retVal;
            if (destinationType == typeof(string)) {
                // The null and type checks share one condition here; the is test already fails for
                // null, so both cases reach the base converter.
                if (value != null  &&  value is CfileConversionInfo.verTypeT)
                {
                    // Every value besides ver210 and ver211 maps to displayNames[2].
                    if ((CfileConversionInfo.verTypeT)value == CfileConversionInfo.verTypeT.ver210)
                        retVal = (string)displayNames[0];
                    else if ((CfileConversionInfo.verTypeT)value == CfileConversionInfo.verTypeT.ver211)
                        retVal = (string)displayNames[1];
                    else
                        retVal = (string)displayNames[2];
                } else
                    retVal = base.ConvertTo(context, info, value, destinationType);
            } else
                retVal = base.ConvertTo(context, info, value, destinationType);

            return retVal;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Enum[] versions;

            // Standard values are rebuilt on each call and listed as ver210, ver211, ver302.
            versions = new Enum[3];
            versions[0] = CfileConversionInfo.verTypeT.ver210;
            versions[1] = CfileConversionInfo.verTypeT.ver211;
            versions[2] = CfileConversionInfo.verTypeT.ver302;
            return new StandardValuesCollection ( new ArrayList (versions) );
        }
    }
}
