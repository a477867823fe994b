using System;
using System.Collections.Generic;
using SkiaSharp;

namespace BelteDex.Imaging
{
    /// <summary>
    /// Pixel helpers for sign frames and graphics. A pixel is a packed 0xAARRGGBB value; a stored
    /// graphic image is an encoded bitmap (PNG) held as bytes.
    /// </summary>
    public static class GraphicUtility
    {
        /// <summary>
        /// Unpacks a 1-bit bitmap, row after row, most significant bit first and with no row
        /// padding (the NTCIP glyph layout). Lit bits become color, the others 0. Example: width 3,
        /// height 2 and the byte 0b1010_1100 give color, 0, color / 0, color, color.
        /// </summary>
        public static uint[] BitString2UintString(int width, int height, uint color, byte[] bitString)
        {
            var pixels = new uint[width * height];
            for (int i = 0; i < pixels.Length && (i >> 3) < bitString.Length; i++)
            {
                if ((bitString[i >> 3] & (0x80 >> (i & 7))) != 0)
                {
                    pixels[i] = color;
                }
            }
            return pixels;
        }

        /// <summary>
        /// Packs pixels into a bit string, the reverse of BitString2UintString: a pixel other than
        /// 0 gives litBit, a dark one unlitBit, most significant bit first. Example: width 3,
        /// height 1, pixels color, 0, color with (1, 0) give the byte 0b1010_0000.
        /// </summary>
        public static byte[] UintString2BitString(int width, int height, uint[] pixels, int litBit, int unlitBit)
        {
            var bitString = new byte[(width * height + 7) / 8];
            for (int i = 0; i < width * height && i < pixels.Length; i++)
            {
                if ((pixels[i] != 0 ? litBit : unlitBit) != 0)
                {
                    bitString[i >> 3] |= (byte)(0x80 >> (i & 7));
                }
            }
            return bitString;
        }

        /// <summary>
        /// Encodes a 1-bit bitmap (BitString2UintString layout) as a PNG image, lit pixels white.
        /// </summary>
        public static byte[] GetBitmapStreamFromMonochromeArray(int width, int height, byte[] bitString)
        {
            return GetBitmapStreamFromColorArray(width, height, BitString2UintString(width, height, 0xFFFFFF, bitString));
        }

        /// <summary>
        /// Decodes a stored graphic image into opaque ARGB pixels, row after row.
        /// </summary>
        public static uint[] LoadColorBitmapFromStream(this byte[] image)
        {
            using (var bitmap = SKBitmap.Decode(image))
            {
                var pixels = new uint[bitmap.Width * bitmap.Height];
                SKColor[] colors = bitmap.Pixels;
                for (int i = 0; i < pixels.Length; i++)
                {
                    pixels[i] = (uint)colors[i];
                }
                return pixels;
            }
        }

