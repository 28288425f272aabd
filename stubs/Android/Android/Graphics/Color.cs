// Stands in for Android.Graphics.Color of Mono.Android: an ARGB colour with the named colours the app uses.
using System.Globalization;
using SD = System.Drawing;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		public Color(int argb) { this.argb = argb; }
		internal int ToArgb() => argb;
		public static implicit operator int(Color c) => c.argb;

		// "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".
		internal static Color ParseColor(string colorString)
		{
			// Unlike Android's parseColor, which takes only #RRGGBB, #AARRGGBB or a colour name,
			// this doubles each digit of a short form, so "#F0A" gives opaque "#FF00AA", and knows
			// no names.
			var h = colorString.TrimStart('#');
			if (h.Length <= 4) h = string.Concat(System.Linq.Enumerable.Select(h, ch => new string(ch, 2)));
			var v = uint.Parse(h, NumberStyles.HexNumber);
			if (h.Length == 6) v |= 0xFF000000;
			return new Color((int)v);
		}

		static Color Of(SD.Color c) => new Color(c.ToArgb());
		public static Color Black => Of(SD.Color.Black);
		public static Color White => Of(SD.Color.White);
		public static Color Red => Of(SD.Color.Red);
		public static Color Gray => Of(SD.Color.Gray);
		public static Color LightGray => Of(SD.Color.LightGray);
		public static Color DarkGrey => Of(SD.Color.DarkGray);
		public static Color DarkSeaGreen => Of(SD.Color.DarkSeaGreen);
		public static Color YellowGreen => Of(SD.Color.YellowGreen);
		public static Color Turquoise => Of(SD.Color.Turquoise);
		public static Color Tomato => Of(SD.Color.Tomato);
		public static Color SteelBlue => Of(SD.Color.SteelBlue);
		public static Color SandyBrown => Of(SD.Color.SandyBrown);
		public static Color Plum => Of(SD.Color.Plum);
		public static Color Peru => Of(SD.Color.Peru);
		public static Color OliveDrab => Of(SD.Color.OliveDrab);
		public static Color MediumPurple => Of(SD.Color.MediumPurple);
		public static Color DarkGoldenrod => Of(SD.Color.DarkGoldenrod);
		public static Color Coral => Of(SD.Color.Coral);
		public static Color CadetBlue => Of(SD.Color.CadetBlue);
		public static Color BurlyWood => Of(SD.Color.BurlyWood);

		public override string ToString() => "#" + ((uint)argb).ToString("X8");
	}
}
