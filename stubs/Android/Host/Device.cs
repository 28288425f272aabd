// Stands in for the phone's touch screen and Back key: the driving API the device console (stubs/Device) uses; the tests
// drive the app through that console. Each action runs on the UI thread as a touch would, then waits until the app is
// idle; Screen() prints what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.Tabs;

namespace Android.Host
{
	public sealed class Device
	{
		// Hooks for the week view (filled by the week-view stand-in): its events as print lines, and a tap (false) or
		// long press (true) on event N.
		public static Func<View, IList<string>> WeekViewEvents;
		public static Action<View, int, bool> WeekViewPick;

		Device() { }

		// Starts the app's launcher activity with its data in dataDir (HOME; the app's MyDocuments is dataDir/Documents).
		public static Device Start(Assembly app, string dataDir)
		{
			AppHost.Init(app, dataDir);
			var d = new Device();
			d.Do(AppHost.Launch);
			return d;
		}

		public bool Offline { get => AppHost.Offline; set => AppHost.Offline = value; }

		// A progress HUD covers the screen: with no dialog to answer, the user waits (a while at most) for the work
		// behind it, which may run off the UI thread, to take it down.
		public void WaitIdle()
		{
			var sw = System.Diagnostics.Stopwatch.StartNew();
			do AppHost.Ui.WaitIdle(() => AppHost.ShownDialogs.Count > 0);
			while (AppHost.Hud != null && AppHost.ShownDialogs.Count == 0 && sw.ElapsedMilliseconds < 15000);
		}

		// Runs a touch on the UI thread; what the app throws is a crash line in the next print.
		void Do(Action touch)
		{
			AppHost.Ui.Run(() =>
			{
				try { touch(); }
				catch (DeviceException) { throw; }
				catch (Exception e) { AppHost.Event("crash", e.GetType().Name + ": " + e.Message); Console.Error.WriteLine(e); }
			});
			WaitIdle();
			AppHost.Ui.Run(AppHost.LayoutPass);
			WaitIdle();
		}

		public void Tap(string id, int index = 0) => Do(() =>
		{
			var v = Find(id, index);
			if (!v.Enabled) return;
			if (v.PerformClick()) return;
			// A view without a click listener inside a list row passes the touch to the row.
			var (list, row) = RowOf(v);
			if (list != null && list.RowEnabled(row)) list.PerformItemClick(list.Rows[row], row, list.RawAdapter?.GetItemId(row) ?? row);
		});

		public void Type(string id, string text) => Do(() =>
		{
			var dialog = AppHost.ShownDialogs.LastOrDefault();
			if (dialog is DatePickerDialog dp && id == "datePicker")
			{
				dp.DatePicker.DateTime = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
				return;
			}
			if (dialog is TimePickerDialog tp && id == "timePicker")
			{
				var t = TimeSpan.ParseExact(text, @"h\:mm", CultureInfo.InvariantCulture);
				tp.Turn(t.Hours, t.Minutes);
				return;
			}
			switch (Find(id))
			{
				case SearchView s: s.SetQuery(text, false); break;
				case EditText e when e.Enabled: e.Text = text; break;
				case EditText: break;
				case var v: throw new DeviceException(id + " is a " + v.GetType().Name + ", not a text field");
			}
		});

		public void Check(string id, int index = 0) => Do(() =>
		{
			var v = Find(id, index);
			if (v is not CompoundButton b) throw new DeviceException(id + " is a " + v.GetType().Name + ", not a check box, switch, toggle or radio button");
			if (b.Enabled) b.PerformClick();
		});

		public void Pick(string id, int n) => Do(() => PickOrHold(id, n, false));
		public void Hold(string id, int? n = null) => Do(() =>
		{
			// The app listens for long presses only on the week view; elsewhere a long press changes nothing.
			if (n == null) Find(id);
			else PickOrHold(id, n.Value, true);
		});

