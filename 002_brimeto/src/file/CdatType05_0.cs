/*
 * Reads and writes one fixed-layout binary subrecord holding a station reference position, antenna
 * height, station ID and optional long name, and exposes each field as a property. readFromStream
 * and writeToStream use the same field order, and the text properties convert between fixed-size
 * zero-padded ASCII buffers and strings.
 */
using System;
using System.IO;
using System.Text;

namespace brimeto.file
{
	/// <summary>
	///	Summary of CdatType05_0 subrecord embedded in CdatRecord type 5
	/// </summary>
	public class CdatType05_0 : CdatRecord
	{
	
		private double _antennaHt;
		private byte _antennaHtUnits;
		private byte _refAccuracy;
		private double _refHt;
		private double _refLat;
		private double _refLon;
		/// <summary>
		/// Fixed at 5 bytes; the stnID setter zero-fills unused slots.
		/// </summary>
		private byte[] _stnID = new byte[5];
		private byte _stnInfoValid;
		private byte[] _stnLongName = new byte[51];
		private byte _stnLongNameLen;
		private short _version;
		
		/// <summary>
		/// Full layout in bytes: 2 version + 5 ID + 1 accuracy + 4 doubles of 8 + 1 units + 1 valid
		/// + 1 name length + 51 name = 94.
		/// </summary>
		public override int bufferedSize()
		{
			return 94;
		}
	
		public override void readFromStream(BinaryReader inStream)
		{
			_version = inStream.ReadInt16();
			_stnID = inStream.ReadBytes(5);
			_refAccuracy = inStream.ReadByte();
			_refLat = inStream.ReadDouble();
			_refLon = inStream.ReadDouble();
			_refHt = inStream.ReadDouble();
			_antennaHt = inStream.ReadDouble();
			_antennaHtUnits = inStream.ReadByte();
			_stnInfoValid = inStream.ReadByte();
			// When the valid flag is zero, reading stops after 42 bytes; the length is zeroed but
			// the name buffer keeps its earlier contents.
			if (_stnInfoValid == 0)
			{
				_stnLongNameLen = 0;
			}
			else
			{
				_stnLongNameLen = inStream.ReadByte();
				_stnLongName = inStream.ReadBytes(51);
			}
		}
		
		public override void writeToStream(BinaryWriter outStream)
		{
			outStream.Write(_version);
			outStream.Write(_stnID);
			outStream.Write(_refAccuracy);
			outStream.Write(_refLat);
			outStream.Write(_refLon);
			outStream.Write(_refHt);
			outStream.Write(_antennaHt);
			outStream.Write(_antennaHtUnits);
			outStream.Write(_stnInfoValid);
			// Length and name are always written, so output is 94 bytes whatever the valid flag.
			outStream.Write(_stnLongNameLen);
			outStream.Write(_stnLongName);
		}
		
		public double antennaHt
		{
			get
			{
				return _antennaHt;
			}
			set
			{
				_antennaHt = value;
			}
		}
		
		public char antennaHtUnits
		{
			get
			{
				// The units are stored as a single byte; Convert.ToByte in the setter throws
				// OverflowException for characters above 255.
				return Convert.ToChar(_antennaHtUnits);
			}
			set
			{	_antennaHtUnits = Convert.ToByte(value);	
			}
		}
	
		public byte refAccuracy
		{
			get
			{
				return _refAccuracy;
			}
			set
			{
				_refAccuracy = value;
			}
		}
	
		public double refHt
		{
			get
			{
				return _refHt;
			}
			set
			{
				_refHt = value;
			}
		}
	
		public double refLat
		{
			get
			{
				return _refLat;
			}
			set
			{
				_refLat = value;
			}
		}
	
		public double refLon
		{
			get
			{
				return _refLon;
			}
			set
			{
				_refLon = value;
			}
		}
	
		public string stnID
		{
			get
			{
				string _id = "";
				foreach (byte idByte in _stnID)
				{
					// Keeps only printable ASCII 32 to 126, so zero padding is dropped from the
					// result.
					if (idByte >= 32 && idByte < 127)
					{
						_id = _id + Convert.ToChar(idByte);
					}
				}
				return _id;
			}
			set
			{
				byte[] idBytes = Encoding.ASCII.GetBytes(value);
				int idLen;
				// IDs longer than 5 characters are truncated; "ABCDEFG" stores "ABCDE".
				if (value.Length > 5)
				{
					idLen = 5;
				}
				else
				{
					idLen = value.Length;
				}
				Array.Clear(_stnID, 0, _stnID.Length);
				for (int i = 0; i < idLen; i = i + 1)
				{
					_stnID[i] = idBytes[i];
				}
			}
		}
	
		public byte stnInfoValid
		{
			get
			{
				return _stnInfoValid;
			}
			set
			{
				_stnInfoValid = value;
			}
		}
	
		public string stnLongName
		{
			get
			{
				string _name = "";
				foreach (byte nameByte in _stnLongName)
				{
					if (nameByte >= 32 && nameByte < 127)
					{
						_name = _name + Convert.ToChar(nameByte);
					}
				}
				return _name;
			}
			set
			{
				byte[] nameBytes = Encoding.ASCII.GetBytes(value);
				// Also updates the stored length, capped at 51; "ABC" gives length 3 followed by
				// 48 zero bytes.
				if (value.Length > 51)
				{
					_stnLongNameLen = Convert.ToByte(51);
				}
				else
				{
					_stnLongNameLen = Convert.ToByte(value.Length);
				}
				Array.Clear(_stnLongName, 0, _stnLongName.Length);
				for (int i = 0; i < _stnLongNameLen; i = i + 1)
				{
					_stnLongName[i] = nameBytes[i];
				}
			}
		}
	
		/// <summary>
		/// Read-only; it changes only through the stnLongName setter or readFromStream.
		/// </summary>
		public byte stnLongNameLen
		{
			get
			{
				return _stnLongNameLen;
			}
		}
	
		public short version
		{
			get
			{
				return _version;
			}	
			set
			{
				_version = value;
			}
		}
	}

}
