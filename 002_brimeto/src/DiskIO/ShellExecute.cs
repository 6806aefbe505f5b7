using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Brimeto.DiskIO
{
    /// <summary>
    /// Invokes ShellExcute using supplied option
    /// </summary>
    public sealed class ShellExecute
    {
        /// <summary>
        /// Executes the specified fileName 
        /// </summary>
        public static void Execute(string fileName)
        {
            string extension;
            string exeName;
            ProcessStartInfo psi;
            extension = Path.GetExtension(fileName);
            if ((extension == null) || (extension == string.Empty))
            {
                throw new System.ArgumentException("Filename provided without a known extension", "fileName");
            }
            exeName = GetExeFromExtension(extension);
            // IndexOf with an empty string returns zero for any string, so this test always passes
            // and the name is always wrapped in quotes.
            if (fileName.IndexOf("") >= 0)
            {
                fileName = "\"" + fileName + "\"";
            }
            // An empty program name sends the file itself as the target, but with UseShellExecute
            // false that only runs if the file is an executable.
            if (exeName == string.Empty)
            {
                psi = new ProcessStartInfo(fileName);
            }
            else
            {
                psi = new ProcessStartInfo(exeName, fileName);
            }
            // With shell execution off, the process starts directly from the program path and the
            // quoted file name becomes its argument.
            psi.UseShellExecute = false;
            Process.Start(psi);
        }

        /// <summary>
        /// Opens up a browser to the given url
        /// </summary>
        public static void BrowseURL(string url)
        {
            // Relies on the default UseShellExecute of true in .NET Framework, so the system opens
            // the link with its registered handler.
            Process.Start(url);
        }
        /// <summary>
        /// Returns the executable for a given extension
        /// </summary>
        public static string GetExeFromExtension(string ext)
        {
            RegistryKey regExtension;
            string exeName;
            int end;
            // Check the extension:
            if ((ext == null) || (ext == string.Empty) || (ext[0] != '.'))
            {
                throw new System.ArgumentException(string.Format("Invalid extension {0}", ext));
            }
            // Get regkey for the extension:
            regExtension = Registry.ClassesRoot.OpenSubKey(ext);
            if (regExtension == null)
            {
                throw new System.InvalidOperationException(string.Format("No executable associated with file extension {0}", ext));
            }
            // Get the open command of the file type associated with the extension:
            exeName = regExtension.GetValue("").ToString() + "\\shell\\open\\command";
            regExtension = Registry.ClassesRoot.OpenSubKey(exeName);
            if (regExtension == null)
            {
                throw new System.InvalidOperationException(string.Format("No executable associated with file extension {0}", ext));
            }
            exeName = (string)regExtension.GetValue("");
            if (exeName == null)
            {
                throw new System.InvalidOperationException(string.Format("No executable associated with file extension {0}", ext));
            }
            // An empty command string makes this index throw, since nothing above rejects an empty
            // default value.
            if (exeName[0] == '"')
            {
                // Param in quotes - next " is end of exe filename:
                end = exeName.IndexOf("\"", 1);
                // If no closing quote exists, end is -1 and Substring throws.
                exeName = exeName.Substring(1, end - 1);
            }
            // Placeholders such as %1 mark where the file name goes; everything from there on is
            // dropped, leaving only the program part.
            if (exeName.IndexOf("%1") >= 0)
            {
                // Get rid of "%1" and anything that follows it:
                end = exeName.IndexOf("%1");
                exeName = exeName.Substring(0, end);
            }
            else
            {
                if (exeName.IndexOf("%") >= 0)
                {
                    // Get rid of remainder that begins at "%":
                    end = exeName.IndexOf("%");
                    exeName = exeName.Substring(0, end);
                }
            }
            return exeName;
        }
    }
}
