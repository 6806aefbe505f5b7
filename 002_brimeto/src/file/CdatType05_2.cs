using System;
using System.IO;

namespace brimeto.file
{
	/// <summary>
	///	Summary of CdatType05_2 subrecord embedded in CdatRecord type 5: the antenna and receiver
	///	serial numbers, the receiver type and the navigation firmware version.
	/// </summary>
	public class CdatType05_2 : CdatRecord
	{
		private byte[] _antennaSerial = new byte[8];
		private short _navVersion;
		private byte[] _rxSerial = new byte[10];
		private ushort _rxType;
		private short _version;

		public CdatType05_2() : base(datType.t05, (byte)2)
		{
		}

		/// <summary>
		/// Record size 24 = 2 version + 8 antenna serial + 10 receiver serial + 2 receiver type +
		/// 2 navigation version.
		/// </summary>
		public override int bufferedSize()
		{
			return 24;
		}

		public override void readFromStream(BinaryReader inStream)
		{
			_version = inStream.ReadInt16();
			_antennaSerial = inStream.ReadBytes(8);
			_rxSerial = inStream.ReadBytes(10);
			_rxType = inStream.ReadUInt16();
			_navVersion = inStream.ReadInt16();
		}

		/// <summary>
		/// Field order and widths must match readFromStream exactly, or later fields shift.
		/// </summary>
		public override void writeToStream(BinaryWriter outStream)
		{
			outStream.Write(_version);
			outStream.Write(_antennaSerial);
			outStream.Write(_rxSerial);
			outStream.Write(_rxType);
			outStream.Write(_navVersion);
		}

		public string antennaSerial
		{
			get
			{
				return printable(_antennaSerial);
			}
		}

		/// <summary>
		/// Major version times 100 plus the minor version, so 512 is version 5.12.
		/// </summary>
		public int navVersion
		{
			get
			{
				return _navVersion;
			}
		}

		public string rxSerial
		{
			get
			{
				return printable(_rxSerial);
			}
		}

		public int rxType
		{
			get
			{
				return _rxType;
			}
		}

		/// <summary>
		/// Bytes outside printable ASCII, including zero padding, are dropped.
		/// </summary>
		private static string printable(byte[] field)
		{
			string text = "";
			foreach (byte b in field)
			{
				if (b >= 32 && b < 127)
				{
					text = text + Convert.ToChar(b);
				}
			}
			return text;
		}
	}
}
