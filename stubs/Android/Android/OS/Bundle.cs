// Stands in for Android.OS.Bundle and Android.OS.Build of Mono.Android: a key/value bag and the device's SDK level.
using System.Collections.Generic;

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void PutString(string key, string value) => values[key] = value;
		public void PutInt(string key, int value) => values[key] = value;
		public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
		public int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
	}

	public enum BuildVersionCodes { Tiramisu = 33 }

	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
		}
	}
}
