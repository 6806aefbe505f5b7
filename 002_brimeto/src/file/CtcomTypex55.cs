namespace brimeto.@file
{
/// <summary>
/// Base for this record family. The first two payload bytes are always the sub-type and the PRN, so
/// derived decoders start reading at the offset returned here.
/// </summary>
public abstract class CtcomTypex55 : CtcomRecord
{


	public static System.Resources.ResourceManager m_LocRM;

	private byte m_subType;

	private byte m_prn;

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal override uint Decode()
	{

			// Returns 2 so subclasses continue right after the sub-type and PRN bytes.
			m_subType = base.data[0];
			m_prn = base.data[1];
			return 2u;

	}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal override uint Encode()
	{

			// Writes the same two bytes in the same order Decode reads them, keeping the two
			// symmetric.
			data[0] = m_subType;
			data[1] = m_prn;
			return 2u;

	}

	public byte prn
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_prn;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_prn = value;
		}
	}

	public byte subType
	{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return m_subType;
		}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			m_subType = value;
		}
	}
}
}
