// Stands in for Android.Content.PM (PackageManager, PackageInfo, ConfigChanges, Permission), Android.Content.Res
// (Resources, Configuration) and Android.Net.ConnectivityManager of Mono.Android: package facts come from the app's
// AndroidManifest.xml, strings and colours from its Resources/values, the network state from the device.
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Content.PM
{
	public enum PackageInfoFlags { None = 0 }
	[Flags] public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
	public enum Permission { }
	public enum ScreenOrientation { Landscape = 0, Portrait = 1 }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; internal set; }
		public string VersionName { get; internal set; }
		internal long LongVersionCode { get; set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager Instance = new PackageManager();
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			var m = AppHost.Manifest;
			// Only the app's own package is known here; any other name throws
			// NameNotFoundException, even one that Android would find installed on the device.
			if (packageName != m.Package) throw new NameNotFoundException(packageName);
			return new PackageInfo { PackageName = m.Package, VersionName = m.VersionName, LongVersionCode = m.VersionCode };
		}
		public class NameNotFoundException : Exception { public NameNotFoundException(string name) : base(name) { } }
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object { }

	public class ColorStateList : Java.Lang.Object
	{
		internal ColorStateList(int color) { DefaultColor = color; }
		internal int DefaultColor { get; }
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();
		public class NotFoundException : Exception { public NotFoundException(string name) : base(name) { } }
		public string GetString(int id) => AppHost.Value("string", id);
		public Color GetColor(int id) => Color.ParseColor(AppHost.Value("color", id));
		public Drawable GetDrawable(int id) => AppHost.Drawable(id);
	}
}

namespace Android.Net
{
	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected => !AppHost.Offline;
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		public NetworkInfo ActiveNetworkInfo => AppHost.Offline ? null : new NetworkInfo();
	}
}
