/*
 * Declares the struct layouts and library entry points used to call the native antenna library
 * through platform invoke. PCTENTRY receives a phase correction table read by the library. It
 * turns its raw offset array and grid pointers into managed float arrays divided by 1000, and it
 * refuses L2 requests when no L2 data is present. The other structs wrap fixed-size character
 * buffers. Their string properties return the buffer text with null padding trimmed.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Geodetic.Antenna.Native
{
	internal class NativeMethods
	{
		public struct PCTENTRY
		{
			/// <summary>
			/// Both accessors throw ArgumentException when L2 is requested and this is false.
			/// </summary>
			public bool hasL2Data;

			/// <summary>
			/// Holds L1 x, y, z at indices 0 to 2 and L2 x, y, z at indices 3 to 5, matching the
			/// index chosen in GetOffset.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			private float[] offsets;

			/// <summary>
			/// Holds the address of the L1 grid at index 0 and the L2 grid at index 1; MakePCVGrid
			/// copies from the one selected.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			private IntPtr[] gridL1L2;

			public short elevationMin;

			public short elevationMax;

			public short elevationStep;

			public short azimuthStep;

			public float[] MakePCVGrid(bool islL2)
			{
				if (!hasL2Data && islL2)
				{
					throw new ArgumentException("PCTENTRY.GetGrid: Invalid frequency");
				}
				// The row count includes both ends: min 0, max 90 and step 5 give 90/5+1 = 19
				// values. A step of zero throws DivideByZeroException.
				int num = (elevationMax - elevationMin) / elevationStep + 1;
				float[] array = new float[num];
				// Copies exactly num floats, so the native grid must hold at least that many.
				Marshal.Copy(gridL1L2[islL2 ? 1 : 0], array, 0, num);
				for (int i = 0; i < num; i++)
				{
					array[i] /= 1000f;
				}
				return array;
			}

			public void GetOffset(bool isL2, out float x, out float y, out float z)
			{
				if (!hasL2Data && isL2)
				{
					throw new ArgumentException("PCTENTRY.GetGrid: Invalid frequency");
				}
				// Example: for L2, index 3 reads offsets 3, 4 and 5.
				int index = isL2 ? 3 : 0;
				x = offsets[index] / 1000f;
				y = offsets[1 + index] / 1000f;
				z = offsets[2 + index] / 1000f;
			}
		}

		public struct PCTModel
		{
			public double amplitude;

			public double period;

			public double phase;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 81)]
			private char[] funcStr;

			/// <summary>
			/// Trim removes the null characters that fill the fixed 81-char buffer around the text.
			/// </summary>
			public string Function => new string(funcStr).Trim('\0');

			public override string ToString()
			{
				return string.Format("{0:F3},{1:F1},{2:F1},{3}\r\n", amplitude, period, phase, Function);
			}
		}

		public struct PCTFileEntry
		{
			public short azimuthStep;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
			private char[] file;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
			private char[] key;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 81)]
			private char[] pcsModel;

			public string File => new string(file).Trim('\0');

			public string Key => new string(key).Trim('\0');

			public string PCTEntries => new string(pcsModel).Trim('\0');
		}

		public struct ModelInfoStruct
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
			private char[] code;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
			private char[] name;

			public int type;

			public int subtype;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
			public int[] intArray;

			public string Code
			{
				get
				{
					return new string(code).Trim('\0');
				}
				set
				{
					try
					{
						// A fresh 41-char buffer is allocated each time. A longer value overruns
						// it, and a null value fails on Length, and the catch turns either failure
						// into ArgumentException.
						code = new char[41];
						for (int i = 0; i < value.Length; i++)
						{
							code[i] = value[i];
						}
					}
					catch
					{
						throw new ArgumentException("ModelInfoStruct.Name: Name too long");
					}
				}
			}

			public string Name
			{
				get
				{
					return new string(name).Trim('\0');
				}
				set
				{
					try
					{
						// Follows the same rules as Code: a value over 41 characters, or null,
						// ends in ArgumentException.
						name = new char[41];
						for (int i = 0; i < value.Length; i++)
						{
							name[i] = value[i];
						}
					}
					catch
					{
						throw new ArgumentException("ModelInfoStruct.Name: Name too long");
					}
				}
			}

			public override string ToString()
			{
				// Returns the trimmed name, so an empty buffer prints as an empty string.
				return Name;
			}
		}

		[DllImport("antenn32.dll")]
		public static extern int ant_IsInitialized();

		[DllImport("antenn32.dll")]
		public static extern void ant_Uninitialize();

		[DllImport("antenn32.dll")]
		public static extern int ant_GetTypeByCode(string code);

		/// <summary>
		/// Reads a phase correction table file; nonzero on success.
		/// </summary>
		[DllImport("antenn32.dll")]
		public static extern int ant_ReadPCTFile(string pctFile, out PCTENTRY entry);

		[DllImport("antenn32.dll")]
		public static extern int ant_ParseModelINIEntry(string iniModelFile, string entryKey, string entryValue, string In_anttableFile);
	}
}
