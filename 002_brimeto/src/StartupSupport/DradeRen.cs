/*
 * Apart from MetadataTokenResolver, the types here only declare values, fields or interop
 * signatures. MetadataTokenResolver's static constructor goes from its own type handle to the
 * Type, its assembly, that assembly's first module and that module's ModuleHandle. It stores that
 * handle, and both Resolve methods turn metadata tokens into runtime type or field handles against
 * that one module. The DiskIO and StructuredStorage namespaces mirror Win32 file-creation values
 * and the COM structured-storage interfaces, which are bound by vtable position, so their member
 * order must match the native interfaces. The rest declares enums, two time structs and string key
 * constants for satellite, signal, observation and antenna data.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using brimeto.@file;
using brimeto.rinex;
using brimeto.convertToRinex;
using brimeto.datetime;
using Brimeto.Geodetic.Antenna;
using Brimeto.DiskIO;
using Brimeto.DiskIO.StructuredStorage;

namespace StartupSupport
{
    internal partial class StartupHook
    {
        private static bool initialized;

        /// <summary>
        /// NoInlining makes the JIT keep a marked method as a separate call. Every method in these
        /// two classes carries it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartupHook()
        {
            JMiwsntRTSpfr4GCeFga(this);
        }
    }
}

namespace MetadataSupport
{
    internal partial class MetadataTokenResolver
    {
        /// <summary>
        /// Assigned once, by the static constructor. A class with an explicit static constructor
        /// runs it before any static member is first used, so both Resolve methods always see this
        /// handle already set.
        /// </summary>
        internal static ModuleHandle moduleHandle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            // Tokens are looked up only in the module whose handle is cached. A type token's top
            // byte names its table: 0x02 for TypeDef, 0x01 for TypeRef and 0x1B for TypeSpec. A
            // token from another table or past the table's end makes the lookup throw.
            return MetadataTokenResolver.moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            // Field tokens use table byte 0x04. The same module-only lookup and throwing behaviour
            // apply as for types.
            return MetadataTokenResolver.moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
        {
            qPsLFEtRLV0bMrK5TeLe(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MetadataTokenResolver()
        {
            // Reads inside out: type handle to Type, Type to Assembly, Assembly to its Module
            // array, element 0 of that array, then that module's handle. In a single-module
            // assembly, element 0 is the only module.
            MetadataTokenResolver.moduleHandle = MetadataTokenResolver.GetModuleHandle(((object[])MetadataTokenResolver.GetModules(MetadataTokenResolver.GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object assembly)
        {
            // Returns the Module[] typed as object. Array covariance lets the static constructor
            // cast it to object[] before indexing.
            return ((Assembly)assembly).GetModules();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModuleHandle GetModuleHandle(object module)
        {
            return ((Module)module).ModuleHandle;
        }
    }
}

namespace Brimeto.DiskIO
{
    [Flags]
    public enum AccessMode : uint
    {
        /// <summary>
        /// Each value is one high bit: 0x80000000, 0x40000000, 0x20000000 and 0x10000000. Combine
        /// them with OR, for example GENERIC_READ | GENERIC_WRITE = 0xC0000000.
        /// </summary>
        GENERIC_READ = 2147483648u,
        GENERIC_WRITE = 1073741824u,
        GENERIC_EXECUTE = 536870912u,
        GENERIC_ALL = 268435456u
    }

    public enum CommonOptions
    {
        StartPageFile = 0,
        ToolLayoutFile = 1,
        DataPath = 2,
        SystemPath = 3
    }

    public enum CompoundDocCreateMode
    {
        Create,
        Open,
        CreateNew
    }

    public enum DispositionMode : uint
    {
        /// <summary>
        /// Only the first value is explicit, so the others count on from it: CREATE_ALWAYS = 2,
        /// OPEN_EXISTING = 3, OPEN_ALWAYS = 4, TRUNCATE_EXISTING = 5. Inserting a member shifts
        /// every later number.
        /// </summary>
        CREATE_NEW = 1u,
        CREATE_ALWAYS,
        OPEN_EXISTING,
        OPEN_ALWAYS,
        TRUNCATE_EXISTING
    }

    [Flags]
    public enum FileAttrubutes : uint
    {
        /// <summary>
        /// Attribute bits sit low and FILE_FLAG bits sit high, so both kinds share one uint without
        /// overlapping. For example, FILE_ATTRIBUTE_NORMAL | FILE_FLAG_SEQUENTIAL_SCAN = 128 +
        /// 134217728 = 134217856.
        /// </summary>
        FILE_ATTRIBUTE_READONLY = 1u,
        FILE_ATTRIBUTE_HIDDEN = 2u,
        FILE_ATTRIBUTE_SYSTEM = 4u,
        FILE_ATTRIBUTE_DIRECTORY = 16u,
        FILE_ATTRIBUTE_ARCHIVE = 32u,
        FILE_ATTRIBUTE_ENCRYPTED = 16384u,
        FILE_ATTRIBUTE_NORMAL = 128u,
        FILE_ATTRIBUTE_TEMPORARY = 256u,
        FILE_ATTRIBUTE_SPARSE_FILE = 512u,
        FILE_ATTRIBUTE_REPARSE_POINT = 1024u,
        FILE_ATTRIBUTE_COMPRESSED = 2048u,
        FILE_ATTRIBUTE_OFFLINE = 4096u,
        FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 8192u,
        /// <summary>
        /// This has the same number as AccessMode.GENERIC_READ. Only the separate enum types keep
        /// the two meanings apart, so don't cast between them.
        /// </summary>
        FILE_FLAG_WRITE_THROUGH = 2147483648u,
        FILE_FLAG_OVERLAPPED = 1073741824u,
        FILE_FLAG_NO_BUFFERING = 536870912u,
        FILE_FLAG_RANDOM_ACCESS = 268435456u,
        FILE_FLAG_SEQUENTIAL_SCAN = 134217728u,
        FILE_FLAG_DELETE_ON_CLOSE = 67108864u,
        FILE_FLAG_BACKUP_SEMANTICS = 33554432u,
        FILE_FLAG_POSIX_SEMANTICS = 16777216u,
        FILE_FLAG_OPEN_REPARSE_POINT = 2097152u,
        FILE_FLAG_OPEN_NO_RECALL = 1048576u
    }

    /// <summary>
    /// Specifies a handler to call when the value of an option has been changed.
    /// </summary>
    public delegate void OptionsEventHandler(OptionValueChangeArgs e);

    public interface IOptionsPage
    {
        string HelpTopicName { get; }
        string Key { get; }
        string PageName { get; }
        string ParentNodeKey { get; }
        string ParentNodeName { get; }

        bool ApplyChanges();
    }

    [Flags]
    public enum ShareMode : uint
    {
        /// <summary>
        /// None is 0 and grants no sharing. FILE_SHARE_READ | FILE_SHARE_WRITE is 3.
        /// </summary>
        None = 0u,
        FILE_SHARE_READ = 1u,
        FILE_SHARE_WRITE = 2u,
        FILE_SHARE_DELETE = 4u
    }

    public enum StgHResults : uint
    {
        /// <summary>
        /// All of these exceed int.MaxValue, so comparing one with a signed HRESULT needs an
        /// unchecked cast. For example, (int)STG_E_MEDIUMFULL is 2147680368 − 4294967296 =
        /// −2147286928.
        /// </summary>
        STG_E_MEDIUMFULL = 2147680368u,
        STG_E_ACCESSDENIED = 2147680261u,
        STG_E_WRITEFAULT = 2147680285u,
        STG_E_CANTSAVE = 2147680515u,
        STG_E_FILEALREADYEXISTS = 2147680336u,
        STG_E_SHAREVIOLATION = 2147680288u,
        STG_E_LOCKVIOLATION = 2147680289u,
        STG_E_INVALIDPARAMETER = 2147680343u,
        STG_E_INVALIDFLAG = 2147680511u,
        STG_E_INVALIDNAME = 2147680508u,
        STG_E_FILENOTFOUND = 2147680258u,
        STG_E_PATHNOTFOUND = 2147680259u
    }

    public enum StreamCreateMode
    {
        /// <summary>
        /// The numbers differ from CompoundDocCreateMode's: CreateNew is 1 here but 2 there.
        /// Casting between the two enums therefore does not keep the name.
        /// </summary>
        Create,
        CreateNew
    }
}

namespace Brimeto.DiskIO.StructuredStorage
{
    /// <summary>
    /// COM enumerator of the elements of a storage (IUnknown-derived, bound by vtable slot). Next is
    /// the first slot; Skip, Reset and Clone follow it and are not called here.
    /// </summary>
    [ComImport]
    [Guid("0000000d-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG
    {
        /// <summary>
        /// PreserveSig returns the raw HRESULT, so nothing is thrown. 0 means all celt entries were
        /// filled. A nonzero success value comes back when fewer were available, and pceltFetched
        /// then holds how many.
        /// </summary>
        [PreserveSig]
        int Next([In] uint celt, [Out, MarshalAs(UnmanagedType.LPArray)] STATSTG[] rgelt, out int pceltFetched);
    }

    /// <summary>
    /// COM interface of a storage object, bound by vtable slot like IStream. The members keep the
    /// native order up to EnumElements; the slots after it are not called here and are left out.
    /// </summary>
    [ComImport]
    [Guid("0000000b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
        /// <summary>
        /// The reserved parameters only hold their native positions, and the native API expects
        /// zero in them. Without PreserveSig, a failing HRESULT is thrown as an exception and the
        /// returned interface comes from the native out parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IStream CreateStream([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In, MarshalAs(UnmanagedType.U4)] STGM grfMode, [In] int reserved1, [In] int reserved2);
        [return: MarshalAs(UnmanagedType.Interface)]
        IStream OpenStream([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In] int reserved1, [In, MarshalAs(UnmanagedType.U4)] STGM grfMode, [In] int reserved2);
        [return: MarshalAs(UnmanagedType.Interface)]
        IStorage CreateStorage([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In, MarshalAs(UnmanagedType.U4)] STGM grfMode, [In] int reserved1, [In] int reserved2);
        [return: MarshalAs(UnmanagedType.Interface)]
        IStorage OpenStorage([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In, MarshalAs(UnmanagedType.Interface)] IStorage pstgPriority, [In, MarshalAs(UnmanagedType.U4)] STGM grfMode, [In] IntPtr snbExclude, [In] int reserved);
        /// <summary>
        /// Passing 0 and IntPtr.Zero for the three exclusion arguments excludes nothing, so the
        /// whole storage is copied to pstgDest.
        /// </summary>
        void CopyTo([In] int ciidExclude, [In] IntPtr rgiidExclude, [In] IntPtr snbExclude, [In, MarshalAs(UnmanagedType.Interface)] IStorage pstgDest);
        void MoveElementTo([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In, MarshalAs(UnmanagedType.Interface)] IStorage pstgDest, [In, MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, [In, MarshalAs(UnmanagedType.U4)] STGMOVE grfFlags);
        void Commit([In, MarshalAs(UnmanagedType.U4)] STGC grfCommitFlags);
        void Revert();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumSTATSTG EnumElements([In] int reserved1, [In] int reserved2, [In] int reserved3);
    }

    [ComImport]
    [Guid("0000000c-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStream
    {
        /// <summary>
        /// With no PreserveSig, each int or long return is filled from the native trailing out
        /// parameter. Read therefore returns the number of bytes actually read, which can be less
        /// than cb at the end of the stream.
        /// </summary>
        int Read([Out] IntPtr pv, [In] int cb);
        int Write([In] IntPtr pv, [In] int cb);
        /// <summary>
        /// Returns the new absolute position. For example, Seek(0, STREAM_SEEK_END) returns the
        /// stream length, and Seek(0, STREAM_SEEK_SET) goes back to the start.
        /// </summary>
        long Seek([In] long dlibMove, [In, MarshalAs(UnmanagedType.U4)] STREAM_SEEK dwOrigin);
        void SetSize([In] long libNewSize);
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] long cb, out long pcbRead, out long pcbWritten);
        void Commit([In, MarshalAs(UnmanagedType.U4)] STGC grfCommitFlags);
        void Revert();
        void LockRegion([In] long libOffset, [In] long cb, [In, MarshalAs(UnmanagedType.U4)] LOCKTYPE dwLockType);
        void UnlockRegion([In] long libOffset, [In] long cb, [In, MarshalAs(UnmanagedType.U4)] LOCKTYPE dwLockType);
        /// <summary>
        /// With STATFLAG_NONAME the native side leaves the name unallocated, so pwcsName arrives as
        /// null.
        /// </summary>
        void Stat(out STATSTG pstatstg, [In, MarshalAs(UnmanagedType.U4)] STATFLAG grfStatFlag);
        [return: MarshalAs(UnmanagedType.Interface)]
        IStream Clone();
    }

    [Flags]
    public enum LOCKTYPE : uint
    {
        LOCK_WRITE = 1u,
        LOCK_EXCLUSIVE = 2u,
        LOCK_ONLYONCE = 4u
    }

    public enum STATFLAG : uint
    {
        STATFLAG_DEFAULT = 0u,
        STATFLAG_NONAME = 1u
    }

    /// <summary>
    /// Struct fields are laid out sequentially by default, in declared order. The three times are
    /// 64-bit FILETIME values held as ulong, so DateTime.FromFileTimeUtc((long)mtime) converts one.
    /// cbSize is the element's size in bytes.
    /// </summary>
    public struct STATSTG
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwcsName;
        public int type;
        public ulong cbSize;
        public ulong mtime;
        public ulong ctime;
        public ulong atime;
        public uint grfMode;
        public uint grfLocksSupported;
        public Guid clsid;
        public uint grfStateBits;
        public uint reserved;
    }

    [Flags]
    public enum STGC : uint
    {
        /// <summary>
        /// These are bit flags, so STGC_DEFAULT (0) adds nothing when combined. For example,
        /// STGC_OVERWRITE | STGC_CONSOLIDATE is 9.
        /// </summary>
        STGC_DEFAULT = 0u,
        STGC_OVERWRITE = 1u,
        STGC_ONLYIFCURRENT = 2u,
        STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4u,
        STGC_CONSOLIDATE = 8u
    }
    public enum STGFMT : uint
    {
        STGFMT_STORAGE,
        STGFMT_NATIVE,
        /// <summary>
        /// The explicit values skip 2, so no member has that number.
        /// </summary>
        STGFMT_FILE = 3u,
        STGFMT_ANY = 4u,
        STGFMT_DOCFILE = 5u
    }

    /// <summary>
    /// Storage access and sharing flags, combined with OR. STGM_DIRECT and the read flag are both
    /// zero, so STGM_DIRECT alone opens read-only.
    /// </summary>
    [Flags]
    public enum STGM : uint
    {
        /// <summary>
        /// For example, STGM_READWRITE | STGM_SHARE_EXCLUSIVE | STGM_CREATE = 2 + 16 + 4096 = 4114.
        /// Because STGM_DIRECT is 0, HasFlag(STGM_DIRECT) is true for every value.
        /// </summary>
        STGM_DIRECT = 0u,
        STGM_WRITE = 1u,
        STGM_READWRITE = 2u,
        STGM_SHARE_EXCLUSIVE = 16u,
        STGM_CREATE = 4096u
    }

    public enum STGMOVE : uint
    {
        STGMOVE_MOVE,
        STGMOVE_COPY
    }

    public struct STGOPTIONS
    {
        /// <summary>
        /// The fields keep the native order. The template file path is marshalled as a
        /// wide-character pointer.
        /// </summary>
        public ushort usVersion;
        public ushort reserved;
        public uint ulSectorSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwcsTemplateFile;
    }

    public enum STREAM_SEEK : uint
    {
        /// <summary>
        /// Gives the origin that IStream.Seek adds dlibMove to: the start, the current position, or
        /// the end.
        /// </summary>
        STREAM_SEEK_SET,
        STREAM_SEEK_CUR,
        STREAM_SEEK_END
    }
}

namespace Brimeto.Geodetic.Antenna
{
    /// <summary>
    /// L1 is 0 and L2 is 1, the same numbers as blockTypeT.L1 and L2. They are still separate
    /// types, and only an explicit cast converts between them.
    /// </summary>
    public enum Frequency
    {
        L1,
        L2
    }
}

namespace brimeto.convertToRinex
{
    /// <summary>
    /// Thirty members numbered implicitly from ANT_NAME = 0 to ANT_ADD_DATE = 29. Adding a member
    /// anywhere but the end renumbers every member after it.
    /// </summary>
    public enum AntennaAttributeType
    {
        ANT_NAME,
        ANT_DESCRIPTION,
        ANT_MANUFACTURER,
        ANT_CLASS,
        ANT_PART_NUMBER,
        ANT_CHARCODE,
        ANT_DCID,
        ANT_TYPE,
        ANT_PHASE_TABLE,
        ANT_RINEX_METHOD,
        ANT_RINEX_NAME,
        ANT_FREQUENCY,
        ANT_DCNAME,
        ANT_RINEX_NAME_FIRST,
        ANT_RINEX_NAME_NEXT,
        ANT_PHASE_TABLE_FIRST,
        ANT_PHASE_TABLE_NEXT,
        ANT_PHASE_MODEL_FIRST,
        ANT_PHASE_MODEL_NEXT,
        ANT_PHASE_TABLE_PATH,
        ANT_GRAPHICS_FILE,
        ANT_GRAPHICS_FILE_PATH,
        ANT_CUSTOM_INFO,
        ANT_SERIAL_NUMBER,
        ANT_L5_CAPABLE,
        ANT_W_CAPABLE,
        ANT_LOW_VOLTAGE,
        ANT_IGS_ANTENNA,
        ANT_IGS_DOME,
        ANT_ADD_DATE
    }
}

namespace brimeto.datetime
{
    /// <summary>
    /// Sequential layout with default packing puts dayNumber at offset 0 and secondsOfDay at offset
    /// 8, with 4 padding bytes between them. The marshalled size is 16. With no constructor,
    /// default(GLONASSTime) is day 0 at 0.0 seconds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct GLONASSTime
    {
        public int dayNumber;
        public double secondsOfDay;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct GPSTime
    {
        /// <summary>
        /// The week number and the seconds counted from that week's start. A full week is 7 × 86400
        /// = 604800 seconds.
        /// </summary>
        public int gpsWeek;
        public double secondsOfWeek;

        /// <summary>
        /// Both values are stored as given, with no range check. secondsOfWeek = 700000 is kept as
        /// is and does not roll into the next week.
        /// </summary>
        public GPSTime(int gpsWeek, double secondsOfWeek)
        {
            this.gpsWeek = gpsWeek;
            this.secondsOfWeek = secondsOfWeek;
        }
    }
}

namespace brimeto.@file
{
    /// <summary>
    /// The members are listed out of numeric order, but each value from 0 to 8 is used exactly
    /// once. Any other byte cast to this type has no name.
    /// </summary>
    public enum blockTypeT : byte
    {
        B1_E2 = 6,
        B3 = 7,
        E1 = 8,
        E5AB = 4,
        E5B = 3,
        E6 = 5,
        L1 = 0,
        L2 = 1,
        L5 = 2
    }

    /// <summary>
    /// Each name repeats its number, with gaps (4, 13, 18, 22–24 and 34–39 are absent) and two
    /// values above 100. A byte from a gap still casts to datType, so Enum.IsDefined is needed to
    /// tell whether a value has a name.
    /// </summary>
    public enum datType : byte
    {
        t00 = 0,
        t01 = 1,
        t02 = 2,
        t03 = 3,
        t05 = 5,
        t06 = 6,
        t07 = 7,
        t08 = 8,
        t09 = 9,
        t10 = 10,
        t101 = 101,
        t102 = 102,
        t11 = 11,
        t12 = 12,
        t14 = 14,
        t15 = 15,
        t16 = 16,
        t17 = 17,
        t19 = 19,
        t20 = 20,
        t21 = 21,
        t25 = 25,
        t26 = 26,
        t27 = 27,
        t28 = 28,
        t29 = 29,
        t30 = 30,
        t31 = 31,
        t32 = 32,
        t33 = 33,
        t40 = 40
    }

    /// <summary>
    /// It has the same names and numbers as motionTypeT, so an int cast between the two keeps the
    /// name.
    /// </summary>
    public enum motionStateT
    {
        motionUndefined = 0,
        motionRoving = 1,
        motionStatic = 2
    }

    /// <summary>
    /// Values 5, 6 and 8 are unused. Unlike svCode, these numbers are small and fit the byte base
    /// type.
    /// </summary>
    public enum svTypeT : byte
    {
        COMPASS = 10,
        COMPASS_ICDPRNs = 7,
        Galileo = 3,
        GLONASS = 2,
        GPS = 0,
        IRNSS = 9,
        QZSS = 4,
        SBAS = 1
    }

    /// <summary>
    /// Thirty-seven members cover 0 to 38 except 31 and 35. The declaration order follows neither
    /// value nor name, so look members up by name.
    /// </summary>
    public enum trackTypeT : byte
    {
        AltBOC_Comp_D = 16,
        AltBOC_Comp_P = 15,
        AltBOC_Comp_PD = 14,
        AltBOC_PD = 17,
        BOC_1_1_D = 22,
        BOC_1_1_D_MBOC = 25,
        BOC_1_1_DP_MBOC = 23,
        BOC_1_1_P = 21,
        BOC_1_1_P_MBOC = 24,
        BPSK_10 = 29,
        BPSK_2 = 20,
        BPSK10_D = 13,
        BPSK10_P = 12,
        BPSK10_PD = 11,
        BPSK2_BDS_B1 = 26,
        BPSK2_BDS_B12 = 27,
        BPSK2_BDS_B2 = 28,
        CA = 0,
        E6_D = 38,
        E6_P = 37,
        E6_PD = 36,
        ECC = 2,
        G3_D = 34,
        G3_P = 33,
        G3_PD = 32,
        L1_ECC = 19,
        L2_ECC = 18,
        L2C_L = 4,
        L2C_M = 3,
        L2C_ML = 5,
        L5_I = 6,
        L5_IQ = 8,
        L5_Q = 7,
        M = 10,
        P = 1,
        QZSS_L1 = 30,
        Y = 9
    }
}

namespace brimeto.rinex
{
    /// <summary>
    /// Being const, each value is compiled into the code that uses it, so changing a value means
    /// rebuilding those users. Names and key texts differ in places, for example OutFilePathGlobal
    /// holds "strOutputFilePathIsGlobal", so refer to keys through the constants.
    /// </summary>
    public static class ResourceStrings
    {
        public const string Agence = "strAgency";
        public const string AntennaMeaPoint = "strAntennaMeaPoint";
        public const string AntennaOffset = "strAntennaOffset";
        public const string AntennaSN = "strAntennaSerialNumber";
        public const string AntennaType = "strAntennaType";
        public const string AntHeaderName = "strAntHeaderName";
        public const string AntInitialMoving = "strAntInitialMoving";
        public const string InputFileInfo = "strInputFileInfo";
        public const string InputFileType = "strInputFileType";
        public const string LogClockOffset = "strLogClockOffset";
        public const string LogContinClock = "strLogContinClock";
        public const string LogDoppler = "strLogDoppler";
        public const string LogGPSOnly = "strLogGPSOnly";
        public const string LogSNR = "strLogSNR";
        public const string MarkerApproxX = "strMarkerApproxX";
        public const string MarkerApproxY = "strMarkerApproxY";
        public const string MarkerApproxZ = "strMarkerApproxZ";
        public const string MarkerName = "strMarkerName";
        public const string MarkerNumber = "strMarkerNumber";
        public const string MarkerType = "strMarkerType";
        public const string MetFileGeneration = "strMetFileGeneration";
        public const string ObserverName = "strObserverName";
        public const string OutFileExt = "strOutFileExt";
        public const string OutFilePathGlobal = "strOutputFilePathIsGlobal";
        public const string OutFilePrefix = "strOutFilePrefix";
        public const string OutFileVersion = "strOutFileVersion";
        public const string OutputFilePath = "strOutputFilePath";
        public const string ReceiverName = "strReceiverName";
        public const string ReceiverSN = "strReceiverSN";
        public const string ReceiverType = "strReceiverType";
        public const string ReceiverVersion = "strReceiverVersion";
        public const string RunBy = "strRunBy";
        public const string SuppressKinemaRec = "strSuppressKinematicRec";
        public const string SupprMarkerNumRec = "strSuppressMarketNumRec";
        public const string TruncMarkerName = "strTruncMarkerName";
    }

    /// <summary>
    /// The "no" member is 0, so an unset field of this type reads as noAux. The same holds for
    /// clkTypeT and metTypeT.
    /// </summary>
    public enum auxTypeT
    {
        noAux,
        TN,
        TE,
        TT
    }

    public enum clkTypeT
    {
        noClk,
        AR,
        AS,
        CR,
        DR,
        MS
    }

    /// <summary>
    /// Implicit numbering runs from GEODETIC = 0 to HUMAN = 12, so default(markerTypeV3) is
    /// GEODETIC, not an empty value.
    /// </summary>
    public enum markerTypeV3
    {
        GEODETIC,
        NON_GEODETIC,
        SPACEBORNE,
        AIRBORNE,
        WATER_CRAFT,
        GROUND_CRAFT,
        FIXED_BUOY,
        FLOATING_BUOY,
        FLOATING_ICE,
        GLACIER,
        BALLISTIC,
        ANIMAL,
        HUMAN
    }

    public enum metTypeT
    {
        noMet,
        PR,
        TD,
        HR,
        ZW,
        ZD,
        ZT
    }

    public enum motionTypeT
    {
        motionUndefined,
        motionRoving,
        motionStatic
    }

    /// <summary>
    /// The numbers follow declaration order: none = 0, C = 1, and so on up to Z = 15. For example,
    /// (int)obsAttributeV3.X is 10.
    /// </summary>
    public enum obsAttributeV3
    {
        none,
        C,
        P,
        W,
        Y,
        M,
        N,
        D,
        S,
        L,
        X,
        I,
        Q,
        A,
        B,
        Z
    }

    /// <summary>
    /// Several names share a value: B1, E2_L1_E1, G1 and L1 are all 1, and none and X are both 0.
    /// Comparisons can't tell these aliases apart, and ToString may print a different alias than
    /// the one assigned.
    /// </summary>
    public enum obsBandV3
    {
        B1 = 1,
        B3 = 10,
        E1 = 11,
        E2 = 2,
        E2_L1_E1 = 1,
        E5a = 5,
        E5ab = 8,
        E5b = 7,
        E6 = 6,
        G1 = 1,
        G2 = 2,
        G3 = 3,
        L1 = 1,
        L2 = 2,
        L5 = 5,
        LEX6 = 6,
        none = 0,
        X = 0
    }

    public enum obsSigTypeT
    {
        def,
        L1,
        L2,
        L2sqr,
        L2enc,
        L5,
        L1glo,
        L2glo
    }

    /// <summary>
    /// Thirty members numbered 0 to 29 by position, for example L2 = 9 and S8 = 29. Only bands 1
    /// and 2 have both P and T, band 5 has P only, and bands 6–8 have neither.
    /// </summary>
    public enum obsTypeT
    {
        noObs,
        C1,
        P1,
        L1,
        D1,
        S1,
        T1,
        C2,
        P2,
        L2,
        D2,
        S2,
        T2,
        C5,
        P5,
        L5,
        D5,
        S5,
        C6,
        L6,
        D6,
        S6,
        C7,
        L7,
        D7,
        S7,
        C8,
        L8,
        D8,
        S8
    }

    /// <summary>
    /// P and T sit at 90 and 91, well apart from the 0–6 run, so code can't reach them by stepping
    /// through values in order.
    /// </summary>
    public enum obsTypeV3
    {
        C = 1,
        D = 3,
        I = 5,
        L = 2,
        none = 0,
        P = 90,
        S = 4,
        T = 91,
        X = 6
    }

    /// <summary>
    /// All eight values lie between 67 and 83 and are not consecutive. Code can't step through them
    /// by adding one, and none of them is 0, so default(svCode) has no name.
    /// </summary>
    public enum svCode
    {
        COMPASS = 67,
        GALILEO = 69,
        GEO = 83,
        GLONASS = 82,
        GPS = 71,
        IRNSS = 73,
        Mixed = 77,
        QZSS = 74
    }
}
