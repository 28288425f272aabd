using Android.OS;
using Android.Views;
using Android.Widget;
using GartaVio.Interfaces;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace GartaVio.Screens
{
    /// <summary>
    /// Edits a longer text, e.g. a session's progress note. Done hands the text to the screen
    /// that asked for it and pops back to the screen pushed under fragToPopTo.
    /// </summary>
    public class TextEntryFragment : Fragment
    {
        private string _text;
        private ITextEdited _srcFrag;
        private string _fragToPopTo;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.TextEntryFragment, container, false);
            var textField = view.FindViewById<EditText>(Resource.Id.textEntryText);
            textField.Text = _text;

            view.FindViewById<Button>(Resource.Id.textEntryDone).Click += (s, e) =>
            {
                _srcFrag.TextEdited(textField.Text);
                ((INavigationController)Activity).PopFragment(_fragToPopTo);
            };
            return view;
        }

        /// <summary>
        /// Arguments are kept in fields, as on ProgressHelperFragment.
        /// </summary>
        public static TextEntryFragment TextEntryFragmentInstance(string text, ITextEdited srcFrag, string fragToPopTo)
        {
            return new TextEntryFragment
            {
                _text = text,
                _srcFrag = srcFrag,
                _fragToPopTo = fragToPopTo
            };
        }
    }
}
