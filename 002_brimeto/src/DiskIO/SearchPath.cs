using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Brimeto.DiskIO
{
	/// <summary>
	/// Class that contains static functions for searching files in multiple folders
	/// </summary>
	public class SearchPath
	{
		/// <summary>
		/// Built once on first use and then kept for the life of the process; ClearCache does not
		/// rebuild it.
		/// </summary>
		private static StringCollection _searchFolders = null;

        /// <summary>
        /// Maps a search key to the path found for it. A cached empty string marks a file that was
        /// not found.
        /// </summary>
        protected class SearchPathCache : Hashtable
		{
			/// <summary>
			/// Returns the stored path so a caller can cache and return the result in one step.
			/// </summary>
			public string Add(string sFilename, string sPath)
			{
				base[sFilename] = sPath;
				return sPath;
			}

			public new string this[object key]
			{
				get {
					return (string)base[key];
				}
			}
		}

		// Cache previously found paths to cut down on redundant hard disk searching
		protected static SearchPathCache cache = new SearchPathCache();
		protected static TraceSwitch PathTraceSwitch = new TraceSwitch("SearchPath", "Search path tracing");

		private static string projectDataFolderPath = null;
		private static string productName = String.Empty;
		private static string companyName = String.Empty;

		private SearchPath() {}

		/// <summary>
		/// Clears any previously cached search paths
		/// </summary>
		public static void ClearCache()
		{
			cache.Clear();
		}

		/// <summary>
		/// Finds a file based on the list of search folders.
		/// </summary>
		/// <param name="sFilename">The filename of the file.</param>
		public static string FindFile(string sFilename)
		{
			return FindFile(sFilename, String.Empty);
		}

		/// <summary>
		/// Finds a file based on the list of search folders and a simple path.
		/// </summary>
		/// <param name="sFilename">The filename/pattern of the file.</param>
		/// <param name="sFoldername">The explicit relative path to the file</param>
		public static string FindFile(string sFilename, string sFoldername)
		{
            string sTempFilename;
            string[] sFilenames;
            string sPath, sResult;

            // The key joins the file name and the subfolder, so the same name looked up with a
            // different subfolder is cached separately. For example, "a.xml" with no subfolder
            // gives "a.xml_PATH_".
            string key = sFilename + "_PATH_" + sFoldername;

            // Try the cached path first
            sTempFilename = (string)cache[key];
            // A miss is cached as an empty string, which is not null. File.Exists on an empty
            // string is false, so the miss entry is removed and the folders are searched again on
            // every call.
            if (sTempFilename != null)
            {
                if (PathTraceSwitch.TraceVerbose)
                    Trace.WriteLineIf(PathTraceSwitch.TraceVerbose, String.Format("Cached file: {0}  Path: {1}", key, sTempFilename), "SearchPath");

                if (File.Exists(sTempFilename))
                    return sTempFilename;

                // The cached file does not exist any more, search again
                cache.Remove(key);
            }

            // Folders are tried in list order and the first hit wins, so an earlier folder
            // overrides the same file in a later one.
            StringEnumerator myEnumerator = SearchPath.SearchFolders.GetEnumerator();
            while ( myEnumerator.MoveNext() )
            {
                string myPath = (string)myEnumerator.Current;

                // A folder can be null when its application folder could not be created;
                // Directory.Exists returns false for null, so the folder is skipped.
                if (!Directory.Exists(myPath))
                    continue;

                // The name may be a wildcard pattern. Only the first match is returned, and the
                // order of matches depends on the file system.
                sFilenames = Directory.GetFiles(myPath, sFilename);
                if(sFilenames.Length > 0)
                {
                    sResult = cache.Add(key, sFilenames[0]);
                    return sResult;
                }

				// In each search folder the folder itself is checked before its subfolder, so a
				// file directly in a later search folder does not beat the subfolder of an earlier
				// one.
				if (sFoldername != String.Empty)
				{
					sPath = Path.Combine(myPath, sFoldername);
					if (Directory.Exists(sPath))
					{
						sFilenames = Directory.GetFiles(sPath, sFilename);

						if (sFilenames.Length > 0)
						{
							Trace.WriteLineIf(PathTraceSwitch.TraceVerbose, String.Format("File to find: {0}  in Folder: {1} - File not found.", key, sFilenames));
							sResult = cache.Add(key, sFilenames[0]);
							return sResult;
						}
					}
				}
            }

			Trace.WriteLineIf(PathTraceSwitch.TraceWarning, String.Format("File to find: {0}  - File was not found.", key), "SearchPath");

			// Caches the miss as an empty string and returns it, so callers test for a missing
			// file with Length == 0, not with null.
			return cache.Add(key, String.Empty);
		}

		/// <summary>
		/// Returns an array containing all files of the specified pattern.  Only one instance is stored.
		/// </summary>
		///<remarks>See GetFilesFirstInstance()</remarks>
		/// <param name="sPattern">The pattern to look for (e.g. *.dll)</param>
		public static string[] FindFilesFirstInstance(string sPattern)
		{
			return FindFilesFirstInstance(sPattern, String.Empty);
		}

		/// <summary>
		/// Returns an array containing all files of the specified pattern.  Only one instance is stored.
		/// </summary>
		/// <param name="sPattern">The pattern to look for (e.g. *.dll)</param>
		/// <param name="sFoldername">The foldername to also search.</param>
		public static string[] FindFilesFirstInstance(string sPattern, string sFoldername)
		{
			// The first folder that holds a given file name wins, because later copies with the
			// same name are skipped.
			var found_files = new ArrayList();
			bool bFound;
			
			foreach (string path in SearchFolders)
			{
				if (!Directory.Exists(path))
					continue;

				foreach (string inc_file in Directory.GetFiles(path, sPattern))
				{
					bFound = false;

					foreach (string found_file in found_files)
					{
						// Names are compared with ordinal, case-sensitive equality, so names that
						// differ only in case are both kept.
						if (Path.GetFileName(inc_file) == Path.GetFileName(found_file))
						{
							bFound = true;
							break;
						}
					}
					if (!bFound)
						found_files.Add(inc_file);
				}
				if (sFoldername != String.Empty)
				{
					string sPath = Path.Combine(path, sFoldername);
					if (Directory.Exists(sPath))
					{
						foreach (string inc_file in Directory.GetFiles(sPath, sPattern))
						{
							bFound = false;
 
							foreach (string found_file in found_files)
							{
								if (Path.GetFileName(inc_file) == Path.GetFileName(found_file))
								{
									bFound = true;
									break;
								}
							}
 
							if (!bFound)
								found_files.Add(inc_file);
						}
					}
				}
			}

			return (string[])found_files.ToArray(typeof(string));
		}
 
		/// <summary>
		/// Returns an array containing all files of the specified pattern.
		/// </summary>
		///<remarks>See GetFilesFirstInstance()</remarks>
		/// <param name="sPattern">The pattern to look for (e.g. *.dll)</param>
		public static string[] FindFiles(string sPattern)
		{
			return FindFiles(sPattern, String.Empty);
		}

		/// <summary>
		/// Returns an array containing all files of the specified pattern.
		/// </summary>
		/// <param name="sPattern">The pattern to look for (e.g. *.dll)</param>
		/// <param name="sFoldername">The foldername to also search.</param>
		public static string[] FindFiles(string sPattern, string sFoldername)
		{
            // Unlike FindFilesFirstInstance, every copy is kept, including the same file name
            // found in several folders.
            ArrayList found_files = new ArrayList();
			string[] result;

			foreach (string path in SearchFolders)
			{
				if (!Directory.Exists(path))
					continue;

				result = Directory.GetFiles(path, sPattern);
				found_files.AddRange(result);

				if (sFoldername != String.Empty)
				{
					string subpath = Path.Combine(path, sFoldername);
					if (Directory.Exists(subpath))
					{
						result = Directory.GetFiles(subpath, sPattern);
						found_files.AddRange(result);
					}
				}
			}

			return (string[])found_files.ToArray(typeof(string));
		}

		/// <summary>
		/// Combines a folder name with the data folder base path to create a full path
		/// </summary>
		/// <param name="sFoldername">The folder name to add to the data folder base path</param>
		public static string GetDataFolder(string sFoldername)
		{
			// This is the first search folder: the first line of SearchFolders.txt when that file
			// lists any folders, otherwise the per-user application folder, which can be null.
			return Path.Combine(SearchFolders[0], sFoldername);
		}
		
		/// <summary>
		/// Gets the list of search folder paths.
		/// </summary>
		public static string[] GetSearchFolders()
		{
			// Returns a copy, so changing the array does not change the search list.
			var folders = new string[SearchFolders.Count];
			SearchFolders.CopyTo(folders, 0);
			return folders;
		}

		protected static StringCollection SearchFolders
		{
			get {
				StringCollection folders;
				if (_searchFolders == null)
				{
					// Default order is per-user application data, then shared application data,
					// then the culture folders under the application's Data folder.
					folders = new StringCollection();

					// Add the user and common application data folders first
					folders.Add(UserAppDataPath);
					folders.Add(CommonAppDataPath);

					// Add the culture specific folders of the application
					_EnsureSearchFolders(folders);

					// Use the default folders while the folder list file is searched
					_searchFolders = folders;

					StringCollection listedFolders = new StringCollection();

					try
					{
						// The result is cached under the key "SearchFolders.txt_PATH_", so
						// ClearCache is needed before a changed location of this file is found by
						// FindFile.
						string strFoldersFile = FindFile("SearchFolders.txt");

						if (strFoldersFile.Length > 0)
						{
							using (var srFile = new StreamReader(strFoldersFile))
							{
								string strLine;

								while ((strLine = srFile.ReadLine()) != null)
								{
									// Each line is added as it stands, blank or not; a line naming
									// a folder that does not exist is skipped later by the
									// Directory.Exists checks.
									listedFolders.Add(strLine);
								}
							}
						}
					}
					catch (IOException ex)
					{
						Trace.WriteLineIf(PathTraceSwitch.TraceError, String.Format("IOException Error: {0}", ex.Message), "SearchPath");
					}

					// The default folders follow the listed folders
					foreach (string folder in folders)
					{
						listedFolders.Add(folder);
					}

					_searchFolders = listedFolders;

					if (PathTraceSwitch.TraceInfo)
					{
						Trace.WriteLine(String.Format("Number of Search Folders = {0}", _searchFolders.Count), "SearchPath");

						if (PathTraceSwitch.TraceVerbose)
						{
							foreach (string folder in _searchFolders)
							{
								Trace.WriteLine(String.Format("Search folder: {0}", folder), "SearchPath");
							}
						}
					}
				}

				return _searchFolders;
			}
		}

		public static string UserAppDataPath
		{
			get 
			{
				// Each access builds the path and may create the folder on disk. It returns null
				// when the folder cannot be created.
				return GetApplicationFolderPath(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			}
		}

		public static string LocalUserAppDataPath
		{
		    get
		    {
		        return GetApplicationFolderPath(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
		    }
		}

		public static string CommonAppDataPath
		{
			get
			{
				return GetApplicationFolderPath(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			}
		}

		public static string ExportAppDataPath
		{
			get 
			{
				// While a project folder is set, it replaces the export folder and the settings
				// are not read.
				if (projectDataFolderPath != null)
					return projectDataFolderPath;

				// Lookup order is the saved option, then the first "ExportAppDataPath" value in
				// the AppFolders configuration section, then the product folder under My
				// Documents. The chosen value is saved back to the options.
				string sAppSettingPath = (string)OptionsManager.GetString("ExportAppDataPath", String.Empty);

				if (sAppSettingPath == String.Empty)
				{
					string[] Setting;
					NameValueCollection AppSettings = ConfigurationManager.GetSection("AppFolders") as NameValueCollection;

					if (AppSettings != null && AppSettings.Count > 0)
						Setting = AppSettings.GetValues("ExportAppDataPath");
					else
						Setting = null;

					if (Setting != null)
						sAppSettingPath = Setting[0];
				}
 
				if (sAppSettingPath == String.Empty)
				{
					// productName is only filled in once an application folder path has been built
					// or SetProductInfo has been called; before that this combines My Documents
					// with an empty name.
					sAppSettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), productName);
				}

				OptionsManager.SetValue("ExportAppDataPath", sAppSettingPath);
 
				return sAppSettingPath;
			}
		}

		public static string DefaultProjectDataPath
		{
			get 
			{
				// Only a saved option is written back; the My Documents default is returned
				// without being saved.
				string sAppSettingPath = (string)OptionsManager.GetString("DefaultProjectDataPath", String.Empty);

				if (sAppSettingPath != String.Empty)
				{
					OptionsManager.SetValue("DefaultProjectDataPath", sAppSettingPath);
					return sAppSettingPath;
				}

				sAppSettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), productName);
				return sAppSettingPath;
			}
		} 

		public static string ProjectDataFolder
		{
			get
			{
				return projectDataFolderPath;
			}
			set
			{
				// Null clears the project folder, so the export, archive and report paths go back
				// to their configured values.
				projectDataFolderPath = value;
			}
		}

		public static string DownloadedFileArchiveAppDataPath
		{
			get
			{
				if (projectDataFolderPath != null)
					return projectDataFolderPath;

				string sAppSettingPath;

				sAppSettingPath = (string)OptionsManager.GetString("DownloadedFileArchiveAppDataPath", String.Empty);

				if (sAppSettingPath == String.Empty)
				{
					string[] Setting;
					NameValueCollection AppSettings = ConfigurationManager.GetSection("AppFolders") as NameValueCollection;

					if (AppSettings != null && AppSettings.Count > 0)
                        Setting = AppSettings.GetValues("DownloadedFileArchiveAppDataPath");
					else
						Setting = null;

					if (Setting != null)
						sAppSettingPath = Setting[0]; 
				}

				if (sAppSettingPath == String.Empty)
				{
					// Not configurated, use default My Documents folder of the product
					sAppSettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), productName);
				}

				OptionsManager.SetValue("DownloadedFileArchiveAppDataPath", sAppSettingPath);

				return sAppSettingPath;
			}
		}

		/// <summary>
		/// Modifies a relative or absolute path for use with the current project
		/// as if it were a top level data file.
		/// </summary>
		/// <param name="path">The relative or absolute path to modify</param>
		/// <param name="absolute">Determines whether the path returned should be relative or absolute based on the project folder</param>
		public static string ModifyDataFilePath(string path, bool absolute)
		{
			// Without a project folder the path is returned unchanged.
			if (ProjectDataFolder == null)
				return path;
			// Any folder part of the path is dropped and only the file name is kept. For example,
			// "sub\a.dat" with project folder "P" becomes "P\a.dat", or "a.dat" when relative.
			if (absolute)
				return Path.Combine(ProjectDataFolder, Path.GetFileName(path));
			else
				return Path.GetFileName(path);
		}

        public static string TemplateAppDataPath
        {
            get
            {
                string sAppSettingPath;

				sAppSettingPath = (string)OptionsManager.GetString("TemplateAppDataPath", String.Empty);

				if (sAppSettingPath == String.Empty)
				{
					string[] Setting;
					NameValueCollection AppSettings = ConfigurationManager.GetSection("AppFolders") as NameValueCollection;

					if (AppSettings != null && AppSettings.Count > 0)
                        Setting = AppSettings.GetValues("TemplateAppDataPath");
					else
						Setting = null;

					if (Setting != null)
						sAppSettingPath = Setting[0];
				}

                // Unlike the other folders, the default here is the per-user application folder,
                // and it is not replaced by the project folder.
                if (String.Empty == sAppSettingPath)
                    sAppSettingPath = SearchPath.UserAppDataPath;

				OptionsManager.SetValue("TemplateAppDataPath", sAppSettingPath);
				return sAppSettingPath;
			}
		}

        public static string IntermediateReportFilePath
        {
            get
            {
                if (projectDataFolderPath != null)
                    return projectDataFolderPath;

                string sAppSettingPath;

                sAppSettingPath = (string)OptionsManager.GetString("IntermediateReportFilePath", string.Empty);

                // A null option value is treated here like an empty one.
                if (string.IsNullOrEmpty(sAppSettingPath))
                {
                    string[] Setting;
                    NameValueCollection AppSettings = ConfigurationManager.GetSection("AppFolders") as NameValueCollection;

                    if (AppSettings != null && AppSettings.Count > 0)
                        Setting = AppSettings.GetValues("IntermediateReportFilePath");
                    else
                        Setting = null;

                    if (Setting != null)
                        sAppSettingPath = Setting[0];
                }

                if (String.Empty == sAppSettingPath)
                {
                    // Not configurated, use default My Documents folder of the product
                    sAppSettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), productName);
                }

                OptionsManager.SetValue("IntermediateReportFilePath", sAppSettingPath);
                return sAppSettingPath;
            }
        }

		/// <summary>
		/// Gets the current application's base path.
		/// </summary>
		public static string GetApplicationBasePath()
		{
			// "APPBASE" is the base directory of the application domain, normally the folder of
			// the executable.
			return (string)AppDomain.CurrentDomain.GetData("APPBASE");
		}

		private static void _EnsureSearchFolders(object o)
        {
            TraceSwitch PathTraceSwitch = new TraceSwitch("PathTraceSwitch", "PathTraceSwitch");
            StringCollection folders = (StringCollection)o;
            string searchFolder = Path.Combine(SearchPath.GetApplicationBasePath(), "Data");
            string cultureName = null;
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;

            // A culture configured for the application replaces the current culture
            cultureName = ConfigurationManager.AppSettings[".config"];
            if (cultureName != null)
            {
                Trace.WriteLineIf(PathTraceSwitch.TraceInfo, String.Format("Searchfolder: {0}", cultureName), PathTraceSwitch.DisplayName);

                try
                {
                    cultureInfo = new CultureInfo(cultureName, false);
                }
                catch (ArgumentException aex)
                {
                    Trace.WriteLineIf(PathTraceSwitch.TraceError, String.Format("_EnsureSearchFolders: {0}", aex.Message), PathTraceSwitch.DisplayName);
                }
            }

            // Add the folders for the culture, its language and the invariant language
            folders.Add(Path.Combine(searchFolder, cultureInfo.Name));
            folders.Add(Path.Combine(searchFolder, cultureInfo.TwoLetterISOLanguageName));
            folders.Add(Path.Combine(searchFolder, CultureInfo.InvariantCulture.TwoLetterISOLanguageName));
        }

        public static string FormatFileSize(long FileSize)
        {
            // Limits are binary: 1024 bytes make 1 kB and 1048576 bytes make 1 MB. For example,
            // 1536 gives "1.50 kB".
            if (FileSize < 1024) // less than 1 kB, show only bytes.
            {
                return string.Format("{0} Bytes", FileSize);               
            }

            if (FileSize < 1048576) // < 1 MB, show kB
            {
                return string.Format("{0:.00} kB", FileSize / 1024.0);
            }

            return string.Format("{0:.00} MB", FileSize / 1048576.0); // Show MB
        }

        /// <summary>
        /// Sets the product name and company name for constructing the user folder 
        /// paths returned by GetProductName() and GetCompanyName().
        /// </summary>
        /// <param name="companyName"></param>
        /// <param name="productName"></param>
        public static void SetProductInfo(string companyName, string productName)
        {
            SearchPath.companyName = companyName;
            SearchPath.productName = productName;
        }

        /// <summary>
        /// Gets the name of the current application product.
        /// </summary>
        /// <returns></returns>
        public static string GetProductName()
        {
            return productName;
        }        

        /// <summary>
        /// Gets the name of the product's company creator.
        /// </summary>
        /// <returns></returns>
        public static string GetCompanyName()
        {
            return companyName;
        }

        /// <summary>
        /// Gets the current version of the program
        /// </summary>
        /// <returns>The version of the program, as a <see cref="System.Version"/> object.</returns>
        public static Version GetProductVersion()
        {
            Assembly entryAssembly;
            Version version;

            entryAssembly = Assembly.GetEntryAssembly();

            if (entryAssembly == null)
                return new Version();

            version = entryAssembly.GetName().Version;

            return version;
        }

		/// <summary>
		/// Gets the path of the application specific directory below a base folder
		/// </summary>
		/// <param name="basePath">The base folder, usually the path of a special folder.</param>
		/// <returns>The path of the application specific directory, or null if it cannot be created.</returns>
        private static string GetApplicationFolderPath(string basePath)
        {
            string lComputedPath, lVersion;

            // Load company and product data
            if (SearchPath.companyName.Length == 0)
            {
                string lCompanyName = Application.CompanyName;

                if (lCompanyName.Length != 0)
                    SearchPath.companyName = lCompanyName;
                else
                    SearchPath.companyName = "Brimeto";
            }

            if (SearchPath.productName.Length == 0)
            {
                string lProductName = Application.ProductName;

                if (lProductName.Length != 0)
                    SearchPath.productName = lProductName;
                else
                    SearchPath.productName = "Application";
            }

            lVersion = GetProductVersion().ToString(2);

            lComputedPath = Path.Combine(basePath, companyName);
            lComputedPath = Path.Combine(lComputedPath, productName);
            lComputedPath = Path.Combine(lComputedPath, lVersion);

            Type lockType = typeof(SearchPath);
            // Serializes the existence check and the creation of the folder between threads.
            Monitor.Enter(lockType);

            try
            {
                if (!Directory.Exists(lComputedPath))
                {
                    try
                    {
                        Directory.CreateDirectory(lComputedPath);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // If the folder cannot be created, null is returned instead of throwing,
                        // so callers and the search list must allow null.
                        lComputedPath = null;
                    }
                    catch (IOException)
                    {
                        lComputedPath = null;
                    }
                }
            }
            finally
            {
                Monitor.Exit(lockType);
            }
            return lComputedPath;
        }
        
		/// <summary>
		/// Gets all files with the specified extension in the specified directory.
		/// </summary>
		/// <param name="directory">The directory to search in.</param>
		/// <param name="ext">Extension to search for, with a leading period, i.e. ".ext".</param>
		/// <returns>An array of <see type="string">strings</see> containing the file names.</returns>
		/// <remarks>This helper function returns an empty array if <paramref name="ext"/> is null, an empty sting or has no leading period.</remarks>
        public static string[] GetFilesWithExtension(string directory, string ext)
        {
            if (ext == null || ext.Length < 1)
                return new string[0];
            // The extension must start with a period, for example ".txt"; any other value returns
            // an empty array instead of matching everything. The pattern for ".txt" is "\.(txt)$".
            if (ext[0] != '.')
                return new string[0];
            else
                return GetFiles(directory, String.Format(@"\.({0})$", ext.Substring(1)));
        }

		/// <summary>
		/// Gets all files in the specified directory matching a path.
		/// </summary>
		/// <param name="directory">Directory to search in.</param>
		/// <param name="regexp">Regular expression to match the file against, see <see cref="System.Text.RegularExpressions.Regex"/>.</param>
		/// <returns>An array of <see type="string">strings</see> containing the file names, empty if <paramref name="regexp"/> is not a valid regular expression.</returns>
		public static string[] GetFiles(string directory, string regexp)
        {
            if (!Directory.Exists(directory))
                return new string[0];

            string[] files;
            try
            {
                // Matching ignores case and runs on the full path, not only the file name, and the
                // pattern is not anchored, so a match anywhere in the path counts.
                Regex rx = new Regex(regexp, RegexOptions.IgnoreCase);
                List<string> temp_files = new List<string>();

                files = Directory.GetFiles(directory);
                for (int i = 0; i < files.Length; i++)
                {
                    string file = files[i];
                    if (rx.IsMatch(file))
                        temp_files.Add(file);
                }
                files = temp_files.ToArray();
            }
            catch (ArgumentException)
            {
                files = new string[0];
            }

            return files;
        }
    }
}