		void PickOrHold(string id, int n, bool hold)
		{
			var v = Find(id);
			switch (v)
			{
				case Spinner s when !hold:
					if (n < 0 || n >= (s.Adapter?.Count ?? 0)) throw new DeviceException(id + " has no item " + n);
					if (s.Enabled) s.SetSelection(n);
					break;
				case AdapterView l:
					AppHost.LayoutPass();
					if (n < 0 || n >= l.Rows.Count) throw new DeviceException(id + " has no row " + n);
					long rowId = l.RawAdapter?.GetItemId(n) ?? n;
					if (!l.RowEnabled(n)) return;
					if (!hold) l.PerformItemClick(l.Rows[n], n, rowId);
					break;
				case SeekBar b when !hold:
					if (n < 0 || n > b.Max) throw new DeviceException(id + " goes from 0 to " + b.Max);
					if (b.Enabled) b.Drag(n);
					break;
				case TabLayout t when !hold:
					(t.GetTabAt(n) ?? throw new DeviceException(id + " has no tab " + n)).Select();
					break;
				default:
					if (WeekViewEvents?.Invoke(v) is IList<string> events)
					{
						if (n < 0 || n >= events.Count) throw new DeviceException(id + " has no event " + n);
						WeekViewPick(v, n, hold);
						break;
					}
					throw new DeviceException(id + " is a " + v.GetType().Name + ": nothing to pick");
			}
		}

		public void Menu(string id) => Do(() =>
		{
			foreach (var t in Shown(Root()).OfType<Toolbar>())
				foreach (var item in ((Android.Views.Menu)t.Menu).Items)
					if (item.IsVisible && AppHost.IdName(item.ItemId) == id) { t.ClickItem(item); return; }
			throw new DeviceException("no menu item " + id + " on the screen");
		});

		public void Button(string text) => Do(() =>
		{
			var d = AppHost.ShownDialogs.LastOrDefault() ?? throw new DeviceException("no dialog is open");
			if (d.Click(text)) return;
			var b = d.ContentView == null ? null : Shown(d.ContentView).OfType<Android.Widget.Button>().FirstOrDefault(x => x.Text == text);
			if (b == null) throw new DeviceException("the dialog has no button or item \"" + text + "\"");
			if (b.Enabled) b.PerformClick();
		});

