/*
 * Wraps the native "t01dll" library through P/Invoke, so each instance owns one native state
 * handle: an expand (decode) state or an encode state, picked by the constructor flag. Each public
 * or private wrapper follows the same pattern: it allocates small unmanaged buffers with
 * AllocCoTaskMem, copies managed input into them, calls the native function with the held handle,
 * copies results and an error byte back, and frees the buffers. Decode calls go through the expand
 * handle and the DAT encode calls through the encode handle, so an instance serves only the calls
 * that match its mode. A static count shared by all instances means the native library teardown
 * runs only when the last live instance is disposed. Callers must Dispose each instance to release
 * its native state.
 */
using System;
using System.Runtime.InteropServices;

namespace brimeto.t01lib
{
    /// <summary>
    /// Holds at most one live native state per instance; the other handle stays IntPtr.Zero, and
    /// Dispose uses that to decide what to free.
    /// </summary>
    public class Ct01lib:System.IDisposable
    {
        /// <summary>
        /// Set once Dispose has run, so a second Dispose call frees nothing and does not decrement
        /// the shared count again.
        /// </summary>
        bool disposed = false;
        /// <summary>
        /// Native expand-state handle used by every decode wrapper; it is IntPtr.Zero for an
        /// instance built in encode mode.
        /// </summary>
        IntPtr T01Processing = IntPtr.Zero;
        /// <summary>
        /// Native encode-state handle used by processDATRecord and finalizeDATProcessing; it is
        /// IntPtr.Zero for an instance built in decode mode.
        /// </summary>
        IntPtr encoding = IntPtr.Zero;
        /// <summary>
        /// Shared across all instances: each constructor adds one and each first Dispose subtracts
        /// one, and the native library is released when it drops back to zero.
        /// </summary>
        static int liveInstances = 0;

