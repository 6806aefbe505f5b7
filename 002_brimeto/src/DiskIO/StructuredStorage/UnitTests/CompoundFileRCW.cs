/*
 * Exercises OLE structured storage through COM interop. Each test creates or opens a compound file
 * on disk with the static CreateStorage or OpenStorage helpers, builds streams or sub-storages
 * inside it, and checks the results with NUnit asserts. Double arrays move between managed memory
 * and streams through StreamOutDblArray and StreamInDblArray, which copy through a COM task-memory
 * buffer and verify byte counts and seek positions. Interfaces obtained are runtime callable
 * wrappers, which the tests release with Marshal.ReleaseComObject, mostly in finally blocks. Some
 * tests run another test first to set up state, so OpenCompoundFile depends on RootStreamFidelity
 * writing the file it opens.
 */
using System;
using System.Linq;
using NUnit.Framework;
using System.Runtime.InteropServices;

namespace Brimeto.DiskIO.StructuredStorage.UnitTests
{
    /// <summary>
    /// Demonstrates the basic Ole compound document operations
    /// </summary>
    [TestFixture]    
    public class CompoundFileRCW
    {
        /// <summary>
        /// Reference values shared by the round-trip tests: they are written to streams, their
        /// Length decides how many doubles are read back, and the data read is compared against
        /// them.
        /// </summary>
        private double[] m_dblVals;

        /// <summary>
        /// Create a compound file for use during testing
        /// </summary>
        [Test]        
        public void CreateCompoundFile()
        {
            // Starts as null so the finally block can tell whether CreateStorage succeeded; if it
            // throws, there is nothing to release.
            IStorage iRoot = null;
            try
            {                
                iRoot = (IStorage)CreateStorage("unreadable_35952");
            }            
            finally
            {
                if (iRoot != null) Marshal.ReleaseComObject(iRoot);
            }
        }

        /// <summary>
        /// Create root storage and stream objects
        /// </summary>
        [Test]
        public void CreateRootStreams()
        {
            IStream iStream1 = default, iStream2 = default;
            IStorage iRoot = null;
            try
            {
                iRoot = (IStorage)CreateStorage("unreadable_35986");
                // Both streams are opened for writing with exclusive sharing, and STGM_CREATE
                // replaces a same-named stream if one already exists.
                iStream1 = (IStream)iRoot.CreateStream("unreadable_36020",
                    STGM.STGM_WRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);
                iStream2 = (IStream)iRoot.CreateStream("unreadable_36038",
                    STGM.STGM_WRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);

                // The streams are released before OpenStream is called on the same names, because
                // they were opened with exclusive sharing and the element must not still be in use
                // when it is reopened.
                Marshal.ReleaseComObject(iStream1);
                iStream1 = null;
                Marshal.ReleaseComObject(iStream2);
                iStream2 = null;

                // Reopening by name shows that the created streams exist in the root storage; the
                // zero arguments are reserved values.
                iStream1 = (IStream)iRoot.OpenStream("unreadable_36020", 0, STGM.STGM_READWRITE |
                                          STGM.STGM_SHARE_EXCLUSIVE, 0);
                iStream2 = (IStream)iRoot.OpenStream("unreadable_36038", 0, STGM.STGM_READWRITE |
                                          STGM.STGM_SHARE_EXCLUSIVE, 0);

                Marshal.ReleaseComObject(iStream1);
                Marshal.ReleaseComObject(iStream2);
            }
            finally
            {
                if (iRoot != null) Marshal.ReleaseComObject(iRoot);
            }
        }

        /// <summary>
        /// Tests what happens when you attempt to do something with an object 
        /// that is no longer around
        /// </summary>
        [Test]
        [ExpectedException(typeof(InvalidComObjectException))]
        public void AccessAfterRelease()
        {
            IStorage iRoot = default;
            iRoot = (IStorage)CreateStorage("unreadable_36056");
            // ReleaseComObject lowers the wrapper's reference count, and once that count reaches
            // zero the wrapper is detached from its COM object, so the CreateStream call below
            // throws the InvalidComObjectException this test expects.
            Marshal.ReleaseComObject(iRoot);
            iRoot.CreateStream("unreadable_36020",
                STGM.STGM_WRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);
        }
        
