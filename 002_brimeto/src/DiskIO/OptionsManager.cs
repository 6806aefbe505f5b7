/*
 * Keeps a process-wide list of key/value option items in a static ArrayList and stores it as one
 * binary-serialized file under the user's application data folder. Reads go through GetOptionItem.
 * It loads the file when the list is empty, finds the item by key, and rejects a stored value
 * whose exact runtime type differs from the one requested. Writes go through SetKeyValue, which
 * updates an item in place and may raise OptionValueChanged, or appends a new item. Nothing
 * reaches disk until SaveOptions is called. The class also builds option page objects from types
 * found in assemblies named in the application configuration.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using System.Configuration;
using System.Configuration.Internal;
using System.Collections.Specialized;

namespace Brimeto.DiskIO
{
	#region ****** Options Manager Class ******

	public class OptionsManager
	{
#region ****** Option Events ******
		/// <summary>
		/// Raised by SetKeyValue only when an existing item's non-null old value is replaced by a
		/// value that is not Equal to it. Creating a new item or replacing a null value raises
		/// nothing.
		/// </summary>
		public static event OptionsEventHandler OptionValueChanged;
#endregion

#region ****** Properties ******
		public static string OptionsFile
		{
			get
			{
				// Joined with a backslash onto the user app-data path. LoadOptions and SaveOptions
				// both use this path, and SaveOptions creates its folder when it is missing.
				return SearchPath.UserAppDataPath + @"\" + "DradeRen.opt";
			}
		}

		#endregion

#region ****** Options Processing ******

		#region ****** Load/Save options ******
		/// <summary>
		/// Holds OptionItem objects in insertion order. Lookups compare keys with ordinal string
		/// equality and take the first match.
		/// </summary>
		private static ArrayList m_Options = new ArrayList ();

		internal static ArrayList Options
		{
			get
			{
				return m_Options;
			}
			set
			{
				// Replaces the whole list; if the new list is empty, the next lookup reloads from
				// the file.
				m_Options = value;
			}
		}

		//Load all the options from saved file
		public static void LoadOptions ()
		{
			Stream fr = null;

			try
			{
				BinaryFormatter sr = new BinaryFormatter ();
				// Simple style records assembly names without full version details in the
				// serialized data.
				sr.AssemblyFormat = FormatterAssemblyStyle.Simple;
				fr = new FileStream(OptionsFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				m_Options = (ArrayList)sr.Deserialize (fr);
			}
			catch
			{
				// Reached on any failure, including a missing file. If the file exists, it is
				// deleted and the list reset to empty, so an unreadable file is discarded. If no
				// file exists, the list is left as it was.
				if (File.Exists(OptionsFile))
				{
					if (fr != null)
					{
						fr.Close();
					}
					File.Delete (OptionsFile);
					m_Options = new ArrayList ();
				}
			}
			finally
			{
				if (fr != null)
				{
					fr.Close();
				}
			}
		}

		//Save all the options to saved file
		public static void SaveOptions ()
		{
			Stream fw = null;
			int nRetryCount;
			string path;

			// Retries only on IOException, 200 ms apart. The count runs 5 down to 0, giving six
			// attempts in all and at most one second of waiting before the last error is rethrown.
			for (nRetryCount = 5;;)
			{
				try
				{
					path = Path.GetDirectoryName(OptionsFile);

					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}

					BinaryFormatter sr = new BinaryFormatter ();
					sr.AssemblyFormat = FormatterAssemblyStyle.Simple;
					// FileMode.Create truncates an existing file, and FileShare.None keeps other
					// readers out while writing.
					fw = new FileStream(OptionsFile, FileMode.Create, FileAccess.Write, FileShare.None);

					sr.Serialize (fw, m_Options);
					fw.Flush ();

					break;
				}
				catch (System.IO.IOException)
				{
					if (nRetryCount > 0)
					{
						nRetryCount--;
						System.Threading.Thread.Sleep(200);
						continue;
					}

					// Exceptions other than IOException, such as a serialization failure, are not
					// caught and leave the loop on the first attempt.
					throw;
				}
				finally
				{
					if (fw != null)
					{
						fw.Close();
					}
				}
			}
		}
		#endregion

		#region ****** Set Option ******
		public static void SetValue (string Key, bool Value)
		{
			SetKeyValue (Key, Value);
		}

		public static void SetValue (string Key, int Value)
		{
			SetKeyValue (Key, Value);
		}

		public static void SetValue (string Key, uint Value)
		{
			SetKeyValue (Key, Value);
		}

		public static void SetValue (string Key, double Value)
		{
			SetKeyValue (Key, Value);
		}

		public static void SetValue (string Key, string Value)
		{
			SetKeyValue (Key, Value);
		}

		public static void SetValue (string Key, object Value)
		{
			SetKeyValue (Key, Value);
		}
		#endregion

		#region ****** Set Key Value ******
		/// <summary>
		/// Looks up the item with the value's own runtime type, or with no type check when the
		/// value is null.
		/// </summary>
		private static void SetKeyValue(object Key, object Value)
		{
			OptionValueChangeArgs ArgEvent = null;
			OptionItem Item = null;
			object OldValue = null;
		
			try
			{
				if (Value != null)
				{
					Item = (OptionItem) GetOptionItem (Value.GetType (), Key);
				}
				else
				{
					Item = (OptionItem) GetOptionItem (null, Key);
				}
			}
			catch (ArgumentException)
			{
					// GetOptionItem throws both when the key is absent and when the stored type
					// differs, and Item is still null in either case. Example: "Zoom" is stored as
					// int 3, then SetValue("Zoom", 1.5) fails the type check, so the int item is
					// removed and a double item appended.
					if (Item == null)
					{
						// A key saved with another type is replaced, so that it stays one item.
						foreach (OptionItem Old in m_Options.ToArray ())
							if (Old.Key == (string) Key) m_Options.Remove (Old);
						m_Options.Add (new OptionItem ((string) Key, Value));
					}
					return;
			}
			
			if (OptionValueChanged != null)
			{
				// The old value is read only when there is a subscriber, since the event arguments
				// are its only use.
				OldValue = Item.Value;
				ArgEvent = new OptionValueChangeArgs ((string) Key, OldValue, Value);
			}

			Item.Value = Value;

			if (OptionValueChanged != null)
			{
				// A null old value suppresses the event, and Equals decides whether anything
				// changed. For example, setting int 3 over int 3 raises nothing.
				if (OldValue != null && !OldValue.Equals (Value))
				{
					OptionValueChanged (ArgEvent);
				}
			}
		}
		#endregion

		#region ****** Get Bool Value ******
		public static bool GetBool (string Key)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.Boolean), Key);
			// Throws ArgumentException if the key was never set or holds a value that is not a
			// bool.
			return (bool) (Item.Value);
		}

		public static bool GetBool (string Key, bool DefaultValue)
		{
			// For a missing key this returns a temporary item holding the default. That item is
			// not added to the list, so the default is never saved.
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.Boolean), Key, DefaultValue);
			return (bool) (Item.Value);
		}
		#endregion

		#region ****** Get Value as Integer Type ******
		public static int GetInt (string Key)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.Int32), Key);
			return (int) (Item.Value);
		}

		public static int GetInt (string Key, int DefaultValue)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.Int32), Key, DefaultValue);
			return (int) (Item.Value);
		}

		public static uint GetUint (string Key)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.UInt32), Key);
			return (uint) (Item.Value);
		}

		public static uint GetUint (string Key, uint DefaultValue)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.UInt32), Key, DefaultValue);
			return (uint) (Item.Value);
		}
		#endregion

		#region ****** Get Value as Double Type ******
		public static double GetDoule (string Key)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.Double), Key);
			return (double) (Item.Value);
		}

		public static double GetDoule (string Key, double DefaultValue)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.Double), Key, DefaultValue);
			return (double) (Item.Value);
		}
		#endregion

		#region ****** Get String Value ******
		public static string GetString (string Key)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.String), Key);
			return (string) (Item.Value);
		}

		public static string GetString (string Key, string DefaultValue)
		{
			OptionItem Item = (OptionItem) GetOptionItem (typeof (System.String), Key, DefaultValue);
			return (string) (Item.Value);
		}
		#endregion

	
		#region ****** Get Value as Object ******
		public static object GetObject (string Key)
		{
			// A null type skips the type check, so any stored value is returned.
			OptionItem Item = (OptionItem) GetOptionItem (null, Key);
			return (object) (Item.Value);
		}

		public static object GetObject (string Key, object DefaultValue)
		{
			OptionItem Item;

			if (DefaultValue != null)
			{
				Item = (OptionItem) GetOptionItem (DefaultValue.GetType (), Key, DefaultValue);
			}
			else
			{
				Item = (OptionItem) GetOptionItem (null, Key, null);
			}

			return (object) (Item.Value);
		}
		#endregion

		#region ****** Get Option Item (from option list) ******	
		private static OptionItem GetOptionItem (Type type, object Key)
		{
			OptionItem Item = null;

			// An empty list triggers LoadOptions. The file is therefore read on first use and
			// again on each lookup while the list stays empty.
			if (m_Options.Count == 0)
			{
				LoadOptions ();
			}

			for (int i = 0; i < m_Options.Count; i++)
			{
				if ((string)Key == ((OptionItem) m_Options[i]).Key)
				{
					Item = (OptionItem) m_Options[i];
					break;
				}
			}

			if (Item == null)
			{
				throw new ArgumentException ("Couldn't find a key. Are you sure to save the option in advance?");
			}

			if (null != Item.Value)
			{
				// Compares exact runtime types: an int stored value requested through GetUint
				// throws rather than converting.
				if (Item.Value.GetType () != type && type != null)
				{
					throw new ArgumentException ("Retrieving the option valud has different type with the saved type.");
				}
			}

			return Item;
		}

		private static OptionItem GetOptionItem (Type type, object Key, object DefaultValue)
		{
			OptionItem Item = null;

			if (m_Options.Count == 0)
			{
				LoadOptions ();
			}

			for (int i = 0; i < m_Options.Count; i++)
			{
				if ((string) Key == ((OptionItem) m_Options[i]).Key)
				{
					Item = (OptionItem) m_Options[i];
					break;
				}
			}

			// The Item was not retrieved from the option list.
			// Create a new item holding the default value.
			if (null == Item)
			{
				// The new item lives only for this call; callers get the default back, but the
				// list is unchanged.
				Item = new OptionItem ((string) Key, DefaultValue);
			}

			if (null != Item.Value)
			{
				if (Item.Value.GetType () != type && type != null)
				{
					throw new ArgumentException ("Retrieving the option valud has different type with the saved type.");
				}
			}

			return Item;
		}
		#endregion

		#endregion


		#region ****** Additional Functions for Using options manager ******
		#region ****** Common Options ******
		public static object GetCommonOption (CommonOptions Type)
		{
			switch (Type)
			{
				case CommonOptions.StartPageFile:
					// A missing key comes back as an empty string; an unrecognised enum value
					// gives null.
					return OptionsManager.GetString("StartPageFile", "");

				case CommonOptions.ToolLayoutFile:
					return OptionsManager.GetString("ToolLayoutFile", "");

				default:
					return null;
			}
		}
		#endregion

		#region ****** Options Pages Manage ******
		private static ArrayList m_OptionTypes;
		private static void LoadPluginOptionsPagesTypes()
		{
			// m_OptionTypes is assigned before the scan, so later calls return the list as it
			// stands, even if an earlier scan threw partway.
			if (m_OptionTypes != null)
			{
				return;
			}

			m_OptionTypes = new ArrayList ();

			// Each value in the section is treated as an assembly name; the keys are not used.
			NameValueCollection sections = ConfigurationManager.GetSection("Allalia/DMS/OptionsPages") as NameValueCollection;

			if (sections != null)
			{
#region ****** Collect option page types defined by Application's App.Config file ******
				for (int i = 0; i < sections.Count; i++)
				{
					Assembly asm = null;

					try
					{
						asm = Assembly.Load(sections[i]);
					}
					catch (System.IO.FileNotFoundException Error)
					{
						// Only a missing assembly file is logged and skipped; other load failures
						// propagate to the caller.
						System.Diagnostics.Trace.WriteLine(string.Format("Failed to load {0}. {1}", sections[i], Error.Message));
						continue;
					}

					// Get all types.
					Type[] AssemblyTypes = asm.GetTypes();
					for (int j = 0; j < AssemblyTypes.Length; j++)
					{
						Type OptionType = AssemblyTypes[j];

						// Must implement IOptionsPage.
						// Must be subclass of OptionsPage.
						// Class custom attribute must be defined.
						if (    typeof (IOptionsPage).IsAssignableFrom (OptionType)
							&&  OptionType.IsSubclassOf (typeof (OptionsPage))
							&&  OptionType.IsDefined(typeof (OptionsPageAttribute), false))
						{
							System.Reflection.ConstructorInfo ci = OptionType.GetConstructor(System.Type.EmptyTypes);
							if (ci == null)
							{
								// A qualifying type without a public parameterless constructor
								// stops the whole scan, because OptionsPages later invokes that
								// constructor.
								throw new System.ArgumentException (OptionType.ToString () + " must have a default constructor.", "optionPages");
							}
							m_OptionTypes.Add (OptionType);
						}
					}
				}
#endregion
			}
		}

		
		public static IList OptionsPages
		{
			get
			{
				ArrayList Pages;
				if (m_OptionTypes == null)
				{
					LoadPluginOptionsPagesTypes ();
				}

				Pages = new ArrayList();
				// Each read of the property creates new page instances, one per collected type, in
				// the order the types were found.
				foreach (Type OptionType in m_OptionTypes)
				{
					System.Reflection.ConstructorInfo ci = OptionType.GetConstructor(System.Type.EmptyTypes);
					IOptionsPage Page = (IOptionsPage)ci.Invoke(null);
					Pages.Add (Page);
				}

				return Pages;
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
