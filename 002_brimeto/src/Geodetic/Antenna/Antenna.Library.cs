using System;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using brimeto.convertToRinex;
using DradeRen;

namespace Brimeto.Geodetic.Antenna
{
    /// <summary>
    /// The half of Antenna that reads the antenna library. Each attribute is asked of the library
    /// once per antenna key and then kept in that attribute's lookup table.
    /// </summary>
    public partial class Antenna
    {
        public String SerialNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetAttribute(AntennaAttributeType.ANT_SERIAL_NUMBER); }
        }

        public int Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToInt32(GetAttribute(AntennaAttributeType.ANT_TYPE), CultureInfo.InvariantCulture); }
        }

        public String RINEXName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetAttribute(AntennaAttributeType.ANT_RINEX_NAME); }
        }

        public String CharCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetAttribute(AntennaAttributeType.ANT_CHARCODE); }
        }

        public bool HasRINEXMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return (GetAttribute(AntennaAttributeType.ANT_RINEX_METHOD).Length > 0); }
        }

        /// <summary>
        /// Index of the measurement method whose zero point is the antenna reference point.
        /// </summary>
        public int RINEXMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToInt32(GetAttribute(AntennaAttributeType.ANT_RINEX_METHOD), CultureInfo.InvariantCulture); }
        }

        public String DCName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetAttribute(AntennaAttributeType.ANT_DCNAME); }
        }

        public String GraphicsFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                return System.IO.Path.Combine(GetAttribute(AntennaAttributeType.ANT_GRAPHICS_FILE_PATH), GetAttribute(AntennaAttributeType.ANT_GRAPHICS_FILE));
            }
        }

        /// <summary>
        /// Every RINEX name of the antenna, in the library's order.
        /// </summary>
        public ArrayList RINEXNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetAttributeList(AntennaAttributeType.ANT_RINEX_NAME_FIRST, AntennaAttributeType.ANT_RINEX_NAME_NEXT); }
        }

        /// <summary>
        /// The antenna's phase correction tables, one PCTEntry per model, keyed by the model.
        /// </summary>
        public Hashtable PCTEntries
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                ArrayList models = GetAttributeList(AntennaAttributeType.ANT_PHASE_MODEL_FIRST, AntennaAttributeType.ANT_PHASE_MODEL_NEXT);
                ArrayList files = GetAttributeList(AntennaAttributeType.ANT_PHASE_TABLE_FIRST, AntennaAttributeType.ANT_PHASE_TABLE_NEXT);
                Hashtable entries = new Hashtable();
                for (int i = 0; (i < models.Count) && (i < files.Count); i++)
                    entries[models[i]] = new PCTEntry((String)models[i], (String)files[i]);
                return entries;
            }
        }

        public bool IsPhaseCorrAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return (GetAttribute(AntennaAttributeType.ANT_PHASE_TABLE).Length > 0); }
        }

        /// <summary>
        /// Full path of the antenna's phase correction table file: that of the current antenna
        /// model once one is set (AntennaModel.SetCurrentAntennaMethod), else the antenna's own.
        /// </summary>
        internal String PhaseTableFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                String file = (AntennaModel.Current != null) ? AntennaModel.Current.PCTEntry : GetAttribute(AntennaAttributeType.ANT_PHASE_TABLE);
                return System.IO.Path.Combine(GetAttribute(AntennaAttributeType.ANT_PHASE_TABLE_PATH), file);
            }
        }

        /// <summary>
        /// Reduces a height measured with the given method to the true vertical height: a slant
        /// height to a point at a horizontal radius from the antenna axis gives
        /// Sqrt(height^2 - radius^2) (a shorter slant height is invalid), a vertical one stays, and
        /// the method's vertical offset is added. The last two results are kept, since callers ask
        /// for a method's offset (height 0) and for a height in turn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetTrueVerticalHeight(int method, double height)
        {
            if (cacheEntry1.Matches(method, height, key))
                return cacheEntry1.Value;
            if (cacheEntry2.Matches(method, height, key))
                return cacheEntry2.Value;

            String[] entry = null;
            foreach (String[] m in MeasurementMethods())
            {
                if (Convert.ToInt32(m[0], CultureInfo.InvariantCulture) == method)
                    entry = m;
            }
            if (entry == null)
                throw new System.InvalidOperationException("Antenna does not support specified measurement method");

            double radius = Convert.ToDouble(entry[2], CultureInfo.InvariantCulture);
            double offset = Convert.ToDouble(entry[3], CultureInfo.InvariantCulture);
            if ((radius > 0.0) && (height < radius))
                throw new InvalidTrueVerticalHeightException("Slant height " + height + " is shorter than the radius " + radius + " of the measurement method");
            double vertical = (radius == 0.0) ? height : Math.Sqrt(height * height - radius * radius);

            cacheEntry2 = cacheEntry1;
            cacheEntry1 = new CacheEntry(method, height, key, vertical + offset);
            return cacheEntry1.Value;
        }

        /// <summary>
        /// Builds the table of the antenna's measurement methods, index to name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Hashtable CreateMethodTable()
        {
            Hashtable table = new Hashtable();
            foreach (String[] m in MeasurementMethods())
                table[Convert.ToInt32(m[0], CultureInfo.InvariantCulture)] = m[1];
            return table;
        }

        /// <summary>
        /// The library gives an antenna's measurement methods as ';'-separated entries of
        /// "index,name,radius,vertical offset" (metres).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList MeasurementMethods()
        {
            ArrayList methods = new ArrayList();
            foreach (String entry in GetAttribute(AntennaAttributeType.ANT_CUSTOM_INFO).Split(';'))
            {
                String[] fields = entry.Split(',');
                if (fields.Length < 4)
                    continue;
                for (int i = 0; i < fields.Length; i++)
                    fields[i] = fields[i].Trim();
                methods.Add(fields);
            }
            return methods;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Antenna CreateAntennaByRINEXName(String RINEXName)
        {
            foreach (Antenna antenna in new AntennaEnumerator())
            {
                if (antenna.RINEXName == RINEXName)
                    return antenna;
            }
            return null;
        }

        /// <summary>
        /// Finds the antenna by its key, that is its name followed by its serial number if it has one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Antenna CreateAntennaByName(String name)
        {
            foreach (Antenna antenna in new AntennaEnumerator())
            {
                if (antenna.Key == name)
                    return antenna;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Antenna CreateAntennaByType(int type)
        {
            foreach (Antenna antenna in new AntennaEnumerator())
            {
                if (antenna.Type == type)
                    return antenna;
            }
            return null;
        }

        /// <summary>
        /// Makes the antenna of the library's entry with this key, with its description and
        /// manufacturer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Antenna ReadFromLibrary(String key)
        {
            Antenna antenna = new Antenna(key);
            antenna.description = antenna.GetAttribute(AntennaAttributeType.ANT_DESCRIPTION);
            antenna.manufacturer = antenna.GetAttribute(AntennaAttributeType.ANT_MANUFACTURER);
            return antenna;
        }

        /// <summary>
        /// An attribute that the library does not hold for the antenna reads as an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetAttribute(AntennaAttributeType attribute)
        {
            Hashtable table = LookupTable(attribute);
            String value = (String)table[key];
            if (value == null)
            {
                StringBuilder buffer = new StringBuilder(256);
                if (!AntennaReceiverInterop.GetAntennaAttribute(new StringBuilder(key, 256), (int)attribute, buffer))
                    buffer.Length = 0;
                value = buffer.ToString();
                table[key] = value;
            }
            return value;
        }

        /// <summary>
        /// An attribute that the library lists value by value: asked for the first, then for the
        /// next one until it has no more. The values are not kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArrayList GetAttributeList(AntennaAttributeType first, AntennaAttributeType next)
        {
            ArrayList values = new ArrayList();
            StringBuilder buffer = new StringBuilder(256);
            AntennaAttributeType attribute = first;
            while (AntennaReceiverInterop.GetAntennaAttribute(new StringBuilder(key, 256), (int)attribute, buffer))
            {
                values.Add(buffer.ToString());
                attribute = next;
            }
            return values;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Hashtable LookupTable(AntennaAttributeType attribute)
        {
            switch (attribute)
            {
                case AntennaAttributeType.ANT_DESCRIPTION: return lookupTable1;
                case AntennaAttributeType.ANT_MANUFACTURER: return lookupTable2;
                case AntennaAttributeType.ANT_CHARCODE: return lookupTable3;
                case AntennaAttributeType.ANT_TYPE: return lookupTable4;
                case AntennaAttributeType.ANT_PHASE_TABLE: return lookupTable5;
                case AntennaAttributeType.ANT_RINEX_METHOD: return lookupTable6;
                case AntennaAttributeType.ANT_RINEX_NAME: return lookupTable7;
                case AntennaAttributeType.ANT_PHASE_TABLE_PATH: return lookupTable8;
                case AntennaAttributeType.ANT_CUSTOM_INFO: return lookupTable9;
                case AntennaAttributeType.ANT_SERIAL_NUMBER: return lookupTable10;
                case AntennaAttributeType.ANT_DCNAME: return lookupTable11;
                case AntennaAttributeType.ANT_GRAPHICS_FILE: return lookupTable12;
                case AntennaAttributeType.ANT_GRAPHICS_FILE_PATH: return lookupTable13;
                default: throw new ArgumentException("No lookup table for " + attribute);
            }
        }
    }
}
