/*
 * Builds the profile screen from the employee profile cached in ItemStore. It decodes an optional
 * Base64 thumbnail into the image view, fills the name, phone, email and address labels, and wires
 * five buttons. The agreement button pushes its fragment straight away. The other four go through
 * LoadItem, which checks connectivity, awaits a service call for an array under a progress
 * overlay, and pushes a list fragment built from that array through MainActivity.PushFragment.
 * Button icons come in dark and light variants chosen by Settings.DarkTheme.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
  public class ProfileFragment : Fragment
  {
    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      base.OnCreateView(inflater, container, savedInstanceState);

      View view = inflater.Inflate(Resource.Layout.profile, container, false);
      // When no profile is cached, the inflated view is returned as it is, with no labels filled
      // and no button handlers attached.
      EmployeeProfile profile = ItemStore.Instance.EmpProFile;

      if (profile != null)
      {
        if (!string.IsNullOrEmpty(profile.Thumbnail))
        {
          // The thumbnail must be valid Base64, because Convert.FromBase64String throws a
          // FormatException otherwise and nothing in OnCreateView catches it.
          var thumbnailBytes = Convert.FromBase64String(profile.Thumbnail);
          var thumbnailStream = new MemoryStream(thumbnailBytes);
          var bitMap = BitmapFactory.DecodeStream(thumbnailStream);

          var tnView = view.FindViewById<ImageView>(Resource.Id.imageView1);
          tnView.SetImageBitmap(bitMap);
        }

        // The prefixes H:, C: and E: mark home, cell and email. A null field leaves only the
        // prefix, since interpolation renders null as empty.
        view.FindViewById<TextView>(Resource.Id.textView1).Text = $"{profile.FirstName} {profile.LastName}";
        view.FindViewById<TextView>(Resource.Id.textView5).Text = $"H: {profile.HomeNumber}";
        view.FindViewById<TextView>(Resource.Id.textView6).Text = $"C: {profile.CellNumber}";
        view.FindViewById<TextView>(Resource.Id.textView7).Text = $"E: {profile.Email}";
        view.FindViewById<TextView>(Resource.Id.textView8).Text = profile.Address;

        var btnSignAgreement = view.FindViewById<Button>(Resource.Id.btnSignAgreement);
        var btnAlerts = view.FindViewById<Button>(Resource.Id.btnAlerts);
        var btnCertifications = view.FindViewById<Button>(Resource.Id.btnCertifications);
        var btnRequiredDocs = view.FindViewById<Button>(Resource.Id.btnReqDocs);
        var btnSupportStaff = view.FindViewById<Button>(Resource.Id.btnSupportStaff);

        // The cast assumes the hosting activity is a MainActivity, whose PushFragment handles the
        // navigation for every button here.
        btnSignAgreement.Click += (sender, args) =>
        {
          ((MainActivity)Activity).PushFragment(new SignatureAgreementFragment());
        };

        btnAlerts.Click += async (s, e) =>
        {
          // Each handler passes a service call and a fragment factory as delegates. T is inferred
          // from the call's Task<T[]> result, so the factory must take the same array type.
          LoadItem(GalbeliaService.Instance.GetAlerts, AlertsListFragment.NewInstance);
        };
        btnCertifications.Click += async (s, e) =>
        {
          LoadItem(GalbeliaService.Instance.Certifications, CertificationListFragment.NewInstance);   
        };
        btnRequiredDocs.Click += async (s, e) =>
        {
          // Here T is ReqDoc, because RequiredDocsFragment.NewInstance takes ReqDoc[], so the
          // ReqDocs call must yield Task<ReqDoc[]>.
          LoadItem(GalbeliaService.Instance.ReqDocs, RequiredDocsFragment.NewInstance);   
        };
        btnSupportStaff.Click += async (s, e) =>
        {
          LoadItem(GalbeliaService.Instance.SupportStaff, SupportStaffFragment.NewInstance);
        };

        // Each icon has a dark and a light drawable. DarkTheme picks one, and it is set as the
        // button's left compound drawable at its intrinsic size.
        var googleDrawable = ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.Google : Resource.Drawable.Googlelight);
        btnSignAgreement.SetCompoundDrawablesWithIntrinsicBounds(googleDrawable, null, null, null);

        var warningDrawable = ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.alert : Resource.Drawable.alertlight);
        btnAlerts.SetCompoundDrawablesWithIntrinsicBounds(warningDrawable, null, null, null);

        var diplomaLoveDrawable = ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.DiplomaLove : Resource.Drawable.DiplomaLovelight);
        btnCertifications.SetCompoundDrawablesWithIntrinsicBounds(diplomaLoveDrawable, null, null, null);

        var docsDrawable = ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.Docs : Resource.Drawable.Docslight);
        btnRequiredDocs.SetCompoundDrawablesWithIntrinsicBounds(docsDrawable, null, null, null);

        var phoneDrawable = ContextCompat.GetDrawable(Activity, Settings.DarkTheme ? Resource.Drawable.Phone : Resource.Drawable.Phonelight);
        btnSupportStaff.SetCompoundDrawablesWithIntrinsicBounds(phoneDrawable, null, null, null);
      }

      return view;
    }

    /// <summary>
    /// Generic loader behind the four online buttons: fetches an array from the service, then
    /// pushes the fragment built from it. Being async void, it handles its own failures: the catch
    /// below shows a toast and does not rethrow, as nothing could observe the exception.
    /// </summary>
    private async void LoadItem<T>(Func<System.Threading.Tasks.Task<T[]>> serviceMethodFunc, Func<T[], AndroidX.Fragment.App.Fragment> newFrag)
    {
      try {
        // Connectivity is checked first, so an offline tap only shows a toast, without calling the
        // service or showing the overlay.
        if (GalbeliaService.Instance.IsConnected())
        {
          // The overlay stays up across the await and is dismissed before the result is inspected,
          // so it is gone in both the data and no-data paths.
          AndHUD.Shared.Show(Activity);
          var items = await serviceMethodFunc();
          AndHUD.Shared.Dismiss(Activity);
          // Only a null array counts as no data; an empty array still builds and pushes the
          // fragment.
          if (items != null) {
            var frag = newFrag(items);
            ((MainActivity)Activity).PushFragment(frag);
          } else {
            Activity.RunOnUiThread((() =>
            {
              Toast.MakeText(Activity, "No data found", ToastLength.Long).Show();
            }));
          }
        }
        else
        {
          Activity.RunOnUiThread(() =>
          {
            Toast.MakeText(Activity, "Unable to connect to the internet, to use this feature you must be online.", ToastLength.Long).Show();
          });
        }
      } catch (Exception)
      {
        // The overlay may still be showing if the service call threw, so it is dismissed here
        // before the error toast.
        AndHUD.Shared.Dismiss();
        Activity.RunOnUiThread(() =>
        {
          Toast.MakeText(Activity, "Sorry an error has occurred.", ToastLength.Long).Show();
        });
      }
    }
  }
}