        /// <summary>
        /// The library name has no extension here, so the runtime loader adds the platform's own
        /// extension when it resolves it.
        /// </summary>
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_getT01LibVersion(IntPtr aString);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_initT01Lib();
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_freeT01Lib();
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern IntPtr t01dll_GetT01StateHandle();
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_initT01ExpandState(IntPtr state);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_resetT01ExpandState(IntPtr state);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern Int16 t01dll_getT01Record(IntPtr state, IntPtr fid, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern Int16 t01dll_getT00Record(IntPtr state, IntPtr fid, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern Int16 t01dll_getT01RecordByByte(IntPtr state, byte aByte, IntPtr err, byte newData, IntPtr pMoreRecords);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern Int16 t01dll_getT00RecordByByte(IntPtr state, byte aByte, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_processT01Record(IntPtr state, Int16 t01RecType, IntPtr datRecType, IntPtr err);
        [DllImport("t01dll.dll", CharSet = CharSet.Auto)]
        public static extern bool t01dll_retrieveDATRecord(IntPtr state, Int16 datRecType, IntPtr datRec, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processTypeXX(IntPtr state, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType37(IntPtr state, IntPtr err, byte testCheckSum, byte useNewDeltaRecord);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType38(IntPtr state, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType41(IntPtr state, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType54(IntPtr state, IntPtr err, Int16 testCheckSum);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType55(IntPtr state, IntPtr err, Int16 testCheckSum);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType56(IntPtr state, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType57(IntPtr state, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType66_74(IntPtr state, IntPtr err, Int16 testCheckSum);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType67_75(IntPtr state, IntPtr err, Int16 testCheckSum);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType68_76(IntPtr state, IntPtr err, Int16 testCheckSum);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType69_77(IntPtr state, IntPtr err, Int16 testCheckSum);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType84(IntPtr state, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern byte t01dll_processType85(IntPtr state, IntPtr err);
        /// <summary>
        /// The readRecNN functions take raw source and destination pointers rather than a state
        /// handle, so whoever calls them must allocate and free both blocks.
        /// </summary>
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec11Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec12Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec15Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec16Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec17Buffer(IntPtr pBuf, IntPtr pDat, IntPtr pRec);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec19Buffer(IntPtr pBuf, IntPtr pDat, IntPtr r19);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec21Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec25Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec26Buffer(IntPtr pBuf, IntPtr pDat, Int16 remap_compass_old_to_icd);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec27Buffer(IntPtr pBuf, IntPtr pDat, IntPtr pRec, Int16 t01RecType, byte dopplerControl, byte remap_compass_old_to_icd);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec28Buffer(IntPtr pBuf, IntPtr pDat, Int16 remap_compass_old_to_icd);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec29Buffer(IntPtr pBuf, IntPtr pDat, Int16 remap_compass_old_to_icd);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec31Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec32Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec33Buffer(IntPtr pBuf, IntPtr pDat, Int16 remap_compass_old_to_icd);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec40Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec98Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec99Buffer(IntPtr pBuf, IntPtr pDat);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern int t01dll_readRec27Stream(IntPtr pBuf, IntPtr pDat, IntPtr pRec, Int16 t01RecType, byte dopplerControl, Int16 remap_compass_old_to_icd);
        /// <summary>
        /// The convertRecNN functions work on the given state and take a record type byte, with
        /// errors reported through err like the read calls.
        /// </summary>
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec11(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec12(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec15(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec17(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec19(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec21(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec25(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec26(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec27(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec28(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec29(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec40(IntPtr state, byte recordType, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec27toRec17(IntPtr header, IntPtr r27, IntPtr r17, byte LoadL2C);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec17toRec27(UInt16 WeekNum, IntPtr header, IntPtr rec17, IntPtr rec27);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_convertRec29toRec11(IntPtr header, IntPtr rec29, IntPtr rec11);
        
        /// <summary>
        /// Encode-state setup and reset calls, which take the same kind of handle that
        /// t01dll_newEncodeState returns.
        /// </summary>
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_initDATEncodeState(IntPtr state);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_resetDATEncodeState(IntPtr state);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_processDATRecord(IntPtr state,  IntPtr datbuf, IntPtr err);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern UInt16 t01dll_finalizeDATProcessing(IntPtr state);
        /// <summary>
        /// The constructor creates these states and Dispose releases them, one free call for each
        /// new call.
        /// </summary>
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern IntPtr t01dll_newExpandState();
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_freeExpandState(IntPtr state);
        /// <summary>
        /// resetDecoder uses this pair to swap the expand handle, and it ignores the IntPtr this
        /// call returns.
        /// </summary>
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern IntPtr t01dll_FreeT01StateHandle(IntPtr state);
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern IntPtr t01dll_newEncodeState();
        [DllImport("t01dll", CharSet = CharSet.Auto)]
        public static extern void t01dll_freeEncodeState(IntPtr state);

        /// <summary>
        /// The NoInlining attribute, repeated on every wrapper, stops the JIT from inlining these
        /// methods into their callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Ct01lib(bool encoding)
        {
            // The count goes up before the native allocation, so each constructed instance matches
            // exactly one decrement in its first Dispose.
            System.Threading.Interlocked.Increment(ref liveInstances);
            if (encoding)
            {
                // Writing this.encoding is needed because the constructor parameter of the same
                // name hides the field.
                this.encoding = t01dll_newEncodeState();
                T01Processing = IntPtr.Zero;
            }
            else
            {
                // In decode mode only the expand state exists. For example, new Ct01lib(false)
                // leaves encoding at zero, and Dispose then calls only t01dll_freeExpandState.
                T01Processing = t01dll_newExpandState();
                this.encoding = IntPtr.Zero;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object, since Dispose
            // has already released the native states.
            GC.SuppressFinalize(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            // The disposed flag makes a second Dispose a no-op, so the native states are released
            // at most once per instance.
            if (!this.disposed)
            {
                // The zero checks skip the handle that was never created for this instance's mode,
                // and resetting each field to zero keeps stale handles from being reused.
                if (T01Processing != IntPtr.Zero)
                {
                    t01dll_freeExpandState(T01Processing);
                    T01Processing = IntPtr.Zero;
                }
                if (this.encoding != IntPtr.Zero)
                {
                    t01dll_freeEncodeState(this.encoding);
                    this.encoding = IntPtr.Zero;
                }
                // Decrement returns the new value, so only the dispose that brings the count to
                // zero tears the library down. For example, with two live instances, the first
                // Dispose leaves 1 and the second reaches 0 and calls t01dll_freeT01Lib.
                if (System.Threading.Interlocked.Decrement(ref liveInstances) == 0)
                    t01dll_freeT01Lib();
                disposed = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Int16 getT01RecordByByte(byte aByte, ref errors errorCode, byte moreData, ref byte pMoreRecords)
        {
            IntPtr err = IntPtr.Zero, moreRecords = IntPtr.Zero;
            Int16 rc = new Int16();
            errorCode = errors.none;
            // Marshal.SizeOf of a byte is 1, so each of these blocks holds exactly one byte for
            // the native side to write.
            err = Marshal.AllocCoTaskMem(Marshal.SizeOf((byte)0));
            moreRecords = Marshal.AllocCoTaskMem(Marshal.SizeOf((byte)0));
            rc = t01dll_getT01RecordByByte(T01Processing, aByte, err, moreData, moreRecords);
            if (rc == 0)
            {
                errorCode = (errors)Marshal.ReadByte(err);
            }
            pMoreRecords = Marshal.ReadByte(moreRecords);
            Marshal.FreeCoTaskMem(err);
            Marshal.FreeCoTaskMem(moreRecords);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Int16 getT00RecordByByte(byte aByte, ref errors errorCode)
        {
            IntPtr err = IntPtr.Zero;
            Int16 rc = new Int16();
            errorCode = errors.none;
            err = Marshal.AllocCoTaskMem(Marshal.SizeOf((byte)0));
            rc = t01dll_getT00RecordByByte(T01Processing, aByte, err);
            if (rc == 0)
            {
                errorCode = (errors)Marshal.ReadByte(err);
            }
            Marshal.FreeCoTaskMem(err);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UInt16 processT01Record(Int16 t01RecType, ref Int16 datRecType, ref errors errorCode)
        {
            IntPtr err = IntPtr.Zero, intPtr_datRecType = IntPtr.Zero;
            UInt16 rc = new UInt16();
            errorCode = errors.none;
            err = Marshal.AllocCoTaskMem(Marshal.SizeOf((byte)0));
            // Boxing the Int16 makes SizeOf return 2, which matches the ReadInt16 below.
            intPtr_datRecType = Marshal.AllocCoTaskMem(Marshal.SizeOf((object)datRecType));
            rc = t01dll_processT01Record(T01Processing, t01RecType, intPtr_datRecType, err);
            if (rc == 0)
            {
                errorCode = (errors)Marshal.ReadByte(err);
            }
            datRecType = Marshal.ReadInt16(intPtr_datRecType);
            Marshal.FreeCoTaskMem(err);
            Marshal.FreeCoTaskMem(intPtr_datRecType);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool retrieveDATRecord(Int16 datRecType, ref byte[] datRec, ref errors errorCode)
        {
            IntPtr err = IntPtr.Zero, intPtr_datRec = IntPtr.Zero;
            bool rc = false;
            errorCode = errors.none;
            err = Marshal.AllocCoTaskMem(Marshal.SizeOf((byte)0));
            intPtr_datRec = Marshal.AllocCoTaskMem(datRec.Length);
            rc = t01dll_retrieveDATRecord(T01Processing, datRecType, intPtr_datRec, err);
            if (rc)
            {
                // On success the whole buffer is copied back. On failure datRec keeps its old
                // contents and only errorCode changes.
                Marshal.Copy(intPtr_datRec, datRec, 0, datRec.Length);
            }
            else
            {
                errorCode = (errors)Marshal.ReadByte(err);
            }
            Marshal.FreeCoTaskMem(err);
            Marshal.FreeCoTaskMem(intPtr_datRec);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UInt16 convertRec27toRec17(byte[] r27Buf, ref byte[] r26Buf, ref byte[] r17Buf, byte LoadL2C)
        {
            IntPtr r17 = IntPtr.Zero, r26 = IntPtr.Zero, r27 = IntPtr.Zero;
            UInt16 rc = new UInt16();
            r26 = Marshal.AllocCoTaskMem(r26Buf.Length);
            r27 = Marshal.AllocCoTaskMem(r27Buf.Length);
            r17 = Marshal.AllocCoTaskMem(r17Buf.Length);
            Marshal.Copy(r27Buf, 0, r27, r27Buf.Length);
            // The argument order follows the native signature: header first, then source, then
            // destination, then the flag.
            rc = t01dll_convertRec27toRec17(r26, r27, r17, LoadL2C);
            if (rc > 0)
            {
                Marshal.Copy(r17, r17Buf, 0, r17Buf.Length);
                Marshal.Copy(r26, r26Buf, 0, r26Buf.Length);
            }
            Marshal.FreeCoTaskMem(r26);
            Marshal.FreeCoTaskMem(r27);
            Marshal.FreeCoTaskMem(r17);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UInt16 convertRec17toRec27(byte[] r17Buf, ref byte[] r26Buf, ref byte[] r27Buf, UInt16 WeekNum)
        {
            IntPtr r17 = IntPtr.Zero, r26 = IntPtr.Zero, r27 = IntPtr.Zero;
            UInt16 rc = new UInt16();
            r26 = Marshal.AllocCoTaskMem(r26Buf.Length);
            r27 = Marshal.AllocCoTaskMem(r27Buf.Length);
            r17 = Marshal.AllocCoTaskMem(r17Buf.Length);
            Marshal.Copy(r17Buf, 0, r17, r17Buf.Length);
            rc = t01dll_convertRec17toRec27(WeekNum, r26, r17, r27);
            if (rc > 0)
            {
                Marshal.Copy(r27, r27Buf, 0, r27Buf.Length);
                Marshal.Copy(r26, r26Buf, 0, r26Buf.Length);
            }
            Marshal.FreeCoTaskMem(r26);
            Marshal.FreeCoTaskMem(r27);
            Marshal.FreeCoTaskMem(r17);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UInt16 convertRec29toRec11(byte[] r29Buff, ref byte[] headerBuff, ref byte[] r11Buff)
        {
            IntPtr header = IntPtr.Zero, r29 = IntPtr.Zero, r11 = IntPtr.Zero;
            UInt16 rc = new UInt16();
            header = Marshal.AllocCoTaskMem(headerBuff.Length);
            r29 = Marshal.AllocCoTaskMem(r29Buff.Length);
            r11 = Marshal.AllocCoTaskMem(r11Buff.Length);
            Marshal.Copy(r29Buff, 0, r29, r29Buff.Length);
            rc = t01dll_convertRec29toRec11(header, r29, r11);
            if (rc > 0)
            {
                Marshal.Copy(r11, r11Buff, 0, r11Buff.Length);
                Marshal.Copy(header, headerBuff, 0, headerBuff.Length);
            }
            Marshal.FreeCoTaskMem(header);
            Marshal.FreeCoTaskMem(r29);
            Marshal.FreeCoTaskMem(r11);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UInt16 processDATRecord(byte[] datbuf, ref errors errorCode)
        {
            IntPtr datIntPtr = IntPtr.Zero, err = IntPtr.Zero;
            UInt16 rc = new UInt16();
            errorCode = errors.none;
            err = Marshal.AllocCoTaskMem(Marshal.SizeOf((byte)0));
            datIntPtr = Marshal.AllocCoTaskMem(datbuf.Length);
            Marshal.Copy(datbuf, 0, datIntPtr, datbuf.Length);
            rc = t01dll_processDATRecord(encoding, datIntPtr, err);
            if (rc == 0)
            {
                errorCode = (errors)Marshal.ReadByte(err);
            }
            Marshal.FreeCoTaskMem(err);
            Marshal.FreeCoTaskMem(datIntPtr);
            return rc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private UInt16 finalizeDATProcessing()
        {
            return t01dll_finalizeDATProcessing(encoding);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void resetDecoder()
        {
            t01dll_FreeT01StateHandle(T01Processing);
            T01Processing = t01dll_GetT01StateHandle();
        }

        /// <summary>
        /// Values match the single byte the native layer writes into err, which the wrappers cast
        /// straight to this enum. A byte outside 0 to 7 still casts without an exception and gives
        /// an unnamed value.
        /// </summary>
        public enum errors : int
        {
            /// <summary>
            /// Every wrapper presets errorCode to none, so a successful call reports none.
            /// </summary>
            none = 0,
            eof = 1,
            checksum = 2,
            length = 3,
            preamble = 4,
            postamble = 5,
            huffmanReset = 6,
            decompression = 7,
        }
 }}
