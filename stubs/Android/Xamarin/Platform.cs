// Stands in for Xamarin.Essentials.Platform (Init, OnRequestPermissionsResult): on a phone it keeps the current
// activity for Essentials; here the host tracks the activity itself, so Init only checks that one is given.
using System;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
	public static class Platform
	{
		internal static Activity CurrentActivity { get; private set; }
		public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity ?? throw new ArgumentNullException(nameof(activity));
		public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
	}
}
