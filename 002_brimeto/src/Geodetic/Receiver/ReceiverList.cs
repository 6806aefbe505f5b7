/*
 * Wraps a native receiver-information library. Each lookup calls the matching RxInfo.RxInfoNative
 * function, which fills an out value and returns an integer status, and turns any nonzero status
 * into an InvalidOperationException whose message comes from a numbered string lookup. The GetNext
 * methods pass a caller-owned nint by ref, so whatever the native call writes back into it is in
 * the caller's variable for the next call. ValueTable wraps the ExtendedObsParms result and reads
 * its Values array as rows of ten.
 */
using System;
using System.Runtime.CompilerServices;
namespace Brimeto.Geodetic.Receiver
{
internal partial class ReceiverList
{
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverList()
{
// InitializeRuntime runs before the per-instance call on every construction, and ValueTable's
// constructor follows the same order.
InitializeRuntime();
n7xnartQaa1LyEXjY9Gp(this);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverEntry GetReceiverEntryByName(string name)
{
ReceiverEntry result;
// Zero is the only success status; for any other status the out result is dropped and nothing is
// returned.
int num = RxInfo.RxInfoNative.GetReceiverEntryByName(name, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42684));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverEntry GetNextReceiverEntry(ref nint buffer, bool option)
{
ReceiverEntry result;
// The native call gets buffer by ref, so any value it writes is seen by the caller, who passes the
// same variable back for the next entry; option is forwarded unchanged.
int num = RxInfo.RxInfoNative.GetNextReceiverEntry(ref buffer, out result, option);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42748));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverEntry GetNextTNLReceiverEntry(ref nint buffer, bool option)
{
ReceiverEntry result;
// This uses the same pattern as GetNextReceiverEntry but calls a separate native function, so the
// caller's buffer for this walk should not be mixed with the one for the other.
int num = RxInfo.RxInfoNative.GetNextTNLReceiverEntry(ref buffer, out result, option);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42810));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public AliasEntry GetNextAliasEntry(short code, ref nint buffer)
{
AliasEntry result;
// code and the caller's buffer go to the native call together, and the buffer update reaches the
// caller as in the receiver walk.
int num = RxInfo.RxInfoNative.GetNextAliasEntry(code, ref buffer, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42878));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverEntry GetReceiverEntryById(short code)
{
ReceiverEntry result;
int num = RxInfo.RxInfoNative.GetReceiverEntryById(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42934));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverEntry GetReceiverEntryByNameOrAlias(string text)
{
ReceiverEntry result;
int num = RxInfo.RxInfoNative.GetReceiverEntryByNameOrAlias(text, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42996));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiverEntry GetReceiverEntryByOldTNLId(short code, bool option)
{
ReceiverEntry result;
// Here the native signature takes option before the out result, unlike the GetNext calls, where
// option comes last.
int num = RxInfo.RxInfoNative.GetReceiverEntryByOldTNLId(code, option, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42996));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public Manufacturer GetNextManufacturerEntry(ref nint buffer)
{
Manufacturer result;
// The manufacturer walk takes no option flag; only the buffer is carried between calls.
int num = RxInfo.RxInfoNative.GetNextManufacturerEntry(ref buffer, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43076));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public Manufacturer GetManufacturerEntryByName(string name)
{
Manufacturer result;
int num = RxInfo.RxInfoNative.GetManufacturerEntryByName(name, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43146));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public Manufacturer GetManufacturerEntryById(short code)
{
Manufacturer result;
int num = RxInfo.RxInfoNative.GetManufacturerEntryById(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43220));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public BlueBook GetBlueBookEntryById(short code)
{
BlueBook result;
int num = RxInfo.RxInfoNative.GetBlueBookEntryById(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43290));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ValueTable GetExtendedObsParms(short code)
{
ExtendedObsParms result;
// The native struct is wrapped in a ValueTable instead of being returned directly, which gives
// callers row and column reads over it.
int num = RxInfo.RxInfoNative.GetExtendedObsParms(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43352));
}
return new ValueTable(result);
}
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void InitializeRuntime()
{
xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
}
public partial class ValueTable
{
/// <summary>
/// This is set once in the constructor and is readonly, so every read goes through the same wrapped
/// value.
/// </summary>
private readonly ExtendedObsParms _table;
[MethodImpl(MethodImplOptions.NoInlining)]
public ValueTable(ExtendedObsParms table)
{
InitializeRuntime();
mrU79ktQJRAlMsocahgT(this);
_table = table;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public double GetValue(int row, int column)
{
// Maps a zero-based row and column to a flat index in rows of ten values, so row 1, column 2
// gives index 12.
int index = row * 10 + column;
// Only the array's own bounds are checked, so a column of ten or more spills into the next row:
// row 0, column 12 reads the same slot as row 1, column 2, and an index past the end throws
// IndexOutOfRangeException.
return _table.Values[index];
}
public double[] Values
{
[MethodImpl(MethodImplOptions.NoInlining)]
get
{
// This exposes the whole flat array that GetValue indexes into, in the same rows-of-ten layout.
return _table.Values;
}
}
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void InitializeRuntime()
{
xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
}
}
}
}
