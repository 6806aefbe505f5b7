using System.Collections;
using System.ComponentModel;

namespace GCSConverter.Configure {
    internal partial class MarkerTypeConverter : StringConverter {
        private static ArrayList markerTypeNames;

        public static brimeto.rinex.CfileConversionInfo.markerTypeT FromDisplayName(object a) {
            if (markerTypeNames[0].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.GEODETIC;
            }
            if (markerTypeNames[1].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.NON_GEODETIC;
            }
            if (markerTypeNames[2].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.SPACEBORNE;
            }
            if (markerTypeNames[3].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.AIRBORNE;
            }
            if (markerTypeNames[4].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.WATER_CRAFT;
            }
            if (markerTypeNames[5].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.GROUND_CRAFT;
            }
            if (markerTypeNames[6].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.FIXED_BUOY;
            }
            if (markerTypeNames[7].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.FLOATING_BUOY;
            }
            if (markerTypeNames[8].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.FLOATING_ICE;
            }
            if (markerTypeNames[9].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.GLACIER;
            }
            if (markerTypeNames[10].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.BALLISTIC;
            }
            if (markerTypeNames[11].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.ANIMAL;
            }
            if (markerTypeNames[12].Equals(a)) {
                return brimeto.rinex.CfileConversionInfo.markerTypeT.HUMAN;
            }
            return brimeto.rinex.CfileConversionInfo.markerTypeT.NON_GEODETIC;
        }

        public static string ToDisplayName(brimeto.rinex.CfileConversionInfo.markerTypeT a) {
            switch (a) {
                case brimeto.rinex.CfileConversionInfo.markerTypeT.GEODETIC:
                    return (string)markerTypeNames[0];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.SPACEBORNE:
                    return (string)markerTypeNames[2];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.AIRBORNE:
                    return (string)markerTypeNames[3];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.WATER_CRAFT:
                    return (string)markerTypeNames[4];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.GROUND_CRAFT:
                    return (string)markerTypeNames[5];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.FIXED_BUOY:
                    return (string)markerTypeNames[6];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.FLOATING_BUOY:
                    return (string)markerTypeNames[7];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.FLOATING_ICE:
                    return (string)markerTypeNames[8];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.GLACIER:
                    return (string)markerTypeNames[9];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.BALLISTIC:
                    return (string)markerTypeNames[10];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.ANIMAL:
                    return (string)markerTypeNames[11];
                case brimeto.rinex.CfileConversionInfo.markerTypeT.HUMAN:
                    return (string)markerTypeNames[12];
                default:
                    return (string)markerTypeNames[1];
            }
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext a) {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(markerTypeNames);
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext a) {
            return true;
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext a) {
            return true;
        }

        public MarkerTypeConverter() {
            InitializeRuntime();
            zuhKUItipUS298yMVUsd(this);
        }

        static MarkerTypeConverter() {
            InitializeRuntime();
            string[] strArray = new string[13];
            strArray[0] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29274);
            strArray[1] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29294);
            strArray[2] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29322);
            strArray[3] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29346);
            strArray[4] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29366);
            strArray[5] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29392);
            strArray[6] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29420);
            strArray[7] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29444);
            strArray[8] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29474);
            strArray[9] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29502);
            strArray[10] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29520);
            strArray[11] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29542);
            strArray[12] = DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(29558);
            markerTypeNames = new ArrayList(strArray);
        }

        internal static void InitializeRuntime() {
            xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
        }
    }
}
