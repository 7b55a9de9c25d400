/*
 * Static byte-array helpers: an in-place byte-order swap and index-based copies between arrays.
 */
using System;

public class ByteUtils {

    public ByteUtils() {

    }

    /// <summary>
    /// Reverses the given array in place, and only on little-endian hosts, then returns that same
    /// array, so BitConverter output is put in big-endian order.
    /// </summary>
    public static byte[] Reverse(byte[] buffer) {
        if (BitConverter.IsLittleEndian) {
            Array.Reverse(buffer);
        }
        return buffer;
    }

    public static void WriteBytes(byte[] source, int start, int length, byte[] target) {
        WriteBytes(source, start, length, 0, target);
    }

    public static void WriteBytes(byte[] source, int start, int length, int offset, byte[] target) {
        for (int i = 0; i < length; i++) {
            target[offset + i] = source[start + i];
        }
    }

    public static byte[] ReadBytes(byte[] soure, int start, int length) {
        byte[] target = new byte[length];
        Array.Copy(soure, start, target, 0, length);
        return target;
    }

}
