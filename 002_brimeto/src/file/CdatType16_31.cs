/*
 * Maps a 16:31 record body onto three byte buffers, an 8-byte station ID, a 16-byte cogo code and
 * variable-length remarks, read and written in that order. The string properties turn these
 * buffers into text on get and truncate or zero-pad on set. Setting remarks also recomputes
 * header.len1 from the header and body sizes.
 */
using System.IO;
using System.Text;
using System;

namespace brimeto.file
{
	//===============================================================================
	// I. Statement of Purpose:
	//-------------------------------------------------------------------------------
	/**
	* class CdatType16_31
	* Holds the data structures associated with CQDAT record 16:31
    */

	//===============================================================================
	//
	//                               DECLARATIONS
	//
	//===============================================================================
	public class CdatType16_31 : CdatRecord
	{
		//===============================================================================
		//
		//                              INTERFACE
		//
		//===============================================================================

		public string cogoCode
		{
			//===============================================================================
			// Description:     Get retrieves the printable characters of the cogo code.
			// Returns          string
			//===============================================================================
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]            get{
				string str = "" ;
				int counter = 0 ;
				byte[] tempArray = {} ;
        
				tempArray = cogoCodeData ;
                 
				while( counter < tempArray.Length )
				{
					byte temp = tempArray[ counter ] ;
					// Only bytes 32 to 126 are kept, so zero padding and control bytes vanish;
					// bytes 65, 66, 0, 0 yield "AB".
					if( ( ( temp >= 32 ) && ( temp < 127 ) ) )
						str = str + Convert.ToChar( temp ) ;
					counter++ ;
				}
              
				return( str ) ;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]            set	{
				byte[] l_Name = Encoding.ASCII.GetBytes( (string) value ) ;
        
				int length ;
				// ASCII encoding gives one byte per character, so the string length also bounds
				// l_Name; a 20-character code keeps its first 16.
				if( ( Convert.ToString( value ).Length >= 16 ) )
					length = 16 ;
				else
					length = Convert.ToString( value ).Length ;
				// Clearing zero-pads a shorter value and erases a longer previous one; the array
				// is reused in place, so it must already be allocated, as readFromStream does.
				Array.Clear( cogoCodeData, 0, cogoCodeData.Length ) ;
        
				for( int counter = 0 ; counter < length ; counter++ )
					cogoCodeData[ counter ] = l_Name[ counter ] ;
			}
		}

		public string remarks
		{
			//===============================================================================
			// Description:     Get() retrieves the remarks from the file.
			// Returns          String
			//===============================================================================
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]            get
			{				
				string str = "";
				int counter=0;
				byte[] tempArray = remarksData ;
				while ( counter < tempArray.Length )
				{
					byte temp = tempArray[ counter ] ;
					if( ( ( temp >= 32 ) && (temp < 127 ) ) )
					str = str + Convert.ToChar( temp ) ;
					counter ++ ;
				}    
				return( str ) ;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]            set
			{
				Encoding enc = Encoding.ASCII;
				// Longer text is cut to its first 223 characters; exactly 224 is kept whole.
				if( value.Length > 224 )
					value = value.Remove( 223 ) ;
				 // Unlike the fixed fields, this replaces the array, so bufferedSize() changes
				 // with the text length.
				 remarksData = enc.GetBytes( value ) ;
				// Runs after remarksData is stored so the sum includes it; 10 remark characters
				// add 16+8+10 = 34 body bytes. Convert.ToByte throws OverflowException above 255.
				header.len1 = Convert.ToByte( header.bufferedSize() + bufferedSize() ) ;
			}
		}

		public string stationID
		{
		//===============================================================================
		// Description:    Get retrieves the station ID from the file.
		// Returns         string (ie the station ID)
		//===============================================================================
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]            get{
				string str = "" ;
				int counter = 0 ;
				byte[] data ;
				byte d = 0 ;
				data = stationIDData ;
				while( counter < data.Length )
				{
					d = data[ counter ] ;
					if( ( d >= 32 ) && ( d < 127 ) )
						str = str + Convert.ToChar( d ) ;
					counter ++ ;
				}
				return( str ) ;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]            set
			{
				byte[] l_Name = null ;
				l_Name = Encoding.ASCII.GetBytes( (string) value ) ;
				int length ;
				// Same truncate-and-pad rule as cogoCode, with 8 bytes: "STN12345X" stores
				// "STN12345".
				if( Convert.ToString( value ).Length >= 8 )
					length = 8 ;
				else
					length =Convert.ToString( value ).Length ;
				Array.Clear( stationIDData, 0, stationIDData.Length ) ;
         
         for( int counter = 0 ; counter < length ; counter++ )
					stationIDData[ counter ] = l_Name[ counter ] ;
			}
		}


		//===============================================================================
		//
		//                              IMPLEMENTATION
		//
		//===============================================================================

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        public override int bufferedSize()
		{
		        // Station ID and cogo code are fixed at 8 and 16 bytes. The remarks part counts
		        // every stored byte, as written by writeToStream.
		        return( 16+8+remarksData.Length );
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        public override void readFromStream( BinaryReader inStream)
		{
		        this.stationIDData = inStream.ReadBytes( 8 );
			this.cogoCodeData = inStream.ReadBytes( 16 );
			// Remarks take what the record length leaves after the header and the 24 fixed bytes;
			// a length of 60 with a 4-byte header reads 32.
			this.remarksData = inStream.ReadBytes( header.length() - (header.bufferedSize()+8+16) );
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        public override void writeToStream(BinaryWriter outStream)
		{
			// Arrays are written as stored, so bufferedSize() matches only while the fixed fields
			// hold 8 and 16 bytes.
			outStream.Write( stationIDData );
			outStream.Write( cogoCodeData );
			outStream.Write( remarksData );
		}

		/// <summary>
		/// Sized by the stream or by the remarks setter.
		/// </summary>
		byte[] remarksData;
		byte[] stationIDData;
		byte[] cogoCodeData;
    }
}
