using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Brimeto.DiskIO
{
    public class ProfileAPI
    {
        /// <summary>
        /// File that tells where the antenna INI files are: its DEFAULTGROUP section holds the
        /// standard file under PATH and the user's custom file under CUSTOM_PATH. A name without
        /// a folder is looked up where the profile calls look (Windows: the Windows folder).
        /// </summary>
        public const string ANTENNA_PATH = "Antenna.ini";

        public const string DEFAULTGROUP = "Default";

        public const string PATH = "Path";

        public const string CUSTOM_PATH = "CustomPath";

        /// <summary>
        /// Key of the entries of a group, numbered from 1: Entry1, Entry2, ...
        /// </summary>
        public const string DEFAULTFIELD = "Entry{0}";

        /// <summary>
        /// Default handed to GetPrivateProfileString that no entry holds, so getting it back
        /// means the key is missing.
        /// </summary>
        public const string DEFAULT_STRING = "<not found>";

        /// <summary>
        /// Characters a file path read from a profile may have, its terminator included.
        /// </summary>
        public const int MAXFILELENGTH = 256;


        /// <summary>
        /// The W entry points with CharSet.Unicode keep non-ASCII section, key and path names
        /// intact.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSectionW", CharSet = CharSet.Unicode)]
        public static extern
           int GetPrivateProfileSection(string AppName,
                      StringBuilder ReturnedString, int nSize, string FileName);

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode)]
        public static extern
           int GetPrivateProfileString(string AppName,
                string KeyName, string Default,
                StringBuilder ReturnedString, int nSize, string FileName);

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileIntW", CharSet = CharSet.Unicode)]
        public static extern
           int GetPrivateProfileInt(string AppName,
                string KeyName, int nDefault,
                string FileName);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileSectionW", CharSet = CharSet.Unicode)]
        public static extern
           int WritePrivateProfileSection(string AppName,
                string String, string FileName);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringW", CharSet = CharSet.Unicode)]
        public static extern
           int WritePrivateProfileString(string AppName,
                string KeyName, string String, string FileName);

        /// <summary>
        /// Profile files have no numeric type, so the int is stored as invariant text that
        /// GetPrivateProfileInt can read back.
        /// </summary>
        public static int WritePrivateProfileInt(string AppName,
                 string KeyName, int nValue, string FileName)
        {
            string StringValue = nValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return WritePrivateProfileString(AppName, KeyName, StringValue, FileName);
        }

        public static int WritePrivateProfileDouble(string AppName,
                 string KeyName, double dValue, string FileName)
        {
            // Invariant culture writes a decimal point regardless of the user's locale, e.g. 1.5
            // is stored as "1.5" rather than "1,5", matching the invariant parse in
            // GetPrivateProfileDouble.
            string StringValue = dValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return WritePrivateProfileString(AppName, KeyName, StringValue, FileName);
        }

        public static double GetPrivateProfileDouble(string AppName,
            string KeyName, double dDefault, string FileName)
        {

            // First get the value as a string.
            // Then use Convert.ToDouble() to convert it to a double value.
            // Pay attention that only IFormatProvider is ( CultureInfo.InvariantCulture )
            // capable of processing the decimal separator ( decimal point ) correctly.
            StringBuilder WSdefault = new StringBuilder(256);
            string TmpDefault = "-666";
            // Values longer than 255 characters are truncated by the 256-character buffer before
            // parsing.
            GetPrivateProfileString(AppName, KeyName, TmpDefault, WSdefault, 256, FileName);

            string StringValue = WSdefault.ToString();
            // A stored value equal to the sentinel text "-666" is indistinguishable from a missing
            // key, so it also yields dDefault.
            if (TmpDefault == StringValue)
            {
                // If there has nothing read from the profile file, then ...
                return dDefault;
            }
            try
            {
                return Convert.ToDouble(StringValue,
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.FormatException)
            {
                // Text that is present but not parseable returns 0, not dDefault; only a missing
                // key falls back to dDefault.
                return 0;
            }

        }


    }//endclass
}//namespace
