/*
 * Declares the entry points of the native receiver-information library and the sequential structs
 * that mirror its records, so each call copies a native record into a managed struct by value. The
 * static constructor of RxInfoNative runs before any of its extern methods is first called, so the
 * library is initialized once without callers arranging it. The enumeration functions share a
 * cursor pattern: the caller passes an IntPtr handle by ref, starting at IntPtr.Zero, and hands
 * the same variable back on each call. ReceiverEnumerator treats any nonzero result from
 * GetNextReceiverEntry as the end of the list. The string properties on the structs rebuild text
 * from fixed-size char arrays and strip the '\0' padding.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Geodetic.Receiver;

namespace RxInfo
{
    class RxInfoNative
    {
        /// <summary>
        /// Initializes the library once, before the first call reaches it, with the folder that
        /// holds this assembly and the library's receiver tables.
        /// </summary>
        static RxInfoNative()
        {
            // Assembly.Location gives the full path of this assembly's file, and GetDirectoryName
            // cuts it to the folder, so the tables are looked up beside the assembly rather than
            // in the process's working directory.
            Initialize(System.IO.Path.GetDirectoryName(typeof(RxInfoNative).Assembly.Location));
        }

        /// <summary>
        /// Field order and types fix the byte offsets the marshaler uses, so reordering or resizing
        /// any field here shifts every later field against the native record; link, previous and
        /// next stay raw IntPtr values and are never followed by the marshaler.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ReceiverNode
        {
            private ReceiverEntry entry;
            private ExtendedObsParms obsParms;
            private ReceiverCode code;
            private ReceiverStrings strings;
            private IntPtr link;
            private BlueBook blueBook;
            private IntPtr previous;
            private IntPtr next;
        };

        /// <summary>
        /// With CharSet.Ansi each char is marshaled as one byte, so this record spans one prefix
        /// byte plus ten code bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ReceiverCode
        {
            private char prefix;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            private char[] codeChars;
        }

        /// <summary>
        /// Two fixed 20-character fields marshaled back to back; their lengths must match the
        /// native record exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ReceiverStrings
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            private char[] firstChars;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            private char[] secondChars;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ManufacturerInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            private char[] nameChars;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct AliasInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            private char[] textChars;
        }

        /// <summary>
        /// Pairs an alias record with its text and a raw next pointer, in the same sequential
        /// layout as ReceiverNode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct AliasNode
        {
            private AliasEntry alias;
            private AliasInfo info;
            private IntPtr next;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ManufacturerNode
        {
            private Manufacturer manufacturer;
            private ManufacturerInfo info;
            private IntPtr next;
        }

        /// <summary>
        /// The enumerator passes its stored handle here on each MoveNext, and on success the
        /// library fills entry with the next receiver; a plain bool is marshaled as a four-byte
        /// Win32 BOOL by default.
        /// </summary>
        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetNextReceiverEntry", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetNextReceiverEntry(ref IntPtr handle, out ReceiverEntry entry, bool flag);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetNextTNLReceiverEntry", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetNextTNLReceiverEntry(ref IntPtr handle, out ReceiverEntry entry, bool flag);

        /// <summary>
        /// Walks the aliases of a single receiver, selected by receiverId, with the same by-ref
        /// cursor as the receiver enumeration.
        /// </summary>
        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetNextAliasEntry", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetNextAliasEntry(Int16 receiverId, ref IntPtr handle, out AliasEntry alias);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetReceiverEntryById", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetReceiverEntryById(Int16 receiverId, out ReceiverEntry entry);

        /// <summary>
        /// The name is passed as an ANSI string because of CharSet.Ansi, so characters outside the
        /// current code page cannot be matched.
        /// </summary>
        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetReceiverEntryByName", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetReceiverEntryByName(string name, out ReceiverEntry entry);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetReceiverEntryByNameOrAlias", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetReceiverEntryByNameOrAlias(string nameOrAlias, out ReceiverEntry entry);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetReceiverEntryByOldTNLId", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetReceiverEntryByOldTNLId(Int16 oldId, bool flag, out ReceiverEntry entry);

        /// <summary>
        /// Manufacturer enumeration keeps its own cursor; a handle taken from the receiver
        /// enumeration should not be passed here.
        /// </summary>
        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetNextManufacturerEntry", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetNextManufacturerEntry(ref IntPtr handle, out Manufacturer manufacturer);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetManufacturerEntryByName", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetManufacturerEntryByName(string name, out Manufacturer manufacturer);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetManufacturerEntryById", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetManufacturerEntryById(Int16 manufacturerId, out Manufacturer manufacturer);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetBlueBookEntryById", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetBlueBookEntryById(Int16 receiverId, out BlueBook blueBook);

        [DllImport("rxinfo32.dll", EntryPoint = "rxi_GetExtendedObsParms", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetExtendedObsParms(Int16 receiverId, out ExtendedObsParms obsParms);

        /// <summary>
        /// Called from the static constructor; any other call to an extern in this class already
        /// triggers that constructor first.
        /// </summary>
        [DllImport("rxinfo32.dll", EntryPoint = "rxi_Initialize", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int Initialize(string path);
    }
}

namespace Brimeto.Geodetic.Receiver
{
    /// <summary>
    /// No CharSet is given, and StructLayout defaults to Ansi, so the char arrays still take one
    /// byte each; the fields total 60 bytes before any padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BlueBook
    {
        private Int16 id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private char[] codeChars;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        private char[] nameChars;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        private char[] descriptionChars;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        private byte[] reserved;

        public Int16 Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Carrier RMS (the code field) without its padding null characters.
        /// </summary>
        public string CarrierRms
        {
            get
            {
                string code = new string(codeChars);
                // Trim only strips nulls at both ends, so a 4-char field holding "AB\0\0" yields
                // "AB", while a null between text characters stays in the result.
                return code.Trim(new char[] { '\0' });
            }
        }

        /// <summary>
        /// Linear information (the name field) without its padding null characters.
        /// </summary>
        public string LinearInformation
        {
            get
            {
                string name = new string(nameChars);
                return name.Trim(new char[] { '\0' });
            }
        }

        /// <summary>
        /// Fix information (the description field) without its padding null characters.
        /// </summary>
        public string FixInformation
        {
            get
            {
                string description = new string(descriptionChars);
                return description.Trim(new char[] { '\0' });
            }
        }
    }

    /// <summary>
    /// Layout follows the native record field by field; sequential marshaling inserts padding
    /// before flags and before the double array according to default packing, so types and order
    /// here must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ReceiverEntry
    {
        private Int16 id;

        private Int16 oldId;

        private UInt32 flags;

        private Int16 aliasCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        private char[] nameChars;

        private Int16 manufacturerId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        private char[] manufacturerChars;

        /// <summary>
        /// Ten doubles copied by value; Limits returns this array itself, so callers that
        /// change it change the entry they hold.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        private double[] parameters;

        private Int16 numChannels;

        private Int16 numFixes;

        /// <summary>
        /// Name without its padding null characters.
        /// </summary>
        public string Name
        {
            get
            {
                // A ReceiverEntry created with new has null arrays, and new string on a null char
                // array gives an empty string, so Name reads as "" rather than throwing.
                string name = new string(nameChars);
                return name.Trim(new char[] { '\0' });
            }
        }

        /// <summary>
        /// Manufacturer name without its padding null characters.
        /// </summary>
        public string Manufacturer
        {
            get
            {
                string manufacturer = new string(manufacturerChars);
                return manufacturer.Trim(new char[] { '\0' });
            }
        }

        public Int16 Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// The receiver's old id; -1 when it has none.
        /// </summary>
        public Int16 TnlId
        {
            get
            {
                return oldId;
            }
        }

        public UInt32 Flags
        {
            get
            {
                return flags;
            }
        }

        public Int16 NumberOfAlias
        {
            get
            {
                return aliasCount;
            }
        }

        public Int16 ManufacturerId
        {
            get
            {
                return manufacturerId;
            }
        }

        /// <summary>
        /// All ten values come from the native record at once; this getter hands out the array
        /// itself.
        /// </summary>
        public double[] Limits
        {
            get
            {
                return parameters;
            }
        }

        /// <summary>
        /// Default number of channels of the receiver.
        /// </summary>
        public Int16 NumChannels
        {
            get
            {
                return numChannels;
            }
        }

        /// <summary>
        /// Copied straight from the native record with no range check.
        /// </summary>
        public Int16 NumFixes
        {
            get
            {
                return numFixes;
            }
        }
    }

    /// <summary>
    /// The 40-character alias field is twice the width of the receiver name field, so an alias may
    /// be longer than any receiver name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct AliasEntry
    {
        private Int16 id;
        private Int16 receiverId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        private char[] nameChars;


        /// <summary>
        /// Alias without its padding null characters.
        /// </summary>
        public string Alias
        {
            get
            {
                string name = new string(nameChars);
                return name.Trim(new char[] { '\0' });
            }
        }
    }

    /// <summary>
    /// Same 20-character name width as ReceiverEntry's manufacturer field, so a name read from
    /// either struct fits the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct Manufacturer
    {
        private Int16 id;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        private char[] nameChars;


        /// <summary>
        /// Name without its padding null characters.
        /// </summary>
        public string Name
        {
            get
            {
                string name = new string(nameChars);
                return name.Trim(new char[] { '\0' });
            }
        }

        /// <summary>
        /// The stored Int16 is widened to int here, while ReceiverEntry.ManufacturerId stays Int16;
        /// comparisons between them still work through implicit widening.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }
        }
    }

    /// <summary>
    /// A count followed by a fixed block of 40 doubles, filled by GetExtendedObsParms for one
    /// receiver id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ExtendedObsParms
    {
        Int16 count;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        private double[] values;

        public Int16 Count
        {
            get
            {
                return count;
            }
        }

        /// <summary>
        /// Both accessors pass the array reference through, so a caller that assigns a shorter or
        /// longer array changes what this struct holds without any size check.
        /// </summary>
        public double[] Values
        {
            get
            {
                return values;
            }
            set
            {
                values = value;
            }
        }
    }
}
