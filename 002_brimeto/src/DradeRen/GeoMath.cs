/*
 * Vector and Earth-geometry helpers over 3-element double arrays passed as object. They cover dot
 * and cross products, normalization, conversion between geodetic latitude/longitude/height and
 * Earth-centred x, y, z on an ellipsoid with semi-major axis 6378137 m, chord distance, surface
 * distance and azimuth between points, and attitude angles from a forward axis and an
 * acceleration. ComputeAttitude, SurfaceDistance and DistanceAndAzimuth are built from UnitVector,
 * Normalize, Dot and CrossProduct. Length checks throw InvalidOperationException, with the message
 * fetched by key through the shared static ResourceManager. Angles are in radians.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace DradeRen
{
	internal partial class GeoMath
	{
		/// <summary>
		/// Shared by every error path in the class; set once by the static constructor and passed
		/// to GetResourceString to fetch exception messages.
		/// </summary>
		public static object MessageResources;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GeoMath()
		{
			OJU7mKsM4wjgUOvJiOe(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static GeoMath()
		{
			// Only creates the manager; strings are read later, when an exception message is
			// built.
			MessageResources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceString(object manager, object name)
		{
			// ResourceManager.GetString returns null when no resource has that name.
			return ((ResourceManager)manager).GetString((string)name);
		}

		/// <summary>
		/// Derives pitch, heading and roll from a forward axis and a measured acceleration, both
		/// 3-element vectors in the frame of UnitVector(latitude, longitude). Each stage needs a
		/// successful Normalize. On the first failure it returns with the angles found so far and
		/// the rest left at 0. For example, at a pole the polar axis is parallel to up, east cannot
		/// be formed, and only pitch is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ComputeAttitude(double latitude, double longitude, object forwardAxis, object acceleration, out double pitch, out double roll, out double heading)
		{
			double[] residual = new double[3];
			double[] cross;
			double[] forward = new double[3];
			double[] residualUnit = new double[3];
			double[] up = new double[3];
			double[] east = new double[3];
			double[] side = new double[3];
			double[] polarAxis = new double[3];
			double value = 0.0;
			pitch = 0.0;
			roll = 0.0;
			heading = 0.0;
			polarAxis[0] = 0.0;
			polarAxis[1] = 0.0;
			polarAxis[2] = 1.0;
			UnitVector(latitude, longitude, ref up);
			if (!Normalize(forwardAxis, ref forward, ref value))
			{
				return;
			}
			// Pitch is asin(forward·up), written as atan2(s, sqrt(1 − s²)). When forward lies
			// exactly along or against up, the root's argument is not positive, so ±π/2 is set
			// directly.
			value = Dot(forward, up);
			double cosSquared = 1.0 - value * value;
			if (cosSquared > 0.0)
			{
				pitch = Math.Atan2(value, Math.Sqrt(cosSquared));
			}
			else if (value > 0.0)
			{
				pitch = 1.5707963267948966;
			}
			else
			{
				pitch = -1.5707963267948966;
			}
			// The polar axis crossed with the local vertical gives a horizontal east-pointing
			// vector.
			CrossProduct(polarAxis, up, out cross);
			if (!Normalize(cross, ref east, ref value))
			{
				return;
			}
			// side is perpendicular to both forward and up, so it lies in the horizontal plane.
			CrossProduct(forward, up, out cross);
			if (!Normalize(cross, ref side, ref value))
			{
				return;
			}
			// Heading is the signed angle from east to side, measured about up. Example at
			// latitude 0, longitude 0: up is (1,0,0) and east is (0,1,0). Forward (0,1,0) gives
			// side (0,0,−1), side·east = 0 and up·(side×east) = 1, so heading = π/2.
			CrossProduct(side, east, out cross);
			value = Dot(up, cross);
			double headingCosine = Dot(side, east);
			heading = Math.Atan2(value, headingCosine);
			// Because forward·up equals sin(pitch), alongForward is forward·(acceleration −
			// 9.7803327·up). That share along forward is removed, 9.7803327·up is added, and roll
			// is read from the direction of what remains.
			double alongForward = Dot(forward, acceleration) - 9.7803327 * Math.Sin(pitch);
			for (int index = 0; index < 3; index++)
			{
				residual[index] = ((double[])acceleration)[index] - alongForward * forward[index] + 9.7803327 * up[index];
			}
			if (!Normalize(residual, ref residualUnit, ref value))
			{
				return;
			}
			value = Dot(side, residualUnit);
			// Roll is asin of the residual direction's component along side, again written via
			// atan2.
			roll = Math.Atan2(value, Math.Sqrt(1.0 - value * value));
			if (roll > 3.141592653589793)
			{
				roll -= 6.283185307179586;
			}
		}

		/// <summary>
		/// NaN fails both comparisons and is returned unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Clamp(double value, double minimum, double maximum)
		{
			if (value < minimum)
			{
				return minimum;
			}
			if (value > maximum)
			{
				return maximum;
			}
			return value;
		}

		/// <summary>
		/// Right-handed cross product. Both arguments must have length 3, otherwise
		/// InvalidOperationException is thrown before any arithmetic.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double[] CrossProduct(object first, object second)
		{
			double[] result = new double[3];
			if (((Array)first).Length != 3 || ((Array)second).Length != 3)
			{
				throw new InvalidOperationException((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14356)));
			}
			result[0] = ((double[])first)[1] * ((double[])second)[2] - ((double[])first)[2] * ((double[])second)[1];
			result[1] = ((double[])first)[2] * ((double[])second)[0] - ((double[])first)[0] * ((double[])second)[2];
			result[2] = ((double[])first)[0] * ((double[])second)[1] - ((double[])first)[1] * ((double[])second)[0];
			return result;
		}

		/// <summary>
		/// Same product as the returning overload, delivered through a newly allocated out array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CrossProduct(object first, object second, out double[] result)
		{
			if (((Array)first).Length != 3 || ((Array)second).Length != 3)
			{
				throw new InvalidOperationException((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14356)));
			}
			result = new double[((Array)first).Length];
			result[0] = ((double[])first)[1] * ((double[])second)[2] - ((double[])first)[2] * ((double[])second)[1];
			result[1] = ((double[])first)[2] * ((double[])second)[0] - ((double[])first)[0] * ((double[])second)[2];
			result[2] = ((double[])first)[0] * ((double[])second)[1] - ((double[])first)[1] * ((double[])second)[0];
		}

		/// <summary>
		/// Accepts any length, unlike CrossProduct, but the arrays must be non-empty and of equal
		/// length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Dot(object first, object second)
		{
			double sum = 0.0;
			int length = ((Array)first).Length;
			int otherLength = ((Array)second).Length;
			if (length <= 0 || length != otherLength)
			{
				throw new InvalidOperationException((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14356)));
			}
			for (int index = 0; index < length; index++)
			{
				sum += ((double[])first)[index] * ((double[])second)[index];
			}
			return sum;
		}

		/// <summary>
		/// Inverts GeodeticToEcef. Longitude comes from atan2(y, x), latitude is refined by
		/// iteration starting from the geocentric latitude, and height is taken from the converged
		/// latitude. Example: (6378137, 0, 0) gives longitude 0, geocentric latitude 0 and a first
		/// step of 0, so the loop ends at once with height 6378137/cos 0 − N = 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EcefToGeodetic(object ecef, out double latitude, out double longitude, out double height)
		{
			double[] position = (double[])ecef;
			longitude = Math.Atan2(position[1], position[0]);
			if (longitude > 3.141592653589793)
			{
				longitude -= 6.283185307179586;
			}
			double planarSquared = position[0] * position[0] + position[1] * position[1];
			double planar;
			if (planarSquared > double.NegativeInfinity)
			{
				planar = Math.Sqrt(planarSquared);
			}
			else
			{
				planar = 0.0;
			}
			double radius = Math.Sqrt(planar * planar + position[2] * position[2]);
			double geocentricLatitude = Math.Atan2(position[2], planar);
			if (geocentricLatitude > 1.5707963267948966)
			{
				geocentricLatitude -= 6.283185307179586;
			}
			latitude = geocentricLatitude;
			double sinLatitude;
			double primeVertical;
			double step;
			do
			{
				sinLatitude = Math.Sin(latitude);
				// N is the prime-vertical radius, 6378137/sqrt(1 − e²·sin²φ) with e² =
				// 0.006694379990141317.
				primeVertical = 6378137.0 / Math.Sqrt(1.0 - 0.006694379990141317 * sinLatitude * sinLatitude);
				// The loop has no iteration cap; it stops only once a correction's magnitude is at
				// or below 1.567855942887398E-11.
				step = -Math.Sin(latitude - geocentricLatitude) + 0.006694379990141317 * primeVertical * sinLatitude * Math.Cos(latitude) / radius;
				latitude += step;
			}
			while (Math.Abs(step) > 1.567855942887398E-11);
			sinLatitude = Math.Sin(latitude);
			primeVertical = 6378137.0 / Math.Sqrt(1.0 - 0.006694379990141317 * sinLatitude * sinLatitude);
			// Above π/4 the height uses z/sinφ, otherwise planar/cosφ, so the divisor is always
			// the larger of sinφ and cosφ. 0.9933056200098587 equals 1 − e².
			if (Math.Abs(latitude) > 0.7853981633974483)
			{
				height = position[2] / sinLatitude - primeVertical * 0.9933056200098587;
			}
			else
			{
				height = planar / Math.Cos(latitude) - primeVertical;
			}
		}

		/// <summary>
		/// Gives the angle between the vectors as atan2(|second×first|, second·first), scaled by
		/// 6378137, which is the arc length on a sphere of that radius. Both vector lengths scale
		/// sine and cosine alike, so the inputs need not be unit vectors. Example: (1,0,0) and
		/// (0,1,0) give π/2, about 10,018,754 m.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double SurfaceDistance(object first, object second)
		{
			double[] axis = new double[3];
			double sine = 0.0;
			Normalize(CrossProduct(second, first), ref axis, ref sine);
			double cosine = Dot(second, first);
			return 6378137.0 * Math.Atan2(sine, cosine);
		}

		/// <summary>
		/// distance is the straight-line Euclidean distance between the two points. Identical
		/// points give distance 0 and azimuth 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DistanceAndAzimuth(object from, object to, out double distance, out double azimuth)
		{
			double sum = 0.0;
			for (int index = 0; index < 3; index++)
			{
				double difference = ((double[])to)[index] - ((double[])from)[index];
				sum += Square(difference);
			}
			if (!(sum > 0.0))
			{
				distance = 0.0;
				azimuth = 0.0;
				return;
			}
			distance = Math.Sqrt(sum);
			double[] target = new double[3];
			double[] north = new double[3];
			double[] pole = new double[3];
			pole[2] = 1.0;
			double length = 0.0;
			// The reference normal is pole×from. It vanishes when from lies on the z axis, and
			// azimuth is then ±3.1415926535898 by the sign of z.
			if (!Normalize(CrossProduct(pole, from), ref north, ref length))
			{
				if (((double[])from)[2] > 0.0)
				{
					azimuth = 3.1415926535898;
				}
				else
				{
					azimuth = -3.1415926535898;
				}
				return;
			}
			double targetLength = 0.0;
			// target is the normal of the plane through the origin, to and from. If to is parallel
			// to from, azimuth is 0.
			if (!Normalize(CrossProduct(to, from), ref target, ref targetLength))
			{
				azimuth = 0.0;
				return;
			}
			double[] up = new double[3];
			if (!Normalize(from, ref up, ref length))
			{
				throw new InvalidOperationException((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14420)));
			}
			// Azimuth is the angle from north to target measured about up, shifted into [0, 2π).
			// Example: from (1,0,0) and to (1,0,1) give north = target = (0,1,0), sine 0 and
			// cosine 1, so azimuth is 0.
			double[] normal = (double[])CrossProduct(target, north);
			double sine = Dot(up, normal);
			double cosine = Dot(target, north);
			azimuth = Math.Atan2(sine, cosine);
			if (azimuth < 0.0)
			{
				azimuth += 6.283185307179586;
			}
		}

		/// <summary>
		/// Computes the same sum with the same length checks as Dot; only the message key differs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double DotProduct(object first, object second)
		{
			if (((Array)first).Length <= 0 || ((Array)first).Length != ((Array)second).Length)
			{
				throw new InvalidOperationException((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14480)));
			}
			double sum = 0.0;
			for (int index = 0; index < ((Array)first).Length; index++)
			{
				sum += ((double[])first)[index] * ((double[])second)[index];
			}
			return sum;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Transform(double latitude, double longitude, double height, double x, double y, double z, object reference, out double[] result)
		{
			throw new Exception((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14532)));
		}

		/// <summary>
		/// Latitude and longitude are in radians and height is in metres. z uses N(1 − e²), so a
		/// height of 0 lies on the ellipsoid. Example: (0, 0, 0) gives (6378137, 0, 0).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GeodeticToEcef(double latitude, double longitude, double height, out double[] ecef)
		{
			double sinLatitude = Math.Sin(latitude);
			double cosLatitude = Math.Cos(latitude);
			double primeVertical = 6378137.0 / Math.Sqrt(1.0 - 0.006694379990141317 * sinLatitude * sinLatitude);
			double[] result = new double[3];
			result[0] = (primeVertical + height) * cosLatitude * Math.Cos(longitude);
			result[1] = (primeVertical + height) * cosLatitude * Math.Sin(longitude);
			result[2] = (primeVertical * 0.9933056200098587 + height) * sinLatitude;
			ecef = result;
		}

		/// <summary>
		/// Same formula as the array overload, returned as three separate components.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GeodeticToEcef(double latitude, double longitude, double height, out double x, out double y, out double z)
		{
			double sinLatitude = Math.Sin(latitude);
			double cosLatitude = Math.Cos(latitude);
			double primeVertical = 6378137.0 / Math.Sqrt(1.0 - 0.006694379990141317 * sinLatitude * sinLatitude);
			x = (primeVertical + height) * cosLatitude * Math.Cos(longitude);
			y = (primeVertical + height) * cosLatitude * Math.Sin(longitude);
			z = (primeVertical * 0.9933056200098587 + height) * sinLatitude;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Offset(object reference, double x, double y, double z, out double[] result)
		{
			throw new Exception((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14604)));
		}

		/// <summary>
		/// Finds the roots of a·x² + b·x + c. Since double.Epsilon is the smallest positive double,
		/// |a| &lt; Epsilon holds only for a = 0; the linear root −c/b is then returned twice, and
		/// a b of magnitude at most Epsilon throws. Example: (1, −3, 2) gives 2 and 1, while (1, 2,
		/// 5) gives −1 + 2i and −1 − 2i.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void QuadraticRoots(double a, double b, double c, out brimeto.gnss.complex first, out brimeto.gnss.complex second)
		{
			if (Math.Abs(a) < double.Epsilon)
			{
				if (Math.Abs(b) <= double.Epsilon)
				{
					throw new InvalidOperationException((string)GetResourceString(MessageResources, DE0EGndXRNQ9ZTDvK7t.sTSCXMdPpxL8BF5yWuy.BZXpPqfLm2(14680)));
				}
				first = new brimeto.gnss.complex(-c / b, 0.0);
				second = new brimeto.gnss.complex(-c / b, 0.0);
				return;
			}
			double discriminant = b * b - 4.0 * a * c;
			double denominator = 2.0 * a;
			double root;
			if (discriminant > 0.0)
			{
				root = Math.Sqrt(discriminant);
				first = new brimeto.gnss.complex((-b + root) / denominator, 0.0);
				second = new brimeto.gnss.complex((-b - root) / denominator, 0.0);
			}
			else if (discriminant < 0.0)
			{
				root = Math.Sqrt(-discriminant);
				first = new brimeto.gnss.complex(-b / denominator, root / denominator);
				second = new brimeto.gnss.complex(-b / denominator, -root / denominator);
			}
			else
			{
				first = new brimeto.gnss.complex(-b / denominator, 0.0);
				second = new brimeto.gnss.complex(-b / denominator, 0.0);
			}
		}

		/// <summary>
		/// Rounds half away from zero by rounding the magnitude and restoring the sign: 2.5 gives
		/// 3, −2.5 gives −3 and 2.4 gives 2. Convert.ToInt32 throws OverflowException outside the
		/// int range.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int RoundToInt(double value)
		{
			double magnitude;
			if (value < 0.0)
			{
				magnitude = -value;
			}
			else
			{
				magnitude = value;
			}
			int result = Convert.ToInt32(Math.Floor(magnitude + 0.5));
			if (value < 0.0)
			{
				result = -result;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte Square(byte value)
		{
			// The product is computed as int, so Convert.ToByte throws OverflowException above
			// 255; for example, 16 gives 256.
			return Convert.ToByte(value * value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double Square(double value)
		{
			return value * value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static short Square(short value)
		{
			// Convert.ToInt16 throws OverflowException past 32767; for example, 182² = 33124.
			return Convert.ToInt16(value * value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Square(int value)
		{
			return value * value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long Square(long value)
		{
			return value * value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static sbyte Square(sbyte value)
		{
			// Convert.ToSByte throws OverflowException past 127; for example, 12² = 144.
			return Convert.ToSByte(value * value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float Square(float value)
		{
			return value * value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ushort Square(ushort value)
		{
			// Convert.ToUInt16 throws OverflowException past 65535; for example, 256² = 65536.
			return Convert.ToUInt16(value * value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static uint Square(uint value)
		{
			return value * value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ulong Square(ulong value)
		{
			return value * value;
		}

		/// <summary>
		/// Writes vector/|vector| into the first three slots of the caller's array and the
		/// magnitude into length, so unit must already hold at least three elements. A zero or NaN
		/// squared length returns false with length 0 and leaves unit untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Normalize(object vector, ref double[] unit, ref double length)
		{
			double squared = Dot(vector, vector);
			if (!(squared > 0.0))
			{
				length = 0.0;
				return false;
			}
			length = Math.Sqrt(squared);
			for (int index = 0; index < 3; index++)
			{
				unit[index] = ((double[])vector)[index] / length;
			}
			return true;
		}

		/// <summary>
		/// Fills an existing array with a unit vector for latitude and longitude in radians; its
		/// length is 1 because cos²φ(cos²λ + sin²λ) + sin²φ = 1. Example: (0, 0) gives (1, 0, 0).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UnitVector(double latitude, double longitude, ref double[] vector)
		{
			double cosLatitude = Math.Cos(latitude);
			vector[0] = cosLatitude * Math.Cos(longitude);
			vector[1] = cosLatitude * Math.Sin(longitude);
			vector[2] = Math.Sin(latitude);
		}
	}
}
