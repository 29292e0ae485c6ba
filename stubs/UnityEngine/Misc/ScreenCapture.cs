// Stand-in for UnityEngine.ScreenCapture (Unity engine): nothing is drawn, so a screenshot is a small
// blank PNG, written at once; relative names go under Application.persistentDataPath as on a phone.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        /// <summary>
        /// Unity captures the rendered screen at its own resolution, which would be Screen.width x
        /// Screen.height here. This stub always writes an image of this many pixels per side.
        /// </summary>
        const int k_size = 8;

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            // Unity writes the file only after the current frame has finished rendering, so code
            // there has to wait before reading it. Here the file exists as soon as this call
            // returns.
            File.WriteAllBytes(path, BlankPng());
        }

        // An 8 x 8 opaque black RGB image.
        static byte[] BlankPng()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            MemoryStream header = new MemoryStream();
            WriteInt(header, k_size);
            WriteInt(header, k_size);
            header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());

            byte[] raw = new byte[k_size * (1 + k_size * 3)];
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(typeBytes, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(0xFFFFFFFFu, typeBytes);
            crc = Crc(crc, data) ^ 0xFFFFFFFFu;
            WriteInt(s, (int)crc);
        }

        static uint Crc(uint crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }

        static void WriteInt(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }
    }
}
