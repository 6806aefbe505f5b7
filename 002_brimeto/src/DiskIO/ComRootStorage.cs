/*
 * Wraps a COM structured-storage root file. The constructor turns a FileAccess and a
 * CompoundDocCreateMode into STGM flags and calls StgCreate or StgOpen, which store the resulting
 * IStorage in pStg. OpenStream and CreateStream then open or create named streams inside that
 * root, and return each one wrapped in a ComStream. Failed HRESULTs and COMExceptions become .NET
 * exceptions through two TranslateCOMException overloads: the one that takes a stream name serves
 * the stream calls, and the other serves the file itself. Dispose, or Close, releases the COM
 * object and sets pStg to null, after which both stream methods throw ObjectDisposedException.
 */
using System;
using System.IO;

namespace Brimeto.DiskIO
{
    public class ComRootStorage : IDisposable
    {
        /// <summary>
        /// Root storage returned by the native create or open call. It is null before a successful
        /// StgCreate or StgOpen and after Dispose, and the stream methods test it to detect a
        /// disposed or never-opened object.
        /// </summary>
        StructuredStorage.IStorage pStg = null;
        /// <summary>
        /// Path of the opened storage, which is set only after the native call succeeds and is
        /// passed into stream error messages. It stays empty if the constructor never reached
        /// StgCreate or StgOpen.
        /// </summary>
        private string debugFileName;

        /// <summary>
        /// Both enum arguments are checked with Enum.IsDefined before use, so an undefined cast
        /// value such as (FileAccess)7 throws ArgumentOutOfRangeException before any file is
        /// touched.
        /// </summary>
        public ComRootStorage(string fileName, CompoundDocCreateMode mode, System.IO.FileAccess access )
        {
             StructuredStorage.STGM nMode;
             StructuredStorage.STGFMT nFmt;
             debugFileName = string.Empty;

             if(!Enum.IsDefined(typeof(CompoundDocCreateMode), mode))
             {
                throw new ArgumentOutOfRangeException("mode", mode, "Argument out of range");
             }
             if(!Enum.IsDefined(typeof(System.IO.FileAccess), access))
             {
                throw new ArgumentOutOfRangeException("access", access, "Argument out of range");
             }

             // Read maps to STGM_DIRECT alone, with no write or read-write flag added. The default
             // branch cannot be taken after the IsDefined check, because FileAccess defines only
             // Read, Write and ReadWrite.
             switch(access)
             {
                 case FileAccess.Write:
                 nMode = StructuredStorage.STGM.STGM_WRITE;
                     break;

                 case FileAccess.Read:
                     nMode = StructuredStorage.STGM.STGM_DIRECT;
                     break;

                 case FileAccess.ReadWrite:
                     nMode = StructuredStorage.STGM.STGM_READWRITE;
                     break;
                    
                 default:
                     nMode = StructuredStorage.STGM.STGM_DIRECT;
                     break;
             }

             nFmt = StructuredStorage.STGFMT.STGFMT_STORAGE;

            //need to set exclusive to create a new storeage.  Caller can use OpenStream with
            // read and / or write access to share the storeage
            nMode = nMode | StructuredStorage.STGM.STGM_SHARE_EXCLUSIVE;
        
             // CreateNew passes no STGM_CREATE flag, so creation fails when the file already
             // exists and surfaces as FileAlreadyExistsException. Create adds STGM_CREATE so that
             // an existing file is replaced. Any other mode value returns with pStg still null.
             switch(mode)
             {
                 case CompoundDocCreateMode.CreateNew:
                     StgCreate(fileName, nMode, nFmt);
                     return;
                 case CompoundDocCreateMode.Open:
                     StgOpen(fileName, nMode, nFmt);
                     return;
                 case CompoundDocCreateMode.Create:
                     nMode |= StructuredStorage.STGM.STGM_CREATE;
                     StgCreate(fileName, nMode, nFmt);
                     return;
                 default:
                     return;
             }
        }

