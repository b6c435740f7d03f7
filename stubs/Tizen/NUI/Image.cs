// Part of the stand-in for the Tizen platform: image loading (PNG, through BigGustave) and the
// colour palette of an image.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace Tizen.NUI
{
    /// <summary>RGBA bytes, row by row.</summary>
    public class PixelBuffer : IDisposable
    {
        internal PixelBuffer(int width, int height, byte[] pixels)
        {
            Width = width;
            Height = height;
            Pixels = pixels;
        }

        public int Width { get; }

        public int Height { get; }

        internal byte[] Pixels { get; }

        /// <summary>
        /// Dispose does nothing in this stub; NUI's PixelBuffer releases its native buffer here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public static class ImageLoader
    {
        /// <summary>Null for a path that names no readable PNG file.</summary>
        public static PixelBuffer LoadImageFromFile(string url)
        {
            if (string.IsNullOrEmpty(url) || !File.Exists(url))
            {
                Log.Error("ImageLoader", $"no image at '{url}'");
                return null;
            }
            try
            {
                // Only PNG is decoded in this stub, so a JPEG or other format that NUI's
                // ImageLoader can load gives null here.
                Png png = Png.Open(File.ReadAllBytes(url), (IChunkVisitor)null);
                byte[] pixels = new byte[png.Width * png.Height * 4];
                for (int y = 0; y < png.Height; y++)
                {
                    for (int x = 0; x < png.Width; x++)
                    {
                        Pixel pixel = png.GetPixel(x, y);
                        int offset = (y * png.Width + x) * 4;
                        pixels[offset] = pixel.R;
                        pixels[offset + 1] = pixel.G;
                        pixels[offset + 2] = pixel.B;
                        pixels[offset + 3] = pixel.A;
                    }
                }
                return new PixelBuffer(png.Width, png.Height, pixels);
            }
            catch (Exception ex)
            {
                Log.Error("ImageLoader", $"'{url}' is not a PNG image: {ex.Message}");
                return null;
            }
        }
    }

    /// <summary>
    /// The image's most common colours, each classed as light, plain or dark, and vibrant or muted.
    /// </summary>
    public class Palette
    {
        private const int MaxSwatches = 16;

        private readonly List<Swatch> swatches;
        private readonly List<Swatch> chosen = new List<Swatch>();
        private readonly Swatch vibrant, lightVibrant, darkVibrant, muted, lightMuted, darkMuted;

        private Palette(List<Swatch> swatches)
        {
            this.swatches = swatches;
            vibrant = Choose(0.3f, 0.7f, true);
            lightVibrant = Choose(0.55f, 1f, true);
            darkVibrant = Choose(0f, 0.45f, true);
            muted = Choose(0.3f, 0.7f, false);
            lightMuted = Choose(0.55f, 1f, false);
            darkMuted = Choose(0f, 0.45f, false);
        }

        /// <summary>
        /// Counts the opaque pixels by colour (5 bits a channel) and keeps the most common colours.
        /// </summary>
        public static Palette Generate(PixelBuffer pixelBuffer)
        {
            if (pixelBuffer == null)
            {
                throw new ArgumentNullException(nameof(pixelBuffer));
            }
            var buckets = new Dictionary<int, int[]>();
            byte[] pixels = pixelBuffer.Pixels;
            for (int i = 0; i + 3 < pixels.Length; i += 4)
            {
                if (pixels[i + 3] < 128)
                {
                    continue;
                }
                int key = (pixels[i] >> 3) << 10 | (pixels[i + 1] >> 3) << 5 | pixels[i + 2] >> 3;
                if (!buckets.TryGetValue(key, out int[] sums))
                {
                    buckets[key] = sums = new int[4];
                }
                sums[0]++;
                sums[1] += pixels[i];
                sums[2] += pixels[i + 1];
                sums[3] += pixels[i + 2];
            }
            return new Palette(buckets.Values.OrderByDescending(sums => sums[0]).Take(MaxSwatches)
                .Select(sums => new Swatch(sums[1] / sums[0], sums[2] / sums[0], sums[3] / sums[0])).ToList());
        }

        /// <summary>The most common colour in the lightness range, vibrant (saturation 0.35 and up) or muted (up to 0.4), not yet chosen.</summary>
        private Swatch Choose(float minLightness, float maxLightness, bool isVibrant)
        {
            Swatch swatch = swatches.FirstOrDefault(candidate => !chosen.Contains(candidate)
                && candidate.Lightness >= minLightness && candidate.Lightness <= maxLightness
                && (isVibrant ? candidate.Saturation >= 0.35f : candidate.Saturation <= 0.4f));
            if (swatch != null)
            {
                chosen.Add(swatch);
            }
            return swatch;
        }

        public Swatch GetVibrantSwatch() => vibrant;

        public Swatch GetLightVibrantSwatch() => lightVibrant;

        public Swatch GetDarkVibrantSwatch() => darkVibrant;

        public Swatch GetMutedSwatch() => muted;

        public Swatch GetLightMutedSwatch() => lightMuted;

        public Swatch GetDarkMutedSwatch() => darkMuted;

        public IReadOnlyCollection<Swatch> GetSwatches() => swatches;

        public class Swatch
        {
            private readonly Color rgb;

            internal Swatch(int red, int green, int blue)
            {
                rgb = new Color(red / 255f, green / 255f, blue / 255f, 1);
                float max = Math.Max(rgb.R, Math.Max(rgb.G, rgb.B));
                float min = Math.Min(rgb.R, Math.Min(rgb.G, rgb.B));
                Lightness = (max + min) / 2;
                Saturation = max == min ? 0 : (max - min) / (1 - Math.Abs(2 * Lightness - 1));
            }

            internal float Lightness { get; }

            internal float Saturation { get; }

            public Color GetRgb() => rgb;
        }
    }
}
