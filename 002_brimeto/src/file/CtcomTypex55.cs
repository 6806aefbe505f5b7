/*
 * Holds the two leading bytes shared by a family of records: a sub-type at data[0] and a prn at
 * data[1]. unpackData reads them and returns 2, the offset where a derived class continues
 * reading. packData writes them back to the same positions.
 */
namespace brimeto.@file
{
public abstract class CtcomTypex55 : CtcomRecord
{


	/// <summary>
	/// Shared with derived classes for looking up localized text, such as the message
	/// CtcomTypex55_0.packData throws.
	/// </summary>
	public static System.Resources.ResourceManager m_LocRM = new System.Resources.ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", typeof(CtcomTypex55).Assembly);

	private byte m_subType;

	private byte m_prn;

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal override uint unpackData()
	{

			// data needs at least two bytes here, since both indexes are read with no length
			// check.
			m_subType = base.data[0];
			m_prn = base.data[1];
			// The return value counts the bytes consumed; derived overrides start reading from it
			// and add their own field sizes.
			return 2u;

	}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal override uint packData()
	{

			// Writes the same two bytes in the same order unpackData reads them, keeping the two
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
