/*
 * Holds one fixed-layout record of two bytes and twenty-five doubles, and moves it to and from a
 * binary stream. readFromStream and writeToStream walk the fields in the same order, so a record
 * that is read and then written gives back the same bytes. bufferedSize reports the length of that
 * layout. The stream order does not follow the numbering of the fields, so any change to the order
 * in one method must be made in the other as well.
 */
namespace brimeto.file {
	using System.IO;
	public class CdatType03 : CdatRecord {
		/// <summary>
		/// These twenty-five doubles and two bytes hold the record's values; they stay at their
		/// default of 0 until readFromStream fills them.
		/// </summary>
		private double value01;
		private double value02;
		private double value03;
		private double value04;
		private double value05;
		private double value06;
		private double value07;
		private double value08;
		private double value09;
		private double value10;
		private double value11;
		private double value12;
		private double value13;
		private double value14;
		private double value15;
		private double value16;
		private double value17;
		private double value18;
		private double value19;
		/// <summary>
		/// The two bytes sit between value19 and value20 here, but they come first on the stream.
		/// </summary>
		private byte byteValue1;
		private byte byteValue2;
		private double value20;
		private double value21;
		private double value22;
		private double value23;
		private double value24;
		private double value25;
		
		/// <summary>
		/// Tags this record with datType.t03 so the base class can tell it apart from other
		/// record types.
		/// </summary>
		public CdatType03()
            : base(datType.t03)
		{
		}
		
        /// <summary>
        /// 202 is 2 bytes for byteValue1 and byteValue2 plus 25 doubles of 8 bytes each (2 + 25 × 8
        /// = 202), so this must change whenever a field is added to or dropped from the stream
        /// layout.
        /// </summary>
        public override int bufferedSize() {
            return 202;
        }

		/// <summary>
		/// Reads the fields in stream order, not numeric order, with each double taken as 8
		/// little-endian bytes; a stream that ends early throws EndOfStreamException and leaves the
		/// fields read so far overwritten.
		/// </summary>
		public override void readFromStream(BinaryReader inStream) {
			byteValue1 = inStream.ReadByte();
			byteValue2 = inStream.ReadByte();
			// The doubles start at byte offset 2, right after the two bytes; value25 comes first,
			// and value14 comes last at offset 194 (2 + 24 × 8).
			value25 = inStream.ReadDouble();
			value21 = inStream.ReadDouble();
			value22 = inStream.ReadDouble();
			value15 = inStream.ReadDouble();
			value23 = inStream.ReadDouble();
			value03 = inStream.ReadDouble();
			value02 = inStream.ReadDouble();
			value01 = inStream.ReadDouble();
			value16 = inStream.ReadDouble();
			value09 = inStream.ReadDouble();
			value12 = inStream.ReadDouble();
			value19 = inStream.ReadDouble();
			value10 = inStream.ReadDouble();
			value13 = inStream.ReadDouble();
			value11 = inStream.ReadDouble();
			value20 = inStream.ReadDouble();
			value24 = inStream.ReadDouble();
			value06 = inStream.ReadDouble();
			value04 = inStream.ReadDouble();
			value07 = inStream.ReadDouble();
			value17 = inStream.ReadDouble();
			value08 = inStream.ReadDouble();
			value18 = inStream.ReadDouble();
			value05 = inStream.ReadDouble();
			value14 = inStream.ReadDouble();
		}

		/// <summary>
		/// Writes one byte for each byte field and 8 bytes for each double, in exactly the order
		/// readFromStream reads them, so the output is bufferedSize() bytes long and reads back
		/// unchanged.
		/// </summary>
		public override void writeToStream(BinaryWriter outStream) {
			outStream.Write(byteValue1);
			outStream.Write(byteValue2);
			outStream.Write(value25);
			outStream.Write(value21);
			outStream.Write(value22);
			outStream.Write(value15);
			outStream.Write(value23);
			outStream.Write(value03);
			outStream.Write(value02);
			outStream.Write(value01);
			outStream.Write(value16);
			outStream.Write(value09);
			outStream.Write(value12);
			outStream.Write(value19);
			outStream.Write(value10);
			outStream.Write(value13);
			outStream.Write(value11);
			outStream.Write(value20);
			outStream.Write(value24);
			outStream.Write(value06);
			outStream.Write(value04);
			outStream.Write(value07);
			outStream.Write(value17);
			outStream.Write(value08);
			outStream.Write(value18);
			outStream.Write(value05);
			outStream.Write(value14);
		}
		
		/// <summary>
		/// These private properties only pass values through to their fields, with no checks or
		/// conversion, and they do not affect the stream layout.
		/// </summary>
		private double Value01 {
			get { return value01; }
			set { value01 = value; }
		}
		
		private double Value02 {
			get { return value02; }
			set { value02 = value; }
		}
		
		private double Value03 {
			get { return value03; }
			set { value03 = value; }
		}
		
		private double Value04 {
			get { return value04; }
			set { value04 = value; }
		}
		
		private double Value05 {
			get { return value05; }
			set { value05 = value; }
		}
		
		private double Value06 {
			get { return value06; }
			set { value06 = value; }
		}
		
		private double Value07 {
			get { return value07; }
			set { value07 = value; }
		}
		
		private double Value08 {
			get { return value08; }
			set { value08 = value; }
		}
		
		private double Value09 {
			get { return value09; }
			set { value09 = value; }
		}
		
		private double Value10 {
			get { return value10; }
			set { value10 = value; }
		}
		
		private double Value11 {
			get { return value11; }
			set { value11 = value; }
		}
		
		private double Value12 {
			get { return value12; }
			set { value12 = value; }
		}
		
		private double Value13 {
			get { return value13; }
			set { value13 = value; }
		}
		
		private double Value14 {
			get { return value14; }
			set { value14 = value; }
		}
		
		private double Value15 {
			get { return value15; }
			set { value15 = value; }
		}
		
		private double Value16 {
			get { return value16; }
			set { value16 = value; }
		}
		
		private double Value17 {
			get { return value17; }
			set { value17 = value; }
		}
		
		private double Value18 {
			get { return value18; }
			set { value18 = value; }
		}
		
		private double Value19 {
			get { return value19; }
			set { value19 = value; }
		}
		
		/// <summary>
		/// ByteValue1 and ByteValue2 wrap the two single-byte fields, which are the first two bytes
		/// of the stream.
		/// </summary>
		private byte ByteValue1 {
			get { return byteValue1; }
			set { byteValue1 = value; }
		}
		
		private byte ByteValue2 {
			get { return byteValue2; }
			set { byteValue2 = value; }
		}
		
		private double Value20 {
			get { return value20; }
			set { value20 = value; }
		}
		
		private double Value21 {
			get { return value21; }
			set { value21 = value; }
		}
		
		private double Value22 {
			get { return value22; }
			set { value22 = value; }
		}
		
		private double Value23 {
			get { return value23; }
			set { value23 = value; }
		}
		
		private double Value24 {
			get { return value24; }
			set { value24 = value; }
		}
		
		/// <summary>
		/// Value25 wraps the first double on the stream, at offset 2.
		/// </summary>
		private double Value25 {
			get { return value25; }
			set { value25 = value; }
		}
    }
}
