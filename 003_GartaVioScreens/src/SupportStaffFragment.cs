/*
 * Shows support staff as a sectioned list. OnCreate groups the array given to NewInstance by Task,
 * orders the groups by task name descending, and adds each group to a SeparatedListAdapter under
 * its task as the header. A SupportStaffAdapter renders each section's rows, showing the worker's
 * name, email, phone and a picture decoded from base64.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.IO;
using System.Linq;
using BelneLin.BL.Models;
using GartaVio.Classes;

namespace GartaVio.Screens
{
    public class SupportStaffFragment : AndroidX.Fragment.App.ListFragment
    {
        private SupportStaff[] models;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var adapter = new SeparatedListAdapter(Activity, Resource.Layout.SeperatedListItem);
            // Models must be set through NewInstance before OnCreate runs, otherwise GroupBy
            // throws. Staff with a null Task go under an empty header.
            var dict = models.GroupBy(x => x.Task ?? "").ToDictionary(g => g.Key, g => g.ToArray()).OrderByDescending(de => de.Key);
            // For example, tasks "Speech", "OT" and null give sections in the order "Speech",
            // "OT", then the empty header. The empty string sorts below any other key, and the
            // order is descending.
            foreach (var section in dict)
            {
                string header = section.Key;
                SupportStaff[] staff = section.Value;

                // Each section gets its own adapter over only that group's array, so row positions
                // are local to the section.
                adapter.AddSection(header, new SupportStaffAdapter(Activity, staff));
            }
            ListAdapter = adapter;

        }

        private class SupportStaffAdapter : Android.Widget.BaseAdapter<SupportStaff>
        {
            SupportStaff[] Models { get; set; }
            private Activity _context;

            public SupportStaffAdapter(Activity context, SupportStaff[] models)
            {

                _context = context;
                Models = models;
            }

            public override SupportStaff this[int position] => Models[position];

            public override int Count => Models.Length;

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var worker = this[position];
                View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.list_item_support_worker, null);
                // With no picture, the image is cleared so a recycled row does not keep its
                // previous bitmap.
                if (!string.IsNullOrEmpty(worker.Pic))
                {
                    // The picture is decoded again each time the row is bound. A malformed string
                    // throws FormatException from Convert.FromBase64String.
                    var bitmap = BitmapFactory.DecodeStream(new MemoryStream(Convert.FromBase64String(worker.Pic)));
                    view.FindViewById<ImageView>(Resource.Id.profilePicture).SetImageBitmap(bitmap);
                }
                else
                {
                    view.FindViewById<ImageView>(Resource.Id.profilePicture).SetImageBitmap(null);
                }

                // Adding the char separator yields a string; for example, FirstName "A" and
                // LastName "B" give "A B".
                view.FindViewById<TextView>(Resource.Id.name).Text = worker.FirstName + ' ' + worker.LastName;
                view.FindViewById<TextView>(Resource.Id.email).Text = worker.Email;
                view.FindViewById<TextView>(Resource.Id.phoneNumber).Text = worker.PhoneNumber;
                return view;
            }

        }

        /// <summary>
        /// Use this to create the fragment, because OnCreate reads models immediately.
        /// </summary>
        public static SupportStaffFragment NewInstance(SupportStaff[] models)
        {
            return new SupportStaffFragment()
            {
                models = models
            };
        }


    }
}
