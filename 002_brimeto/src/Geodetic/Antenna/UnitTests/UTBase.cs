/*
 * Base class for NUnit tests that copies support files into the folder the current AppDomain
 * stores under a data key. The files come from a folder under a root path taken from an
 * environment variable.
 */
namespace Brimeto.Geodetic.Antenna.UnitTests
{
    using NUnit.Framework;
    using System.IO;
    using DE0EGndXRNQ9ZTDvK7t;
    using System;

    public class UTBase
    {
        [SetUp()]
        public virtual void SetUp()
        {
            // Runs before every test, and any file already present is skipped.
            UTBase.CopySupportFileToAppBase(sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39390));
            UTBase.CopySupportFileToAppBase(sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39418));
        }
        
        public static void CopySupportFileToAppBase(string fileName)
        {
            string appBase = (string)AppDomain.CurrentDomain.GetData(sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(33896));
            // Keeping an existing file spares the copy, and File.Copy never meets an existing
            // target.
            if (File.Exists(Path.Combine(appBase, fileName)))
            {
                return;
            }
            string root = Environment.GetEnvironmentVariable(sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39198));
            // If the variable is unset, there is no source folder, so setup fails before any copy
            // is tried.
            if (root == null)
            {
                throw new InvalidOperationException(sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39244));
            }
            string sourceFolder = Path.Combine(root, sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39372));
            File.Copy(Path.Combine(sourceFolder, fileName), Path.Combine(appBase, fileName));
        }
    }
}
