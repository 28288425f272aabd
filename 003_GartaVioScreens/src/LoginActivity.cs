/*
 * Drives a sign-in screen that checks a username and password, can ask for a verification code
 * sent by email or SMS, and then completes the login. The login button calls Authenticate with an
 * empty code. If the credentials pass but a code is still required, the credential fields are
 * hidden and a code panel is shown, labelled with the contact details from GetMFAOptions. The
 * send-code button requests a code on the chosen channel, and the submit button authenticates
 * again with the same field values plus the code and the remember-device flag. Both successful
 * paths end in LoginUser, which either offers a support login in another activity or loads data
 * and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using AndroidHUD;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Microsoft.AppCenter.Analytics;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using BelneLin.Infrustructure;
using GartaVio.Classes;

namespace GartaVio.Screens
{
    [Activity(Label = "Login")]
    public class LoginActivity : AppCompatActivity
    {
        /// <summary>
        /// Copied from the text fields on every login tap, including empty attempts. LoginUser
        /// later hands them to the support-login screen, so they hold whatever was typed at the
        /// most recent login tap.
        /// </summary>
        string username;
        string password;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The theme is applied before SetContentView so that the inflated layout picks it up.
            this.SetTheme(Settings.DarkTheme ? Resource.Style.SplashScreenTheme : Resource.Style.SplashScreenThemeLight);

            SetContentView(Resource.Layout.SignIn);

            // The container is built only when none exists yet, so reopening this screen reuses
            // the existing one.
            if (IoCContainer.Current == null)
            {
                IoCContainer.Current = new DroidAppStartup().CreateContainer();
            }

            var usernameField = FindViewById<EditText>(Resource.Id.et_username);
            var passwordField = FindViewById<EditText>(Resource.Id.et_password);
            var loginButton = FindViewById<Button>(Resource.Id.loginBtn);
            var verificationCodeLayout = FindViewById<LinearLayout>(Resource.Id.verificationCodeLayout);
            var btnToLogin = FindViewById<Button>(Resource.Id.backToLoginBtn);
            var btnSendCode = FindViewById<Button>(Resource.Id.btn_sendCode);
            var btnSubmitCode = FindViewById<Button>(Resource.Id.submitMFACode);
            EditText authCodeField = FindViewById<EditText>(Resource.Id.til_verificationCode);
            CheckBox rememberDeviceField = FindViewById<CheckBox>(Resource.Id.rememberDeviceCheckbox);
            
            // The code panel starts hidden until a first login says a code is needed. Invisible
            // keeps its space in the layout, unlike the Gone used later.
            verificationCodeLayout.Visibility = ViewStates.Invisible;

            loginButton.Click += async (sender, args) =>
            {
                try
                {
                    AndHUD.Shared.Show(this, "Logging in...");

                    username = usernameField.Text;
                    password = passwordField.Text;
                    // Only null or "" is rejected here, so a value of spaces still goes on to the
                    // service.
                    if (String.IsNullOrEmpty(usernameField.Text) || String.IsNullOrEmpty(passwordField.Text))
                    {
                        AndHUD.Shared.Dismiss();
                        RunOnUiThread(() =>
                        {    // for UI thread changes
                            Toast.MakeText(this, "Username and password cannot be empty.", ToastLength.Long).Show();
                        });
                    }

                    else
                    {
                        (bool, bool, string) authenticated = await GalbeliaService.Instance.Authenticate(usernameField.Text, passwordField.Text, "", false);
                        // This first call passes an empty code and false for remember-device, so
                        // it only checks the credentials. Item3 carries the service's message,
                        // which is shown if the check fails.
                        AndHUD.Shared.Dismiss(this);

                        if (authenticated.Item1 == true)
                        {
                            // Item1 is the credential check and Item2 whether a verification
                            // code is still required.
                            if (authenticated.Item2 == true)
                            {
                                // Hiding the fields keeps their text, which the submit handler
                                // reads again when it sends the code. The back-to-login button
                                // makes them visible again.
                                usernameField.Visibility = ViewStates.Gone;
                                passwordField.Visibility = ViewStates.Gone;
                                loginButton.Visibility = ViewStates.Gone;

                                verificationCodeLayout.Visibility = ViewStates.Visible;

                                var mfaInfo = await GalbeliaService.Instance.GetMFAOptions();

                                // Each channel's radio button is shown, with the address or number
                                // as its label, only when GetMFAOptions returned a non-empty
                                // value. A user with only a phone therefore sees only the SMS
                                // option.
                                if (!String.IsNullOrEmpty(mfaInfo.email))
                                {
                                    FindViewById<RadioButton>(Resource.Id.emailCodeRadio).Visibility = ViewStates.Visible;
                                    FindViewById<RadioButton>(Resource.Id.emailCodeRadio).Text = mfaInfo.email;
                                }
                                else
                                {
                                    FindViewById<RadioButton>(Resource.Id.emailCodeRadio).Visibility = ViewStates.Gone;
                                }

                                if (!String.IsNullOrEmpty(mfaInfo.phone))
                                {
                                    FindViewById<RadioButton>(Resource.Id.smsCodeRadio).Visibility = ViewStates.Visible;
                                    FindViewById<RadioButton>(Resource.Id.smsCodeRadio).Text = mfaInfo.phone;
                                }
                                else
                                {
                                    FindViewById<RadioButton>(Resource.Id.smsCodeRadio).Visibility = ViewStates.Gone;
                                }

                            }
                            else
                            {
                                await LoginUser();

                            }
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                // When the service gives no message (null), a fixed text is used
                                // instead.
                                Toast.MakeText(this, authenticated.Item3 ?? "Invalid username or password", ToastLength.Short).Show();
                            });

                        }
                    }
                }
                catch (System.Exception exception)
                {
                    AndHUD.Shared.Dismiss();
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, $"Error {exception.Message}", ToastLength.Short).Show();
                    });
                    // The failure is reported with the employee id currently held in Settings,
                    // which may be from an earlier session because login has not finished yet.
                    Crashes.TrackError(exception, new Dictionary<string, string>{
                        {"UserID", Settings.EmpID.ToString()},
                    });
                }
            };

            // This only swaps the panels back. The code field and the send button's text keep
            // whatever they held before.
            btnToLogin.Click += (s, e) =>
            {
                usernameField.Visibility = ViewStates.Visible;
                passwordField.Visibility = ViewStates.Visible;
                loginButton.Visibility = ViewStates.Visible;

                verificationCodeLayout.Visibility = ViewStates.Gone;
            };

            btnSendCode.Click += async (s, e) =>
            {
                try
                {
                    // "email" is chosen only when the email radio is checked. Any other state,
                    // including nothing checked or a hidden email option, sends "sms".
                    var vMode = FindViewById<RadioButton>(Resource.Id.emailCodeRadio).Checked ? "email" : "sms";
                    await GalbeliaService.Instance.SendCode(vMode);

                    // The label changes only after SendCode returns without throwing, so a failed
                    // send keeps the original text.
                    btnSendCode.Text = "Resend Code";
                }
                catch (Exception exception)
                {
                    AndHUD.Shared.Dismiss();
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, $"Error {exception.Message}", ToastLength.Short).Show();
                    });
                    Crashes.TrackError(exception, new Dictionary<string, string>{
                        {"UserID", Settings.EmpID.ToString()},
                    });
                }
            };

            btnSubmitCode.Click += async (s, e) =>
            {
                // This check runs before the progress overlay is shown, so an empty code never
                // reaches the service.
                if (String.IsNullOrEmpty(authCodeField.Text))
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Verification code cannot be empty.", ToastLength.Long).Show();
                    });
                }
                else
                {
                    try
                    {
                        AndHUD.Shared.Show(this, "Logging in...");

                        // The username and password are read from the hidden fields, not from the
                        // stored copies. Item3 is ignored here, and a fixed message is shown on
                        // failure.
                        var authenticated = await GalbeliaService.Instance.Authenticate(usernameField.Text, passwordField.Text, authCodeField.Text, rememberDeviceField.Checked);

                        AndHUD.Shared.Dismiss();
                        if (authenticated.Item1 == true)
                        {
                            await LoginUser();
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Invalid or expired verification code", ToastLength.Short).Show();
                            });
                        }
                    }
                    catch (Exception exception)
                    {
                        AndHUD.Shared.Dismiss();
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, $"Error {exception.Message}", ToastLength.Short).Show();
                        });
                        Crashes.TrackError(exception, new Dictionary<string, string>{
                        {"UserID", Settings.EmpID.ToString()},
                    });
                    }
                }
            };
        }

        /// <summary>
        /// GetInitData returns a pair, but only Item2 is used, to choose between the support-login
        /// prompt and the normal data load. Exceptions reach the calling click handler's catch,
        /// which shows a toast and reports them.
        /// </summary>
        async Task LoginUser(){
            try
            {
                (bool, bool) supportLogin = await GalbeliaService.Instance.GetInitData();
               
                if (supportLogin.Item2)
                {
                    // Choosing Yes fetches the employee list, stores it as JSON together with the
                    // credentials in the shared SupportEmployeeListContainer, and starts
                    // SupportLoginActivity. Choosing No closes this screen without setting
                    // Settings.LoggedIn.
                    new AndroidX.AppCompat.App.AlertDialog.Builder(this)
                            .SetTitle("Support Login Detected")
                            .SetMessage("Do you want to activate the support login?")
                            .SetPositiveButton("Yes", async (se, ev) =>
                            {
                                try
                                {
                                    Intent intent = new Intent(this, typeof(SupportLoginActivity));
                                    var empArray = await GalbeliaService.Instance.GetEmployees();
                                    SupportLoginActivity.SupportEmployeeListContainer.Instance.Employees = JsonConvert.SerializeObject(empArray);
                                    SupportLoginActivity.SupportEmployeeListContainer.Instance.Password = password;
                                    SupportLoginActivity.SupportEmployeeListContainer.Instance.Username = username;
                                    // Request code 0 is not checked later. OnActivityResult
                                    // decides only from the result code.
                                    StartActivityForResult(intent, 0);
                                }
                                catch (Exception exception)
                                {
                                    AndHUD.Shared.Dismiss();
                                    RunOnUiThread(() =>
                                    {
                                        Toast.MakeText(this, $"Error {exception.Message}", ToastLength.Short).Show();
                                    });
                                    Crashes.TrackError(exception, new Dictionary<string, string>{
                                        {"UserID", Settings.EmpID.ToString()},
                                    });
                                }

                            })
                        .SetNegativeButton("No", (se, ev) =>
                        {
                            Finish();
                        }).Show();
                }
                else
                {
                    AndHUD.Shared.Show(this, "Loading Data...", -1, MaskType.Black, null);
                    // LoggedIn is set before the data load. If LoadData throws, the flag stays
                    // true and the exception goes to the caller. LoadData runs on the thread pool
                    // so the UI thread can keep drawing the overlay.
                    Settings.LoggedIn = true;
                    await Task.Run(() => ItemStore.Instance.LoadData());

                    AndHUD.Shared.Dismiss(null);

                    // The screen waits one second after the overlay is dismissed before it closes.
                    await Task.Delay(1000);
                    Finish();
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Only Result.Ok closes the login screen. Any other result, such as the user backing
            // out of the support-login screen, leaves it open for another attempt.
            if (resultCode == Result.Ok)
            {
               this.Finish();
            }
        }

        /// <summary>
        /// The empty override does not call the base, so the back button does nothing here. The
        /// screen can be left only through one of the login paths.
        /// </summary>
        public override void OnBackPressed()
        {
        }

    }
}
