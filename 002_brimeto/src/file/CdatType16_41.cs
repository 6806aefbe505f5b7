/*
 * Represents a 16:41 record whose body is empty: it reports no size and neither reads nor writes
 * any bytes.
 */
using System.IO;

namespace brimeto.file
{
	//===============================================================================
	// I. Statement of Purpose:
    //-------------------------------------------------------------------------------
    /**
     * class CdatType16_41
	* Holds the data structures associated with CQDAT record 16:41
    */

	//===============================================================================
	//
	//                               DECLARATIONS
	//
	//===============================================================================
	public class CdatType16_41 : CdatRecord
	{
		/// <summary>
		/// Passes the type 16 and subcode 41 pair that the class comment names as 16:41 to the base
		/// record.
		/// </summary>
		public CdatType16_41() : base(datType.t16, (byte) 41)
		{
		}

		//===============================================================================
		//
		//                              IMPLEMENTATION
		//
		//===============================================================================

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        public override int bufferedSize()
		{
			// Zero, so in a header-plus-body sum like the one CdatType16_31 stores in header.len1,
			// this record adds nothing.
			return(0); 
		}
		/// <summary>
		/// Consumes no bytes, leaving the stream where the body would start.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        public override void readFromStream(BinaryReader inStream)
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        public override void writeToStream(BinaryWriter outStream)
		{
		}
	}
}
