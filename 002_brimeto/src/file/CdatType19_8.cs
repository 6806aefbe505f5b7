using System;
using System.IO;

namespace brimeto.file
{
    /// <summary>
    /// Marks checks files in the binary stream.
    /// </summary>
    /// <example>The following shows how to create an instance of <see cref="CdatType19_8"/>.
    /// <code source="Programmers_guide_samples/obs.cs" lang="cs" region="Check_information" />
    /// </example>
    /// <remarks><para>The class implements the type code 19 and subtype 8 of the record header, which is the
    /// record header number for the ASIII-version of the file.</para>
    /// <para>There are the following preferred properties:</para>
    /// <list type="bullet">
    ///  <item><description><see cref="CdatRecord.header"/>,
    ///    returning the corresponding <see cref="CdatHeader"/>,</description></item>
    ///  <item><description><see cref="comment"/>, containing the checks name, and</description></item>
    ///  <item><description><see cref="markID"/>, indicating the marks name.</description></item>
    /// </list>
    /// </remarks>
    public class CdatType19_8 : CdatRecord
    {
        public CdatType19_8() : base(datType.t19, (byte)8)
        {
        }

		/// <summary>
		/// Holds the raw bytes as stored, not the decoded text. The comment getter filters these
		/// bytes and the setter replaces them.
		/// </summary>
		private byte[] comment_field;
		private ushort markID_field;
		private byte port_field;

		/// <summary>
		/// Size of this block in its buffered representation.
		/// </summary>
        public override int bufferedSize()
        {
            // The 3 fixed bytes are the one-byte port and the two-byte markID. Everything after
            // them is comment.
            return 3 + comment_field.Length;
        }

		/// <summary>
		/// Reads the block from a stream.
		/// </summary>
        public override void readFromStream(BinaryReader inStream)
        {
            // The read order (port, markID, comment) must match writeToStream exactly, because the
            // stream carries no field tags.
            port_field = inStream.ReadByte();
            markID_field = inStream.ReadUInt16();
            // The comment has no length prefix. Its length is len1 minus the header size, minus 2
            // for markID, minus 1 for port. For example, len1 = 30 with a 4-byte header gives 23
            // comment bytes.
            comment_field = inStream.ReadBytes((header.len1 - header.bufferedSize()) - 2 - 1);
        }

		/// <summary>
		/// Writes the block to a stream.
		/// </summary>
        public override void writeToStream(BinaryWriter outStream)
        {
            outStream.Write(port_field);
            outStream.Write(markID_field);
            outStream.Write(comment_field);
        }

        /// <summary>
        /// The marks comment.
        /// </summary>
        /// <example>The following shows how to create sample records and display their comments.
        /// <code source="Programmers_guide_samples/obs.cs" lang="cs" region="Check_readwrite" />
        /// </example>
        public string comment
        {
            get
            {
                string newString = "";
                byte ch;
                for (int i = 0; i < comment_field.Length; i++)
                {
                    ch = comment_field[i];
                    // Only printable ASCII (0x20 to 0x7E) is kept. Control characters and bytes
                    // 0x7F and above are dropped, so the string can be shorter than the stored
                    // bytes. An empty array yields an empty string.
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
                // Text longer than 248 characters is cut to its first 247 characters.
                if (value.Length > 248)
                { 
                    value = value.Remove(247);
                }
                // ASCII encoding gives one byte per character, and characters outside ASCII become
                // '?'.
                comment_field = enc.GetBytes(value);
                // len1 is rewritten on every set so readFromStream recovers the same comment
                // length. Convert.ToByte throws OverflowException if the total exceeds 255.
                header.len1 = Convert.ToByte(header.bufferedSize() + this.bufferedSize());
                return;
            }
        }

        /// <summary>
        /// The mark ID.
        /// </summary>
        /// <example>The following shows how to create sample records and display their mark IDs.
        /// <code source="Programmers_guide_samples/obs.cs" lang="cs" region="Check_readwrite" />        
        /// </example>
        public ushort markID
        {
            get
            {
                return markID_field;
            }
            set
            {
                markID_field = value;
            }
        }

        /// <summary>
        /// The port of the observation.
        /// </summary>
        /// <remarks>
        /// <para> Set this value to zero if you do not know (or do not want to
        /// know) the port.</para>
        /// </remarks>
        /// <example>The following shows how to create sample records and display their port.
        /// <code source="Programmers_guide_samples/obs.cs" lang="cs" region="Obs_readwrite" />
        /// </example>
        public byte port
        {
            get
            {
                return port_field;
            }
            set
            {
                port_field = value;
            }
        }
    }
}
