/*
 * Shows one button whose label and icon say whether the employee profile in ItemStore already has
 * a signature, and opens SignatureActivity with that signature when pressed. The profile is read
 * once in OnCreateView and kept in a field that OnResume and OnActivityResult also use. When the
 * signature screen returns OK, the new signature is written to the profile, saved locally, and
 * then passed to the awaited SaveSignatureAgreement. If there is no profile, a toast is shown and
 * the button is disabled.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Snackbar;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace GartaVio.Screens
{
    public class SignatureAgreementFragment : Fragment
    {
        /// <summary>
        /// Request code sent with StartActivityForResult when the signature screen is opened from
        /// the button.
        /// </summary>
        private const int SIG_AGREEMENT_CODE = 0;
        private Button _mSignButton;

        /// <summary>
        /// Set only in OnCreateView; when it is null, no click handler is attached, OnResume does
        /// nothing, and the button stays disabled.
        /// </summary>
        private EmployeeProfile _employeeProfile;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View v = inflater.Inflate(Resource.Layout.fragment_sign_agreement, container, false);

            _employeeProfile = ItemStore.Instance.EmpProFile;
            _mSignButton = v.FindViewById<Button>(Resource.Id.signatureAgreementButton);

            if (_employeeProfile != null)
            {
                string buttonText;
                int drawable;
                // A null or empty Signature means not yet signed, so the button reads "Sign" with
                // a pen icon; otherwise it reads "Signed" with the agreement icon.
                // Settings.DarkTheme picks the dark or light variant.
                if (string.IsNullOrEmpty(_employeeProfile.Signature))
                {
                    buttonText = "Sign";
                    drawable = Settings.DarkTheme ? Resource.Drawable.pen_dark : Resource.Drawable.pen_light;
                }
                else
                {
                    buttonText = "Signed";
                    drawable = Settings.DarkTheme ? Resource.Drawable.signagreement_dark : Resource.Drawable.signagreement_light;
                }

                _mSignButton.Text = buttonText;
                _mSignButton.SetCompoundDrawablesWithIntrinsicBounds(
                    AndroidX.Core.Content.ContextCompat.GetDrawable(Activity, drawable),
                    null,
                    null,
                    null);


                // The current signature, which may be empty, goes to the signature screen so it
                // can show an existing signature there.
                _mSignButton.Click += (sender, args) =>
                {
                    var signIntent = new Intent(Activity, typeof(SignatureActivity));
                    signIntent.PutExtra(SignatureFragment.ExtraSignature, _employeeProfile.Signature);
                    StartActivityForResult(signIntent, SIG_AGREEMENT_CODE);
                };
            }
            else
            {
                Toast.MakeText(Activity, $@"Sorry an error occurred.", ToastLength.Long).Show();
                _mSignButton.Enabled = false;

            }

            return v;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Android calls OnActivityResult before OnResume on return, so this redraw picks up a
            // signature that was just saved.
            if (_employeeProfile != null)
            {
                string buttonText;
                int drawable;
                if (string.IsNullOrEmpty(_employeeProfile.Signature))
                {
                    buttonText = "Sign";
                    drawable = Resource.Drawable.pen_light;
                }
                else
                {
                    buttonText = "Signed";
                    drawable = Resource.Drawable.signagreement_light;
                }

                _mSignButton.Text = buttonText;
                _mSignButton.SetCompoundDrawablesWithIntrinsicBounds(Activity.Resources.GetDrawable(drawable), null, null, null);
            }
        }

        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled or non-OK result leaves the profile as it was.
            if (resultCode != (int)Android.App.Result.Ok)
                return;

            var signatureResult = data.GetStringExtra(SignatureFragment.ExtraSignature);

            // The returned string replaces the profile's signature and is saved locally before the
            // awaited SaveSignatureAgreement call.
            _employeeProfile.Signature = signatureResult;
            _employeeProfile.Save();

            await _employeeProfile.SaveSignatureAgreement();
        }
    }
}
