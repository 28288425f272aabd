// Stands in for Android.Content.Context, ContextWrapper, Intent, FileCreationMode and Android.Net.Uri of
// Mono.Android: a context reads the app's resources and the device's data folder through the host.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, WorldReadable = 1 }

	public abstract class Context : Java.Lang.Object
	{
		public const string ConnectivityService = "connectivity";
		public virtual Context ApplicationContext => Android.App.Application.Context;
		public virtual PackageManager PackageManager => PackageManager.Instance;
		public virtual string PackageName => AppHost.Manifest.Package;
		public virtual Resources Resources => Resources.Instance;
		public virtual Java.Lang.Object GetSystemService(string name) =>
			name == ConnectivityService ? new Android.Net.ConnectivityManager() : throw new NotSupportedException("system service " + name);
		public string GetString(int resId) => Resources.GetString(resId);
		public virtual void SetTheme(int resId) => AppHost.ResourceName(resId);
		public virtual void StartActivity(Intent intent) => AppHost.StartActivity(intent, null, -1, null);
		public Stream OpenFileOutput(string name, FileCreationMode mode)
		{
			// The mode is ignored and the file is always created anew, so WorldReadable writes it
			// like Private, where current Android throws a SecurityException.
			Directory.CreateDirectory(AppHost.FilesDir);
			return File.Create(Path.Combine(AppHost.FilesDir, name));
		}
	}

	public class ContextWrapper : Context { }

	public class ActivityNotFoundException : Exception { public ActivityNotFoundException(string message) : base(message) { } }

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionDial = "android.intent.action.DIAL";
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();
		public Intent() { }
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		internal Type Component { get; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
		public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
		public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
		public override string ToString() => Action + (Data == null ? "" : " " + Data);
	}
}

namespace Android.Net
{
	public sealed class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri(string s) { text = s; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public override string ToString() => text;
	}
}
