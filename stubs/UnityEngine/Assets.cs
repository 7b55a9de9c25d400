// Stand-in for UnityEngine: assets (Texture2D, Sprite, TextAsset, AudioClip) and AudioSource; nothing is drawn or played.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    /// <summary>
    /// A blank texture that knows its size: EncodeToPNG writes a blank PNG, LoadImage reads a PNG's size.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        /// <summary>Reads the screen, which is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Does nothing here; in Unity, Apply uploads the texture's pixel changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            int row = m_width * 4 + 1;
            byte[] raw = new byte[row * m_height];
            MemoryStream z = new MemoryStream();
            z.WriteByte(0x78);
            z.WriteByte(0x9C);
            using (DeflateStream d = new DeflateStream(z, CompressionMode.Compress, true))
            {
                d.Write(raw, 0, raw.Length);
            }
            WriteInt(z, (int)Adler32(raw));

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream ihdr = new MemoryStream();
            WriteInt(ihdr, m_width);
            WriteInt(ihdr, m_height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5); // 8 bits, RGBA
            WriteChunk(png, "IHDR", ihdr.ToArray());
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes the size of a PNG; false (and an 8x8 texture) for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71)
            {
                m_width = ReadInt(data, 16);
                m_height = ReadInt(data, 20);
                return true;
            }
            m_width = 8;
            m_height = 8;
            return false;
        }

        private static int ReadInt(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }

        private static void WriteInt(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] t = Encoding.ASCII.GetBytes(type);
            WriteInt(s, data.Length);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            crc = Crc(crc, t);
            crc = Crc(crc, data);
            WriteInt(s, (int)(crc ^ 0xFFFFFFFF));
        }

        private static uint Crc(uint crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }
    }

    public sealed class Sprite : Object
    {
        private Rect m_rect;
        private Vector2 m_pivot;

        private Sprite() { }

        public Rect rect { get { return m_rect; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_rect = rect;
            s.m_pivot = pivot;
            return s;
        }
    }

    public sealed class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            m_name = name;
            m_bytes = bytes;
        }

        public string text
        {
            get
            {
                using (StreamReader r = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
                {
                    return r.ReadToEnd();
                }
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            m_name = name;
        }

        /// <summary>Blank clips have no length.</summary>
        public float length { get { return 0f; } }
    }

    /// <summary>
    /// Plays nothing: only keeps whether it is playing.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        private bool m_playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>
        /// Stays true until Stop, even for a clip that is not looped; in Unity it turns false when
        /// the clip ends.
        /// </summary>
        public bool isPlaying { get { return m_playing; } }

        public void Play()
        {
            if (clip == null) return;
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
