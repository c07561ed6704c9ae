// Stand-in for the engine's image file codecs (UnityEngine): blank PNG files (screenshots) written here (zlib from the .NET
// library), baseline JPEG files through the JpegLibrary package, and PNG/JPEG files read through the
// StbImageSharp package. Pixels are kept as the engine keeps them, rows from the bottom up.
using System;
using System.Buffers;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using JpegLibrary;
using StbImageSharp;

namespace UnityEngine
{
    internal static class ImageFiles
    {
        static byte ToByte(float value)
        {
            return (byte)Math.Round(Mathf.Clamp01(value) * 255f);
        }

        // A blank (black) RGB PNG file of width x height pixels.
        internal static void WritePng(Stream output, int width, int height)
        {
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Fastest, true))
            {
                // Each row: filter type 0 (none) then its samples, all zero.
                byte[] row = new byte[1 + width * 3];
                // Every row stays black because nothing is rendered here, so the file has the
                // requested size but none of the picture; the engine's screenshot holds the
                // rendered frame.
                for (int y = 0; y < height; y++)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }
            output.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(output, "IHDR", header, header.Length);
            WriteChunk(output, "IDAT", compressed.GetBuffer(), (int)compressed.Length);
            WriteChunk(output, "IEND", new byte[0], 0);
        }

        static void WriteChunk(Stream output, string type, byte[] data, int length)
        {
            byte[] word = new byte[4];
            BigEndian(word, 0, (uint)length);
            output.Write(word, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            output.Write(typeBytes, 0, 4);
            output.Write(data, 0, length);
            uint crc = Crc32.Compute(data, 0, length, Crc32.Compute(typeBytes, 0, typeBytes.Length));
            BigEndian(word, 0, crc);
            output.Write(word, 0, 4);
        }

        static void BigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        // A baseline JPEG file (YCbCr, no subsampling, the standard tables scaled to the quality).
        internal static byte[] EncodeJpg(int width, int height, Color[] pixels, int quality)
        {
            quality = Math.Clamp(quality, 1, 100);
            JpegEncoder encoder = new JpegEncoder();
            encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(
                JpegStandardQuantizationTable.GetLuminanceTable(JpegElementPrecision.Precision8Bit, 0), quality));
            encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(
                JpegStandardQuantizationTable.GetChrominanceTable(JpegElementPrecision.Precision8Bit, 1), quality));
            encoder.SetHuffmanTable(true, 0, JpegStandardHuffmanEncodingTable.GetLuminanceDCTable());
            encoder.SetHuffmanTable(false, 0, JpegStandardHuffmanEncodingTable.GetLuminanceACTable());
            encoder.SetHuffmanTable(true, 1, JpegStandardHuffmanEncodingTable.GetChrominanceDCTable());
            encoder.SetHuffmanTable(false, 1, JpegStandardHuffmanEncodingTable.GetChrominanceACTable());
            encoder.AddComponent(1, 0, 0, 0, 1, 1);
            encoder.AddComponent(2, 1, 1, 1, 1, 1);
            encoder.AddComponent(3, 1, 1, 1, 1, 1);
            encoder.SetInputReader(new PixelReader(width, height, pixels));
            ArrayBufferWriter<byte> output = new ArrayBufferWriter<byte>();
            encoder.SetOutput(output);
            encoder.Encode();
            return output.WrittenSpan.ToArray();
        }

        // Hands the encoder 8x8 blocks of Y, Cb or Cr samples, the top row of the image first.
        sealed class PixelReader : JpegBlockInputReader
        {
            readonly int w;
            readonly int h;
            readonly Color[] pixels;

            internal PixelReader(int width, int height, Color[] pixels)
            {
                w = width;
                h = height;
                this.pixels = pixels;
            }

            public override int Width
            {
                get { return w; }
            }

            public override int Height
            {
                get { return h; }
            }

            public override void ReadBlock(ref short blockRef, int componentIndex, int x, int y)
            {
                for (int j = 0; j < 8; j++)
                {
                    int row = h - 1 - Math.Min(y + j, h - 1);
                    for (int i = 0; i < 8; i++)
                    {
                        Color c = pixels != null ? pixels[row * w + Math.Min(x + i, w - 1)] : new Color(0f, 0f, 0f, 0f);
                        float r = ToByte(c.r);
                        float g = ToByte(c.g);
                        float b = ToByte(c.b);
                        float v = componentIndex == 0 ? 0.299f * r + 0.587f * g + 0.114f * b
                            : componentIndex == 1 ? 128f - 0.168736f * r - 0.331264f * g + 0.5f * b
                            : 128f + 0.5f * r - 0.418688f * g - 0.081312f * b;
                        Unsafe.Add(ref blockRef, j * 8 + i) = (short)Math.Clamp((int)Math.Round(v), 0, 255);
                    }
                }
            }
        }

        // Reads a PNG or JPEG (or other stb_image) file into pixels, rows from the bottom up.
        internal static bool Decode(byte[] data, out int width, out int height, out Color[] pixels, out bool alpha)
        {
            width = height = 0;
            pixels = null;
            alpha = false;
            if (data == null || data.Length == 0)
            {
                return false;
            }
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (image == null || image.Width <= 0 || image.Height <= 0)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            alpha = image.SourceComp == ColorComponents.RedGreenBlueAlpha || image.SourceComp == ColorComponents.GreyAlpha;
            pixels = new Color[width * height];
            byte[] d = image.Data;
            for (int y = 0; y < height; y++)
            {
                int source = (height - 1 - y) * width * 4;
                for (int x = 0; x < width; x++)
                {
                    int i = source + x * 4;
                    pixels[y * width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            }
            return true;
        }
    }
}
