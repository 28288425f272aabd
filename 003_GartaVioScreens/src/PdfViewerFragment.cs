/*
 * Shows a PDF that is held in memory as a byte array. NewInstance keeps the bytes in a field, and
 * OnCreateView hands them to the PDFView from the pdf layout and loads them. The bytes are not
 * written to the arguments bundle, so they exist only on this instance.
 */
using Android.OS;
using Android.Views;
using Com.Github.Barteksc.Pdfviewer;

namespace GartaVio.Screens
{
	using AndroidX.Fragment.App;
	using Java.IO;
	using Uri = Android.Net.Uri;

	public class PdfViewerFragment : Fragment
	{
		byte[] pdf;
		
		PDFView _pdfView;

	    public override void OnCreate(Bundle savedInstanceState)
	    {
	        base.OnCreate(savedInstanceState);
	    }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = inflater.Inflate(Resource.Layout.pdf, container, false);
			_pdfView = view.FindViewById<PDFView>(Resource.Id.pdf_view);
			// The document is loaded again each time the view is created, from the bytes
			// NewInstance stored.
			_pdfView.FromBytes(this.pdf).Load();
			return view;
		}

        public static PdfViewerFragment NewInstance(byte[] pdf)
        {
            return new PdfViewerFragment{pdf = pdf};
        }

	}
}
