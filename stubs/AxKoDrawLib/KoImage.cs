// Stand-in helpers for the KoDraw ActiveX canvas (which can't be had): picture files in and out
// (jpg/bmp/png/tif/gif and a plain one-image-per-page PDF written and read here), LOGFONT blocks
// passed as int addresses, and the pixel effects of KoApplyEffect.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace AxKoDrawLib
{
    internal static class KoImage
    {
        /// <summary>Reads a picture (or the first page of a PDF written by Pdf) into a 32bpp bitmap; null if unreadable.</summary>
        public static Bitmap Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            byte[] data = File.ReadAllBytes(path);
            if (Path.GetExtension(path).ToLowerInvariant() == ".pdf") data = PdfJpeg(data);
            if (data == null) return null;
            try
            {
                using (var ms = new MemoryStream(data))
                using (var img = Image.FromStream(ms))
                {
                    return Copy(img);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bitmap Copy(Image img)
        {
            var b = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(b)) g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
            return b;
        }

        /// <summary>Writes the bitmap by the extension of path; .pdf gives a one-page PDF.</summary>
        public static void Save(Bitmap bmp, string path, int quality)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            string ext = Path.GetExtension(path).ToLowerInvariant();
            if (ext == ".pdf")
            {
                File.WriteAllBytes(path, Pdf(new[] { bmp }, 0, quality));
                return;
            }
            using (var flat = Flatten(bmp))
            {
                switch (ext)
                {
                    case ".bmp": flat.Save(path, ImageFormat.Bmp); break;
                    case ".png": flat.Save(path, ImageFormat.Png); break;
                    case ".gif": flat.Save(path, ImageFormat.Gif); break;
                    case ".tif":
                    case ".tiff": flat.Save(path, ImageFormat.Tiff); break;
                    default: File.WriteAllBytes(path, Jpeg(flat, quality)); break;
                }
            }
        }

        /// <summary>24bpp copy on white (JPEG and the PDF have no alpha).</summary>
        public static Bitmap Flatten(Image img)
        {
            var b = new Bitmap(img.Width, img.Height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
            }
            return b;
        }

        static byte[] Jpeg(Bitmap b, int quality)
        {
            if (quality <= 0 || quality > 100) quality = 90;
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            var ps = new EncoderParameters(1);
            ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            using (var ms = new MemoryStream())
            {
                b.Save(ms, codec, ps);
                return ms.ToArray();
            }
        }

        /// <summary>A minimal PDF: one page per picture, each a DCT (JPEG) image XObject drawn at 72 dpi inside margin points.</summary>
        public static byte[] Pdf(IList<Bitmap> pages, int margin, int quality)
        {
            var ms = new MemoryStream();
            var offsets = new List<long>();
            Action<string> w = s => { byte[] b = Encoding.ASCII.GetBytes(s); ms.Write(b, 0, b.Length); };
            w("%PDF-1.4\n");
            ms.Write(new byte[] { 0x25, 0xE2, 0xE3, 0xCF, 0xD3, 0x0A }, 0, 6);
            offsets.Add(ms.Position);
            w("1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
            string kids = string.Join(" ", Enumerable.Range(0, pages.Count).Select(i => (3 + 3 * i) + " 0 R"));
            offsets.Add(ms.Position);
            w("2 0 obj\n<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>\nendobj\n");
            for (int i = 0; i < pages.Count; i++)
            {
                int n = 3 + 3 * i, pw = pages[i].Width, ph = pages[i].Height;
                byte[] jpg;
                using (var flat = Flatten(pages[i])) jpg = Jpeg(flat, quality);
                offsets.Add(ms.Position);
                w(n + " 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + (pw + 2 * margin) + " " + (ph + 2 * margin) + "] /Resources << /XObject << /Im0 " + (n + 2) + " 0 R >> >> /Contents " + (n + 1) + " 0 R >>\nendobj\n");
                string content = "q\n" + pw + " 0 0 " + ph + " " + margin + " " + margin + " cm\n/Im0 Do\nQ\n";
                offsets.Add(ms.Position);
                w((n + 1) + " 0 obj\n<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n");
                offsets.Add(ms.Position);
                w((n + 2) + " 0 obj\n<< /Type /XObject /Subtype /Image /Width " + pw + " /Height " + ph + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpg.Length + " >>\nstream\n");
                ms.Write(jpg, 0, jpg.Length);
                w("\nendstream\nendobj\n");
            }
            long xref = ms.Position;
            w("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) w(o.ToString("D10") + " 00000 n \n");
            w("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return ms.ToArray();
        }

        /// <summary>The JPEG bytes of the first DCT image in a PDF, or null.</summary>
        static byte[] PdfJpeg(byte[] data)
        {
            var chars = new char[data.Length];
            for (int i = 0; i < data.Length; i++) chars[i] = (char)data[i];
            string s = new string(chars);
            int dct = s.IndexOf("/DCTDecode", StringComparison.Ordinal);
            if (dct < 0) return null;
            int dictStart = s.LastIndexOf(" obj", dct, StringComparison.Ordinal);
            int stream = s.IndexOf("stream", dct, StringComparison.Ordinal);
            if (dictStart < 0 || stream < 0) return null;
            Match m = Regex.Match(s.Substring(dictStart, stream - dictStart), @"/Length\s+(\d+)");
            int start = stream + 6;
            if (start < s.Length && s[start] == '\r') start++;
            if (start < s.Length && s[start] == '\n') start++;
            int len = m.Success ? int.Parse(m.Groups[1].Value) : s.IndexOf("endstream", start, StringComparison.Ordinal) - start;
            if (len <= 0 || start + len > data.Length) return null;
            var jpg = new byte[len];
            Array.Copy(data, start, jpg, 0, len);
            return jpg;
        }

        /// <summary>
        /// The memory block behind an address the program passes as int. Under 64-bit Mono
        /// IntPtr.ToInt32 keeps only the low 32 bits, so the full address is found again as the one
        /// with those low bits inside a readable and writable mapping of the process (the heap first).
        /// </summary>
        public static IntPtr Address(int address, int size)
        {
            if (IntPtr.Size == 4 || !File.Exists("/proc/self/maps")) return new IntPtr(address);
            long low = (uint)address, found = -1;
            foreach (string line in File.ReadLines("/proc/self/maps"))
            {
                string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 2 || !f[1].StartsWith("rw")) continue;
                string[] range = f[0].Split('-');
                long start = Convert.ToInt64(range[0], 16), end = Convert.ToInt64(range[1], 16);
                for (long high = start >> 32; high <= (end - 1) >> 32; high++)
                {
                    long a = (high << 32) | low;
                    if (a < start || a + size > end) continue;
                    if (line.EndsWith("[heap]")) return new IntPtr(a);
                    if (found < 0) found = a;
                }
            }
            return new IntPtr(found >= 0 ? found : low);
        }

        /// <summary>Font from a LOGFONT block (ANSI or wide face name) at the given address; null for 0.</summary>
        public static Font ReadFont(int address)
        {
            if (address == 0) return null;
            IntPtr p = Address(address, 60);
            int height = Math.Abs(Marshal.ReadInt32(p, 0));
            int weight = Marshal.ReadInt32(p, 16);
            var style = FontStyle.Regular;
            if (weight >= 600) style |= FontStyle.Bold;
            if (Marshal.ReadByte(p, 20) != 0) style |= FontStyle.Italic;
            if (Marshal.ReadByte(p, 21) != 0) style |= FontStyle.Underline;
            if (Marshal.ReadByte(p, 22) != 0) style |= FontStyle.Strikeout;
            bool wide = Marshal.ReadByte(p, 28) != 0 && Marshal.ReadByte(p, 29) == 0;
            var face = new StringBuilder();
            for (int i = 0; i < 31; i++)
            {
                int c = wide ? Marshal.ReadInt16(p, 28 + 2 * i) : Marshal.ReadByte(p, 28 + i);
                if (c == 0) break;
                face.Append((char)c);
            }
            return MakeFont(face.ToString(), height == 0 ? 20 : height, style);
        }

        /// <summary>
        /// Writes the font as a LOGFONT: 28 header bytes and a 32-byte ANSI face name (60 bytes, so
        /// it fits both the ANSI and the wide layout of the caller's buffer).
        /// </summary>
        public static void WriteFont(int address, Font f)
        {
            if (address == 0 || f == null) return;
            IntPtr p = Address(address, 60);
            Marshal.WriteInt32(p, 0, -(int)Math.Round(f.Unit == GraphicsUnit.Pixel ? f.Size : f.SizeInPoints * 96f / 72f));
            Marshal.WriteInt32(p, 4, 0);
            Marshal.WriteInt32(p, 8, 0);
            Marshal.WriteInt32(p, 12, 0);
            Marshal.WriteInt32(p, 16, f.Bold ? 700 : 400);
            Marshal.WriteByte(p, 20, (byte)(f.Italic ? 1 : 0));
            Marshal.WriteByte(p, 21, (byte)(f.Underline ? 1 : 0));
            Marshal.WriteByte(p, 22, (byte)(f.Strikeout ? 1 : 0));
            Marshal.WriteByte(p, 23, 1);
            for (int i = 24; i < 28; i++) Marshal.WriteByte(p, i, 0);
            string face = f.Name ?? "";
            for (int i = 0; i < 32; i++) Marshal.WriteByte(p, 28 + i, (byte)(i < face.Length && i < 31 && face[i] < 128 ? face[i] : 0));
        }

        public static Font MakeFont(string face, float pixels, FontStyle style)
        {
            try
            {
                return new Font(string.IsNullOrEmpty(face) ? "Arial" : face, pixels, style, GraphicsUnit.Pixel);
            }
            catch (Exception)
            {
                return new Font(FontFamily.GenericSansSerif, pixels, style, GraphicsUnit.Pixel);
            }
        }

        public static Bitmap Rotate(Bitmap src, double angle)
        {
            Size n = RotatedSize(src.Size, angle);
            var b = new Bitmap(n.Width, n.Height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                g.TranslateTransform(n.Width / 2f, n.Height / 2f);
                g.RotateTransform((float)angle);
                g.DrawImage(src, new RectangleF(-src.Width / 2f, -src.Height / 2f, src.Width, src.Height));
            }
            return b;
        }

        public static Size RotatedSize(Size s, double angle)
        {
            double r = angle * Math.PI / 180, c = Math.Abs(Math.Cos(r)), n = Math.Abs(Math.Sin(r));
            return new Size((int)Math.Round(s.Width * c + s.Height * n), (int)Math.Round(s.Width * n + s.Height * c));
        }

        delegate void PixelOp(ref int r, ref int g, ref int b);

        /// <summary>Runs op over every pixel of a 32bpp bitmap.</summary>
        static void Map(Bitmap bmp, PixelOp op)
        {
            var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData d = bmp.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            var buf = new byte[d.Stride * d.Height];
            Marshal.Copy(d.Scan0, buf, 0, buf.Length);
            for (int y = 0; y < d.Height; y++)
            {
                for (int x = 0, i = y * d.Stride; x < d.Width; x++, i += 4)
                {
                    int b = buf[i], g = buf[i + 1], r = buf[i + 2];
                    op(ref r, ref g, ref b);
                    buf[i] = Clamp(b);
                    buf[i + 1] = Clamp(g);
                    buf[i + 2] = Clamp(r);
                }
            }
            Marshal.Copy(buf, 0, d.Scan0, buf.Length);
            bmp.UnlockBits(d);
        }

        static byte Clamp(double v) { return (byte)(v < 0 ? 0 : v > 255 ? 255 : v); }

        /// <summary>3x3 convolution with an added offset.</summary>
        static void Convolve(Bitmap bmp, float[] k, int offset)
        {
            using (Bitmap src = (Bitmap)bmp.Clone())
            {
                var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                BitmapData s = src.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var a = new byte[s.Stride * s.Height];
                Marshal.Copy(s.Scan0, a, 0, a.Length);
                src.UnlockBits(s);
                var o = (byte[])a.Clone();
                for (int y = 1; y < rect.Height - 1; y++)
                {
                    for (int x = 1; x < rect.Width - 1; x++)
                    {
                        for (int c = 0; c < 3; c++)
                        {
                            float sum = offset;
                            for (int j = 0; j < 9; j++) sum += k[j] * a[(y + j / 3 - 1) * s.Stride + (x + j % 3 - 1) * 4 + c];
                            o[y * s.Stride + x * 4 + c] = Clamp(sum);
                        }
                    }
                }
                BitmapData d = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(o, 0, d.Scan0, o.Length);
                bmp.UnlockBits(d);
            }
        }

        /// <summary>
        /// Special effects by id (0 grey, 1 threshold at a (default 128), 2 negative, 4 blur,
        /// 5 sharpen); false for ids this stand-in does not know.
        /// </summary>
        public static bool Effect(Bitmap bmp, int id, int a)
        {
            int t = a > 0 ? a : 128;
            switch (id)
            {
                case 0: Map(bmp, (ref int r, ref int g, ref int b) => { r = g = b = (r * 299 + g * 587 + b * 114) / 1000; }); return true;
                case 1: Map(bmp, (ref int r, ref int g, ref int b) => { r = g = b = (r * 299 + g * 587 + b * 114) / 1000 >= t ? 255 : 0; }); return true;
                case 2: Map(bmp, (ref int r, ref int g, ref int b) => { r = 255 - r; g = 255 - g; b = 255 - b; }); return true;
                case 4: Convolve(bmp, Enumerable.Repeat(1f / 9, 9).ToArray(), 0); return true;
                case 5: Convolve(bmp, new float[] { 0, -1, 0, -1, 5, -1, 0, -1, 0 }, 0); return true;
            }
            return false;
        }

        /// <summary>
        /// Colour levels: input black/white to output black/white on the channels of nChannel
        /// (1 red, 2 green, 4 blue). With nWhitePrecent > 0 the input white is taken where that
        /// percentage of the pixels is brighter. Returns the input white used.
        /// </summary>
        public static int Levels(Bitmap bmp, Effect_ColorCurvesArgInfo x)
        {
            int inB = x.nInputB, inW = x.nInputW;
            if (bmp != null && x.nWhitePrecent > 0)
            {
                var hist = new long[256];
                Map(bmp, (ref int r, ref int g, ref int b) => { hist[(r * 299 + g * 587 + b * 114) / 1000]++; });
                long total = (long)bmp.Width * bmp.Height, want = total * x.nWhitePrecent / 100, seen = 0;
                for (inW = 255; inW > 0; inW--)
                {
                    seen += hist[inW];
                    if (seen >= want) break;
                }
            }
            if (inW <= inB) inW = Math.Min(255, inB + 1);
            if (bmp != null)
            {
                int ch = x.nChannel == 0 ? 7 : x.nChannel, oB = x.nOutputB, oW = x.nOutputW, iB = inB, iW = inW;
                Func<int, int> f = v => oB + (Math.Min(Math.Max(v, iB), iW) - iB) * (oW - oB) / (iW - iB);
                Map(bmp, (ref int r, ref int g, ref int b) =>
                {
                    if ((ch & 1) != 0) r = f(r);
                    if ((ch & 2) != 0) g = f(g);
                    if ((ch & 4) != 0) b = f(b);
                });
            }
            return inW;
        }
    }
}
