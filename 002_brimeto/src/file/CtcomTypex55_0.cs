/*
 * Decodes a record whose payload, after the sub-type and prn read by the base class, is a run of
 * per-satellite flag words. unpackData starts at the offset the base returns (2) and walks a
 * running offset num through thirteen fixed fields, reaching offset 50. Only when header.length
 * exceeds 50 does it also read an optional wide section of seven 3-byte fields and one 6-byte
 * field. The public properties expose the decoded values, and packData always throws, so this
 * class only reads records.
 */
using System;

namespace brimeto.@file
{
public class CtcomTypex55_0 : CtcomTypex55
{

	/// <summary>
	/// Fields without a W suffix come from the fixed part of the payload; the W fields come from
	/// the optional wide section and are zero when it is absent.
	/// </summary>
	private uint m_flagsAlmanac;

	private uint m_flagsAlmanacW;

	private uint m_flagsDisabled;

	private uint m_flagsDisabledW;

	private uint m_flagsEphemeris;

	private uint m_flagsEphemerisW;

	private uint m_flagsL2C;

	private uint m_flagsL5;

	private uint m_flagsPCodeOnL1;

	private ushort m_flagsSBAS1;

	private ushort m_flagsSBAS2;

	private uint m_flagsTrackingL1;

	private uint m_flagsTrackingL1CW;

	private uint m_flagsTrackingL1PW;

	private uint m_flagsTrackingL2;

	private uint m_flagsTrackingL2W;

	private uint m_flagsUnhealthy;

	private uint m_flagsUnhealthyW;

	private uint m_flagsYCode;

	/// <summary>
	/// Set to true only by an unpack that finds the wide section, and reset on every unpack.
	/// </summary>
	private bool m_hasWideFlags;

	/// <summary>
	/// Holds the 4-byte slot at offset 34; it is read so that the fields after it land on their
	/// correct offsets.
	/// </summary>
	private uint m_reserved;

	/// <summary>
	/// Read from the 6-byte field at offset 71 when the wide section is present.
	/// </summary>
	private ulong m_svGenerationW;

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal override uint unpackData()
	{
		// num starts at the base class's return value of 2, and every read uses this running
		// offset, so the order of these reads is the order of the fields in the payload.
		uint num = base.unpackData();
		m_flagsEphemeris = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsAlmanac = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsDisabled = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsUnhealthy = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsTrackingL1 = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsTrackingL2 = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsYCode = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsPCodeOnL1 = u4tounsignedlong(data, num);
		num += 4u;
		m_reserved = u4tounsignedlong(data, num);
		num += 4u;
		// The two SBAS words are 2 bytes each, at offsets 38 and 40, unlike the 4-byte words
		// around them.
		m_flagsSBAS1 = u2tounsignedint(data, num);
		num += 2u;
		m_flagsSBAS2 = u2tounsignedint(data, num);
		num += 2u;
		m_flagsL2C = u4tounsignedlong(data, num);
		num += 4u;
		m_flagsL5 = u4tounsignedlong(data, num);
		num += 4u;
		// 50 is the offset reached after the fixed fields, so any header.length above 50 takes
		// this branch. The branch consumes 27 more bytes and returns 77 (50 + 7×3 + 6), so data
		// must then hold at least 77 bytes.
		if (header.length > 50)
		{
			m_hasWideFlags = true;
			// Each wide field is 3 bytes stored in a 32-bit field; the seven of them span offsets
			// 50 to 70.
			m_flagsEphemerisW = u3tounsignedlong(data, num);
			num += 3u;
			m_flagsAlmanacW = u3tounsignedlong(data, num);
			num += 3u;
			m_flagsDisabledW = u3tounsignedlong(data, num);
			num += 3u;
			m_flagsUnhealthyW = u3tounsignedlong(data, num);
			num += 3u;
			m_flagsTrackingL1CW = u3tounsignedlong(data, num);
			num += 3u;
			m_flagsTrackingL2W = u3tounsignedlong(data, num);
			num += 3u;
			m_flagsTrackingL1PW = u3tounsignedlong(data, num);
			num += 3u;
			m_svGenerationW = u6tounsigned64(data, num);
			return num + 6u;
		}
		// With no wide section, every W field is cleared. An object unpacked again from a shorter
		// record then keeps no values from an earlier, longer one, and the method returns 50.
		m_hasWideFlags = false;
		m_flagsEphemerisW = 0u;
		m_flagsAlmanacW = 0u;
		m_flagsDisabledW = 0u;
		m_flagsUnhealthyW = 0u;
		m_flagsTrackingL1CW = 0u;
		m_flagsTrackingL2W = 0u;
		m_flagsTrackingL1PW = 0u;
		m_svGenerationW = 0uL;
		return num;
	}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal override uint packData()
	{
		// Packing is not supported: the setters can change values, but this class never writes
		// them back to bytes. The message comes through the resource manager shared from the base
		// class.
		throw new InvalidOperationException(m_LocRM.GetString(DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14776)));
	}