        /// <summary>
        /// Ensure the roundtrip of data in a stream is completed at the proper
        /// machine fidelity
        /// </summary>
        [Test]
        public void RootStreamFidelity()
        {
            IStream iStream1 = null;
            double[]dblOut = null;
            IStorage iRoot = null;
            try
            {                
                // Create
                iRoot = (IStorage)CreateStorage("unreadable_36090");
                iStream1 = (IStream)iRoot.CreateStream("unreadable_36020",
                    STGM.STGM_WRITE | STGM.STGM_SHARE_EXCLUSIVE| STGM.STGM_CREATE, 0, 0);
                // Writing moves the stream position to the end of the data, so the stream is
                // released and reopened so the read starts at position zero.
                StreamOutDblArray(iStream1, m_dblVals);
                Marshal.ReleaseComObject(iStream1);
                iStream1 = null;

                iStream1 = (IStream)iRoot.OpenStream("unreadable_36020", 0,
                                          STGM.STGM_READWRITE |
                                          STGM.STGM_SHARE_EXCLUSIVE, 0);
                // Reads exactly as many doubles as were written; StreamInDblArray fails an assert
                // if fewer bytes come back.
                dblOut = (double[])
                     StreamInDblArray(iStream1, m_dblVals.Length);
                Assert.IsTrue(CheckDblArraysForEquality(dblOut, m_dblVals));
                Marshal.ReleaseComObject(iStream1);
                iStream1 = null;
            }
            finally
            {
                if (iRoot != null) Marshal.ReleaseComObject(iRoot);
            }
        }

        /// <summary>
        /// Verify the details of opening a compound file
        /// </summary>
        [Test]
        public void OpenCompoundFile()
        {
            IStorage iStorage = default;
            IStream iStream1 = default;
            double[]dblOut = default;

            // RootStreamFidelity creates and fills the file reopened below, and it releases its
            // own root storage, so the exclusive open here can succeed.
            RootStreamFidelity();
            iStorage = null;
            try
            {
                iStorage = (IStorage)OpenStorage("unreadable_36090"); 
                iStream1 = (IStream)iStorage.OpenStream("unreadable_36020", 0,
                                          STGM.STGM_READWRITE | STGM.STGM_SHARE_EXCLUSIVE, 0);
                dblOut = (double[]) StreamInDblArray(iStream1, m_dblVals.Length);
                Assert.IsTrue(CheckDblArraysForEquality(dblOut, m_dblVals));
                Marshal.ReleaseComObject(iStream1);
                iStream1 = null;
                // Released and set to null here so the finally block does not release the same
                // wrapper a second time; the finally only acts when an exception skipped these
                // lines.
                Marshal.ReleaseComObject(iStorage);
                iStorage = null;
            }
            finally
            {
                if (iStorage != null) Marshal.ReleaseComObject(iStorage);
            }
        }
        
        /// <summary>
        /// Add sub-storage beknownst to a file
        /// </summary>
        [Test]
        public void CreateSubStorage()
        {
            IStorage iSubStorage = default;
            IStream iStream1 = default;
            double[] dblVals = default;
            
            IStorage iStorage = null;
            try
            {                 
                // Create the test file                
                iStorage = (IStorage)CreateStorage("unreadable_36134");
                // The sub-storage is a nested element of the root, and the stream below is created
                // inside it, not in the root.
                iSubStorage = (IStorage)iStorage.CreateStorage("unreadable_36176",
                          STGM.STGM_READWRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);
                iStream1 = 
                 (IStream)iSubStorage.CreateStream("unreadable_36020",
                          STGM.STGM_READWRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);
                StreamOutDblArray(iStream1, m_dblVals);
                // Writing leaves the seek pointer after the last byte, so it is rewound to the
                // start; without this, Read would return zero bytes and the count assert would
                // fail.
                iStream1.Seek(0, STREAM_SEEK.STREAM_SEEK_SET);
                dblVals = (double[])StreamInDblArray(iStream1, m_dblVals.Length);
                Assert.IsTrue(CheckDblArraysForEquality(dblVals, m_dblVals));
            }
            finally
            {
                if (iStorage != null) Marshal.ReleaseComObject(iStorage);
            }
        }
        
