/*
 * Reads a phase correction table once, through the native library, when the object is built, then
 * serves its grid layout, nominal offsets and correction values for each frequency. L1 data is
 * always reported as present, and L2 only when the read entry says so. The offset and correction
 * getters check availability first. They round each value, already divided by 1000 in the native
 * struct, to five decimals.
 */
using System;
using Brimeto.Geodetic.Antenna.Native;

namespace Brimeto.Geodetic.Antenna
{
	public class AntennaPhaseTable
	{
		/// <summary>
		/// Filled only by the native read in the constructor; every getter reads values from this
		/// copy.
		/// </summary>
		private readonly NativeMethods.PCTENTRY fPctEntry;

		private readonly AntennaModel fModel;

		private readonly string fFileName;

		/// <summary>
		/// The table of the antenna's phase correction file, read by the antenna library; its
		/// model is named after the file.
		/// </summary>
		internal AntennaPhaseTable(Antenna antenna)
		{
			fFileName = antenna.PhaseTableFile;
			fModel = new AntennaModel(new AntennaModelData(System.IO.Path.GetFileNameWithoutExtension(fFileName), antenna.Description, System.IO.Path.GetFileName(fFileName)));
			// A zero return means the read failed, and the constructor throws, so no instance
			// exists without a filled entry.
			if (NativeMethods.ant_ReadPCTFile(fFileName, out fPctEntry) == 0)
			{
				throw new InvalidOperationException("Phase Correction Table cannot be read: " + fFileName);
			}
		}

		public bool IsDataAvailable(Frequency freq)
		{
			// Frequencies other than L1 and L2 throw here instead of returning false, so both
			// getters also throw for them.
			return freq switch
			{
				Frequency.L1 => true,
				Frequency.L2 => fPctEntry.hasL2Data,
				_ => throw new InvalidOperationException("AntennaPhaseTable.IsDataAvailable: Invalid frequency"),
			};
		}

		public int AzimuthStep => fPctEntry.azimuthStep;

		public int ElevationMin => fPctEntry.elevationMin;

		public int ElevationMax => fPctEntry.elevationMax;

		public int ElevationStep => fPctEntry.elevationStep;

		public AntennaModel Model => fModel;

		public string FileName => fFileName;

		public double[] GetNominalOffset(Frequency freq)
		{
			if (IsDataAvailable(freq))
			{
				bool flag = freq == Frequency.L2;
				// Works on a local copy of the readonly struct field before calling its method.
				NativeMethods.PCTENTRY entry = fPctEntry;
				entry.GetOffset(flag, out float x, out float y, out float z);
				double[] array = new double[3];
				// Example: a raw offset of 123.456 becomes 0.123456 after the struct divides it by
				// 1000, and 0.12346 after rounding here.
				array[0] = Math.Round(Convert.ToDouble(x), 5);
				array[1] = Math.Round(Convert.ToDouble(y), 5);
				array[2] = Math.Round(Convert.ToDouble(z), 5);
				return array;
			}
			throw new ArgumentException("AntennaPhaseTable.GetNominalOffset: Invalid frequency");
		}

		public double[] GetCorrections(Frequency freq)
		{
			double[] result;
			if (IsDataAvailable(freq))
			{
				bool flag = freq == Frequency.L2;
				// One value per elevation row, from ElevationMin to ElevationMax, already divided
				// by 1000.
				float[] array = fPctEntry.MakePCVGrid(flag);
				result = new double[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					result[i] = Math.Round(Convert.ToDouble(array[i]), 5);
				}
				return result;
			}
			throw new ArgumentException("AntennaPhaseTable.GetNominalOffset: Invalid frequency");
		}
	}
}
