/*
 * Declares P/Invoke entry points into two native libraries, loaded by relative path, for reading
 * antenna attributes, uninitializing the antenna library, and looking up receiver entries by
 * numeric id or by name into a ReceiverEntry struct. Constructing an instance runs the runtime
 * bootstrap and then passes the instance to Setup.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace DradeRen {
    internal partial class AntennaReceiverInterop {
        /// <summary>
        /// The native side writes the attribute into the value StringBuilder, so its capacity must
        /// be allocated before the call; SetLastError lets callers read the error code through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(".\\ANTENN32.dll", EntryPoint = "ant_GetAntennaAttribute", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern bool GetAntennaAttribute(System.Text.StringBuilder antennaName, Int32 attributeId, System.Text.StringBuilder value);

        [System.Runtime.InteropServices.DllImport(".\\ANTENN32.dll", EntryPoint = "ant_Uninitialize", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern bool UninitializeAntenna();

        /// <summary>
        /// The entry is passed by ref, so the native call fills the caller's struct in place and
        /// the Int32 return carries a status.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(".\\RxInfo32_502.dll", EntryPoint = "rxi_GetReceiverEntryById", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern Int32 GetReceiverEntryById(Int16 receiverId, ref ReceiverEntry entry);

        [System.Runtime.InteropServices.DllImport(".\\RxInfo32_502.dll", EntryPoint = "rxi_GetReceiverEntryByName", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        public static extern Int32 GetReceiverEntryByName(System.Text.StringBuilder receiverName, ref ReceiverEntry entry);

        /// <summary>
        /// Field order and MarshalAs sizes fix the native layout, since C# structs are sequential
        /// by default; reordering fields or changing a SizeConst shifts the offsets the native
        /// library reads.
        /// </summary>
        public struct ReceiverEntry {
            public Int16 Id;
            public Int16 Group;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public UInt32 Attributes;
            public Int16 Code;
            /// <summary>
            /// ByValTStr with SizeConst 20 is an inline 20-character ANSI buffer that includes the
            /// terminator, so at most 19 characters fit.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)]
            public string Name;
            public Int16 Category;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)]
            public string ShortName;
            /// <summary>
            /// Inline array of exactly 10 doubles, 80 bytes, laid out after ShortName.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
            public double[] Values;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)]
            public string Description;
        };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AntennaReceiverInterop() {
            // The bootstrap must run before Setup touches the instance.
            InitializeRuntime();
            Setup(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            RuntimeBootstrap.Loader.Initialize();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }
    }
}
