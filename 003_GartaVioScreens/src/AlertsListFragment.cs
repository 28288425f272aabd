/*
 * Shows an array of alerts as a two-line list, with the mobile message on top and the full text
 * below. NewInstance stores the array in a field, and OnCreate hands it to a private adapter that
 * indexes the array directly, so positions and item ids are array indexes.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Models;

namespace GartaVio.Screens
{
    /// <summary>
    /// Read-only list of the staff member's alerts: the mobile message, with the full text below.
    /// </summary>
    public class AlertsListFragment : AndroidX.Fragment.App.ListFragment
    {
        private Alert[] models;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ListAdapter = new AlertAdapter(Activity, models);
        }

        public static AlertsListFragment NewInstance(Alert[] models)
        {
            return new AlertsListFragment
            {
                models = models
            };
        }

        private class AlertAdapter : BaseAdapter<Alert>
        {
            private readonly Activity _context;
            private Alert[] Models { get; set; }

            public AlertAdapter(Activity context, Alert[] models)
            {
                _context = context;
                Models = models;
            }

            public override Alert this[int position] => Models[position];

            public override int Count => Models.Length;

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var model = this[position];
                // A recycled row is reused as it is, and both of its texts are overwritten, so no
                // earlier alert's text stays on it. Only a fresh row is inflated from the
                // platform's two-line layout.
                var view = convertView ?? _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);
                view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = model.MobileMsg;
                view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = model.MsgTxt;
                return view;
            }
        }
    }
}
