/*
 * Squares a value for each numeric type. Byte, sbyte, short and ushort are widened to int for the
 * product and converted back with checked Convert calls. Int, long, uint, ulong, float and double
 * multiply in their own type.
 */
using System;
using System.Runtime.CompilerServices;
namespace DradeRen.Helpers {
    internal class ArithmeticHelper {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte Square(byte value) {
            // Convert.ToByte throws OverflowException past 255: 15 gives 225, but 16 gives 256 and
            // throws.
            return Convert.ToByte(value * value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Square(double value) {
            return value * value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static short Square(short value) {
            return Convert.ToInt16(value * value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Square(int value) {
            // In an unchecked context, 65536 squared wraps to 0 instead of throwing.
            return value * value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Square(long value) {
            return value * value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static sbyte Square(sbyte value) {
            // A square is never negative, so only the upper bound of 127 matters: 11 gives 121,
            // but 12 gives 144 and throws.
            return Convert.ToSByte(value * value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Square(float value) {
            return value * value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort Square(ushort value) {
            return Convert.ToUInt16(value * value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint Square(uint value) {
            return value * value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ulong Square(ulong value) {
            return value * value;
        }
    }
}
