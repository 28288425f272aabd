/*
 * Lists certifications in a ListFragment. NewInstance stores the array, and OnCreate wraps it in
 * CertificationAdapter, which writes each certification's type, status, language and expiry into a
 * row's text views.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Models;

namespace GartaVio.Screens
{
    public class CertificationListFragment : AndroidX.Fragment.App.ListFragment
    {
        private Certification[] models;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The adapter is built in OnCreate from the array NewInstance stored, before any view
            // exists.
            ListAdapter = new CertificationAdapter(Activity, models);
        }

        public static CertificationListFragment NewInstance(Certification[] models)
        {
            return new CertificationListFragment
            {
                models = models
            };
        }

        private class CertificationAdapter : BaseAdapter<Certification>
        {
            private readonly Activity _context;
            private Certification[] Models { get; set; }

            public CertificationAdapter(Activity context, Certification[] models)
            {
                _context = context;
                Models = models;
            }

            public override Certification this[int position] => Models[position];

            public override int Count => Models.Length;

            /// <summary>
            /// Item IDs are just row positions.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var model = this[position];
                // Recycled rows are reused, but with no holder the child views are looked up again
                // on every call.
                var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.CertificationListItem, null);

                // The fields go into views whose IDs carry other names: Type into lblName, Status
                // into lblService, Language into lblLastDOS and Expires into lblSubmitButon.
                view.FindViewById<TextView>(Resource.Id.lblName).Text = model.Type;
                view.FindViewById<TextView>(Resource.Id.lblService).Text = model.Status;
                view.FindViewById<TextView>(Resource.Id.lblLastDOS).Text = model.Language;
                view.FindViewById<TextView>(Resource.Id.lblSubmitButon).Text = model.Expires;

                return view;
            }
        }
    }
}
