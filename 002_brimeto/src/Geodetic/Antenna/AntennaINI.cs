/*
 * Reads and writes an antenna settings file through ProfileAPI's private-profile calls. The
 * constructor looks up the file's path once, in the default group of the ANTENNA_PATH file, using
 * the standard or the custom key, and every later read or write goes to that path. Numbered
 * entries in a group are read by formatting DEFAULTFIELD with 1, 2, 3 and so on. A missing key
 * surfaces as InvalidOperationException from GetString, and the counting and search loops use it
 * as their stop signal. The static path properties repeat the same lookup without an instance.
 */
using System;
using System.Text;
using Brimeto.DiskIO;

namespace Brimeto.Geodetic.Antenna
{
	public class AntennaINI
	{
		/// <summary>
		/// Fixed at construction; it is empty when the lookup finds nothing, since String.Empty is
		/// the default passed.
		/// </summary>
		readonly
		string	m_filePath;

		readonly
		bool	m_custom;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AntennaINI(bool bCustom)
		{
			this.m_custom = bCustom;

			StringBuilder	buf = new StringBuilder(257);

			// The standard file uses the PATH key and the custom file the CUSTOM_PATH key, both in
			// the same group of the same settings file.
			if (!bCustom)
			{
				ProfileAPI.GetPrivateProfileString (
					ProfileAPI.DEFAULTGROUP,
					ProfileAPI.PATH,
					String.Empty,
					buf,
					ProfileAPI.MAXFILELENGTH,
					ProfileAPI.ANTENNA_PATH);
			}
			else
			{
				ProfileAPI.GetPrivateProfileString (
					ProfileAPI.DEFAULTGROUP,
					ProfileAPI.CUSTOM_PATH,
					String.Empty,
					buf,
					ProfileAPI.MAXFILELENGTH,
					ProfileAPI.ANTENNA_PATH);
			}

			this.m_filePath = buf.ToString().TrimEnd(new char[1]{'\0'});
	    }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected string GetSection(string section)
		{
			StringBuilder		buf= new StringBuilder(256);

			// Callers in this class use only whether the result is empty.
			ProfileAPI.GetPrivateProfileSection (
				section,
				buf,
				buf.Capacity,
				m_filePath);

			return buf.ToString().TrimEnd(new char[1]{'\0'});
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetString(string section, string key)
        {
            StringBuilder buf = new StringBuilder(256);

            ProfileAPI.GetPrivateProfileString (
                section,
                key,
                ProfileAPI.DEFAULT_STRING,
                buf,
                buf.Capacity,
                m_filePath);

            string temp = buf.ToString().TrimEnd(new char[1]{'\0'});

            // The DEFAULT_STRING default marks a missing key, so a stored value equal to it also
            // reads as missing.
            if (temp == ProfileAPI.DEFAULT_STRING)
            {
                throw new InvalidOperationException();
            }

            return temp;
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteString(string section, string key, string val)
		{
			// A nonzero result from the write call counts as success.
			return ProfileAPI.WritePrivateProfileString (
				section,
				key,
				val,
				m_filePath) != 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool WriteSection(string section, string val)
		{
			return ProfileAPI.WritePrivateProfileSection (
				section,
				val,
				m_filePath) != 0;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAntennaCount(string group)
		{
			int count = 0;
			try 
			{
				// Counts consecutive keys from 1. With keys 1 to 3 present and 4 missing, the
				// fourth GetString throws and 3 is returned; a gap ends the count early.
				while (true)
				{
					GetString (group,
						string.Format(ProfileAPI.DEFAULTFIELD, count + 1));
					count++;
				}
			}
			catch (InvalidOperationException)
			{
			}
			return count;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAntennaEntryNumber(string group, string name)
		{
			int count = 0;
			try 
			{
				while (true)
				{
					string r = string.Format(ProfileAPI.DEFAULTFIELD, count + 1);

					string entry = GetString(group, r);

					// The result is zero-based: a match at key 3 returns 2. An entry without a
					// usable name throws from GetNameFromGroupEntry and ends the search the same
					// way a missing key does.
					if (this.GetNameFromGroupEntry(entry) == name)
					{
						return count;
					}

					count++;
				}
			}
			catch (InvalidOperationException)
			{
			}
			// Reached when no entry matches; this is the same value that a match at key 1 returns.
			return 0;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetNameFromGroupEntry(string entry)
		{
			// The name is the trimmed text before the first comma: " ABC , desc" gives "ABC".
			int nameEndPosition = entry.IndexOf(',');
			if (nameEndPosition < 1)
			{// has no ',' or no model name.
				throw new InvalidOperationException();
			}
			return entry.Substring(0, nameEndPosition).Trim();
		}

        /// <summary>
        /// True when a section named after the given name has any content.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Contains(string name)
		{
			// name is same as group
            if (GetSection(name).Length == 0)
            {// empty group.
                return false;
            }
            else
            {// group contains something.
                return true;
            }
		}

		/// <summary>
		/// for user customized file.
		/// </summary>
        public static string FilePathCustom
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                StringBuilder	buf = new StringBuilder(257);

                ProfileAPI.GetPrivateProfileString (
                    ProfileAPI.DEFAULTGROUP,
                    ProfileAPI.CUSTOM_PATH,
                    String.Empty,
                    buf,
                    ProfileAPI.MAXFILELENGTH,
                    ProfileAPI.ANTENNA_PATH);

                return buf.ToString();
            }
        }

		/// <summary>
		/// for user customized file.
		/// </summary>
        public static string PathCustom
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                string path = FilePathCustom;

                // Keeps the folder with its trailing backslash: dir\sub\custom.ini gives dir\sub\.
                // With no backslash, LastIndexOf gives -1 and the result is empty.
                return path.Substring(0, path.LastIndexOf('\\') + 1);
            }
        }

		/// <summary>
		/// for Brimeto standard set file.
		/// </summary>
        public static string Path
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                StringBuilder	buf = new StringBuilder(257);

                ProfileAPI.GetPrivateProfileString (
                    ProfileAPI.DEFAULTGROUP,
                    ProfileAPI.PATH,
                    String.Empty,
                    buf,
                    ProfileAPI.MAXFILELENGTH,
                    ProfileAPI.ANTENNA_PATH);

                string path = buf.ToString();

                // Cuts the folder out the same way as PathCustom, applied to the standard file's
                // path.
                return path.Substring(0, path.LastIndexOf('\\') + 1);
            }
        }
	}
}
