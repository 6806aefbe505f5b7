/*
 * NUnit tests for TemporalDirectory.GetTempFileName, which takes a prefix and a suffix. Plain text
 * or nulls must yield the path of a file that already exists. A '?' in the prefix or a '*' in the
 * suffix must raise ArgumentOutOfRangeException.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Brimeto.DiskIO.UnitTests
{
    [TestFixture]
    public class UTTemporalDirectory
    {
        [Test]
        public void PreAndPost()
        {
            string path;

            // Spaces and hyphens in either part are accepted.
            path = TemporalDirectory.GetTempFileName( "Some-PRE", "And Some Post" );
            Console.WriteLine( path );
            Assert.IsTrue( File.Exists( path ) );
        }
        [Test]
        public void NullPreAndNullPost()
        {
            string path;

            // Null parts are accepted rather than rejected.
            path = TemporalDirectory.GetTempFileName( null, null );
            Console.WriteLine( path );
            Assert.IsTrue( File.Exists( path ) );
        }
        [Test]
        [ExpectedException( typeof( ArgumentOutOfRangeException ) )]
        public void InvalidPrefixChar()
        {
            TemporalDirectory.GetTempFileName( "Some-PRE?", "And Some Post" );
        }
        [Test]
        [ExpectedException( typeof( ArgumentOutOfRangeException ) )]
        public void InvalidSuffixChar()
        {
            TemporalDirectory.GetTempFileName( "Some-PRE", "And Some * Post" );
        }
    }
}
