/*
 * Holds a binary record with a 64-byte fixed header followed by pairs of calibration doubles, one
 * pair for each channel after the first, and reads and writes it in one field order. The nChannels
 * byte, read first, sizes the calibration arrays. Every property is get-only, so the private
 * fields get their values only from readFromStream, apart from the preallocated reserved2 array.
 * bufferedSize derives the length from nChannels, not from the arrays.
 */
using System.IO;

using System.Runtime.CompilerServices;

using brimeto.file;

namespace brimeto.file
{
	public class CdatType12 : CdatRecord
	{
		private double antHeightField;
		/// <summary>
		/// Null until readFromStream sees more than one channel; then it holds nChannels - 1
		/// entries, paired by index with codeCalibration.
		/// </summary>
		private double[] carrierCalibrationField;
		private double[] codeCalibrationField;
		private double gpsTimeOfWeekField;
		private short gpsWeekField;
		private byte L2installedField;
		private short navVersionField;
		private byte nChannelsField;
		private byte rcvrTypeField;
		/// <summary>
		/// Filled with exactly 7 bytes by readFromStream and written back at whatever length it
		/// has.
		/// </summary>
		private byte[] reservedField;
		/// <summary>
		/// Preallocated to four slots because readFromStream stores into it by index instead of
		/// replacing it.
		/// </summary>
		private double[] reserved2Field = new double[4];
		private short sigVersionField;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int bufferedSize()
		{
			// 64 is the fixed part: 1+1+2+2+1 bytes, 7 reserved bytes, a 2-byte week, then six
			// 8-byte doubles.
			int num = 64;
			if (this.nChannelsField > 0)
			{
				// Each channel beyond the first adds one code and one carrier double, 16 bytes;
				// for example nChannels = 12 gives 64 + 2 * 11 * 8 = 240. Zero and one channel
				// both stay at 64.
				num += (2 * (this.nChannelsField - 1)) * 8;
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void readFromStream(BinaryReader inStream)
		{
			// nChannels comes first because it fixes how many calibration pairs follow the header.
			this.nChannelsField = inStream.ReadByte();
			this.L2installedField = inStream.ReadByte();
			this.navVersionField = inStream.ReadInt16();
			this.sigVersionField = inStream.ReadInt16();
			this.rcvrTypeField = inStream.ReadByte();
			this.reservedField = inStream.ReadBytes(7);
			this.gpsWeekField = inStream.ReadInt16();
			this.gpsTimeOfWeekField = inStream.ReadDouble();
			this.reserved2Field[0] = inStream.ReadDouble();
			this.reserved2Field[1] = inStream.ReadDouble();
			this.reserved2Field[2] = inStream.ReadDouble();
			this.reserved2Field[3] = inStream.ReadDouble();
			this.antHeightField = inStream.ReadDouble();
			// With zero or one channel no pairs follow, and the calibration arrays keep their
			// earlier values, which are null on a fresh object.
			if (this.nChannelsField <= 1)
			{
				return;
			}
			this.codeCalibrationField = new double[this.nChannelsField - 1];
			this.carrierCalibrationField = new double[this.nChannelsField - 1];
			for (int index = 0; index < this.nChannelsField - 1; index++)
			{
				// Values are interleaved per channel, code then carrier, and writeToStream repeats
				// that order.
				this.codeCalibrationField[index] = inStream.ReadDouble();
				this.carrierCalibrationField[index] = inStream.ReadDouble();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void writeToStream(BinaryWriter outStream)
		{
			outStream.Write(this.nChannelsField);
			outStream.Write(this.L2installedField);
			outStream.Write(this.navVersionField);
			outStream.Write(this.sigVersionField);
			outStream.Write(this.rcvrTypeField);
			outStream.Write(this.reservedField);
			outStream.Write(this.gpsWeekField);
			outStream.Write(this.gpsTimeOfWeekField);
			outStream.Write(this.reserved2Field[0]);
			outStream.Write(this.reserved2Field[1]);
			outStream.Write(this.reserved2Field[2]);
			outStream.Write(this.reserved2Field[3]);
			outStream.Write(this.antHeightField);
			// nChannelsField - 1 is computed as an int, so an nChannels of 0 gives -1 and the loop
			// writes nothing, as it also does for 1, which matches bufferedSize.
			for (int i = 0; i < this.nChannelsField - 1; i++)
			{
				outStream.Write(this.codeCalibrationField[i]);
				outStream.Write(this.carrierCalibrationField[i]);
			}
		}

		public double antHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.antHeightField;
			}
		}

		/// <summary>
		/// Returns the stored array itself, so callers can change its entries even though the
		/// property is get-only.
		/// </summary>
		public double[] carrierCalibration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.carrierCalibrationField;
			}
		}

		public double[] codeCalibration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.codeCalibrationField;
			}
		}

		public double gpsTimeOfWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.gpsTimeOfWeekField;
			}
		}

		public short gpsWeek
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.gpsWeekField;
			}
		}

		public byte L2installed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.L2installedField;
			}
		}

		public short navVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.navVersionField;
			}
		}

		public byte nChannels
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.nChannelsField;
			}
		}

		public byte rcvrType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rcvrTypeField;
			}
		}

		public byte[] reserved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.reservedField;
			}
		}

		public double[] reserved2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.reserved2Field;
			}
		}

		public short sigVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.sigVersionField;
			}
		}
	}
}
