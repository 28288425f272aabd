// Stands in for Android.Graphics (Bitmap, BitmapFactory, Canvas, Paint, Path, RectF) and Android.Graphics.Drawables
// .Drawable of Mono.Android, only as far as a signature pad needs: strokes are drawn into ARGB pixels, and a bitmap
// is written to and read from a real PNG (zlib through System.IO.Compression).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		internal string Name, File;
		internal Drawable() { }
		protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace Android.Graphics
{
	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;
		public RectF() { }
		public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		protected RectF(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		internal readonly int[] Pixels;
		Bitmap(int w, int h) { Width = w; Height = h; Pixels = new int[w * h]; }
		public int Width { get; }
		public int Height { get; }

		public sealed class Config : Java.Lang.Object
		{
			public static readonly Config Argb8888 = new Config();
			Config() { }
		}

		public enum CompressFormat { Png }

		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			if (width <= 0 || height <= 0) throw new ArgumentException("width and height must be > 0");
			return new Bitmap(width, height);
		}


		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			Png.Write(this, stream);
			return true;
		}

		internal static Bitmap FromPng(Stream s) => Png.Read(s, (w, h) => new Bitmap(w, h));
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeStream(Stream stream)
		{
			// Only 8-bit RGBA PNGs with unfiltered rows and no interlace decode; filtered or other
			// PNGs and formats such as JPEG give null here, where Android would decode them.
			try { return Bitmap.FromPng(stream); } catch (InvalidDataException) { return null; } catch (EndOfStreamException) { return null; }
		}

		// Only a raster drawable decodes; a vector or XML drawable gives null, as on a phone.
		public static Bitmap DecodeResource(Content.Res.Resources res, int id)
		{
			var d = res.GetDrawable(id);
			if (d.File == null || !d.File.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) return null;
			using var f = System.IO.File.OpenRead(d.File);
			return DecodeStream(f);
		}
	}

	public class Paint : Java.Lang.Object
	{
		public enum Style { Stroke, Fill }
		public Color Color { get; set; } = Color.Black;
		public float StrokeWidth { get; set; } = 1;
		public bool AntiAlias { get; set; }
		internal Style PaintStyle = Style.Fill;
		public void SetStyle(Style style) => PaintStyle = style;
	}

	public class Path : Java.Lang.Object
	{
		internal readonly List<List<(float x, float y)>> Strokes = new List<List<(float, float)>>();
		public void MoveTo(float x, float y) => Strokes.Add(new List<(float, float)> { (x, y) });
		public void LineTo(float x, float y) { if (Strokes.Count == 0) MoveTo(0, 0); Strokes[^1].Add((x, y)); }
		public void Reset() => Strokes.Clear();
	}

	public class Canvas : Java.Lang.Object
	{
		readonly Bitmap bitmap;
		public Canvas(Bitmap bitmap) { this.bitmap = bitmap; }
		public int Width => bitmap.Width;
		public int Height => bitmap.Height;

		/// <summary>
		/// Every pixel is overwritten with the colour, alpha included, unlike Android, which blends
		/// it source-over onto the pixels already there; an opaque colour gives the same result
		/// both ways.
		/// </summary>
		public void DrawColor(Color color) => Array.Fill(bitmap.Pixels, color.ToArgb());

		public void DrawPath(Path path, Paint paint)
		{
			// Every path is stroked as round dabs StrokeWidth across in the exact paint colour:
			// Fill style, AntiAlias and alpha blending are ignored, so a filled path, a one-point
			// stroke or a translucent colour comes out otherwise than on Android.
			foreach (var s in path.Strokes)
				for (int i = 0; i < s.Count; i++)
					DrawLine(s[Math.Max(0, i - 1)].x, s[Math.Max(0, i - 1)].y, s[i].x, s[i].y, paint);
		}

		void DrawLine(float x0, float y0, float x1, float y1, Paint paint)
		{
			float r = Math.Max(0.5f, paint.StrokeWidth / 2);
			int steps = (int)Math.Ceiling(Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0))) + 1;
			for (int i = 0; i <= steps; i++)
			{
				float cx = x0 + (x1 - x0) * i / steps, cy = y0 + (y1 - y0) * i / steps;
				for (int y = (int)(cy - r); y <= (int)(cy + r); y++)
					for (int x = (int)(cx - r); x <= (int)(cx + r); x++)
						if (x >= 0 && y >= 0 && x < bitmap.Width && y < bitmap.Height && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r)
							bitmap.Pixels[y * bitmap.Width + x] = paint.Color.ToArgb();
			}
		}

		// The source (or all of it) scaled into the destination rectangle; transparent pixels leave the canvas as it is.
		public void DrawBitmap(Bitmap source, Rect src, Rect dst, Paint paint)
		{
			src ??= new Rect(0, 0, source.Width, source.Height);
			for (int y = Math.Max(0, dst.Top); y < Math.Min(Height, dst.Bottom); y++)
				for (int x = Math.Max(0, dst.Left); x < Math.Min(Width, dst.Right); x++)
				{
					int sx = src.Left + (x - dst.Left) * (src.Right - src.Left) / Math.Max(1, dst.Right - dst.Left);
					int sy = src.Top + (y - dst.Top) * (src.Bottom - src.Top) / Math.Max(1, dst.Bottom - dst.Top);
					var p = source.Pixels[sy * source.Width + sx];
					// A pixel with any non-zero alpha replaces the canvas pixel outright,
					// unblended, and the paint is ignored, unlike Android, which blends partly
					// transparent pixels.
					if ((p >> 24) != 0) bitmap.Pixels[y * bitmap.Width + x] = p;
				}
		}
	}

	public class Rect : Java.Lang.Object
	{
		public int Left, Top, Right, Bottom;
		public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	// PNG, 8-bit RGBA with unfiltered rows and no interlace, written and read: the app's own signatures and the seed's
	// images are all of that kind.
	static class Png
	{
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		internal static void Write(Bitmap b, Stream s)
		{
			s.Write(Signature);
			var ihdr = new byte[13];
			Be(ihdr, 0, b.Width); Be(ihdr, 4, b.Height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(s, "IHDR", ihdr);
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = 0; y < b.Height; y++)
				{
					z.WriteByte(0);
					for (int x = 0; x < b.Width; x++)
					{
						var p = b.Pixels[y * b.Width + x];
						z.WriteByte((byte)(p >> 16)); z.WriteByte((byte)(p >> 8)); z.WriteByte((byte)p); z.WriteByte((byte)(p >> 24));
					}
				}
			Chunk(s, "IDAT", raw.ToArray());
			Chunk(s, "IEND", Array.Empty<byte>());
		}

		internal static Bitmap Read(Stream s, Func<int, int, Bitmap> create)
		{
			var r = new BinaryReader(s);
			if (!r.ReadBytes(8).SequenceEqual(Signature)) throw new InvalidDataException("not a PNG");
			int w = 0, h = 0, depth = 0, type = 0;
			var idat = new MemoryStream();
			while (true)
			{
				var len = ReadBe(r);
				var name = new string(r.ReadChars(4));
				var data = r.ReadBytes(len);
				r.ReadBytes(4);
				if (name == "IHDR") { w = ReadBe(data, 0); h = ReadBe(data, 4); depth = data[8]; type = data[9]; if (data[12] != 0) throw new InvalidDataException("interlaced PNG"); }
				else if (name == "IDAT") idat.Write(data);
				else if (name == "IEND") break;
			}
			if (depth != 8 || type != 6) throw new InvalidDataException($"PNG bit depth {depth}, colour type {type}");
			idat.Position = 0;
			using var z = new ZLibStream(idat, CompressionMode.Decompress);
			var bmp = create(w, h);
			var cur = new byte[w * 4];
			for (int y = 0; y < h; y++)
			{
				if (z.ReadByte() != 0) throw new InvalidDataException("filtered PNG row");
				z.ReadExactly(cur);
				for (int x = 0; x < w; x++)
					bmp.Pixels[y * w + x] = Argb(cur[x * 4 + 3], cur[x * 4], cur[x * 4 + 1], cur[x * 4 + 2]);
			}
			return bmp;
		}

		static int Argb(int a, int r, int g, int b) => a << 24 | r << 16 | g << 8 | b;
		static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static int ReadBe(byte[] b, int o) => b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3];
		static int ReadBe(BinaryReader r) => ReadBe(r.ReadBytes(4), 0);

		static void Chunk(Stream s, string name, byte[] data)
		{
			var head = new byte[4]; Be(head, 0, data.Length); s.Write(head);
			var body = System.Text.Encoding.ASCII.GetBytes(name).Concat(data).ToArray();
			s.Write(body);
			var crc = new byte[4]; Be(crc, 0, (int)Crc(body)); s.Write(crc);
		}

		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (var d in data)
			{
				c ^= d;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}
}
