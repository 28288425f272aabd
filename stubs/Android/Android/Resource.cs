// Stands in for Mono.Android's framework resource table Android.Resource (the android:* layouts, ids, colours,
// drawables and animations the app names); FrameworkLayouts holds those layouts and colours as the host reads them.
using System.Xml.Linq;

namespace Android
{
	public sealed class Resource
	{
		public sealed class Layout
		{
			public const int SimpleListItem1 = 0x01090003, SimpleListItem2 = 0x01090004, SimpleSpinnerItem = 0x01090008,
				SimpleSpinnerDropDownItem = 0x01090009, SimpleDropDownItem1Line = 0x0109000a, SimpleListItemMultipleChoice = 0x01090010;
		}
		public sealed class Id { public const int List = 0x0102000a, Text1 = 0x01020014, Text2 = 0x01020015; }
		public sealed class Color { public const int BackgroundDark = 0x0106000e, BackgroundLight = 0x0106000f; }
		public sealed class Drawable { public const int IcMenuEdit = 0x0108003e, IcMenuSave = 0x01080049; }
		public sealed class Animation { public const int FadeIn = 0x010a0000, FadeOut = 0x010a0001, SlideOutRight = 0x010a0003; }
		public sealed class Animator { public const int FadeIn = 0x010b0000, FadeOut = 0x010b0001; }
	}
}

namespace Android.Host
{
	static class FrameworkLayouts
	{
		const string A = "xmlns:android=\"http://schemas.android.com/apk/res/android\"";
		/// <summary>
		/// Every name except SimpleListItem2 and SimpleListItemMultipleChoice, known or not, gives
		/// a bare TextView with id text1, without the padding and text style that Android's layouts
		/// set.
		/// </summary>
		internal static XElement Get(string name) => XElement.Parse(name switch
		{
			"SimpleListItem2" => $"<LinearLayout {A}><TextView android:id=\"@android:id/text1\"/><TextView android:id=\"@android:id/text2\"/></LinearLayout>",
			"SimpleListItemMultipleChoice" => $"<CheckedTextView {A} android:id=\"@android:id/text1\"/>",
			_ => $"<TextView {A} android:id=\"@android:id/text1\"/>",
		});

		internal static string Color(string name) => name == "BackgroundDark" ? "#FF000000" : "#FFFFFFFF";
	}
}
