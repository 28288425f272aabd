// Stands in for the Android system around an app (activity manager, package and resource tables, toasts, the
// window of open dialogs): the host that Mono.Android's classes call into. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Host
{
	internal static class AppHost
	{
		public static Assembly App { get; private set; }
		public static string AppDir { get; private set; }
		public static string DataDir { get; private set; }
		public static string FilesDir => Path.Combine(DataDir, "files");
		public static bool Offline { get; set; }
		public static Looper Ui => Looper.MainLooper;

		internal static readonly List<Activity> Activities = new List<Activity>();
		internal static readonly List<Dialog> Dialogs = new List<Dialog>();
		internal static readonly List<string> Events = new List<string>();
		internal static string Hud;
		// A dialog shows in its activity's window: only while that activity is on top.
		internal static List<Dialog> ShownDialogs { get { lock (Dialogs) return Dialogs.Where(d => d.Owner == null || d.Owner == Top).ToList(); } }

		// A new start (a test may start the device again in the same process) begins with no activities, dialogs or
		// messages; what the app keeps in its own statics stays, as in one app process.
		public static void Init(Assembly app, string dataDir)
		{
			Ui.Run(() =>
			{
				Activities.Clear();
				lock (Dialogs) Dialogs.Clear();
				lock (Events) Events.Clear();
				Hud = null;
				Offline = false;
			});
			App = app;
			AppDir = Path.GetDirectoryName(app.Location);
			DataDir = Path.GetFullPath(dataDir);
			// HOME is the data folder, so the app's MyDocuments is DIR/Documents.
			Directory.CreateDirectory(Path.Combine(DataDir, "Documents"));
			Environment.SetEnvironmentVariable("HOME", DataDir);
		}

		static Exception NotFound(string what) => new global::Android.Content.Res.Resources.NotFoundException(what);

		internal static void Event(string kind, string text) { lock (Events) Events.Add(kind + ": " + text); }

		// --- the manifest ---
		public sealed class ManifestInfo { public string Package, VersionName; public long VersionCode; }
		static ManifestInfo manifest;
		public static ManifestInfo Manifest => manifest ??= ReadManifest();
		static ManifestInfo ReadManifest()
		{
			var root = XDocument.Load(Path.Combine(AppDir, "AndroidManifest.xml")).Root;
			return new ManifestInfo
			{
				Package = (string)root.Attribute("package"),
				VersionName = (string)root.Attribute(Android + "versionName"),
				VersionCode = long.Parse((string)root.Attribute(Android + "versionCode") ?? "0"),
			};
		}

		// --- resources: the app's Resource class and Resources/ folder, the framework's Android.Resource ---
		internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
		static Dictionary<int, (string kind, string name, bool framework)> names;
		static Dictionary<(string, string), int> appIds, frameworkIds;

		static void LoadResourceTables()
		{
			if (names != null) return;
			names = new Dictionary<int, (string, string, bool)>();
			appIds = new Dictionary<(string, string), int>();
			frameworkIds = new Dictionary<(string, string), int>();
			var appRes = App.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null)
				?? throw new InvalidOperationException("the app has no Resource class");
			Fill(appRes, false, appIds);
			Fill(typeof(global::Android.Resource), true, frameworkIds);
		}

		static void Fill(Type res, bool framework, Dictionary<(string, string), int> ids)
		{
			foreach (var kind in res.GetNestedTypes())
				foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
				{
					var k = kind.Name.ToLowerInvariant();
					var n = framework ? Norm(f.Name) : f.Name;
					var v = (int)f.GetValue(null);
					ids[(k, n)] = v;
					if (k != "styleable") names.TryAdd(v, (k, f.Name, framework));
				}
		}

		static string Norm(string s) => s.Replace("_", "").ToLowerInvariant();

		internal static (string kind, string name, bool framework) ResourceName(int id)
		{
			LoadResourceTables();
			return names.TryGetValue(id, out var n) ? n : throw NotFound("Resource ID #0x" + id.ToString("x"));
		}

		// "@+id/x", "@id/x", "@android:id/text1" -> the id's int; a missing id fails.
		internal static int IdOf(string reference)
		{
			LoadResourceTables();
			var framework = reference.StartsWith("@android:");
			var parts = reference.Substring(reference.IndexOf(':') >= 0 && framework ? reference.IndexOf(':') + 1 : 1).TrimStart('+').Split('/');
			var key = (parts[0], framework ? Norm(parts[1]) : parts[1]);
			if ((framework ? frameworkIds : appIds).TryGetValue(key, out var id)) return id;
			throw NotFound("no resource " + reference);
		}

		internal static string IdName(int id)
		{
			if (id <= 0) return null;
			LoadResourceTables();
			return names.TryGetValue(id, out var n) && n.kind == "id" ? (n.framework ? "android:" + n.name : n.name) : "#" + id;
		}

		internal static string ResDir => Path.Combine(AppDir, "Resources");

		static string FindFile(string folder, string name, params string[] exts)
		{
			// Folders named after the kind, alone or with a qualifier, are tried shortest name
			// first; no qualifier is matched against a device configuration as Android does.
			foreach (var dir in Directory.Exists(ResDir) ? Directory.GetDirectories(ResDir).OrderBy(d => d.Length) : Enumerable.Empty<string>())
			{
				var f = Path.GetFileName(dir);
				if (f != folder && !f.StartsWith(folder + "-")) continue;
				foreach (var file in Directory.GetFiles(dir))
					if (exts.Contains(Path.GetExtension(file).ToLowerInvariant()) && string.Equals(Path.GetFileNameWithoutExtension(file).Split('.')[0], name, StringComparison.OrdinalIgnoreCase))
						return file;
			}
			return null;
		}

		// The XML of a layout or menu resource.
		internal static XElement Xml(int id, string kind)
		{
			var (k, name, framework) = ResourceName(id);
			if (k != kind) throw NotFound(name + " is a " + k + ", not a " + kind);
			if (framework) return FrameworkLayouts.Get(name);
			var file = FindFile(kind, name, ".xml") ?? throw NotFound("Resources/" + kind + "/" + name + ".xml");
			return XDocument.Load(file).Root;
		}

		static Dictionary<(string, string), string> values;
		internal static string Value(string kind, int id)
		{
			var (k, name, framework) = ResourceName(id);
			if (framework && kind == "color") return FrameworkLayouts.Color(name);
			return Value(kind, name);
		}

		internal static string Value(string kind, string name)
		{
			if (values == null)
			{
				values = new Dictionary<(string, string), string>();
				// Only the unqualified values folder is read; Android would also choose among
				// qualified ones such as values-night.
				var dir = Path.Combine(ResDir, "values");
				if (Directory.Exists(dir))
					foreach (var file in Directory.GetFiles(dir, "*.xml"))
						foreach (var e in XDocument.Load(file).Root.Elements())
							values[(e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName, (string)e.Attribute("name"))] = e.Value;
			}
			if (!values.TryGetValue((kind, name), out var v)) throw NotFound(kind + "/" + name);
			return v.StartsWith("@") ? Text(v) : v;
		}

		// A text attribute: a literal or "@string/x".
		internal static string Text(string attr)
		{
			// A framework reference such as @android:string/x comes back as written, not resolved
			// to the framework's string.
			if (attr == null || !attr.StartsWith("@") || attr.StartsWith("@android:")) return attr?.Replace("\\n", "\n").Replace("\\'", "'");
			var p = attr.Substring(1).Split('/');
			return Value(p[0], p[1]);
		}

		internal static Drawable Drawable(int id)
		{
			var (k, name, framework) = ResourceName(id);
			if (!framework && FindFile("drawable", name, ".png", ".xml", ".jpg", ".webp") == null && FindFile("mipmap", name, ".png", ".xml") == null)
				throw NotFound("drawable/" + name);
			return new Drawable { Name = name, File = framework ? null : FindFile("drawable", name, ".png", ".jpg") };
		}

		// --- the layout pass: after a change, the top activity's and the dialogs' views are measured, lists ask their
		// adapters for rows, spinners report a changed selection, and GlobalLayout listeners run ---
		static bool layoutPending;
		public static void RequestLayout()
		{
			if (layoutPending) return;
			layoutPending = true;
			Ui.Post(LayoutPass);
		}

		internal static void LayoutPass()
		{
			layoutPending = false;
			var roots = new List<global::Android.Views.View> { Top?.ContentView };
			roots.AddRange(ShownDialogs.Select(d => d.ContentView));
			foreach (var root in roots.Where(r => r != null))
			{
				Refresh(root);
				// Every root is laid out at a fixed 1080 by 1920, whatever the window; a device
				// measures against its screen and each dialog's window.
				root.Layout(1080, 1920);
				root.ViewTreeObserver.DispatchGlobalLayout();
			}
		}

		static void Refresh(global::Android.Views.View v)
		{
			if (v.Visibility == global::Android.Views.ViewStates.Gone) return;
			if (v is global::Android.Widget.AdapterView a) { a.Refresh(); foreach (var r in a.Rows.ToList()) Refresh(r); }
			else if (v is global::Android.Views.ViewGroup g) foreach (var c in g.Children.ToList()) Refresh(c);
		}

		// --- activities ---
		internal static Activity Top => Activities.LastOrDefault(a => !a.IsFinishing);

		// Starts an activity of the app, or prints an intent meant for another app.
		internal static void StartActivity(Intent intent, Activity caller, int requestCode, AndroidX.Fragment.App.Fragment fragment)
		{
			// An intent with no component is only recorded as an event; Android would resolve it
			// through intent filters, including the app's own activities.
			if (intent.Component == null)
			{
				Event("intent", intent.ToString());
				return;
			}
			Ui.Post(() =>
			{
				var below = Top;
				var a = (Activity)Activator.CreateInstance(intent.Component);
				a.Intent = intent;
				a.Caller = caller; a.RequestCode = requestCode; a.CallerFragment = fragment;
				below?.PerformPause();
				Activities.Add(a);
				a.PerformCreate(null);
				a.PerformStart();
				a.PerformResume();
				below?.PerformStop();
			});
		}

		internal static void Finish(Activity a)
		{
			if (a.IsFinishing) return;
			a.IsFinishing = true;
			Ui.Post(() =>
			{
				var wasTop = Activities.LastOrDefault() == a;
				a.PerformPause();
				Activities.Remove(a);
				lock (Dialogs) Dialogs.RemoveAll(d => d.Owner == a);
				var top = Top;
				if (a.Caller != null && a.RequestCode >= 0)
				{
					if (a.CallerFragment != null) a.CallerFragment.OnActivityResult(a.RequestCode, (int)a.ResultCodeValue, a.ResultData);
					else a.Caller.PerformActivityResult(a.RequestCode, a.ResultCodeValue, a.ResultData);
				}
				if (wasTop && top != null && !top.Resumed) { top.PerformStart(); top.PerformResume(); }
				a.PerformStop();
				a.PerformDestroy();
			});
		}

		internal static void Recreate(Activity a)
		{
			Ui.Post(() =>
			{
				var i = Activities.IndexOf(a);
				if (i < 0) return;
				a.PerformPause(); a.PerformStop(); a.PerformDestroy();
				var n = (Activity)Activator.CreateInstance(a.GetType());
				n.Intent = a.Intent; n.Caller = a.Caller; n.RequestCode = a.RequestCode; n.CallerFragment = a.CallerFragment;
				Activities[i] = n;
				// The new instance gets an empty bundle, not the state the old one saved as
				// Android would pass.
				n.PerformCreate(new Bundle());
				n.PerformStart();
				if (Top == n) n.PerformResume();
			});
		}

		// The activity the device starts: the one whose [Activity] says MainLauncher = true.
		public static void Launch()
		{
			var type = App.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new InvalidOperationException("no activity is marked MainLauncher = true");
			StartActivity(new Intent(global::Android.App.Application.Context, type), null, -1, null);
		}
	}
}
