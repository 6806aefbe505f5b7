using System;
using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// Weather comment.
    /// </summary>
    /// <remarks><para>The class implements the type code 20 and subtype 1 of the record header, which is the
    /// record header number for the ASIII-version of the file.</para>
    /// <para>There are the following preferred properties:</para>
    /// <list type="bullet">
    ///  <item><description><see cref="CdatRecord.header"/>,
    ///    returning the corresponding <see cref="CdatHeader"/>,</description></item>
    ///  <item><description><see cref="comment"/>,</description></item>
    ///  <item><description><see cref="timeOfWeek"/>,</description></item>
    /// </list>
    /// </remarks>
    public class CdatType20_1 : CdatRecord
    {

        /// <summary>
        /// Raw stored bytes. The getter filters them into text and the setter replaces them.
        /// </summary>
        private byte[] comment_field;

        private double timeOfWeek_field;

		/// <summary>
		/// Size of this block in its buffered representation.
		/// </summary>
        public override int bufferedSize()
        {
            // 8 bytes for the double timeOfWeek, plus one byte per comment byte.
            return 8 + comment_field.Length;
        }

		/// <summary>
		/// Reads the block from a stream.
		/// </summary>
		public override void readFromStream(BinaryReader inStream)
        {
            timeOfWeek_field = inStream.ReadDouble();
            // The comment length comes from the header length, not from a prefix: header.length()
            // minus the header size minus 8 for the time. For example, a length of 40 with a
            // 4-byte header gives 28 comment bytes.
            comment_field = inStream.ReadBytes((header.length() - header.bufferedSize()) - 8);
        }

		/// <summary>
		/// Writes the block to a stream.
		/// </summary>
		public override void writeToStream(BinaryWriter outStream)
		{
            // The time must precede the comment, because the reader takes the first 8 bytes as the
            // double.
            outStream.Write(timeOfWeek_field);
            outStream.Write(comment_field);
        }

        /// <summary>
        /// The weather comment.
        /// </summary>
        /// <remarks>The comment can contain NMEA 1183 style messages starting
        /// with the '$' character and terminated by &lt;CR&gt;&lt;LF&gt;. These messages
        /// embed strings from instruments, such as the RVR sensor. A meteorological station contains
        /// similar messages. </remarks>
        public string comment
        {
            get
            {
                string newString = "";
                byte ch;
                byte[] buffer = comment_field;
                for (int i = 0; i < buffer.Length; i++)
                {
                    ch = buffer[i];
                    // Keeps only bytes 0x20 to 0x7E, so the CR/LF terminators of embedded messages
                    // are removed from the returned text.
                    if ((ch >= '\x007f') || (ch < ' '))
                        continue;
                    else
                        newString += Convert.ToChar(ch);
                }
                return newString;
            }
            set
            {
                System.Text.Encoding enc = System.Text.Encoding.ASCII;
                // Text longer than 243 characters is cut to its first 242 characters.
                if (value.Length > 243)
                {
                    value = value.Remove(242);
                }
                comment_field = enc.GetBytes(value);
                // Refreshes len1 so the stored length matches the new comment. Convert.ToByte
                // throws OverflowException above 255.
                header.len1 = Convert.ToByte(header.bufferedSize() + this.bufferedSize());
            }
        }

        /// <summary>
        /// The time of the observation in GPS-week seconds.
        /// </summary>
        public double timeOfWeek
        {
            get
            {
                return timeOfWeek_field;
            }
            set
            {
                timeOfWeek_field = value;
            }
        }
    }
}
