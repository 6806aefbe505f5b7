using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace brimeto.gnss
{
	/// <summary>
	/// Represents a complex variable.
	/// </summary>
	[SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
	public struct complex
	{
		#region field

		/// <summary> The real field </summary>
		public double real;

		/// <summary> The imaginary field </summary>
		public double imaginary;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="complex"/> struct.
		/// </summary>
		/// <param name="real">The real parameter.</param>
		/// <param name="imaginary">The imaginary parameter.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public complex(double real, double imaginary)
		{
			this.real = real;

			this.imaginary = imaginary;
		}

		/// <summary>
		/// Adds the complex parameters.
		/// </summary>
		/// <param name="c1">The c1 parameter.</param>
		/// <param name="c2">The c2 parameter.</param>
		/// <returns>A complex result</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static complex operator +(complex c1, complex c2)
		{
			// Addition is component-wise. For example, (1 + 2i) + (3 − 1i) gives 4 + 1i. As a
			// struct, both operands are copies, and a default instance is 0 + 0i.
			return new complex(c1.real + c2.real, c1.imaginary + c2.imaginary);
		}

		#region overrides Object

		/// <summary>
		///  Return a string representation of <see cref="complex"/> which contains
		/// <see cref="real"/> and <see cref="imaginary"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this <see cref="complex"/>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// The format text comes from a resource. The real part is passed as argument 0 and the
			// imaginary part as argument 1, so the resource's placeholders must keep that order.
			return string.Format(c1sPLrd6fP05DJGz1zm.pexzsYEYf3zcIL03Rlo, this.real, this.imaginary);
		}
		#endregion

	}

}