        /// <summary>
        /// Encodes RGB pixels (the top byte is ignored) as an opaque PNG image.
        /// </summary>
        public static byte[] GetBitmapStreamFromColorArray(int width, int height, uint[] rgb)
        {
            using (var bitmap = new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Opaque)))
            {
                var colors = new SKColor[width * height];
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = new SKColor(0xFF000000 | rgb[i]);
                }
                bitmap.Pixels = colors;
                using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return data.ToArray();
                }
            }
        }

        /// <summary>
        /// Encodes pixels given as three bytes each (red, green, blue, row by row) as an opaque PNG
        /// image.
        /// </summary>
        public static byte[] GetBitmapStreamFromColorArray(int width, int height, byte[] rgb)
        {
            var pixels = new uint[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = (uint)(rgb[i * 3] << 16 | rgb[i * 3 + 1] << 8 | rgb[i * 3 + 2]);
            }
            return GetBitmapStreamFromColorArray(width, height, pixels);
        }

        /// <summary>
        /// Drops the alpha byte: 0xFFFF7E00 becomes 0x00FF7E00.
        /// </summary>
        public static uint[] ArgbToRgb(uint[] argb)
        {
            var rgb = new uint[argb.Length];
            for (int i = 0; i < argb.Length; i++)
            {
                rgb[i] = argb[i] & 0x00FFFFFF;
            }
            return rgb;
        }

        /// <summary>
        /// Packed ARGB pixels to blue, green, red bytes, three a pixel.
        /// </summary>
        public static byte[] ArgbToBgr(uint[] argb)
        {
            var bgr = new byte[argb.Length * 3];
            for (int i = 0; i < argb.Length; i++)
            {
                bgr[i * 3] = (byte)argb[i];
                bgr[i * 3 + 1] = (byte)(argb[i] >> 8);
                bgr[i * 3 + 2] = (byte)(argb[i] >> 16);
            }
            return bgr;
        }

        /// <summary>
        /// Bitmap memory of 32-bit little-endian ARGB pixels (blue, green, red, alpha bytes) to
        /// blue, green, red bytes, three a pixel.
        /// </summary>
        public static byte[] ArgbToBgr(ReadOnlySpan<byte> bgra)
        {
            var bgr = new byte[bgra.Length / 4 * 3];
            for (int i = 0, j = 0; j < bgr.Length; i += 4, j += 3)
            {
                bgr[j] = bgra[i];
                bgr[j + 1] = bgra[i + 1];
                bgr[j + 2] = bgra[i + 2];
            }
            return bgr;
        }

        /// <summary>
        /// Resizes by taking for each target pixel the source pixel it falls on. Example: 2x1 to
        /// 4x2 repeats each pixel in a 2x2 block.
        /// </summary>
        public static uint[] NearestNeighborFit(uint[] pixels, int width, int height, int newWidth, int newHeight)
        {
            var result = new uint[newWidth * newHeight];
            for (int y = 0; y < newHeight; y++)
            {
                int sy = (int)((long)y * height / newHeight);
                for (int x = 0; x < newWidth; x++)
                {
                    result[y * newWidth + x] = pixels[sy * width + (int)((long)x * width / newWidth)];
                }
            }
            return result;
        }

        /// <summary>
        /// Doubles both sides: each pixel becomes a 2x2 block. Example: a 2x1 frame gives 4x2.
        /// </summary>
        public static uint[] ScaleImagePixels(uint[] pixels, int width, int height)
        {
            return NearestNeighborFit(pixels, width, height, width * 2, height * 2);
        }

        /// <summary>
        /// Makes every coloured pixel opaque, in place. Pixels that are 0 (the gaps of a segmented
        /// view) stay fully transparent.
        /// </summary>
        public static void SetAlpha(uint[] pixels)
        {
            for (int i = 0; i < pixels.Length; i++)
            {
                if (pixels[i] != 0)
                {
                    pixels[i] |= 0xFF000000;
                }
            }
        }

        /// <summary>
        /// Replaces, in place, each lit pixel by the nearest (in RGB distance) of the sign's
        /// supported colours, given as consecutive little-endian 4-byte ARGB values. Unlit (0 or
        /// opaque black) pixels are kept.
        /// </summary>
        public static void ColorToFilteredList(uint[] pixels, byte[] supportedColors)
        {
            var colors = new List<uint>();
            for (int i = 0; i + 4 <= supportedColors.Length; i += 4)
            {
                colors.Add(BitConverter.ToUInt32(supportedColors, i));
            }

            for (int i = 0; i < pixels.Length; i++)
            {
                uint pixel = pixels[i];
                if (pixel == 0 || pixel == 0xFF000000)
                {
                    continue;
                }

                long best = long.MaxValue;
                foreach (uint color in colors)
                {
                    long dr = (int)((pixel >> 16) & 0xFF) - (int)((color >> 16) & 0xFF);
                    long dg = (int)((pixel >> 8) & 0xFF) - (int)((color >> 8) & 0xFF);
                    long db = (int)(pixel & 0xFF) - (int)(color & 0xFF);
                    long distance = dr * dr + dg * dg + db * db;
                    if (distance < best)
                    {
                        best = distance;
                        pixels[i] = color | 0xFF000000;
                    }
                }
            }
        }
    }
}
