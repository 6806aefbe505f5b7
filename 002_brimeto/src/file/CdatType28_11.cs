/*
 * Holds one fixed-layout binary record, tagged with type 28 and subtype 0x0B, as private fields
 * and moves it to and from binary streams. readFromStream fills every field from a BinaryReader in
 * one fixed order, and writeToStream emits the same fields in the same order, so a record written
 * by one reads back through the other. bufferedSize reports the 177 bytes that sequence occupies.
 * The public properties are plain get/set pass-throughs with no checks or conversions, so the
 * field types, both stream sequences and the size constant must change together.
 */
using System.IO;
using System.Collections.Generic;

namespace brimeto.file {
/// <summary>
/// Overrides the size, read and write hooks of CdatRecord. The constructor body is empty, so every
/// field starts at zero until readFromStream or a setter assigns it.
/// </summary>
public class CdatType28_11 : CdatRecord
{
    //********************************************
    //    List all of the data elements
    //********************************************

    private double _af0;

    /// <summary>
    /// _af0, _af1 and _af2 are declared in that order but travel on the stream reversed: af2, then
    /// af1, then af0.
    /// </summary>
    private double _af1;

    private double _af2;

    private double _cic;

    private double _cis;

    private double _crc;

    private double _crs;

    private double _cuc;

    private double _cus;

    private double _deltan;

    private double _eccent;

    /// <summary>
    /// The only signed 32-bit field, and the last 4 bytes of the record.
    /// </summary>
    private int _flags;

    private double _idot;

    /// <summary>
    /// Two bytes on the stream, unlike the one-byte _iode that follows _reserved.
    /// </summary>
    private ushort _iodc;

    private byte _iode;

    private double _isub0;

    private double _msub0;

    private double _omega;

    private double _omegadot;

    private double _omegasub0;

    /// <summary>
    /// Read into this field and written back from it unchanged, so whatever byte arrived at offset
    /// 7 survives a round trip.
    /// </summary>
    private byte _reserved;

    private byte _satelliteID;

    private byte _source;

    private double _sqrta;

    private byte _subType;

    private double _tgd1;

    /// <summary>
    /// _toc, _toe and _tow are unsigned 32-bit values, 4 bytes each on the stream, so they range
    /// from 0 to 4294967295.
    /// </summary>
    private uint _toc;

    private uint _toe;

    private uint _tow;

    /// <summary>
    /// Unsigned 16-bit, range 0 to 65535, stored at byte offset 3 right after the three leading
    /// single bytes.
    /// </summary>
    private ushort _week;

    /// <summary>
    /// Construct this CDAT data type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public CdatType28_11() : base((datType)28, 0x0B) {
      }

