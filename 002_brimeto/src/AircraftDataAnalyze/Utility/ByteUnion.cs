/*
 * Reinterprets up to eight raw bytes as any integer or floating-point type by overlaying all value
 * fields and eight private byte fields on the same storage. Callers load bytes with SetBytes,
 * which zero-fills the unused high bytes. They can then flip byte order with ReverseBytes and
 * widen a short signed value with SignExtend before reading whichever typed field fits. The
 * methods work only through the byte fields, so every typed field sees their changes, and bad
 * counts, offsets or arrays surface as ArgumentException.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AircraftDataAnalyze.Utility {

 /// <summary>
 /// Explicit layout puts every public field at offset 0, so they all share the first bytes of the
 /// eight-byte struct; which bytes each one reads follows the machine's byte order.
 /// </summary>
 [StructLayout(LayoutKind.Explicit)]
 internal struct ByteUnion {
    [FieldOffset(0)] public byte ByteValue;
    [FieldOffset(0)] public double DoubleValue;
    [FieldOffset(0)] public long LongValue;
    [FieldOffset(0)] public int IntValue;
    [FieldOffset(0)] public float FloatValue;
    [FieldOffset(0)] public sbyte SByteValue;
    [FieldOffset(0)] public short ShortValue;
    [FieldOffset(0)] public ulong ULongValue;
    [FieldOffset(0)] public uint UIntValue;
    [FieldOffset(0)] public ushort UShortValue;

    /// <summary>
    /// byte0 to byte7 address each storage byte by offset; on a little-endian machine byte0 is the
    /// least significant byte of IntValue or LongValue.
    /// </summary>
    [FieldOffset(0)] private byte byte0;
    [FieldOffset(1)] private byte byte1;
    [FieldOffset(2)] private byte byte2;
    [FieldOffset(3)] private byte byte3;
    [FieldOffset(4)] private byte byte4;
    [FieldOffset(5)] private byte byte5;
    [FieldOffset(6)] private byte byte6;
    [FieldOffset(7)] private byte byte7;

    /// <summary>
    /// Reverses only the first count bytes in place and leaves the rest as they are; e.g. bytes 12
    /// 34 with count 2 become 34 12, so on a little-endian machine ShortValue reads 0x1234 from
    /// big-endian input. A count above 8 or below 0 makes Array.Reverse throw, which is rethrown as
    /// ArgumentException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReverseBytes(int count){
            byte[] buffer = null;
            try{
                byte[] source = new byte[8];
                source[0] = byte0;
                source[1] = byte1;
                source[2] = byte2;
                source[3] = byte3;
                source[4] = byte4;
                source[5] = byte5;
                source[6] = byte6;
                source[7] = byte7;
                buffer = source;
                Array.Reverse(buffer, 0, count);
                byte0 = buffer[0];
                byte1 = buffer[1];
                byte2 = buffer[2];
                byte3 = buffer[3];
                byte4 = buffer[4];
                byte5 = buffer[5];
                byte6 = buffer[6];
                byte7 = buffer[7];
            }
            catch{
                var resources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
                throw new ArgumentException(resources.GetString("hABVskH62jBCq926ypb"));
            }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBytes(byte[] data, int length){  
        SetBytes(data, length, 0u);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBytes(byte[] data, int length, uint offset){
            byte[] buffer = null;
            try{
                buffer = new byte[8];
                for(int i = 0;i < length;i++)
                    buffer[i] = data[(int)(i + offset)];

                byte0 = buffer[0];
                byte1 = buffer[1];
                byte2 = buffer[2];
                byte3 = buffer[3];
                byte4 = buffer[4];
                byte5 = buffer[5];
                byte6 = buffer[6];
                byte7 = buffer[7];
            }
            catch{
                var resources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", Assembly.GetExecutingAssembly());
                throw new ArgumentException(resources.GetString("ktIBs4Xajd3104ELNPQ"));
            }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SignExtend(int size){
    // Fills the bytes above the given size with 0xFF when the highest used byte is negative
    switch (size)
    {
    case 1:
        if ((byte0 & 0x80) != 0){
            byte1 = 0xFF;
            byte2 = 0xFF;
            byte3 = 0xFF;
            byte4 = 0xFF;
            byte5 = 0xFF;
            byte6 = 0xFF;
            byte7 = 0xFF;
        }
        break;
    case 2:
        if ((byte1 & 0x80) != 0){
            byte2 = 0xFF;
            byte3 = 0xFF;
            byte4 = 0xFF;
            byte5 = 0xFF;
            byte6 = 0xFF;
            byte7 = 0xFF;
        }
        break;
    case 3:
        if ((byte2 & 0x80) != 0){
            byte3 = 0xFF;
            byte4 = 0xFF;
            byte5 = 0xFF;
            byte6 = 0xFF;
            byte7 = 0xFF;
        }
        break;
    case 4:
        if ((byte3 & 0x80) != 0){
            byte4 = 0xFF;
            byte5 = 0xFF;
            byte6 = 0xFF;
            byte7 = 0xFF;
        }
        break;
    case 5:
        if ((byte4 & 0x80) != 0){
            byte5 = 0xFF;
            byte6 = 0xFF;
            byte7 = 0xFF;
        }
        break;
    case 6:
        if ((byte5 & 0x80) != 0){
            byte6 = 0xFF;
            byte7 = 0xFF;
        }
        break;
    case 7:
        if ((byte6 & 0x80) != 0){
            byte7 = 0xFF;
        }
        break;
        }
    }
    public byte[] Bytes{
        [MethodImpl(MethodImplOptions.NoInlining)]
        get{
            byte[] result = null;
            result = (new byte[8]);
            result[0] = byte0;
            result[1] = byte1;
            result[2] = byte2;
            result[3] = byte3;
            result[4] = byte4;
            result[5] = byte5;
            result[6] = byte6;
            result[7] = byte7;
            return result;  
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set{
            try{
                byte0 = value[0];
                byte1 = value[1];
                byte2 = value[2];
                byte3 = value[3];
                byte4 = value[4];
                byte5 = value[5];
                byte6 = value[6];
                byte7 = value[7];
            }
            catch
            {
                throw new ArgumentException("emlI2fttJ01AoDaZLuR");
            }
        }
    }
    }
}
