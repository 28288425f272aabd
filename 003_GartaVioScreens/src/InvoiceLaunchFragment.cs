/*
 * Lets the user pick a billing month and loads the invoice data for it. The spinner lists months
 * from the current one backwards, and the month it preselects depends on the day of the month. The
 * fetch button stops with a toast when offline. Otherwise it shows a progress overlay, syncs
 * pending data, processes students for the chosen month and then runs five fetches at once. When
 * all of them finish it opens InvoiceStudentListFragment, and a failure is reported to App Center
 * and shown in a toast.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using System.Linq;
using System;
using System.Collections.Generic;
using Android.Widget;
using BelneLin.BL.Managers;
using Android.App;
using BelneLin.Data;
using Microsoft.AppCenter.Crashes;
using BelneLin.Helpers;
using System.Threading.Tasks;
using AndroidHUD;

namespace GartaVio.Screens
{
    public class InvoiceLaunchFragment : AndroidX.Fragment.App.Fragment
    {
        Spinner _invoiceMonthSpinner;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            RetainInstance = true;
            View view = inflater.Inflate(Resource.Layout.invoice_launch_layout, container, false);
            _invoiceMonthSpinner = view.FindViewById<Spinner>(Resource.Id.invoiceMonthSpinner);
            List<DateTime> billingMonths = new List<DateTime>();
            // Starts at the first of the current month and steps back one month at a time while
            // the date is no earlier than the same day fifteen months ago. On the 10th this gives
            // 15 months, the current month plus 14 earlier ones. On the 1st the sixteenth month
            // equals the limit and is included.
            DateTime startDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            while (startDate >= DateTime.Today.AddMonths(-15))
            {
                billingMonths.Add(startDate);
                startDate = startDate.AddMonths(-1);
            }
            // Entry order matches billingMonths, with index 0 as the current month, so a spinner
            // position indexes that list directly.
            string[] billingMonthsText = billingMonths.Select(x => x.ToString("MMMM yyyy")).ToArray();
            _invoiceMonthSpinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, billingMonthsText);
            //select this month if today is after 20th else select last month
            int selection = DateTime.Today.Day > 20 ? 0 : 1;
            // On the 21st index 0 is chosen; on the 20th or earlier index 1, the previous month.
            _invoiceMonthSpinner.SetSelection(selection);
            view.FindViewById<Button>(Resource.Id.fetchStudentsButton).Click += async (object sender, EventArgs args) =>
              {
                  // The offline check returns before the overlay is shown, so nothing has to be
                  // dismissed.
                  if(!GalbeliaService.Instance.IsConnected())
                  {
                      Activity.RunOnUiThread(() => Toast.MakeText(Activity, "You must be online to use this feature", ToastLength.Long).Show());
                      return;
                  }
                  AndHUD.Shared.Show(Activity);
                  try
                  {
                      Progress<float> progress = new Progress<float>();
                      // Pending data is synced only when there is some, and this finishes before
                      // the chosen month is processed.
                      if (SyncManager.Instance.DataToSync())
                          await SyncManager.Instance.StartSyncing(progress);
                      DateTime invoiceMonth = billingMonths[_invoiceMonthSpinner.SelectedItemPosition];
                      // ProcessStudents must finish before the fetches start, and the fetches then
                      // run concurrently.
                      await InvoiceManager.Instance.ProcessStudents(invoiceMonth);
                      List<Task> tasks = new List<Task>();
                      tasks.Add(InvoiceManager.Instance.FetchStudents());
                      tasks.Add(InvoiceManager.Instance.FetchStudentsWithNotNotServicingReasons());
                      tasks.Add(InvoiceManager.Instance.FetchSignSheetErrors());
                      tasks.Add(InvoiceManager.Instance.GetBillingDateForMonth());
                      tasks.Add(InvoiceManager.Instance.GetNonMakeupJustifcations());
                      // Continues only once all five tasks have completed, and rethrows if any of
                      // them failed.
                      await Task.WhenAll(tasks);
                      AndHUD.Shared.Dismiss(Activity);
                      ((MainActivity)Activity).PushFragment(new InvoiceStudentListFragment(), true);
                  }
                  catch (AggregateException e)
                  {
                      AndHUD.Shared.Dismiss(Activity);
                      // Reports the error with the employee id attached, then shows its message in
                      // a short toast. The overlay has already been dismissed so it does not stay
                      // on screen.
                      Crashes.TrackError(e, new Dictionary<string, string> { {"UserID", Settings.EmpID.ToString() } });
                      Toast.MakeText(Activity, "Sorry something went wrong\r\n" + e.Message, ToastLength.Short).Show();
                  }
                  catch (Exception e)
                  {
                      AndHUD.Shared.Dismiss(Activity);
                      Crashes.TrackError(e, new Dictionary<string, string> { { "UserID", Settings.EmpID.ToString() } });
                      Toast.MakeText(Activity, "Sorry something went wrong\r\n" + e.Message, ToastLength.Short).Show();
                  }
              };
            return view;
        }
    }
}
