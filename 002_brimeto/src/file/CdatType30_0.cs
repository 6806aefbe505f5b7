/*
 * Reads and writes a fixed 8-byte record, a 6-byte identifier followed by two single bytes,
 * through a BinaryReader or BinaryWriter, and exposes each part through read-only properties.
 */
using System.IO;
namespace brimeto.file
{
	public class CdatType30_0 : CdatRecord
	{
		private byte[] identifierBytes;
		private byte reserved0Value;
		private byte reserved1Value;
		public override int bufferedSize()
		{
			// 6 identifier bytes plus 1 plus 1 gives 8.
			return 8;
		}
		public override void readFromStream(BinaryReader inStream)
		{
			identifierBytes = (byte[])ReadBytesFrom(inStream, 6);
			reserved0Value = ReadByteFrom(inStream);
			reserved1Value = ReadByteFrom(inStream);
		}
		public override void writeToStream(BinaryWriter outStream)
		{
			// Writes in read order; identifierBytes must first be set by readFromStream.
			WriteBytesTo(outStream, identifierBytes);
			WriteByteTo(outStream, reserved0Value);
			WriteByteTo(outStream, reserved1Value);
		}
		public byte[] identifier
		{
			get
			{
				// Returns the stored array itself, so a caller's changes reach the next
				// writeToStream.
				return identifierBytes;
			}
		}
		public byte reserved0
		{
			get
			{
				return reserved0Value;
			}
		}
		public byte reserved1
		{
			get
			{
				return reserved1Value;
			}
		}
		/// <summary>
		/// These helpers cast their object argument, throwing InvalidCastException for anything
		/// else.
		/// </summary>
		internal static object ReadBytesFrom(object a, int b)
		{
			return ((System.IO.BinaryReader)a).ReadBytes(b);
		}
		internal static byte ReadByteFrom(object a)
		{
			return ((System.IO.BinaryReader)a).ReadByte();
		}
		internal static void WriteBytesTo(object a, object b)
		{
			((System.IO.BinaryWriter)a).Write((byte[])b);
		}
		internal static void WriteByteTo(object a, byte b)
		{
			((System.IO.BinaryWriter)a).Write(b);
		}
	}
}