        /// <summary>
        /// Enumerate the contents of a storage object
        /// </summary>
        [Test]
        public void EnumerateStorage()
        {
            IStorage iStorage = default;
            IEnumSTATSTG iEnumSTATSTG = default;
            IStream iStream1 = default, iStream2 = default;
            STATSTG[] statStg = default(STATSTG[]);
            int iFetched = default;
        
            // Runs CreateRootStreams first; it works on a different file and releases what it
            // opens, so it only adds its own asserts ahead of this test's.
            CreateRootStreams();
            iStorage = null;
            iEnumSTATSTG = null;
            try
            {
                iStorage = (IStorage)CreateStorage("unreadable_36194");
                iStream1 = 
                          (IStream)iStorage.CreateStream("unreadable_36020",
                          STGM.STGM_WRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);
                iStream2 = 
                          (IStream)iStorage.CreateStream("unreadable_36038",
                           STGM.STGM_WRITE | STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE, 0, 0);
                Marshal.ReleaseComObject(iStream1);
                iStream1 = null;
                Marshal.ReleaseComObject(iStream2);
                iStream2 = null;

                // The enumerator is taken only after both streams are released; the three
                // arguments are reserved and passed as zero.
                iEnumSTATSTG = 
                          iStorage.EnumElements(0, 0, 0);
                statStg = new STATSTG[2];
                // Asks for up to two entries in the preallocated array. iFetched reports how many
                // were filled, so the asserts check the count and rely on the names coming back in
                // the order listed.
                iEnumSTATSTG.Next((uint)2, statStg, out iFetched);
                Assert.AreEqual(2, iFetched);
                Assert.AreEqual(statStg[0].pwcsName, "unreadable_36020");
                Assert.AreEqual(statStg[1].pwcsName, "unreadable_36038");
            }
            finally
            {
                // The enumerator is released before the storage it came from.
                if (iEnumSTATSTG != null) Marshal.ReleaseComObject(iEnumSTATSTG);
                if (iStorage != null) Marshal.ReleaseComObject(iStorage);
            }
        }

        /// <summary>
        /// Stream a double array to a file.  Note how we are forced to
        /// copy the array into a block of bytes to get around marshaling issues.
        /// </summary>
        /// <param name="outStream">The newly created stream from the IStorage</param>
        public static void StreamOutDblArray(IStream outStream, double[] data)
        {
            int cb = default, bytesWritten = default;
            long seekChange = default, seekChange2 = default;
            IntPtr pData = default;
            try
            {
                // Record the current position, to check the size written afterwards
                seekChange = outStream.Seek(0, STREAM_SEEK.STREAM_SEEK_CUR);

                // Pass an array to the write method, use the Marshal.SizeOf to determine how big it is.
                cb = Marshal.SizeOf(typeof(double)) * data.Length;

                // Alloc memory, copy the  data, write it to the stream
                pData = Marshal.AllocCoTaskMem(cb);
                // The data is copied into unmanaged memory because this Write binding takes a
                // pointer; for three doubles, cb is 8 * 3 = 24 bytes.
                Marshal.Copy(data, 0, pData, data.Length);
                // Write returns the byte count it actually wrote, so a short write fails the
                // assert.
                bytesWritten = outStream.Write(pData, cb);
                AreEqual(cb, bytesWritten);

                // The position difference must equal cb, which shows the pointer moved by exactly
                // the bytes written, for example from 0 to 24 for three doubles.
                seekChange2 = outStream.Seek(0, STREAM_SEEK.STREAM_SEEK_CUR);
                Assert.AreEqual(cb, seekChange2 - seekChange, "unreadable_36234");
            }
            finally
            {
                // Release whatever memory I acquired from Marshal
                Marshal.FreeCoTaskMem(pData);
            }
            
        }

