/*
 * Builds and parses network payloads over a single byte array. A buffer is filled either by direct
 * Write calls into a fixed capacity, or by caching values and calling CacheWriteDone, which sizes
 * the array to fit exactly and writes the values in order. Reads walk the same array with their
 * own offset. MarkClear and Reset rewind both offsets.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MELVANIA.Net {
    /// <summary>
    /// 网络字节缓冲区
    /// Big-endian (network order). A string is an int16 byte count followed by its UTF-8 bytes.
    /// Reads and writes keep separate offsets; Length is what has been written.
    /// </summary>
    public class ByteBuffer {
        private byte[] buffer;
        private int readOffset;
        private int writeOffset;
        //待写入的值, 见CacheReadyWrite
        private List<object> cache = new List<object>();

        /// <summary>
        /// The array never grows on a direct write; writing past its end throws.
        /// </summary>
        private ByteBuffer(int capacity) {
            buffer = new byte[capacity];
        }

        /// <summary>
        /// 空缓冲区: 先CacheReadyWrite, 大小在CacheWriteDone时确定
        /// </summary>
        public static ByteBuffer Allocate() {
            return new ByteBuffer(0);
        }

        /// <summary>
        /// 固定容量的缓冲区
        /// </summary>
        public static ByteBuffer Allocate(int capacity) {
            return new ByteBuffer(capacity);
        }

        public static ByteBuffer AllocateInt(int value) {
            // Exactly four bytes; for example, 258 is stored as 00 00 01 02.
            ByteBuffer byteBuffer = Allocate(4);
            byteBuffer.WriteInt(value);
            return byteBuffer;
        }

        /// <summary>
        /// Writes each value by its runtime type: short, int, long, float, double or string.
        /// </summary>
        public static ByteBuffer AllocateObjects(params object[] values) {
            // For example, GuideUtils passes two ints and gets 8 bytes. Any other type, such as an
            // uncast enum or a bool, reaches the string branch, and the cast there throws.
            ByteBuffer byteBuffer = Allocate();
            byteBuffer.cache.AddRange(values);
            byteBuffer.CacheWriteDone();
            return byteBuffer;
        }

        public void CacheReadyWrite(string value) {
            cache.Add(value);
        }

        public void CacheReadyWrite(int value) {
            cache.Add(value);
        }

        public void CacheReadyWrite(short value) {
            cache.Add(value);
        }

        public void CacheReadyWrite(float value) {
            cache.Add(value);
        }

        public void CacheReadyWrite(double value) {
            cache.Add(value);
        }

        /// <summary>
        /// Sizes the buffer to the cached values and writes them in the order they were cached.
        /// </summary>
        public void CacheWriteDone() {
            // Example: cached int 5 and string "ab" need 4 + (2 + 2) = 8 bytes.
            int size = 0;
            foreach (object value in cache) {
                size += SizeOf(value);
            }
            buffer = new byte[size];
            foreach (object value in cache) {
                WriteObject(value);
            }
            cache.Clear();
        }

        private static int SizeOf(object value) {
            if (value is short) {
                return 2;
            } else if (value is int || value is float) {
                return 4;
            } else if (value is long || value is double) {
                return 8;
            } else {
                // Counts UTF-8 bytes, not characters: "中" takes 2 + 3 = 5 bytes; a null string
                // throws.
                return 2 + Encoding.UTF8.GetByteCount((string)value);
            }
        }

        private void WriteObject(object value) {
            if (value is short) {
                WriteShort((short)value);
            } else if (value is int) {
                WriteInt((int)value);
            } else if (value is long) {
                WriteNumber((long)value, 8);
            } else if (value is float) {
                // A float goes out as its IEEE bits read as an int; 1.0f becomes 3F 80 00 00.
                WriteInt(BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0));
            } else if (value is double) {
                WriteNumber(BitConverter.DoubleToInt64Bits((double)value), 8);
            } else {
                byte[] bytes = Encoding.UTF8.GetBytes((string)value);
                // A byte count above 32767 wraps negative here, and ReadString casts it back to
                // ushort, so lengths up to 65535 round-trip.
                WriteShort((short)bytes.Length);
                WriteBytes(bytes);
            }
        }

        //================写入=====================
        public void WriteInt(int value) {
            WriteNumber(value, 4);
        }

        public void WriteShort(short value) {
            WriteNumber(value, 2);
        }

        public void WriteBytes(byte[] src) {
            WriteBytes(src, 0, src.Length);
        }

        public void WriteBytes(byte[] src, int length) {
            WriteBytes(src, 0, length);
        }

        public void WriteBytes(byte[] src, int offset, int length) {
            Array.Copy(src, offset, buffer, writeOffset, length);
            writeOffset += length;
        }

        private void WriteNumber(long value, int size) {
            for (int i = size - 1; i >= 0; i--) {
                // Fills from the last byte backward, keeping the low 8 bits each time; -1 at size
                // 4 gives FF FF FF FF because the shift keeps the sign.
                buffer[writeOffset + i] = (byte)value;
                value >>= 8;
            }
            writeOffset += size;
        }

        //================读取=====================
        public int ReadInt() {
            return (int)ReadNumber(4);
        }

        public short ReadShort() {
            return (short)ReadNumber(2);
        }

        public long ReadLong() {
            return ReadNumber(8);
        }

        public double ReadDouble() {
            return BitConverter.Int64BitsToDouble(ReadNumber(8));
        }

        public string ReadString() {
            // The ushort cast keeps lengths from 32768 to 65535 positive.
            int length = (ushort)ReadShort();
            string value = Encoding.UTF8.GetString(buffer, readOffset, length);
            readOffset += length;
            return value;
        }

        private long ReadNumber(int size) {
            long value = 0;
            for (int i = 0; i < size; i++) {
                // Bytes are assembled without sign extension, so FF FF FF FF yields 4294967295
                // here; the (int) cast in ReadInt turns that back into -1, and ReadShort does the
                // same at two bytes.
                value = (value << 8) | buffer[readOffset + i];
            }
            readOffset += size;
            return value;
        }

        //================状态=====================
        /// <summary>
        /// 已写入的字节(正好Length个)
        /// </summary>
        public byte[] Buffer {
            get {
                // When the array is exactly full, the backing array itself is returned, so
                // changing it changes the buffer; otherwise a copy of the first Length bytes is
                // returned.
                if (writeOffset == buffer.Length) {
                    return buffer;
                }
                byte[] bytes = new byte[writeOffset];
                Array.Copy(buffer, bytes, writeOffset);
                return bytes;
            }
        }

        /// <summary>
        /// 已写入长度
        /// </summary>
        public int Length {
            get { return writeOffset; }
        }

        /// <summary>
        /// 已写入但未读取的长度
        /// </summary>
        public int LeftReadLength {
            get { return writeOffset - readOffset; }
        }

        /// <summary>
        /// 剩余可写入长度(容量 - 已写入)
        /// </summary>
        public int LeftWriteLength {
            // Zero for a buffer from Allocate() until CacheWriteDone sizes it.
            get { return buffer.Length - writeOffset; }
        }

        /// <summary>
        /// Empties the buffer; a positive capacity also replaces it with one of that size.
        /// </summary>
        public void Reset(int capacity) {
            // A capacity of zero or less keeps the current array.
            if (capacity > 0) {
                buffer = new byte[capacity];
            }
            MarkClear();
        }

        public void ResetReadOffset(int offset) {
            // No bounds check; 0 rereads the payload from the start.
            readOffset = offset;
        }

        /// <summary>
        /// Empties the buffer and keeps its capacity.
        /// </summary>
        public void MarkClear() {
            // Old bytes stay in the array until overwritten, and values still waiting in the cache
            // are kept.
            readOffset = 0;
            writeOffset = 0;
        }
    }
}
