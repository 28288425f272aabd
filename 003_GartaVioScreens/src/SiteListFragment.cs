/*
 * Lists every site name held by ItemStore and, on a tap, opens the detail screen for that site.
 */
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BelneLin.Data;

namespace GartaVio.Screens
{
    public class SiteListFragment : ListFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var sites = ItemStore.Instance.Sites.Select(x => x.SiteName).ToArray();
            ListAdapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, sites);
        }

        public override void OnListItemClick(ListView l, View v, int position, long id)
        {
            base.OnListItemClick(l, v, position, id);
            // The name array is built in Sites order in OnCreate, so the tapped position maps
            // straight back to the same site.
            var site = ItemStore.Instance.Sites[position];
            ((MainActivity)Activity).PushFragment(SiteDetailsFragment.SiteDetailsFragmentInstance(site));
        }
    }
}
