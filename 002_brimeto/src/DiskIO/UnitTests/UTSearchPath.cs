/*
 * NUnit tests that run SearchPath against the real file system. They check that its three app-data
 * folder properties name existing directories and that FindFile returns an empty string for a name
 * it cannot locate. They also check that FindFile finds a file just written into a data folder and
 * stops returning it once the file is deleted. The last test checks that GetFilesWithExtension and
 * GetFiles list files in the temp directory. The tests create and delete files under local app
 * data and the temp folder, so results depend on the machine's disk state.
 */
using System.IO;
using NUnit.Framework;

namespace Brimeto.DiskIO.UnitTests
{
    [TestFixture]
    public class UTSearchPath
    {
        [Test]
        public void SpecialFolders()
        {
            string data_folder;
            string data_folder_2;
            string data_folder_3;

            data_folder = SearchPath.UserAppDataPath;
            Assert.IsTrue( Directory.Exists( data_folder ) );
            data_folder_2 = SearchPath.LocalUserAppDataPath;
            Assert.IsTrue( Directory.Exists( data_folder_2 ) );
            data_folder_3 = SearchPath.CommonAppDataPath;
            Assert.IsTrue( Directory.Exists( data_folder_3 ) );
        }
        [Test]
        public void ExerciseSearchInitialization()
        {
            string win_folder = SearchPath.FindFile( "win.ini" );
            // The result must be an empty string, not null: a null here would throw on Length
            // rather than fail the assertion.
            Assert.AreEqual( win_folder.Length, 0 );
        }
        [Test]
        public void TT6914_CheckCachedFileExistance()
        {
            string data_path;
            string data_file;
            string full_path;

            // The data folder is taken from the local app-data path, and the test file is written
            // straight into it.
            data_path = SearchPath.GetDataFolder( SearchPath.LocalUserAppDataPath );
            data_file = "test.txt";

            TextWriter test_text = File.CreateText( Path.Combine( data_path, data_file ) );
            test_text.WriteLine( "An ugly file to have hanging around" );
            test_text.Close();

            // Passing data_path as a second argument makes FindFile look in that folder as well.
            full_path = SearchPath.FindFile( data_file, data_path );
            Assert.IsTrue( full_path != null && full_path.Length > 0, string.Format( "FindFile should find the file in data_file at this point", Path.Combine( data_path, data_file ) ) );

            File.Delete( full_path );

            // The same lookup after the delete must report nothing, so FindFile may not keep
            // returning a path whose file is gone.
            full_path = SearchPath.FindFile( data_file, data_path );
            Assert.IsTrue( full_path == null || full_path.Length == 0, string.Format( "FindFile should find the file in data_file at this point", Path.Combine( data_path, data_file ) ) );
        }
        [Test]
        public void TestGetFiles()
        {
            // GetTempFileName creates an empty file such as tmpAB12.tmp, and temp_base drops the
            // extension to give tmpAB12 under the temp folder.
            string temp_path = Path.GetTempFileName();
            string temp_base = Path.GetTempPath() + Path.GetFileNameWithoutExtension( temp_path );

            string[] old_results = Directory.GetFiles( Path.GetTempPath(), "w*", SearchOption.TopDirectoryOnly );
            foreach ( string path in old_results )
            {
                File.Delete( path );
            }

            // These copies add a suffix to the full name (tmpAB12.tmp.o), while the temp_base
            // copies below replace it (tmpAB12.e).
            File.Copy( temp_path, temp_path + ".a", true );
            File.Copy( temp_path, temp_path + ".b", true );
            File.Copy( temp_path, temp_path + ".c", true );
            File.Copy( temp_path, temp_path + ".d", true );
            File.Copy( temp_path, temp_path + ".o", true );
            File.Copy( temp_path, temp_base + ".e", true );
            File.Copy( temp_path, temp_base + ".f", true );
            File.Copy( temp_path, temp_base + ".g", true );
            File.Copy( temp_path, temp_base + ".h", true );

            // Only tmpAB12.tmp.o ends in ".o", so exactly one match is expected, compared ignoring
            // case.
            string[] expert_results = SearchPath.GetFilesWithExtension( Path.GetTempPath(), ".o" );
            Assert.IsTrue( expert_results.Length == 1 );
            Assert.IsTrue( string.Compare( temp_path + ".o", expert_results[0], true ) == 0 );

            // A "*" pattern must return both a suffixed copy and the original file, since
            // temp_base + ".tmp" rebuilds temp_path.
            string[] normal_results = SearchPath.GetFiles( Path.GetTempPath(), "*" );
            bool found_full = false;
            bool found_base = false;
            foreach ( string path in normal_results )
            {
                if ( string.Compare( temp_path + ".c", path, true ) == 0 )
                {
                    found_full = true;
                }
                if ( string.Compare( temp_base + ".tmp", path, true ) == 0 )
                {
                    found_base = true;
                }
            }
            if ( !found_full )
            {
                Assert.Fail( string.Format( "GetFiles did not return {0}", temp_path + ".c" ) );
            }
            if ( !found_base )
            {
                Assert.Fail( string.Format( "GetFiles did not return {0}", temp_base + ".tmp" ) );
            }

            // Only the original is deleted here, and the lettered copies stay in the temp folder.
            File.Delete( temp_path );

            string[] filter_results = SearchPath.GetFiles( Path.GetTempPath(), "w*" );
            foreach ( string path in filter_results )
            {
                File.Delete( path );
            }
        }
    }
}
