using System;
using System.Runtime.CompilerServices;
namespace DradeRen.Lib
{
internal partial class NativeLibraryWrapper
{
[MethodImpl(MethodImplOptions.NoInlining)]
public NativeLibraryWrapper()
{
InitializeRuntime();
n7xnartQaa1LyEXjY9Gp(this);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B CreateFromName(string name)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.IjuUSCqhAy(name, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42684));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B CreateFromBuffer(ref nint buffer, bool option)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.KcvUso9BQn(ref buffer, out result, option);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42748));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B ReadFromBuffer(ref nint buffer, bool option)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.SFQUAgNa94(ref buffer, out result, option);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42810));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.FSY89Cdapl6XwH9hh9l GetRecordByCode(short code, ref nint buffer)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.FSY89Cdapl6XwH9hh9l result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.AroUnweKqy(code, ref buffer, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42878));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B CreateFromCode(short code)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.dRNULKaj7N(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42934));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B CreateFromText(string text)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.oPBUhIfXol(text, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42996));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B CreateFromCodeWithOption(short code, bool option)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.YHosGEdTMsyfHXmAp9B result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.Je3Uu9nTlY(code, option, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(42996));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.sATcVvd010X86M1Ucoi ReadItemFromBuffer(ref nint buffer)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.sATcVvd010X86M1Ucoi result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.ysxUJPN8k0(ref buffer, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43076));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.sATcVvd010X86M1Ucoi GetItemByName(string name)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.sATcVvd010X86M1Ucoi result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.ROJUVN6uJS(name, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43146));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.sATcVvd010X86M1Ucoi GetItemByCode(short code)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.sATcVvd010X86M1Ucoi result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.TWWUyre1ff(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43220));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.iH5fgCdNdIfuH8EWoQP GetEntryByCode(short code)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.iH5fgCdNdIfuH8EWoQP result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.qaAUwdqJb6(code, out result);
if (num != 0)
{
throw new InvalidOperationException(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(43290));
}
return result;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public ValueTable GetTableByCode(short code)
{
ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.UcTs8Udk1BbNrJANutR result;
int num = ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.lJwUkpq7TT(code, out result);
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
private readonly ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.UcTs8Udk1BbNrJANutR _table;
[MethodImpl(MethodImplOptions.NoInlining)]
public ValueTable(ymKgowd3qhStpDZGepo.PWNoqxdbtBbvVRMNHxV.UcTs8Udk1BbNrJANutR table)
{
InitializeRuntime();
mrU79ktQJRAlMsocahgT(this);
_table = table;
}
[MethodImpl(MethodImplOptions.NoInlining)]
public double GetValue(int row, int column)
{
// Maps a zero-based row and column to a flat index as (row + 1) * (column + 1) - 1, so row 1,
// column 2 gives 2 * 3 - 1 = 5. This is a product, not row * width + column: row 0, column 1 and
// row 1, column 0 both give index 1, so different cells can share an index.
int index = (row + 1) * (column + 1) - 1;
// The index is not checked here; an index past the end of the array surfaces as
// IndexOutOfRangeException.
return _table.a()[index];
}
[MethodImpl(MethodImplOptions.NoInlining)]
public double[] Values()
{
// Returns whatever array the table hands out, so callers should not assume they hold a private
// copy.
return _table.a();
}
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void InitializeRuntime()
{
xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
}
}
}
}
