// Stands in for Android.App.Activity, Application, ActivityAttribute and Result of Mono.Android: an activity runs its
// lifecycle on the host's UI thread; its content view is inflated from the app's layout XML.
using System;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	public class Application : ContextWrapper
	{
		static Application context;
		public static Context Context => context ??= new Application();
		public override Context ApplicationContext => this;
	}

	public class Activity : ContextWrapper
	{
		internal Activity Caller;
		internal AndroidX.Fragment.App.Fragment CallerFragment;
		internal int RequestCode = -1;
		internal Result ResultCodeValue = Result.Canceled;
		internal Intent ResultData;
		internal bool Resumed, Started;
		internal AndroidX.Fragment.App.FragmentManager Fragments;
		View content;

		public Activity() { Fragments = new AndroidX.Fragment.App.FragmentManager(this, null); }

		public Intent Intent { get; set; }
		internal bool IsFinishing { get; set; }
		internal View ContentView => content;
		public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);

		/// <summary>
		/// The base OnCreate, OnResume and OnPause do nothing in this stub, so an override that
		/// never calls base carries on, unlike Android, which throws SuperNotCalledException.
		/// </summary>
		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
		public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }

		// Back: pops the fragment back stack, or finishes the activity.
		public virtual void OnBackPressed()
		{
			if (!Fragments.PopBackStackImmediate()) Finish();
		}

		internal void PerformCreate(Bundle b) { OnCreate(b); Fragments.MoveTo(AndroidX.Fragment.App.Fragment.State.ViewCreated); }
		internal void PerformStart() { if (Started) return; Started = true; Fragments.MoveTo(AndroidX.Fragment.App.Fragment.State.Started); }
		internal void PerformResume() { if (Resumed) return; Resumed = true; OnResume(); Fragments.MoveTo(AndroidX.Fragment.App.Fragment.State.Resumed); AppHost.RequestLayout(); }
		internal void PerformPause() { if (!Resumed) return; Resumed = false; Fragments.MoveTo(AndroidX.Fragment.App.Fragment.State.Started); OnPause(); }
		internal void PerformStop() { if (!Started) return; Started = false; Fragments.MoveTo(AndroidX.Fragment.App.Fragment.State.ViewCreated); } // a stopped activity keeps its fragments' views
		internal void PerformDestroy() { Fragments.MoveTo(AndroidX.Fragment.App.Fragment.State.None); }
		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

		public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
		public void SetContentView(View view) { content = view; }
		public T FindViewById<T>(int id) where T : View => (T)content?.FindViewById(id);
		public View FindViewById(int id) => content?.FindViewById(id);

		public override void StartActivity(Intent intent) => AppHost.StartActivity(intent, this, -1, null);
		public void StartActivityForResult(Intent intent, int requestCode) => AppHost.StartActivity(intent, this, requestCode, null);
		public void SetResult(Result resultCode, Intent data = null) { ResultCodeValue = resultCode; ResultData = data; }
		public void SetResult(Result resultCode) { ResultCodeValue = resultCode; }
		public virtual void Finish() => AppHost.Finish(this);

		// Finishes the activity this one started with that request code.
		public void FinishActivity(int requestCode)
		{
			foreach (var a in AppHost.Activities.ToArray())
				if (a.Caller == this && a.RequestCode == requestCode) a.Finish();
		}

		// Finishes this activity and every one below it.
		public void FinishAffinity()
		{
			var i = AppHost.Activities.IndexOf(this);
			foreach (var a in AppHost.Activities.Take(i + 1).Reverse().ToList()) a.Finish();
		}

		public void Recreate() => AppHost.Recreate(this);
		public void RunOnUiThread(Action action) { if (AppHost.Ui.IsCurrent) action(); else AppHost.Ui.Post(action); }
		public MenuInflater MenuInflater => new MenuInflater(this);
	}
}
