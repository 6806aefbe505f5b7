/*
 * Describes one antenna model, identified by a key string, with a description, a manufacturer and
 * a lazily built table that maps measurement-method indices to method names. The static factories
 * resolve an antenna from a RINEX name plus an optional serial number, or from a short hex code; a
 * nameless fallback also exists. Supported-method queries, name and index conversions and the
 * phase-table accessor all read the same cached method table. Cloning copies that table, so a
 * clone and its source never share it. Seventeen static hashtables and two cache entries are
 * created once when the type is first used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Brimeto.Geodetic.Antenna
{
    public partial class Antenna : ICloneable
    {
        private readonly String key;
        private String description;
        private String manufacturer;
        /// <summary>
        /// Built on first access through MethodTable. Keys are treated as int method indices and
        /// values as String method names, as the lookups below cast them.
        /// </summary>
        private Hashtable methodTable;

        private static Hashtable lookupTable1;
        private static Hashtable lookupTable2;
        private static Hashtable lookupTable3;
        private static Hashtable lookupTable4;
        private static Hashtable lookupTable5;
        private static Hashtable lookupTable6;
        private static Hashtable lookupTable7;
        private static Hashtable lookupTable8;
        private static Hashtable lookupTable9;
        private static Hashtable lookupTable10;
        private static Hashtable lookupTable11;
        private static Hashtable lookupTable12;
        private static Hashtable lookupTable13;
        private static Hashtable lookupTable14;
        private static Hashtable lookupTable15;
        private static Hashtable lookupTable16;
        private static Hashtable lookupTable17;
        /// <summary>
        /// Both entries are seeded with a NaN double key, so Matches can never return true for them
        /// because NaN never equals NaN.
        /// </summary>
        private static CacheEntry cacheEntry1;
        private static CacheEntry cacheEntry2;

        // Public Members
        public String Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                String strAntennaName = SerialNumber;

                // Strips a trailing serial number from the key and trims whitespace; an empty char
                // array passed to TrimEnd means whitespace. Example: key "XYZ 42" with serial "42"
                // gives LastIndexOf 4, Substring "XYZ " and result "XYZ". Without a serial match,
                // the full key is returned.
                if ((strAntennaName.Length > 0) && (key.EndsWith(strAntennaName)))
                    return key.Substring(0, key.LastIndexOf(strAntennaName)).TrimEnd(new char[0]);
                else
                    return key;
            }
        }

        public String Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return key; }
        }

        public String Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return description; }
        }

        public String Manufacturer
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return manufacturer; }
        }

        public String ManuAbbreviation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                // Three manufacturer names have fixed codes. Any other name longer than three
                // characters is cut to its first three and upper-cased, e.g. "GEODESY" gives
                // "GEO". Shorter names are returned unchanged and are not upper-cased.
                switch (Manufacturer)
                {
                    case "SPECIFIED":
                        return "SPC";
                    case "SENSORS_UNLIMITED":
                        return "SUL";
                    case "UNKNOWN":
                        return "UNK";
                }

                if (Manufacturer.Length > 3)
                    return Manufacturer.Substring(0, 3).ToUpper();
                else
                    return Manufacturer;
            }
        }

        public ICollection SupportedMethods
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return MethodTable.Keys; }
        }

        private Hashtable MethodTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                // The table is built only once per instance and reused on every later call.
                if (methodTable == null)
                    methodTable = CreateMethodTable();
                return methodTable;
            }
        }

        public bool IsCustom
        {
            // Type codes from 10000 upward count as custom antennas.
            [MethodImpl(MethodImplOptions.NoInlining)] get { return (Type >= 10000); }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMethodStringSupported(String method)
        {
            String strMethod;
            bool bRetVal = false;

            // The comparison ignores case and surrounding spaces on both sides. The loop runs
            // through every value, even after a match is found.
            method = method.ToLower().Trim();
            foreach (String strInd in MethodTable.Values)
            {
                strMethod = strInd.ToLower().Trim();
                if (method == strMethod)
                    bRetVal = true;
            }
            return bRetVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMethodIndexSupported(int methodInd)
        {
            bool bRetVal = false;

        // Each key is cast to int by foreach. The method returns true on the first key equal to
        // the requested index.
        foreach (int nInd in SupportedMethods) {
          if (nInd != methodInd)
            continue;
          bRetVal = true;
          break;
        }

            return bRetVal;
        }

        public AntennaPhaseTable PhaseTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                if (!IsPhaseCorrAvailable)
                    throw new System.InvalidOperationException("Phase Correction Table is not avaialable");

                // Returns a new table object on every call, after checking that phase correction
                // data exists.
                return new AntennaPhaseTable(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            return Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetHashCode()
        {
            // Uses object identity, so two clones with equal fields still hash differently.
            return base.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetMeasurementMethod(int methodIndex)
        {
            // The index is checked first, so an unknown index throws instead of yielding a null
            // name.
            if (IsMethodIndexSupported(methodIndex))
                return (String)MethodTable[methodIndex];

            throw new System.InvalidOperationException("Antenna does not support specified measurement method");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMeasurementMethod(String strMethodName)
        {
            String strMethod;
            int InvalidMethod = -1;

            foreach (int nInd in SupportedMethods)
            {
                strMethod = GetMeasurementMethod(nInd);
                // Names are compared case-insensitively but are not trimmed, unlike
                // IsMethodStringSupported. A name with padding can therefore pass that check and
                // still throw here.
                if (strMethodName.ToLower() == strMethod.ToLower())
                {
                    InvalidMethod = nInd;
                    break;
                }
            }

            // -1 serves as the not-found marker, since real indices come from the table keys.
            if (InvalidMethod == -1)
                throw new System.InvalidOperationException("Antenna does not support specified measurement method");

            return InvalidMethod;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Object Clone()
        {
            return new Antenna(this);
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Antenna(String name)
        {
            key = name;
            description = "";
            manufacturer = "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Antenna(Antenna rhs)
        {
            // Hashtable.Clone is a shallow copy, which is enough because the values are strings.
            // If the source never built its table, the copy builds its own on first use.
            if (rhs.methodTable != null)
                methodTable = (Hashtable)rhs.methodTable.Clone();

      key = rhs.key;
            description = rhs.description;
      manufacturer = rhs.manufacturer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Antenna CreateAntenna(String RINEXName, String serialNumber)
        {
            Antenna ant;

            // An unrecognised RINEX name yields null rather than an exception.
            if ((ant = (Antenna)CreateAntennaByRINEXName(RINEXName)) == null)
                return null;

            if ((serialNumber == null) || (serialNumber.Length == 0))
                return ant;

            // The antenna is resolved a second time by its name plus the serial. Example: Name
            // "XYZ" and serial "42" look up "XYZ 42". The serial lookup can return null even when
            // the RINEX lookup succeeded.
            return (Antenna)CreateAntennaByName(ant.Name + " " + serialNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Antenna CreateAntennaByCode(String code)
        {
            // Up to three hex digits are accepted.
            if (code.Length > 3)
                throw new System.ApplicationException("Antenna Code must be either a hex number from 0x001 - 0xFFF or 0 for unknown antenna");

            if (code.Length == 0)
                return null;

            int type;
            // Parsed as base 16, so "1A" gives 26 and "FFF" gives 4095. "0" yields null, and
            // non-hex characters make Convert throw a FormatException.
            if ((type = Convert.ToInt32(code, 16)) <= 0)
                return null;

            return (Antenna)CreateAntennaByType(type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Antenna CreateUnknownAntenna()
        {
            // Description and manufacturer stay empty, so ToString returns an empty string for
            // this antenna.
            return new Antenna("UNKNOWN");
        }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static Antenna() {
    lookupTable1 = new Hashtable();
    lookupTable2 = new Hashtable();

    lookupTable3 = new Hashtable();
    lookupTable4 = new Hashtable();
    lookupTable5 = new Hashtable();
    lookupTable6 = new Hashtable();
    lookupTable7 = new Hashtable();
    lookupTable8 = new Hashtable();
    lookupTable9 = new Hashtable();
    lookupTable10 = new Hashtable();
    lookupTable11 = new Hashtable();
    lookupTable12 = new Hashtable();
    lookupTable13 = new Hashtable();
    lookupTable14 = new Hashtable();
    lookupTable15 = new Hashtable();
    lookupTable16 = new Hashtable();
    lookupTable17 = new Hashtable();
    cacheEntry1 = new CacheEntry(int.MaxValue, double.NaN, string.Empty, double.NaN);

    cacheEntry2 = new CacheEntry(int.MaxValue, double.NaN, string.Empty, double.NaN);
  }

        /// <summary>
        /// Holds one remembered result together with the int, double and string keys that produced
        /// it. A caller compares new keys with Matches before reusing Value.
        /// </summary>
        private class CacheEntry
        {
            private readonly int intKey;

            private readonly double doubleKey;

            private readonly object stringKey;

            private readonly double result;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CacheEntry(int intKey, double doubleKey, String stringKey, double result)
            {
                this.intKey = intKey;
                this.doubleKey = doubleKey;
                this.stringKey = stringKey;
                this.result = result;
            }

            public double Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)] get { return result; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Matches(int intKey, double doubleKey, String stringKey)
            {
                // The string key is stored as object and cast back, so this comparison uses String
                // equality by value, not by reference.
                return (doubleKey == this.doubleKey) && (intKey == this.intKey) && (stringKey == (String)this.stringKey);
            }
        }

        /// <summary>
        /// Immutable pair linking an antenna model name to a file name.
        /// </summary>
        public class PCTEntry
        {
            private readonly String model;

            private readonly String file;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PCTEntry(string sModel, string sFile)
            {
                model = sModel;
                file = sFile;
            }

            public String Model
            {
                [MethodImpl(MethodImplOptions.NoInlining)] get { return model; }
            }

            public String File
            {
                [MethodImpl(MethodImplOptions.NoInlining)] get { return file; }
            }
        }
    }
}
