/*
 * Holds a fixed 41-byte record made of single bytes and short byte fields, and reads and writes
 * them as raw bytes without interpreting them. readFromStream fills the fields in one fixed order,
 * and writeToStream emits them in the same order, so a record that is read and then written back
 * reproduces its bytes. The properties expose the arrays themselves, so a caller can replace or
 * edit a field between the read and the write. The order on disk differs from the order the fields
 * are declared in.
 */
using System.IO;

namespace brimeto.file
{
	/// <summary>
	/// Summary description for CdatType16_49.
	/// 記録
	/// </summary>
	public class CdatType16_49 : CdatRecord
	{

		// 5 CHARS
		private byte[] _curContTrackTime4svs;

		// 5 CHARS
		private byte[] _curContTrackTime5svs;

		// 5 CHARS
		private byte[] _curContTrackTime6svs;

		// 5 CHARS
		private byte[] _maxContTrackTime4svs;

		// 5 CHARS
		private byte[] _maxContTrackTime5svs;

		// 5 CHARS
		private byte[] _maxContTrackTime6svs;

		// 2 CHARS
		private byte[] _minContTrackTime4svs;

		// 2 CHARS
		private byte[] _minContTrackTime5svs;

		// 2 CHARS
		private byte[] _minContTrackTime6svs;

		// 1 CHAR
		private byte _reserved;

		// 3 CHARS
		private byte[] _rcvrMeasCycle;

		// 1 CHAR
		private byte _moveAbortCode;

		// サイズ
		public override int bufferedSize()
		{
			// This is the sum of the layout: 1 + 1 + 3 + three 2-byte fields + six 5-byte fields =
			// 41.
			return 41;
		}

		// 読み込む
		public override void readFromStream(BinaryReader inStream)
		{
			// The two single bytes come first, then the measure cycle, then the min, current and
			// max groups, each in 4, 5, 6 order.
			this._reserved = inStream.ReadByte();
			this._moveAbortCode = inStream.ReadByte();
			this._rcvrMeasCycle = inStream.ReadBytes(3);
			this._minContTrackTime4svs = inStream.ReadBytes(2);
			this._minContTrackTime5svs = inStream.ReadBytes(2);
			this._minContTrackTime6svs = inStream.ReadBytes(2);
			this._curContTrackTime4svs = inStream.ReadBytes(5);
			this._curContTrackTime5svs = inStream.ReadBytes(5);
			this._curContTrackTime6svs = inStream.ReadBytes(5);
			this._maxContTrackTime4svs = inStream.ReadBytes(5);
			this._maxContTrackTime5svs = inStream.ReadBytes(5);
			this._maxContTrackTime6svs = inStream.ReadBytes(5);
		}

		// 書き込む
		public override void writeToStream(BinaryWriter outStream)
		{
			// Arrays are written at whatever length they hold, so a setter given a different
			// length moves the record size away from 41, and a null array makes BinaryWriter.Write
			// throw.
			outStream.Write(this._reserved);
			outStream.Write(this._moveAbortCode);
			outStream.Write(this._rcvrMeasCycle);
			outStream.Write(this._minContTrackTime4svs);
			outStream.Write(this._minContTrackTime5svs);
			outStream.Write(this._minContTrackTime6svs);
			outStream.Write(this._curContTrackTime4svs);
			outStream.Write(this._curContTrackTime5svs);
			outStream.Write(this._curContTrackTime6svs);
			outStream.Write(this._maxContTrackTime4svs);
			outStream.Write(this._maxContTrackTime5svs);
			outStream.Write(this._maxContTrackTime6svs);
		}

		/// <summary>
		/// Getters return the stored array, not a copy, so editing its bytes changes what
		/// writeToStream emits.
		/// </summary>
		public byte[] curContTrackTime4svs {
			get {
				return _curContTrackTime4svs;
			}
			set {
				_curContTrackTime4svs = value;
			}
		}

		public byte[] curContTrackTime5svs {
			get {
				return _curContTrackTime5svs;
			}
			set {
				_curContTrackTime5svs = value;
			}
		}

		public byte[] curContTrackTime6svs {
			get {
				return _curContTrackTime6svs;
			}
			set {
				_curContTrackTime6svs = value;
			}
		}

		public byte[] maxContTrackTime4svs {
			get {
				return _maxContTrackTime4svs;
			}
			set {
				_maxContTrackTime4svs = value;
			}
		}

		public byte[] maxContTrackTime5svs {
			get {
				return _maxContTrackTime5svs;
			}
			set {
				_maxContTrackTime5svs = value;
			}
		}

		public byte[] maxContTrackTime6svs {
			get {
				return _maxContTrackTime6svs;
			}
			set {
				_maxContTrackTime6svs = value;
			}
		}

		public byte[] minContTrackTime4svs {
			get {
				return _minContTrackTime4svs;
			}
			set {
				_minContTrackTime4svs = value;
			}
		}

		public byte[] minContTrackTime5svs {
			get {
				return _minContTrackTime5svs;
			}
			set {
				_minContTrackTime5svs = value;
			}
		}

		public byte[] minContTrackTime6svs {
			get {
				return _minContTrackTime6svs;
			}
			set {
				_minContTrackTime6svs = value;
			}
		}

		public byte reserved {
			get {
				return _reserved;
			}
			set {
				_reserved = value;
			}
		}

		public byte[] rcvrMeasCycle {
			get {
				return _rcvrMeasCycle;
			}
			set {
				_rcvrMeasCycle = value;
			}
		}

		/// <summary>
		/// This is the second byte in the layout, right after the reserved byte.
		/// </summary>
		public byte moveAbortCode {
			get {
				return _moveAbortCode;
			}
			set {
				_moveAbortCode = value;
			}
		}
	}
}
