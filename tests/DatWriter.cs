using System.IO;
using brimeto.file;

namespace tests
{
    /// <summary>Writes .dat records for the conversion tests.</summary>
    internal static class DatWriter
    {
        /// <summary>Writes one record: header with the length of the record, then the body.</summary>
        internal static void write(BinaryWriter w, CdatRecord record, datType type, byte subType)
        {
            MemoryStream body = new MemoryStream();
            record.writeToStream(new BinaryWriter(body));
            write(w, body.ToArray(), type, subType);
        }

        internal static void write(BinaryWriter w, byte[] body, datType type, byte subType)
        {
            // the length counts the four header bytes too
            int length = body.Length + 4;
            CdatHeader header = new CdatHeader(type, subType);
            header.len1 = (byte)(length & 0xff);
            if (type == datType.t17 || type == datType.t27)
                header.len2 = (byte)(length >> 8);
            header.writeToStream(w);
            w.Write(body);
        }
    }
}
