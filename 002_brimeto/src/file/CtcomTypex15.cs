using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace brimeto.file
{
	/// <summary>
	/// Try to type X type records(page46).
	/// </summary>
	public class CtcomTypex15 : CtcomRecord
	{
		#region variable declaration
		/// <summary>
		/// solution mode field
		/// </summary>
		private byte[] solutionMode;

		/// <summary>
		/// solution FOM field
		/// </summary>
		private byte[] solutionFom;

		/// <summary>
		/// eastings field
		/// </summary>
		private byte[] eastings;

		/// <summary>
		/// datum ID field
		/// </summary>
		private byte[] datumId;

		/// <summary>
		/// UTM zone number field
		/// </summary>
		private byte[] utmZone;
		#endregion

		#region methods to be override
		/// <summary>
		/// The method must be override in child class
		/// Read the binary data from storage device and save it in local.
		/// </summary>
		/// <returns>the number of the bytes in the object.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint unpackData()
		{
			#region variable declaration

			BinaryReader br = this.dataIn(0);
			#endregion

			// Fields are read in file order, not declaration order: the UTM zone comes before the
			// datum ID. Reordering these calls would shift every later field.
			this.solutionMode = br.ReadBytes(7);
			this.solutionFom = br.ReadBytes(4);
			this.eastings = br.ReadBytes(2);
			this.utmZone = br.ReadBytes(4);
			this.datumId = br.ReadBytes(3);

			// Always reports the full 20 bytes (7 + 4 + 2 + 4 + 3), even if the stream ended early
			// and ReadBytes returned fewer.
			return (uint)20;

		}/* end of this.unpackData() */


		/// <summary>
		/// The method must be override in child class
		/// Write the binary data from storage device and save it in local.
		/// </summary>
		/// <returns>the number of the bytes in the object.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override uint packData()
		{
			#region variable declaration
			// generate the resource manager
			ResourceManager resources = new ResourceManager(
				"THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl",
				Assembly.GetExecutingAssembly());

			// The text thrown below comes from this assembly's embedded resources, so the message
			// can be localized without a code change.
			string extraMessage = resources.GetString(THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl.strErrorMethodNotImplemented);
			#endregion

			// This record type is read-only. Writing always throws, so callers must not include it
			// in an output file.
			throw new InvalidOperationException(extraMessage);


		}/* end of this.packData() */



		#region overrides Object

		/// <summary>
		/// Return the text representation of the object
		/// </summary>
		/// <returns>string object</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return base.ToString();
		}

		#endregion
		#endregion

		#region private properties
		/// <summary>
		/// Gets or sets the solution mode field.
		/// </summary>
		private uint SolutionMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The raw bytes are turned into text first and then parsed as an unsigned number.
				// Text that is not a plain decimal value throws a FormatException or an
				// OverflowException here.
				return Convert.ToUInt32(this.convert(this.solutionMode));

			}/* end of get SolutionMode */
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The value is stored as decimal text in a 7-byte field. The setter must use the
				// same width that unpackData consumes, or the record layout breaks.
				this.solutionMode = this.convert(Convert.ToString(value), 7u);

			}/* end of set SolutionMode */
		}

		/// <summary>
		/// Gets or sets the solution FOM field.
		/// </summary>
		private uint SolutionFom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Convert.ToUInt32(this.convert(this.solutionFom));

			}/* end of get SolutionFom */
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Width 4 matches the 4 bytes read for this field.
				this.solutionFom = this.convert(Convert.ToString(value), 4u);

			}/* end of set SolutionFom */
		}

		/// <summary>
		/// Gets or sets the eastings field.
		/// </summary>
		private uint Eastings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Convert.ToUInt32(this.convert(this.eastings));

			}/* end of get Eastings */
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Width 2 leaves room for only two characters, so values above 99 cannot fit as
				// decimal text.
				this.eastings = this.convert(Convert.ToString(value), 2u);

			}/* end of set Eastings */
		}

		/// <summary>
		/// Gets or sets the datum ID field.
		/// </summary>
		private string DatumId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.convert(this.datumId);

			}/* end of get DatumId */
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The datum ID is kept as text and is never parsed. Its width of 3 matches the
				// bytes read.
				this.datumId = this.convert(value, 3u);

			}/* end of set DatumId */
		}

		/// <summary>
		/// Gets or sets the UTM zone number field.
		/// </summary>
		private int UtmZone
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This field is parsed as a signed value, unlike the others, so a leading minus
				// sign is accepted.
				return Convert.ToInt32(this.convert(this.utmZone));

			}/* end of get UtmZone */
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.utmZone = this.convert(Convert.ToString(value), 4u);

			}/* end of set UtmZone */
		}
		#endregion

	}

}