        /// <summary>
        /// Reads count doubles from the current position of inStream, mirroring StreamOutDblArray.
        /// It allocates cb = 8 * count bytes of task memory, reads into it, asserts the full amount
        /// arrived, copies the bytes into a new managed array and checks that the seek pointer
        /// moved by cb. The buffer is freed in the finally block even when an assert throws, and
        /// FreeCoTaskMem ignores a zero pointer if allocation never happened.
        /// </summary>
        public static double[] StreamInDblArray(IStream inStream, int count)
        {
            int cb = default, readBytes = default;
            double[] data = default;
            long seekChange = default, seekChange2 = default;
            IntPtr pData = default;
            
            try
            {
                // Record the current position, to check the size read afterwards
                seekChange = inStream.Seek(0, STREAM_SEEK.STREAM_SEEK_CUR);

                // Use the Marshal.SizeOf to determine how big the array is.
                cb = Marshal.SizeOf(typeof(double)) * count;

                pData = Marshal.AllocCoTaskMem(cb);
                readBytes = inStream.Read(pData, cb);
                AreEqual(cb, readBytes);

                data = new double[count];
                // Marshal.Copy reinterprets the raw bytes as doubles in the same machine byte
                // order StreamOutDblArray used, so the values round-trip bit for bit.
                Marshal.Copy(pData, data, 0, count);

                seekChange2 = inStream.Seek(0, STREAM_SEEK.STREAM_SEEK_CUR);
                Assert.AreEqual(cb, seekChange2 - seekChange, "unreadable_36336");

                return data;
            }
            finally
            {
                // Release whatever memory I acquired from Marshal
                Marshal.FreeCoTaskMem(pData);

            }
        }

        /// <summary>
        /// Narrows Assert.AreEqual to two ints so that byte counts are compared as integers.
        /// </summary>
        private static void AreEqual(int expected, int actual)
        {
            Assert.AreEqual(expected, actual);
        }
        
        /// <summary>
        /// Create an OLE2 Compound document format file
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static IStorage CreateStorage(string FileName)
        {
            int hr = default;
            Guid iid = default;
            object ret;
            // The interface ID requested from the native call is the GUID of the managed IStorage
            // type, so the returned object can be cast to IStorage.
            iid = typeof(IStorage).GUID;
            // Opens for read-write with exclusive sharing, and STGM_CREATE overwrites an existing
            // file; STGFMT_STORAGE selects the compound-file format.
            hr = UnsafeNativeMethods.StgCreateStorageEx(FileName, STGM.STGM_READWRITE |
                                STGM.STGM_SHARE_EXCLUSIVE | STGM.STGM_CREATE,
                                STGFMT.STGFMT_STORAGE, 0, IntPtr.Zero, IntPtr.Zero,
                                ref iid, out ret);
            // A negative HRESULT means failure and is raised as a COMException that carries the
            // code.
            if (hr < 0)
            {
                throw new COMException("unreadable_36432", hr);
            }
            return (IStorage)ret;
        }
        
        /// <summary>
        /// Open a storage in Read/Write mode.  
        ///  
        /// On resulting object is an IStorage interface.
        /// 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static IStorage OpenStorage(string fileName)
        {
            int hr = default;
            Guid iid = default;
            object ret;
            
            iid = typeof(IStorage).GUID;
            // Uses the same flags as CreateStorage but without STGM_CREATE, so the file must
            // already exist, and exclusive sharing means no other open storage may hold it.
            hr = UnsafeNativeMethods.StgOpenStorageEx(fileName, STGM.STGM_READWRITE | STGM.STGM_SHARE_EXCLUSIVE,
                                STGFMT.STGFMT_STORAGE, 0, IntPtr.Zero, IntPtr.Zero,
                                ref iid, out ret);
            if (hr < 0)
            {
                throw new COMException("unreadable_36488", hr);
            }
            return (IStorage)ret;
        }

        /// <summary>
        /// Returns false when the lengths differ, otherwise compares element by element. The
        /// threshold double.Epsilon is the smallest positive double, so only exactly equal values,
        /// or values one subnormal step apart, pass. For example, 1.0 and 1.0000000000000002 differ
        /// by about 2.2e-16 and fail.
        /// </summary>
        private bool CheckDblArraysForEquality(double[] a, double[] b)
        {
            int i = default;
            if (a.GetLength(0) != b.GetLength(0))
            {
                return false;
            }
            for (; i < a.GetLength(0); i++)
            {
                if (Math.Abs(a[i] - b[i]) > double.Epsilon)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
