// Stands in for Com.Github.Barteksc.Pdfviewer (PDFView and its Configurator): the view holds the document's bytes
// and reports how many pages it has and the text its pages show.
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Github.Barteksc.Pdfviewer
{
	public class PDFView : View
	{
		byte[] document;
		public PDFView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Configurator FromBytes(byte[] bytes) => new Configurator(this, bytes);
		int PageCount;
		string[] Lines = new string[0];

		internal override string Describe() => document == null ? "empty"
			: document.Length + " bytes, " + PageCount + " pages" + string.Concat(Lines.Select(l => " \"" + l + "\""));

		// The strings the (uncompressed) content streams draw with Tj and '.
		static string[] Text(string pdf) => Regex.Matches(pdf, @"stream\r?\n(.*?)endstream", RegexOptions.Singleline)
			.SelectMany(s => Regex.Matches(s.Groups[1].Value, @"\(((?:\\.|[^\\)])*)\)\s*(?:Tj|')"))
			.Select(t => Regex.Replace(t.Groups[1].Value, @"\\(.)", "$1")).ToArray();

		public class Configurator : Java.Lang.Object
		{
			readonly PDFView view; readonly byte[] bytes;
			internal Configurator(PDFView v, byte[] b) { view = v; bytes = b; }
			public void Load()
			{
				view.document = bytes;
				view.PageCount = bytes == null ? 0 : Regex.Matches(Encoding.Latin1.GetString(bytes), @"/Type\s*/Page\b").Count;
				view.Lines = bytes == null ? new string[0] : Text(Encoding.Latin1.GetString(bytes));
			}
		}
	}
}
