/*
 * Shows the holidays returned by ItemStore in a list. Each row shows the date, the description and
 * the SEIT and RS values with their labels. The adapter is built once in OnCreate from the array
 * fetched at that time.
 */
using Android.Widget;
using Android.OS;
using AndroidX.Fragment.App;
using Android.App;
using Android.Views;
using BelneLin.Data;
using BelneLin.BL.Models;

namespace GartaVio.Screens
{
  public class HolidaysFragment : AndroidX.Fragment.App.ListFragment
  {
    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      // Set in OnCreate, so the list reflects the data as it was when the fragment was created.
      ListAdapter = new HolidayListAdapter(this.Activity, ItemStore.Instance.GetHolidays());
    }

    class HolidayListAdapter : BaseAdapter<Holiday>
    {
      private Activity context;
      private Holiday[] items;

      public HolidayListAdapter(Activity context, Holiday[] items)
      {
        this.context = context;
        this.items = items;
      }

      public override long GetItemId(int position)
      {
        return position;
      }

      /// <summary>
      /// Reuses convertView when the list supplies one, but looks up the four text views again on
      /// every bind.
      /// </summary>
      public override View GetView(int position, View convertView, ViewGroup parent)
      {
        var item = items[position];
        View view = convertView;
        if (view == null) // no view to re-use, create new
          view = context.LayoutInflater.Inflate(Resource.Layout.HolidaysListEntryView, null);
        view.FindViewById<TextView>(Resource.Id.textDate).Text = item.fDate;
        view.FindViewById<TextView>(Resource.Id.textDescription).Text = item.Description;
        view.FindViewById<TextView>(Resource.Id.textSeit).Text = "SEIT: " + item.SEIT;
        view.FindViewById<TextView>(Resource.Id.textRS).Text = "RS: " + item.RS;
        return view;
      }

      public override int Count
      {
        // Reads items.Length directly, so a null array from the store would fail here.
        get { return items.Length; }
      }

      public override Holiday this[int position]
      {
        get { return items[position]; }
      }
    }
  }
}