		// A stroke across the view, from left to right with a wave.
		public void Sign(string id) => Do(() =>
		{
			var v = Find(id);
			float w = Math.Max(v.Width, 100), h = Math.Max(v.Height, 100);
			v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, w * 0.2f, h * 0.5f));
			for (int i = 1; i <= 10; i++)
				v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, w * (0.2f + 0.06f * i), h * (0.5f + (i % 2 == 0 ? 0.15f : -0.15f))));
			v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, w * 0.8f, h * 0.5f));
		});

		public void Back() => Do(() =>
		{
			var d = AppHost.ShownDialogs.LastOrDefault();
			if (d != null) { if (d.Cancelable) d.Cancel(); return; }
			AppHost.Top?.OnBackPressed();
		});

		// --- finding views ---
		static View Root()
		{
			// A dialog is modal: while one is open only its own views take touches.
			var d = AppHost.ShownDialogs.LastOrDefault();
			if (d != null) return d.ContentView ?? throw new DeviceException("a dialog is open: answer it with button or back");
			return AppHost.Top?.ContentView ?? throw new DeviceException("no activity is shown");
		}

		static IEnumerable<View> Shown(View v)
		{
			if (v.Visibility != ViewStates.Visible) yield break;
			yield return v;
			IEnumerable<View> kids = v is AdapterView a ? a.Rows : v is ViewGroup g ? g.Children : Enumerable.Empty<View>();
			foreach (var k in kids.ToList()) foreach (var x in Shown(k)) yield return x;
		}

		static View Find(string id, int index = 0)
		{
			var all = Shown(Root()).Where(v => AppHost.IdName(v.Id) == id).ToList();
			if (all.Count == 0) throw new DeviceException("no view " + id + " is shown");
			if (index >= all.Count) throw new DeviceException("only " + all.Count + " views " + id + " are shown");
			return all[index];
		}

		static (AdapterView, int) RowOf(View v)
		{
			for (View c = v; c?.ParentGroup != null; c = c.ParentGroup)
				if (c.ParentGroup is AdapterView a && a.Rows.IndexOf(c) is int i && i >= 0) return (a, i);
			return (null, -1);
		}

		// --- the print ---
		public string Screen()
		{
			var sb = new StringBuilder();
			AppHost.Ui.Run(() =>
			{
				AppHost.LayoutPass();
				var stack = AppHost.Activities.Where(a => !a.IsFinishing).ToList();
				sb.AppendLine("activities: " + string.Join(" > ", stack.Select(a => a.GetType().Name)));
				var top = stack.LastOrDefault();
				if (top != null)
				{
					sb.AppendLine("activity " + top.GetType().Name);
					foreach (var f in top.Fragments.Active)
						sb.AppendLine("fragment " + f.GetType().Name + (f.ContainerId != 0 ? " in " + AppHost.IdName(f.ContainerId) : ""));
					if (top.ContentView != null) Print(top.ContentView, sb, "");
				}
				foreach (var d in AppHost.ShownDialogs.ToList())
				{
					sb.AppendLine("dialog " + d.GetType().Name);
					foreach (var l in d.Lines()) sb.AppendLine("  " + l);
					var buttons = d.Buttons().ToList();
					if (buttons.Count > 0) sb.AppendLine("  buttons " + string.Join(" ", buttons.Select(b => "[" + b + "]")));
					if (d.ContentView != null) Print(d.ContentView, sb, "  ");
				}
				lock (AppHost.Events) { foreach (var e in AppHost.Events) sb.AppendLine(e); AppHost.Events.Clear(); }
				if (AppHost.Hud != null) sb.AppendLine("hud showing: " + (AppHost.Hud == "" ? "(busy)" : AppHost.Hud));
			});
			return sb.ToString();
		}

		static void Print(View v, StringBuilder sb, string indent)
		{
			if (v.Visibility != ViewStates.Visible) return;
			var line = Line(v);
			if (line != null) sb.AppendLine(indent + line);
			var inner = line != null && v is ViewGroup && AppHost.IdName(v.Id) != null ? indent + "  " : indent;
			switch (v)
			{
				case AdapterView a:
					for (int i = 0; i < a.Rows.Count; i++)
					{
						var mark = a is Spinner s ? (s.SelectedItemPosition == i ? "*" : " ") : (a.RowEnabled(i) ? "" : " (disabled)");
						sb.AppendLine(inner + "[" + i + "]" + mark + " " + RowText(a.Rows[i]) + (a.Rows[i].BackgroundColor != null ? "  bg " + a.Rows[i].BackgroundColor : ""));
					}
					break;
				case ViewGroup g:
					foreach (var c in g.Children.ToList()) Print(c, sb, inner);
					break;
			}
			if (WeekViewEvents?.Invoke(v) is IList<string> events)
				for (int i = 0; i < events.Count; i++) sb.AppendLine(indent + "  [" + i + "] " + events[i]);
		}

		// A view's line: id name (or -), type, state; a view with neither id nor anything to show has none.
		static string Line(View v)
		{
			var name = AppHost.IdName(v.Id);
			var what = v.Describe();
			if (name == null && (v is ViewGroup && !(v is AdapterView) && !(v is Toolbar) && !(v is TabLayout) || string.IsNullOrEmpty(what) || what == "\"\"")) return null;
			var line = (name ?? "-") + " " + v.GetType().Name + (string.IsNullOrEmpty(what) ? "" : " " + what);
			if (!v.Enabled) line += " (disabled)";
			if (v is Toolbar t)
			{
				var items = ((Android.Views.Menu)t.Menu).Items.Where(i => i.IsVisible).Select(i => AppHost.IdName(i.ItemId) + (i.TitleText != null ? " \"" + i.TitleText + "\"" : "")).ToList();
				if (items.Count > 0) line += " menu " + string.Join(", ", items);
			}
			return line;
		}

		static string RowText(View row)
		{
			var parts = new List<string>();
			foreach (var v in Shown(row))
			{
				var name = AppHost.IdName(v.Id);
				var what = v.Describe();
				if (string.IsNullOrEmpty(what) && name == null) continue;
				if (v is ViewGroup && !(v is AdapterView) && string.IsNullOrEmpty(what)) continue;
				parts.Add((name == null || name.StartsWith("android:") ? "" : name + " ") + what + (v.Enabled ? "" : " (disabled)"));
			}
			return string.Join(" | ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
		}
	}

	public sealed class DeviceException : Exception { public DeviceException(string message) : base(message) { } }
}