	/// <summary>
	/// Fixed-part word read from offset 6.
	/// </summary>
	public uint flagsAlmanac
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsAlmanac;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsAlmanac = value;
		}
	}

	/// <summary>
	/// Zero unless the last unpack found the wide section; read from offset 53.
	/// </summary>
	public uint flagsAlmanacW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsAlmanacW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsAlmanacW = value;
		}
	}

	public uint flagsDisabled
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsDisabled;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsDisabled = value;
		}
	}

	public uint flagsDisabledW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsDisabledW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsDisabledW = value;
		}
	}

	/// <summary>
	/// Fixed-part word read from offset 2, the first after the base bytes.
	/// </summary>
	public uint flagsEphemeris
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsEphemeris;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsEphemeris = value;
		}
	}

	/// <summary>
	/// Zero unless the last unpack found the wide section; read from offset 50.
	/// </summary>
	public uint flagsEphemerisW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsEphemerisW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsEphemerisW = value;
		}
	}

	public uint flagsL2C
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsL2C;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsL2C = value;
		}
	}

	public uint flagsL5
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsL5;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsL5 = value;
		}
	}

	public uint flagsPCodeOnL1
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsPCodeOnL1;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsPCodeOnL1 = value;
		}
	}

	/// <summary>
	/// 16-bit word read from offset 38.
	/// </summary>
	public ushort flagsSBAS1
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsSBAS1;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsSBAS1 = value;
		}
	}

	/// <summary>
	/// 16-bit word read from offset 40.
	/// </summary>
	public ushort flagsSBAS2
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsSBAS2;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsSBAS2 = value;
		}
	}

	public uint flagsTrackingL1
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsTrackingL1;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsTrackingL1 = value;
		}
	}

	public uint flagsTrackingL1CW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsTrackingL1CW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsTrackingL1CW = value;
		}
	}

	public uint flagsTrackingL1PW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsTrackingL1PW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsTrackingL1PW = value;
		}
	}

	public uint flagsTrackingL2
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsTrackingL2;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsTrackingL2 = value;
		}
	}

	public uint flagsTrackingL2W
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsTrackingL2W;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsTrackingL2W = value;
		}
	}

	public uint flagsUnhealthy
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsUnhealthy;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsUnhealthy = value;
		}
	}

	public uint flagsUnhealthyW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsUnhealthyW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsUnhealthyW = value;
		}
	}

	/// <summary>
	/// Fixed-part word read from offset 26.
	/// </summary>
	public uint flagsYCode
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_flagsYCode;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_flagsYCode = value;
		}
	}

	/// <summary>
	/// Zero unless the last unpack found the wide section.
	/// </summary>
	public ulong svGenerationW
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_svGenerationW;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_svGenerationW = value;
		}
	}
}
}
