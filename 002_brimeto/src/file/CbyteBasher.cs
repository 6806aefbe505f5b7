/*
 * Converts between raw record bytes and numeric values: it reads signed and unsigned integers of 1
 * to 8 bytes and 4- or 8-byte floats from a byte array at a given offset, and writes shorts and
 * ints back into buffers. Most conversions load the bytes into the single byteUnion field, reverse
 * them when bSwapBytes is set, then read the value back through a typed view of that field.
 * bSwapBytes is worked out once in the constructor and again whenever setRecordBigEndian is
 * called, so changing the record byte order changes every later read and write. Each call
 * overwrites what the previous call left in byteUnion. The swapBits overloads and ieee8byte2Double
 * work on their arguments alone and ignore the byte-order setting.
 */
using System;
using System.IO;
using AircraftDataAnalyze.Utility;
namespace brimeto.file {
	public class CbyteBasher {
		/// <summary>
		/// Single-bit masks, numbered from the least significant bit, so BIT0 is 1 and BIT7 is 128.
		/// </summary>
		public const byte BIT0 = 1;
		public const byte BIT1 = 2;
		public const byte BIT2 = 4;
		public const byte BIT3 = 8;
		public const byte BIT4 = 16;
		public const byte BIT5 = 32;
		public const byte BIT6 = 64;
		public const byte BIT7 = 128;
		public const byte MSB_IN_BYTE = 128;
		public const double noData = -9.99e-99;
		public const int TWOto16 = 65536;
		public const int TWOto8 = 256;
		public const byte ZEROBYTE = 0;
		/// <summary>
		/// Scratch storage shared by every conversion method; its contents only matter between a
		/// SetBytes or a value assignment and the read that follows in the same method.
		/// </summary>
		private ByteUnion byteUnion = default(ByteUnion);
		/// <summary>
		/// Compared with bRecordLittleEndian in setRecordBigEndian to decide whether bytes must be
		/// reversed.
		/// </summary>
		private bool bMachineLittleEndian = true;
		private bool bRecordLittleEndian;
		/// <summary>
		/// True when the record byte order differs from bMachineLittleEndian; every multi-byte
		/// method checks it before reading or after writing.
		/// </summary>
		private bool bSwapBytes;
		/// <summary>
		/// Writes the long value 1 through a BinaryWriter into an 8-byte buffer and checks which
		/// end of the buffer holds the 1. If byte 0 holds it, bMachineLittleEndian is set true; if
		/// byte 7 holds it, false; otherwise the constructor throws. Records are then treated as
		/// big-endian, so on a little-endian result bSwapBytes starts out true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CbyteBasher() {
			BinaryWriter bw;
			long lTest = 1;
			byte[] littleBytes = new byte[8];
			MemoryStream resultStream;
			resultStream = new MemoryStream(littleBytes);
			bw = new BinaryWriter(resultStream);
			resultStream.Position = 0;
			bw.Write(lTest);
			if (littleBytes[0] == 1)
				bMachineLittleEndian = true;
			else if (littleBytes[7] == 1)
				bMachineLittleEndian = false;
			else
				throw new Exception("System error. Neither byte 0 nor byte 7 could be read as 1 after writing a long.");
			setRecordBigEndian(true);
		}
		/// <summary>
		/// Divides by the LSB weight and rounds half upward through Math.Floor(x + 0.5). For
		/// example, 1.25 with lsb 0.5 gives floor(3.0) = 3, and -1.25 gives floor(-2.0) = -2.
		/// Convert.ToInt32 throws OverflowException when the result lies outside the int range.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected int double2long(double theDouble, double lsbValue) {
			return Convert.ToInt32(Math.Floor(theDouble / lsbValue + 0.5));
		}
		/// <summary>
		/// Rounds the same way as double2long; Convert.ToUInt32 throws OverflowException for a
		/// negative result or one above UInt32.MaxValue.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected UInt32 double2ulong(double theDouble, double lsbValue) {
			return Convert.ToUInt32(Math.Floor(theDouble / lsbValue + 0.5));
		}
		/// <summary>
		/// Reads 4 bytes at offset, reversed when needed, as a float, which is then widened to
		/// double.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double fp4toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 4, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(4);
			}
			return (Convert.ToDouble(byteUnion.FloatValue));
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double fp8toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 8, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(8);
			}
			return byteUnion.DoubleValue;
		}
		/// <summary>
		/// Decodes the 8 bytes by arithmetic, always reading them high byte first whatever the
		/// byte-order setting. Only the first 8 elements of bytes are read; they are copied into
		/// bits before decoding.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double ieee8byte2Double(byte[] bytes) {
			//
			// An IEEE double has 64 bits, 1 for the sign of the mantissa (S), 11 for the exponent (E), and the 
			// remaining 52 bits (F) for the mantissa.  The byte array holds the high byte first: 
			//     S EEEEEEEEEEE FFFFFFF .... FFFFFFF 
			const int ieee_exponent_bias = 1023;
			double retval;
			short sign;
			int ii, iExp;
			byte[] bits = new byte[8];
			for (ii = 0; ii < 8; ii++)
				bits[ii] = bytes[ii];
			// Both leading bytes zero means the sign bit and all 11 exponent bits are zero, so 0
			// is returned without looking at the mantissa.
			if (bits[0] == 0 && bits[1] == 0)
				return 0;
			if (bits[0] < 128)
				sign = 1;
			else
				sign = -1;
			// The low 7 bits of bits[0] are the top of the exponent and the high nibble of bits[1]
			// is its bottom 4 bits. For 1.0 (3F F0 ...) this gives 16*63 + 15 - 1023 = 0.
			iExp = 16 * (bits[0] % 128) + bits[1] / 16 - ieee_exponent_bias;
			// The low nibble of bits[1] is the top of the mantissa; adding 16 restores the implied
			// leading 1 bit above those 4 bits.
			retval = (bits[1] % 16) + 16;
			// Appends the remaining 6 bytes, so retval holds the 53-bit mantissa as an integer.
			// For 1.0 that is 16 * 256^6 = 2^52.
			for (ii = 2; ii < 8; ii++) {
				retval *= 256;
				retval += bits[ii];
			}
			// Dividing by 2^52 turns the integer into 1.F, for example 2^52 / 2^52 = 1 for 1.0.
			for (ii = 0; ii < 52; ii++)
				retval /= 2.0;
			// Scales by 2^iExp one factor of 2 at a time: multiply for a positive exponent, divide
			// for a negative one; a zero exponent leaves 1.F unchanged.
			if (iExp > 0) {
				for (ii = 0; ii < iExp; ii++)
					retval *= 2;
			} else {
				for (ii = iExp; ii <= -1; ii++)
					retval /= 2.0;
			}
			return (sign * retval);

		}
		/// <summary>
		/// Stores theLong in byteUnion, reverses its first nBytes bytes when swapping, and copies
		/// those nBytes bytes into buffer starting at index 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void longToBuffer(int theLong, int nBytes, ref byte[] buffer) {
			int ii;
			byteUnion.IntValue = theLong;
			if (bSwapBytes) {
				byteUnion.ReverseBytes(nBytes);
			}
			for (ii = 0; ii < nBytes; ii++) {
				buffer[ii] = byteUnion.Bytes[ii];
			}
		}
		/// <summary>
		/// A single byte has no byte order, so it is read as a signed byte without checking
		/// bSwapBytes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s1toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 1, offset);
			return Convert.ToDouble(byteUnion.SByteValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s2toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 2, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(2);
			}
			return Convert.ToDouble(byteUnion.ShortValue);
		}
		/// <summary>
		/// The 3 bytes are reordered first and then sign-extended, so SignExtend always sees them
		/// in machine order before IntValue is read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s3toIEEEfp(byte[] pinput, uint offset) {
			byteUnion.SetBytes(pinput, 3, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(3);
			}
			byteUnion.SignExtend(3);
			return Convert.ToDouble(byteUnion.IntValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s4toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 4, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(4);
			}
			return Convert.ToDouble(byteUnion.IntValue);
		}
		/// <summary>
		/// Like s3toIEEEfp but for 5 bytes read through the 64-bit LongValue; the 6- and 7-byte
		/// readers below follow the same order of steps.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s5toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 5, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(5);
			}
			byteUnion.SignExtend(5);
			return Convert.ToDouble(byteUnion.LongValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s6toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 6, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(6);
			}
			byteUnion.SignExtend(6);
			return Convert.ToDouble(byteUnion.LongValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s7toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 7, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(7);
			}
			byteUnion.SignExtend(7);
			return Convert.ToDouble(byteUnion.LongValue);
		}
		/// <summary>
		/// All 8 bytes are filled, so no sign extension is needed before reading LongValue.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double s8toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 8, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(8);
			}
			return Convert.ToDouble(byteUnion.LongValue);
		}
		/// <summary>
		/// XOR gives true only when record and machine orders differ. For example, a big-endian
		/// record on a little-endian machine gives true ^ ... → false ^ true = true, so bytes are
		/// swapped; two little-endian orders give false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void setRecordBigEndian(bool bRecordBigEndian) {
			bRecordLittleEndian = !bRecordBigEndian;
			bSwapBytes = bRecordLittleEndian ^ bMachineLittleEndian;
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void shortToBuffer(short theShort, ref byte[] buffer) {
			byteUnion.ShortValue = theShort;
			if (bSwapBytes) {
				byteUnion.ReverseBytes(2);
			}
			buffer[0] = byteUnion.Bytes[0];
			buffer[1] = byteUnion.Bytes[1];
		}
		/// <summary>
		/// Reverses the bit order of the byte by swapping nibbles, then bit pairs, then single
		/// bits. For 0x01 the steps give 0x10, then 0x40, then 0x80.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte swapBits(byte inWord) {
			inWord = Convert.ToByte(((int)(inWord & 0x0F) << 4) | ((int)(inWord & 0xF0) >> 4));
			inWord = Convert.ToByte(((int)(inWord & 0x33) << 2) | ((int)(inWord & 0xCC) >> 2));
			inWord = Convert.ToByte(((int)(inWord & 0x55) << 1) | ((int)(inWord & 0xAA) >> 1));
			return (inWord);
		}
		/// <summary>
		/// The same reversal for 16 bits, starting with a swap of the two bytes; 0x0001 ends as
		/// 0x8000.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ushort swapBits(ushort inWord) {
			inWord = Convert.ToUInt16(((int)(inWord & 0x00FF) << 8) | ((int)(inWord & 0xFF00) >> 8));
			inWord = Convert.ToUInt16(((int)(inWord & 0x0F0F) << 4) | ((int)(inWord & 0xF0F0) >> 4));
			inWord = Convert.ToUInt16(((int)(inWord & 0x3333) << 2) | ((int)(inWord & 0xCCCC) >> 2));
			inWord = Convert.ToUInt16(((int)(inWord & 0x5555) << 1) | ((int)(inWord & 0xAAAA) >> 1));
			return (inWord);
		}
		/// <summary>
		/// The same reversal for 32 bits in five steps, starting with a swap of the 16-bit halves.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static UInt32 swapBits(UInt32 inWord) {
			inWord = (UInt32)(((inWord & 0x0000FFFF) << 16) | ((inWord & 0xFFFF0000) >> 16));
			inWord = (UInt32)(((inWord & 0x00FF00FF) << 8) | ((inWord & 0xFF00FF00) >> 8));
			inWord = (UInt32)(((inWord & 0x0F0F0F0F) << 4) | ((inWord & 0xF0F0F0F0) >> 4));
			inWord = (UInt32)(((inWord & 0x33333333) << 2) | ((inWord & 0xCCCCCCCC) >> 2));
			inWord = (UInt32)(((inWord & 0x55555555) << 1) | ((inWord & 0xAAAAAAAA) >> 1));
			return (inWord);
		}
		/// <summary>
		/// The same reversal for 64 bits in six steps; the ~mask expressions select the bits that
		/// move down.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static UInt64 swapBits(UInt64 inWord) {
			inWord = ((inWord & 0x00000000FFFFFFFF) << 32) | ((inWord & ~(UInt64)0x00000000FFFFFFFF) >> 32);
			inWord = ((inWord & 0x0000FFFF0000FFFF) << 16) | ((inWord & ~(UInt64)0x0000FFFF0000FFFF) >> 16);
			inWord = ((inWord & 0x00FF00FF00FF00FF) << 8) | ((inWord & ~(UInt64)0x00FF00FF00FF00FF) >> 8);
			inWord = ((inWord & 0x0F0F0F0F0F0F0F0F) << 4) | ((inWord & ~(UInt64)0x0F0F0F0F0F0F0F0F) >> 4);
			inWord = ((inWord & 0x3333333333333333) << 2) | ((inWord & ~(UInt64)0x3333333333333333) >> 2);
			inWord = ((inWord & 0x5555555555555555) << 1) | ((inWord & ~(UInt64)0x5555555555555555) >> 1);
			return (inWord);
		}
		/// <summary>
		/// One byte needs no reordering, so the value is read straight from pinput, and an offset
		/// past the end throws IndexOutOfRangeException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double u1toIEEEfp(byte[] pinput, UInt32 offset) {
			return (Convert.ToDouble(pinput[offset]));
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected byte u1tounsignedbyte(byte[] pinput, UInt32 offset) {
			return (pinput[offset]);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double u2toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 2, offset);
			if (bSwapBytes)
				byteUnion.ReverseBytes(2);
			return (Convert.ToDouble(byteUnion.UShortValue));
		}
		/// <summary>
		/// Reads 2 bytes at offset, reordered as needed, as a signed short; the same bytes read
		/// through u2tounsignedint give the unsigned value instead.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected short u2tosignedint(byte[] pinput, uint offset) {
			byteUnion.SetBytes(pinput, 2, offset);
			if (bSwapBytes)
				byteUnion.ReverseBytes(2);
			return (byteUnion.ShortValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected ushort u2tounsignedint(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 2, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(2);
			}
			return (byteUnion.UShortValue);
		}
		/// <summary>
		/// Reads 3 bytes at offset, reordered as needed, through the 32-bit unsigned UIntValue and
		/// converts that to double, with no sign extension.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double u3toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 3, offset);
			if (bSwapBytes)
				byteUnion.ReverseBytes(3);
			return (Convert.ToDouble(byteUnion.UIntValue));
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected UInt32 u3tounsignedlong(byte[] pinput, uint offset) {
			byteUnion.SetBytes(pinput, 3, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(3);
			}
			return (byteUnion.UIntValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double u4toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 4, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(4);
			}
			return (Convert.ToDouble(byteUnion.UIntValue));
		}
		/// <summary>
		/// Returns the 4 bytes as a signed int despite the u prefix; u4tounsignedlong reads the
		/// same bytes as UInt32.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected int u4tosignedlong(byte[] pinput, uint offset) {
			byteUnion.SetBytes(pinput, 4, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(4);
			}
			return (byteUnion.IntValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected UInt32 u4tounsignedlong(byte[] pinput, uint offset) {
			byteUnion.SetBytes(pinput, 4, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(4);
			}
			return (byteUnion.UIntValue);
		}
		/// <summary>
		/// Reads 6 bytes at offset, reordered as needed, through the 64-bit unsigned ULongValue,
		/// with no sign extension.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double u6toIEEEfp(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 6, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(6);
			}
			return (Convert.ToDouble(byteUnion.ULongValue));
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected UInt64 u6tounsigned64(byte[] pinput, UInt32 offset) {
			byteUnion.SetBytes(pinput, 6, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(6);
			}
			return (byteUnion.ULongValue);
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double u8toIEEEfp(byte[] pinput, uint offset) {
			byteUnion.SetBytes(pinput, 8, offset);
			if (bSwapBytes) {
				byteUnion.ReverseBytes(8);
			}
			return (Convert.ToDouble(byteUnion.ULongValue));
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double uchar2double(byte u) {
			return (Convert.ToDouble(u));
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double ulong2double(UInt32 u) {
			return (Convert.ToDouble(u));
		}
		/// <summary>
		/// Unsigned counterpart of longToBuffer: store, reverse nBytes bytes if swapping, and copy
		/// them to buffer from index 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void ulongToBuffer(UInt32 theLong, int nBytes, ref byte[] buffer) {
			int ii;
			byteUnion.UIntValue = theLong;
			if (bSwapBytes) {
				byteUnion.ReverseBytes(nBytes);
			}
			for (ii = 0; ii < nBytes; ii++) {
				buffer[ii] = byteUnion.Bytes[ii];
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected double ushort2double(ushort u) {
			return (Convert.ToDouble(u));
		}
		/// <summary>
		/// Writes exactly two bytes to buffer[0] and buffer[1] in record byte order; buffer must
		/// hold at least two elements.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void ushortToBuffer(ushort theShort, ref byte[] buffer) {
			byteUnion.UShortValue = theShort;
			if (bSwapBytes) {
				byteUnion.ReverseBytes(2);
			}
			buffer[0] = byteUnion.Bytes[0];
			buffer[1] = byteUnion.Bytes[1];
		}
	}
}
