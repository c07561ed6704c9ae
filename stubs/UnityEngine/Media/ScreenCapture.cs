// Stand-in for the engine's ScreenCapture (UnityEngine): the stand-in renderer draws nothing, so a
// screenshot is a real, blank (black) PNG file of the screen's size times the supersize factor. A relative
// file name is taken in the player's data folder (Application.persistentDataPath), as on a device.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int factor = Math.Max(1, superSize);
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, BlankPng(Screen.width * factor, Screen.height * factor));
        }

        // An 8-bit RGB image of zeros: each row is filter byte 0 followed by width * 3 zero bytes.
        internal static byte[] BlankPng(int width, int height)
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream stream, string type, byte[] data)
        {
            byte[] block = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, block, 0);
            Array.Copy(data, 0, block, 4, data.Length);
            byte[] number = new byte[4];
            BigEndian(number, 0, (uint)data.Length);
            stream.Write(number, 0, 4);
            stream.Write(block, 0, block.Length);
            BigEndian(number, 0, Crc32.Compute(block, 0, block.Length));
            stream.Write(number, 0, 4);
        }

        static void BigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
