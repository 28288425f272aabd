using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using Newtonsoft.Json;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
    /// <summary>
    /// Support login: lists the employees a support user may act as; picking one signs in again
    /// with the same credentials as that employee, loads the data and returns Ok to LoginActivity.
    /// </summary>
    [Activity(Label = "Support Login")]
    public class SupportLoginActivity : AppCompatActivity
    {
        private EmpSearch[] _employees;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTheme(Settings.DarkTheme ? Resource.Style.MainTheme : Resource.Style.MainTheme_Light);
            SetContentView(Resource.Layout.SupportLoginActivity);

            _employees = JsonConvert.DeserializeObject<EmpSearch[]>(SupportEmployeeListContainer.Instance.Employees);
            var employeeList = FindViewById<ListView>(Resource.Id.supportEmployeeList);
            employeeList.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1,
                _employees.Select(x => $"{x.LastName}, {x.FirstName} ({x.EmpID})").ToArray());
            employeeList.ItemClick += async (s, e) => await SignInAs(_employees[e.Position]);
        }

        async Task SignInAs(EmpSearch employee)
        {
            try
            {
                AndHUD.Shared.Show(this, "Logging in...");
                var container = SupportEmployeeListContainer.Instance;
                var authenticated = await GalbeliaService.Instance.Authenticate(container.Username, container.Password, "", false, employee.EmpID.ToString());
                if (!authenticated.Item1)
                {
                    AndHUD.Shared.Dismiss(this);
                    Toast.MakeText(this, authenticated.Item3 ?? "Invalid username or password", ToastLength.Short).Show();
                    return;
                }

                // The identity (EmpID, WebID, name) is now the chosen employee's.
                await GalbeliaService.Instance.GetInitData();
                AndHUD.Shared.Show(this, "Loading Data...", -1, MaskType.Black, null);
                Settings.LoggedIn = true;
                await Task.Run(() => ItemStore.Instance.LoadData());
                AndHUD.Shared.Dismiss(this);

                SetResult(Result.Ok);
                Finish();
            }
            catch (Exception exception)
            {
                AndHUD.Shared.Dismiss(this);
                Toast.MakeText(this, $"Error {exception.Message}", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Filled by LoginActivity before it starts this screen: the employees as JSON and the
        /// support user's credentials.
        /// </summary>
        public class SupportEmployeeListContainer
        {
            public static SupportEmployeeListContainer Instance { get; } = new SupportEmployeeListContainer();

            public string Employees { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
        }
    }
}
