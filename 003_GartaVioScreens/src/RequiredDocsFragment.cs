/*
 * Lists the required documents passed in through NewInstance, missing ones first and the rest by
 * title. Each row shows the title in red when the document is missing, along with either the
 * expiry text or "Missing". Rows that have instructions show an info button that toasts them. The
 * button's handler is kept in its Tag so that a recycled row can unhook it before binding its own.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using BelneLin.BL.Models;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
  public class RequiredDocsFragment : ListFragment
  {
    ReqDoc[] models;
    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      // NewInstance must set models before OnCreate runs. Ordering by Missing descending puts true
      // before false, then titles sort ascending within each group.
      ListAdapter =
        new ReqDocsAdapter(Activity,
        (from reqdoc in models orderby reqdoc.Missing descending, reqdoc.Title ascending select reqdoc).ToArray());
    }

    class ReqDocsAdapter : BaseAdapter<ReqDoc>
    {
      Android.App.Activity _context;
      ReqDoc[] Models { get; set; }

      public ReqDocsAdapter(Android.App.Activity context, ReqDoc[] models)
      {
        _context = context;
        Models = models;
      }

      public override ReqDoc this[int position] => Models[position];

      public override int Count => Models.Length;

      public override long GetItemId(int position)
      {
        return position;
      }

      public override View GetView(int position, View convertView, ViewGroup parent)
      {
        var item = this[position];
        var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.reqdoc_row, null);
        view.FindViewById<TextView>(Resource.Id.textViewTitle).Text = item.Title;
        // "Missing" appears only when Expires is empty and Missing is true. A missing document
        // that has an expiry text shows that text instead.
        view.FindViewById<TextView>(Resource.Id.textViewExpires).Text = string.IsNullOrEmpty(item.Expires) && item.Missing ? "Missing" : item.Expires;

        var info = view.FindViewById<ImageButton>(Resource.Id.infoImageButton);
        Android.Graphics.Color color = Settings.DarkTheme ? Android.Graphics.Color.White : Android.Graphics.Color.Black;
        view.FindViewById<TextView>(Resource.Id.textViewTitle).SetTextColor(item.Missing ? Android.Graphics.Color.Red : color);

        if (string.IsNullOrEmpty(item.Instructions))
        {
          // Invisible keeps the button's space in the row, and the early return leaves handler
          // binding to rows that have instructions.
          info.Visibility = ViewStates.Invisible;
          return view;
        }
        info.Visibility = ViewStates.Visible;
        // The handler of the button's previous bind is kept in its Tag and removed first, so one tap
        // on a recycled view raises one toast with this row's instructions.
        if (info.Tag is InfoClick previous) info.Click -= previous.Handler;
        EventHandler handler = (s, e) =>
        {
          _context.RunOnUiThread(() =>
          {
            Toast.MakeText(_context, item.Instructions, ToastLength.Short).Show();
          });
        };
        info.Tag = new InfoClick { Handler = handler };
        info.Click += handler;

        return view;
      }

      /// <summary>
      /// Wraps the managed handler in a Java.Lang.Object so it can be stored in View.Tag, which
      /// accepts only Java objects.
      /// </summary>
      class InfoClick : Java.Lang.Object
      {
        public EventHandler Handler { get; set; }
      }
    }
    public static RequiredDocsFragment NewInstance(ReqDoc[] models)
    {
      return new RequiredDocsFragment
             {
                 models = models
             };
    }
  }
}
