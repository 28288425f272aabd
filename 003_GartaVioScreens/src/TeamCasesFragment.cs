/*
 * Shows a student's team cases in a list, or an empty-state message instead. NewInstance keeps the
 * array in a field. OnCreateView inflates a layout holding both the message and the list, hides
 * whichever does not apply, and gives the list a private adapter that reads the array by index.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Models;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace GartaVio.Screens
{
    /// <summary>
    /// Read-only list of a student's team: the other cases of the student, each with its provider,
    /// service type and mandate; "No cases found" when there are none.
    /// </summary>
    public class TeamCasesFragment : Fragment
    {
        private Student[] _cases;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.TeamCasesFragment, container, false);
            var empty = view.FindViewById<TextView>(Resource.Id.teamCasesEmpty);
            var list = view.FindViewById<ListView>(Resource.Id.teamCasesList);

            // Null and an empty array both count as no cases: the list is hidden and the message
            // stays visible. With three cases, the message is hidden and the adapter shows three
            // rows.
            if (_cases == null || _cases.Length == 0)
            {
                list.Visibility = ViewStates.Gone;
            }
            else
            {
                empty.Visibility = ViewStates.Gone;
                list.Adapter = new TeamCaseAdapter(Activity, _cases);
            }
            return view;
        }

        public static TeamCasesFragment NewInstance(Student[] cases)
        {
            return new TeamCasesFragment { _cases = cases };
        }

        private class TeamCaseAdapter : BaseAdapter<Student>
        {
            private readonly Activity _context;
            private readonly Student[] _items;

            public TeamCaseAdapter(Activity context, Student[] items)
            {
                _context = context;
                _items = items;
            }

            public override Student this[int position] => _items[position];

            public override int Count => _items.Length;

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = _items[position];
                var view = convertView ?? _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);
                // The top line joins the name and the service type, so a case with EName X and
                // ServiceType Y shows "X (Y)". The mandate goes on the second line, and a recycled
                // row gets both texts overwritten.
                view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = $"{item.EName} ({item.ServiceType})";
                view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = item.Mandate;
                return view;
            }
        }
    }
}