        /// <summary>
        /// Calling this more than once does no harm, because the inner method clears pStg.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the COM reference whether or not it is called from Dispose, since disposing is
        /// not consulted. The null check and the reset make repeated calls a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (pStg != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pStg);
                pStg = null;
            }
        }

        /// <summary>
        /// Has the same effect as Dispose, and afterwards OpenStream and CreateStream throw
        /// ObjectDisposedException.
        /// </summary>
        public void Close()
        {
            // Simply call Dispose()
            Dispose();
        }

        /// <summary>
        /// Opens an existing stream in the root. The checks run in the order disposed, null name,
        /// undefined access, so a disposed object reports ObjectDisposedException even when the
        /// other arguments are also bad.
        /// </summary>
        public ComStream OpenStream(string streamName, System.IO.FileAccess access)
        {
            StructuredStorage.STGM nMode;
            StructuredStorage.IStream pstm;

            if(pStg == null)
            {
                throw new ObjectDisposedException(
                    "IStorage");
            }
                       
            if (streamName == null)
            {
                throw new ArgumentNullException("name",
                    "Argument cannot be null");
            }
            if(!Enum.IsDefined(typeof(FileAccess), (Int32) access))
            {
                throw new ArgumentOutOfRangeException("access", access, "Argument out of range");
            }

            switch(access)
            {
                case FileAccess.Read :
                    nMode = StructuredStorage.STGM.STGM_DIRECT;
                    break;
                case FileAccess.Write :
                    nMode = StructuredStorage.STGM.STGM_WRITE;
                    break;
                case FileAccess.ReadWrite :
                    nMode = StructuredStorage.STGM.STGM_READWRITE;
                    break;
                default :
                    nMode = StructuredStorage.STGM.STGM_DIRECT;
                    break;
            }

            nMode = nMode | StructuredStorage.STGM.STGM_SHARE_EXCLUSIVE;//exclusive as required in docs

            try
            {
                // A COMException from the native call is handed to the stream-aware translator,
                // which throws a .NET exception in its place.
                pstm = pStg.OpenStream(streamName, 0, 
                    nMode, 0);
                ComStream newStm = new ComStream(pstm);
                return newStm;
            }
            catch(System.Runtime.InteropServices.COMException e)
            {
                TranslateCOMException(e, debugFileName, streamName);
                throw;
            }
        }

        /// <summary>
        /// Creates a stream inside the root. Any access value other than Write or ReadWrite maps to
        /// STGM_DIRECT, the same flags that Read gets.
        /// </summary>
        public ComStream CreateStream(string streamName, StreamCreateMode mode, 
                                             System.IO.FileAccess access)
        {
            StructuredStorage.STGM nMode;
            StructuredStorage.IStream pstm;

            switch(access)
            {
                case FileAccess.Read :
                    nMode = StructuredStorage.STGM.STGM_DIRECT;
                    break;
                case FileAccess.Write :
                    nMode = StructuredStorage.STGM.STGM_WRITE;
                    break;
                case FileAccess.ReadWrite :
                    nMode = StructuredStorage.STGM.STGM_READWRITE;
                    break;
                default :
                    nMode = StructuredStorage.STGM.STGM_DIRECT;
                    break;
            }
           
            nMode = nMode | StructuredStorage.STGM.STGM_SHARE_EXCLUSIVE;//exclusive as required in docs

            if(pStg == null)
            {
                throw new ObjectDisposedException(
                    "IStorage");
            }

            // Create adds STGM_CREATE so that an existing stream of that name is replaced.
            // CreateNew and any other value leave the flag off, so a name clash fails and is
            // reported as FileAlreadyExistsException.
            switch(mode)
            {
                case StreamCreateMode.Create :
                    nMode |= StructuredStorage.STGM.STGM_CREATE;
                    break;
                case StreamCreateMode.CreateNew :
                    break;
                default :
                    //assume it's CreateNew
                    break;
            }
           
            try
            {
                pstm = pStg.CreateStream(streamName, nMode, 0, 0);
                ComStream newStm = new ComStream(pstm);
                return newStm;
            }
            catch(System.Runtime.InteropServices.COMException e)
            {
                TranslateCOMException(e, debugFileName, streamName);
                throw;
            }
        }

        /// <summary>
        /// Calls StgCreateStorageEx and requests the IStorage interface by its GUID. A non-negative
        /// HRESULT counts as success, and the returned object becomes pStg. On failure the
        /// two-argument translator throws, so debugFileName is recorded only for a storage that was
        /// actually created.
        /// </summary>
        void StgCreate(string  pwcsName,
                       StructuredStorage.STGM grfMode,
                       StructuredStorage.STGFMT stgfmt)
        {
            System.Guid IID_IStorage = typeof(Brimeto.DiskIO.StructuredStorage.IStorage).GUID;
            object ppObjectOpen;
            int hr;

            hr = StructuredStorage.UnsafeNativeMethods.StgCreateStorageEx(pwcsName,
                                     grfMode,
                                     stgfmt,
                                     0,
                                     System.IntPtr.Zero,
                                     System.IntPtr.Zero,
                                     ref IID_IStorage,
                                     out ppObjectOpen);
			if(hr >= 0)
			{
				pStg = (StructuredStorage.IStorage) ppObjectOpen;
            }
            else
            {
                TranslateCOMException(
                    new System.Runtime.InteropServices.COMException("Storage operation failed.", hr),
                    pwcsName);
            }

            debugFileName = pwcsName;
        }

        /// <summary>
        /// Follows the same flow as StgCreate but uses StgOpenStorageEx, so the file must already
        /// exist. A missing file or path comes back as FileNotFoundException.
        /// </summary>
        void StgOpen(string  pwcsName,
                     StructuredStorage.STGM grfMode,
                     StructuredStorage.STGFMT stgfmt)
        {
            System.Guid IID_IStorage = typeof(Brimeto.DiskIO.StructuredStorage.IStorage).GUID;
            object       ppObjectOpen;
            int hr;

            hr = StructuredStorage.UnsafeNativeMethods.StgOpenStorageEx(pwcsName,
                                  grfMode,
                                  stgfmt,
                                  0,
                                  System.IntPtr.Zero,
                                  System.IntPtr.Zero,
                                  ref IID_IStorage,
                                  out ppObjectOpen);

            if(hr >= 0)
            {
                pStg = (StructuredStorage.IStorage) ppObjectOpen;
            }
            else
            {
                TranslateCOMException(
                    new System.Runtime.InteropServices.COMException("Storage operation failed.", hr),
                    pwcsName);
            }
            
            debugFileName = pwcsName;
        }
        /// <summary>
        /// Maps a stream-level COMException to a .NET exception that carries the stream and file
        /// names. Every branch throws, and all but the ArgumentOutOfRangeException case keep the
        /// COMException as the inner exception.
        /// </summary>
        void TranslateCOMException(System.Runtime.InteropServices.COMException e, string fileName, string streamName)
        {
            // ErrorCode is the raw HRESULT, cast so it can be matched against the known storage
            // codes. Any other code takes the default branch.
            StgHResults HResult = (StgHResults)e.ErrorCode;
            switch(HResult)
            {
                case StgHResults.STG_E_ACCESSDENIED :
                    throw new UnauthorizedAccessException(
                        String.Format("Access denied to: {0}\nError: \n{1}", streamName, fileName), e);

                case StgHResults.STG_E_FILEALREADYEXISTS :
                    throw new FileAlreadyExistsException(
                        String.Format("File already exists.\nFile: {1}\nStream: \n{0}", streamName, fileName), e);
                                
                case StgHResults.STG_E_INVALIDNAME:
                    throw new ArgumentException(
                        String.Format("Could not load file or assembly '{0}'.", streamName), e);

                // INVALIDPARAMETER has no body and falls through to INVALIDFLAG, so both codes
                // give the same exception.
                case StgHResults.STG_E_INVALIDPARAMETER:

                case StgHResults.STG_E_INVALIDFLAG:
                    throw new ArgumentOutOfRangeException();//don't have a nice message

                case StgHResults.STG_E_MEDIUMFULL:
                    throw new MediumFullException( 
                        String.Format("Disk Full.\nFile: {1}\nStream: \n{0}",  streamName, fileName), e);

                //catch everything else
                default :
                    // Unknown codes are printed in hex; for instance, an ErrorCode of -1 formats
                    // as 0xFFFFFFFF.
                    throw new System.IO.IOException(
                        String.Format("Exception fom HRESULT: 0x{0:X}.", e.ErrorCode), e);
            }
        }

        /// <summary>
        /// File-level counterpart used by StgCreate and StgOpen. It adds not-found and share or
        /// lock violation cases that the stream version lacks, and it likewise throws on every
        /// branch.
        /// </summary>
        void TranslateCOMException(System.Runtime.InteropServices.COMException e, string fileName)
        {
            StgHResults HResult = (StgHResults)e.ErrorCode;
            switch(HResult)
            {
                case StgHResults.STG_E_ACCESSDENIED :
                    throw new UnauthorizedAccessException(
                        String.Format("Access denied to: {0}", fileName), e);

                // A missing file and a missing directory on the path both surface as
                // FileNotFoundException, with the path as its FileName.
                case StgHResults.STG_E_FILENOTFOUND :
                case StgHResults.STG_E_PATHNOTFOUND :
                    throw new FileNotFoundException(
                        String.Format("File not found: {0}", fileName), fileName, e);
                 
                case StgHResults.STG_E_FILEALREADYEXISTS :
                   throw new FileAlreadyExistsException(
                        String.Format("File already exists.", fileName), e);
                 
                case StgHResults.STG_E_INVALIDFLAG:

                case StgHResults.STG_E_INVALIDPARAMETER:
                   //don't have a nice message
                   throw new ArgumentOutOfRangeException();

                case StgHResults.STG_E_INVALIDNAME:
                    throw new ArgumentException(
                        String.Format("Could not find file '{0}'.", fileName), e);

                case StgHResults.STG_E_MEDIUMFULL:
                    throw new MediumFullException(
                        String.Format("Disk Full.\nFile: {0}", fileName), e);

                // A file that is held open elsewhere, or locked, becomes ShareViolationException.
                // Because the constructor sets the exclusive share flag, a second open of the same
                // file can land here.
                case StgHResults.STG_E_SHAREVIOLATION:
                case StgHResults.STG_E_LOCKVIOLATION:  
                     throw new ShareViolationException(
                        String.Format("File locked! {0}.", fileName), e);

                //catch everything else
                default :
                    throw new System.IO.IOException(
                        String.Format("Exception fom HRESULT: 0x{0:X}.", e.ErrorCode), e);
            }
        }
    }
}
