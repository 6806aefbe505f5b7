using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Brimeto.DiskIO {
  /// <summary>
  /// Utilities to delete files and folders.
  /// </summary>
  public class Delete {
    /// <summary>
    /// Delete a Windows file.
    /// </summary>
    /// <remarks>
    /// Clear the read-only attribute before deleting to avoid not being able to delete a read-only file.
    /// If an exception is captured while deleting the file the function will sleep for 1 second and retry;
    /// after the retry limit is reached the exception is re-thrown.
    /// </remarks>
    /// <param name="fileName">The path to the file to delete.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteFile(string fileName) {
      // Three attempts in all, with a one second pause between them, so the call may block for
      // about two seconds before the last failure is rethrown.
      var retryCount = 3;

      while (retryCount > 0) {
        try {
          var fi  = new FileInfo(fileName);

          if (fi.Exists) {
            // Only the read-only bit is cleared; other attributes stay as they are, so a hidden or
            // system file keeps those flags up to its deletion.
            fi.Attributes = fi.Attributes & ~FileAttributes.ReadOnly;
            fi.Delete();
          }

          // Setting the count to -1 ends the loop after success, and also when the file does not
          // exist, which counts as success.
          retryCount = -1;
        }
        catch (IOException) {
          retryCount--;
          if (retryCount > 0) {
            Thread.Sleep(1000);
          }
          else {
            // Only IOException and UnauthorizedAccessException are retried; any other exception
            // leaves on the first attempt.
            throw;
          }
        }
        catch (UnauthorizedAccessException) {
          retryCount--;
          if (retryCount > 0) {
            Thread.Sleep(1000);
          }
          else {
            throw; //throw the exception if the error persists.
          }
        }
      }
    }

    /// <summary>
    /// Delete an array of file names.
    /// </summary>
    /// <param name="list">The file names to delete.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteFiles(string[] list) {
      var l = new ArrayList();

      foreach (var t in list) {
        l.Add(t);
      }
      DeleteFiles(l);
    }

    /// <summary>
    /// Delete an array of file names.
    /// </summary>
    /// <param name="list">The file names to delete.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteFiles(ArrayList list) {
      // A missing file or folder is skipped so the rest of the list is still processed; other
      // failures stop the loop and leave later entries in place.
      foreach (string sfile in list) {
        try {
          DeleteFile(sfile);
        }
        catch (DirectoryNotFoundException) {}
        catch (FileNotFoundException) {}
      }
    }

    /// <summary>
    /// Delete a folder, but keep the folder. 
    /// </summary>
    /// <param name="folder">The folder that contents are to be deleted.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteFolder(string folder) {
      DeleteFolder(folder, true);
    }

    /// <summary>
    /// Delete a folder and all its contents. If the input folder does not exist no action is taken.
    /// </summary>
    /// <remarks>
    /// Optionally keep the target folder after deleting its contents.
    /// </remarks>
    /// <param name="folder">The folder that contents are to be deleted.</param>
    /// <param name="keepFolder">Keep the folder based on whether this is true or false.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteFolder(string folder, bool keepFolder) {

        // A missing folder is not an error; nothing is deleted and nothing is thrown.
        if (Directory.Exists(folder)) {

          //Delete the subfolders.
          var subFolders = Directory.GetDirectories(folder);
          foreach (var subFolder in subFolders) {
            // Subfolders are always removed, even when the caller keeps the top folder, so
            // keepFolder applies only to the folder passed in.
            DeleteFolder(subFolder, false);
          }
          //Delete all files in the folder.
          DeleteFiles(Directory.GetFiles(folder));
          //Delete the target folder if specified.
          if (!keepFolder) {
            // The contents are already gone through DeleteFile, which clears read-only on files,
            // so this recursive delete mainly removes the emptied folder itself.
            Directory.Delete(folder, true);
          }
        }
    }

  }//end Delete class
}//end namespace