    /// <summary>
    /// Get the size in bytes of this CDAT data type when buffered.
    /// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override int bufferedSize() {
        // Derived from the stream sequence: five single bytes (subType, satelliteID, source,
        // reserved, iode) make 5, two ushorts add 4, three uints add 12, giving 21. Then 19
        // doubles add 152, giving 173, and one int adds 4, giving 177. Adding, removing or
        // retyping any field in the read/write methods requires updating this constant.
        return 177;
      }

    /// <summary>
    /// Read in this CDAT packet from a supplied BinaryReader
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void readFromStream(BinaryReader inStream) {
        // Reads in wire order, not the declaration order of the fields, and BinaryReader decodes
        // multi-byte values little-endian. If the stream ends early, EndOfStreamException is
        // thrown; fields already read keep their new values and later ones keep their old ones.
        this._subType = inStream.ReadByte();
        this._satelliteID = inStream.ReadByte();
        this._source = inStream.ReadByte();
        // Offset 3 holds week and offset 5 holds iodc, two bytes each.
        this._week = inStream.ReadUInt16();
        this._iodc = inStream.ReadUInt16();
        // Offsets 7 and 8: reserved, then iode, one byte each.
        this._reserved = inStream.ReadByte();
        this._iode = inStream.ReadByte();
        // Offsets 9, 13 and 17: the three 4-byte unsigned values tow, toc and toe.
        this._tow = inStream.ReadUInt32();
        this._toc = inStream.ReadUInt32();
        this._toe = inStream.ReadUInt32();
        // The 19 doubles run from offset 21 up to 173, each 8 bytes. For example, tgd1 sits at 21,
        // af0 at 45 and eccent at 85.
        this._tgd1 = inStream.ReadDouble();
        this._af2 = inStream.ReadDouble();
        this._af1 = inStream.ReadDouble();
        this._af0 = inStream.ReadDouble();
        this._crs = inStream.ReadDouble();
        this._deltan = inStream.ReadDouble();
        this._msub0 = inStream.ReadDouble();
        this._cuc = inStream.ReadDouble();
        this._eccent = inStream.ReadDouble();
        this._cus = inStream.ReadDouble();
        this._sqrta = inStream.ReadDouble();
        // cic sits at offset 109 and is followed by omegasub0 at 117, so this block does not
        // alternate the c-terms consistently. The order must be copied exactly, not inferred from
        // a pattern.
        this._cic = inStream.ReadDouble();
        this._omegasub0 = inStream.ReadDouble();
        this._cis = inStream.ReadDouble();
        this._isub0 = inStream.ReadDouble();
        this._crc = inStream.ReadDouble();
        this._omega = inStream.ReadDouble();
        this._omegadot = inStream.ReadDouble();
        // idot is the last double, at offset 165, ending at 173.
        this._idot = inStream.ReadDouble();
        // Offset 173, the final 4 bytes, completing the 177-byte total.
        this._flags = inStream.ReadInt32();
      }

    /// <summary>
    /// Write out this CDAT packet to a supplied BinaryWriter
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void writeToStream(BinaryWriter outStream) {
        // Mirrors readFromStream step for step. The BinaryWriter.Write overload is chosen by each
        // field's declared type, so the byte count comes from the type: byte 1, ushort 2, uint or
        // int 4, double 8. Retyping a field here silently changes the record length and shifts
        // every later offset.
        outStream.Write (this._subType);
        outStream.Write (this._satelliteID);
        outStream.Write (this._source);
        // Swapping any two writes here without swapping the matching reads makes every round trip
        // land values in the wrong fields.
        outStream.Write (this._week);
        outStream.Write (this._iodc);
        outStream.Write (this._reserved);
        outStream.Write (this._iode);
        outStream.Write (this._tow);
        outStream.Write (this._toc);
        outStream.Write (this._toe);
        // Writes the doubles in the same nonalphabetical order read at offsets 21 through 165; af2
        // precedes af1 and af0 just as in readFromStream.
        outStream.Write (this._tgd1);
        outStream.Write (this._af2);
        outStream.Write (this._af1);
        outStream.Write (this._af0);
        outStream.Write (this._crs);
        outStream.Write (this._deltan);
        outStream.Write (this._msub0);
        outStream.Write (this._cuc);
        outStream.Write (this._eccent);
        outStream.Write (this._cus);
        outStream.Write (this._sqrta);
        outStream.Write (this._cic);
        outStream.Write (this._omegasub0);
        outStream.Write (this._cis);
        outStream.Write (this._isub0);
        outStream.Write (this._crc);
        outStream.Write (this._omega);
        outStream.Write (this._omegadot);
        outStream.Write (this._idot);
        // This method does not flush or close the writer; flushing is left to the caller.
        outStream.Write (this._flags);
      }

    /// <summary>
    /// Each property below reads or assigns its backing field directly. Setters accept any value of
    /// the field's type without range checks, and writeToStream emits that value verbatim.
    /// NoInlining keeps each accessor as a real method call rather than letting the JIT inline it.
    /// </summary>
    public double af0 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._af0; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._af0 = value; }}

    public double af1 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._af1; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._af1 = value; }}

    public double af2 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._af2; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._af2 = value; }}

    public double cic {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._cic; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._cic = value; }}

    public double cis {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._cis; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._cis = value; }}

    public double crc {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._crc; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._crc = value; }}

    public double crs {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._crs; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._crs = value; }}

    public double cuc {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._cuc; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._cuc = value; }}

    public double cus {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._cus; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._cus = value; }}

    public double deltan {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._deltan; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._deltan = value; }}

    public double eccent {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._eccent; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._eccent = value; }}

    /// <summary>
    /// Signed, so a stream value whose top bit is set reads back as a negative number.
    /// </summary>
    public int flags {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._flags; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._flags = value; }}

    public double idot {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._idot; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._idot = value; }}

    /// <summary>
    /// A ushort, so values range from 0 to 65535 and occupy 2 bytes at offset 5.
    /// </summary>
    public ushort iodc {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._iodc; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._iodc = value; }}

    /// <summary>
    /// A single byte, range 0 to 255, stored at offset 8.
    /// </summary>
    public byte iode {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._iode; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._iode = value; }}

    public double isub0 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._isub0; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._isub0 = value; }}

    public double msub0 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._msub0; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._msub0 = value; }}

    public double omega {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._omega; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._omega = value; }}

    public double omegadot {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._omegadot; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._omegadot = value; }}

    public double omegasub0 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._omegasub0; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._omegasub0 = value; }}

    /// <summary>
    /// Settable like any other field; the value given is written at offset 7 by writeToStream.
    /// </summary>
    public byte reserved {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._reserved; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._reserved = value; }}

    /// <summary>
    /// One byte at offset 1, range 0 to 255.
    /// </summary>
    public byte satelliteID {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._satelliteID; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._satelliteID = value; }}

    /// <summary>
    /// One byte at offset 2, range 0 to 255.
    /// </summary>
    public byte source {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._source; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._source = value; }}

    /// <summary>
    /// Eight bytes at offset 101, held exactly as read, with no square or other conversion applied
    /// here.
    /// </summary>
    public double sqrta {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._sqrta; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._sqrta = value; }}

    /// <summary>
    /// Stored apart from the 0x0B passed to the base constructor. readFromStream sets it from the
    /// stream's first byte and writeToStream emits it first.
    /// </summary>
    public byte subType {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._subType; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._subType = value; }}

    public double tgd1 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._tgd1; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._tgd1 = value; }}

    /// <summary>
    /// Unsigned 32-bit, 4 bytes at offset 13; any uint is accepted by the setter.
    /// </summary>
    public uint toc {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._toc; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._toc = value; }}

    /// <summary>
    /// Unsigned 32-bit, 4 bytes at offset 17.
    /// </summary>
    public uint toe {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._toe; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._toe = value; }}

    /// <summary>
    /// Unsigned 32-bit, 4 bytes at offset 9, ahead of toc and toe on the stream.
    /// </summary>
    public uint tow {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._tow; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._tow = value; }}

    /// <summary>
    /// Unsigned 16-bit at offset 3. A value above 65535 cannot be stored, since the setter takes a
    /// ushort.
    /// </summary>
    public ushort week {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
get { return this._week; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
set { this._week = value; }}
}

}
