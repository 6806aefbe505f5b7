/*
 * Decodes a record whose payload is "key:value" text. The byte count is the header length minus
 * the header size, and the raw bytes are kept. By key, it picks out a measure interval or one of
 * two other values. Writing replays those raw bytes if a payload was read, and otherwise writes an
 * 8-byte double.
 */
using System;
using System.IO;

namespace brimeto.file
{
	/// <summary>
	/// Summary description for CdatType16_199.
	/// 記録
	/// </summary>
	public class CdatType16_199: CdatRecord
	{

		// sub value
		private string subValue;

		// value
		private string keyValue;

		// key name
		private string _keyName;

		// str data
		private byte[] strData;

		// measure interval
		private double _measureInterval;

		// サイズ
		public override int bufferedSize()
		{
			return 0;
		}

		// 読み込む
		public override void readFromStream(BinaryReader inStream)
		{
			string strInfo;
			char[] sep;
			string[] info;
			byte c;

			// データ記録
			this.strData = inStream.ReadBytes(header.len1 - header.bufferedSize());

			// 初期化
			strInfo = "";

			// 読み込みループ
			for (int pos = 0; pos < this.strData.Length; pos++)
			{
				c = this.strData[pos];
				// Only printable ASCII 32..126 is kept, so control bytes such as a trailing NUL or
				// CR LF drop out before the split.
				if (c >= 32 && c < 127)
				{
					strInfo = strInfo + Convert.ToChar(c);
				}
			}

			// キー名: 値を分離
			sep = new char[1];
			sep[0] = ':';
			info = strInfo.Split(sep);

			// 値が入っていたら変更
			if (info.Length != 2)
			{
				// No colon at all, or a second colon in the value, leaves every field unchanged.
				return;
			}

			this._keyName = info[0];

			if (info[0] == "MEAS_INTERVAL")
			{
				this._measureInterval = Convert.ToDouble(info[1]) / 1000.0;
			}
			else if (info[0] == "MAX_CONTTRACK_TIME_6SVS")
			{
				this.keyValue = info[1];
			}
			else if (info[0] == "MIN_CONTTRACK_TIME_6SVS")
			{
				this.subValue = info[1];
			}
		}

		// 書き込む
		public override void writeToStream(BinaryWriter outStream)
		{

			if (this.strData != null)
			{
				outStream.Write(this.strData);
				return;
			}

			// double -> 8byte
			outStream.Write((double)this._measureInterval);
		}

		public string keyName {
			get {
				return _keyName;
			}
			set {
				_keyName = value;
			}
		}

		public double measureInterval {
			get {
				return _measureInterval;
			}
			set {
				_measureInterval = value;
			}
		}
	}
}
