using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Brimeto.DiskIO {
  /// <summary>
  /// Dynamically load a CLR dll.
  /// </summary>
  public sealed class DllPlugIn: IDisposable {

    private IntPtr _MyDLL;
    private Dictionary<Type, object> _Methods;

    /// <summary>
    /// Manually load our DLL
    /// </summary>
    /// <remarks>
    /// Load the C# plugin dll.
    /// </remarks>
    [DllImport("kernel32.dll")] private static extern IntPtr LoadLibrary(string libraryName); 
    /// <summary>
    /// Get the native code pointer to a function in the library.
    /// </summary>
    [DllImport("kernel32.dll")] private static extern IntPtr GetProcAddress(IntPtr hwnd, string procedureName); 
    /// <summary>
    /// Closes the PlugIn library to prevent a memory lingering.
    /// </summary>
    /// <remarks>
    ///  FreeLibrary must be used to free the library
    ///  created by the LoadLibrary function as soon as it
    ///  is no longer needed.
    /// </remarks>
    [DllImport("kernel32.dll")] private static extern bool FreeLibrary(IntPtr hwnd);

    /// <summary>
    /// Constructor. 
    /// </summary>
    /// <param name="dllPath">The path to the plug-in.</param>

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DllPlugIn(string dllPath) {

      // The cache is keyed by delegate type, not by export name: a second Create with the same T
      // but another name returns the first delegate.
      _Methods = new Dictionary<Type, object>();

      _MyDLL = LoadLibrary(dllPath);

      // LoadLibrary returns zero on failure, so the handle is never zero after the constructor
      // succeeds.
      if (_MyDLL == IntPtr.Zero) {
        //fail fast, throw an exception when a DLL can't be loaded
        throw new ArgumentException("File not found", dllPath);
      }
    }

    /// <summary>
    /// Dispose this object and suppress finalization.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose() {
      // Finalization is suppressed first, since after Dispose the finalizer would have nothing
      // left to free.
      System.GC.SuppressFinalize(this); // Don't finalize this object
      Dispose(true);
    }

    /// <summary>
    /// Release the loaded library.
    /// </summary>
    /// <param name="Finalizing"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Dispose(bool Finalizing) {
      if (_MyDLL != IntPtr.Zero) {
        if (_MyDLL != IntPtr.Zero) {
          FreeLibrary(_MyDLL);
        }
        // The handle is zeroed so a second Dispose or a later finalizer does not free the library
        // again.
        _MyDLL = IntPtr.Zero;
      }
    }

    /// <summary>
    /// The destructor.
    /// </summary>
    /// <remarks>
    /// Finalize to release unmanaged resources just in case the consumer calling application leaks this object.
    /// </remarks>
    ~DllPlugIn(){
      // The finalizer releases the native library only; no managed state needs cleanup here.
      Dispose(false);
    }

    /// <summary>
    /// Create a function call to a method in a dll.
    /// </summary>
    /// <remarks>
    /// Typical usage:
    /// <code> 
    /// using (var dllplugin = new DllPlugIn(dllPath)) {
    ///   //Create function call; example: 'Add'! 
    ///   var fn = dllplugin.Create<Functiondef>("Add");
    /// 
    ///   //Use function call
    ///   fn(1, 2, 3);
    /// }
    /// /// for the constructor to create we need a delegate defined like:
    /// delegate void Functiondef(int i, int j, int k);
    /// </code>
    /// </remarks>
    /// <typeparam name="T">A delegate type. See remarks.</typeparam>
    /// <param name="name">The name of the exported dll method.</param>
    /// <returns>A delegate in T.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public T Create<T>(string name) {
      IntPtr structPointer = IntPtr.Zero;
      if (_Methods.ContainsKey(typeof(T)) == false) {
        try {
          var DLLStruct = new DLLPLUGINSTRUCT();
          // GetProcAddress returns zero when the export is missing; the delegate is then refused
          // with an ArgumentNullException.
          DLLStruct.funcptr = GetProcAddress(_MyDLL, name);

          _Methods.Add(typeof(T), Marshal.GetDelegateForFunctionPointer(DLLStruct.funcptr, typeof(T)));
        }
        finally {
          if ( structPointer != IntPtr.Zero)
            Marshal.FreeHGlobal(structPointer);
        }
      }

      // Delegates returned here call into the loaded library, so they must not be used after
      // Dispose frees it.
      return ((T)_Methods[typeof(T)]);
    }
  }//end DLLPlugin class

  /// <summary>
  /// CLR struct representation of the native struct.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  struct DLLPLUGINSTRUCT {
    /// <summary>
    /// Holds one function pointer, so the struct can be marshalled into a delegate field through
    /// unmanaged memory.
    /// </summary>
    public IntPtr funcptr;
  }
} //end namespace
