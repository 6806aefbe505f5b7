/*
 * This NUnit base class makes sure two support files are in the application base directory before
 * each test. The copy helper reads the base path from the AppDomain's data, returns early if the
 * file is already there, and otherwise copies it from a subdirectory of a root named by an
 * environment variable. Small static wrappers take and return object and cast to string before
 * calling AppDomain, Path, File and Environment.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using NUnit.Framework;

namespace Brimeto.Geodetic.Receiver.UnitTests
{
    public partial class UTRecBase
    {
        /// <summary>
        /// SetUp is virtual, so a derived fixture that overrides it without calling the base
        /// version skips both copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SetUp]
        public virtual void SetUp()
        {
            CopySupportFile(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43412));
            CopySupportFile(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43440));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopySimonSupportFileToAppBase(string fileName)
        {
            string appBase = (string)GetDomainData(GetCurrentDomain(), DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(33896));
            // The early return keeps later tests from copying again, and it also avoids File.Copy,
            // which is called without overwrite and would throw on an existing target.
            if (FileExists(CombinePath(appBase, fileName)))
            {
                return;
            }
            string supportRoot = (string)GetEnvironmentVariable(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39198));
            // GetEnvironmentVariable gives null when the variable is unset, and the helper throws
            // instead of building a path from null.
            if (supportRoot == null)
            {
                throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39244));
            }
            string supportDirectory = (string)CombinePath(supportRoot, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(39372));
            // A missing source file makes File.Copy throw FileNotFoundException, which fails the
            // test's SetUp.
            CopyFile(CombinePath(supportDirectory, fileName), CombinePath(appBase, fileName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UTRecBase()
        {
            InitializeRuntime();
            B0v4p4tQzds0vOgF6FM4(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopySupportFile(object fileName)
        {
            // The cast throws InvalidCastException for any non-string argument.
            CopySimonSupportFileToAppBase((string)fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentDomain()
        {
            return AppDomain.CurrentDomain;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDomainData(object domain, object key)
        {
            // GetData returns null for an unset key, and then the later Path.Combine throws
            // ArgumentNullException.
            return ((AppDomain)domain).GetData((string)key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            // If second is a rooted path, Path.Combine returns it and ignores first.
            return Path.Combine((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnvironmentVariable(object name)
        {
            return Environment.GetEnvironmentVariable((string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyFile(object source, object destination)
        {
            File.Copy((string)source, (string)destination);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
        }
    }
}
