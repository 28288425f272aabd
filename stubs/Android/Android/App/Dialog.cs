// Stands in for Android.App.Dialog, AlertDialog (and its Builder), DatePickerDialog, TimePickerDialog, DatePicker and
// Android.Content.IDialogInterface / DialogClickEventArgs of Mono.Android: a shown dialog is the device's open
// dialog; its buttons and items are clicked by the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
	public interface IDialogInterface : IJavaObject
	{
		void Dismiss();
		void Cancel();
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	static class DialogButtonType { public const int Positive = -1, Negative = -2, Neutral = -3; }
}

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		internal Activity Owner;
		public Dialog(Context context) { Context = context; Owner = context as Activity ?? AppHost.Top; }
		public Context Context { get; }
		public bool IsShowing { get; private set; }
		internal bool Cancelable = true;
		public string Title { get; private set; }
		internal View ContentView { get; private set; }
		internal event EventHandler DismissEvent;

		public void SetCancelable(bool flag) => Cancelable = flag;
		public virtual void SetTitle(string title) => Title = title;
		public void SetContentView(View view) { ContentView = view; }

		public virtual void Show()
		{
			if (IsShowing) return;
			IsShowing = true;
			lock (AppHost.Dialogs) AppHost.Dialogs.Add(this);
			AppHost.RequestLayout();
		}

		// The HUD's overlay: showing, but not one of the device's dialogs.
		internal void ShowOverlay() => IsShowing = true;

		public virtual void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			lock (AppHost.Dialogs) AppHost.Dialogs.Remove(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public void Cancel()
		{
			// Cancel here only dismisses the dialog and raises no cancel event, unlike Android,
			// which tells a cancel listener before dismissing.
			if (!IsShowing) return;
			Dismiss();
		}

		// What the screen print shows: the dialog's lines; and its buttons and items for the device to click.
		internal virtual IEnumerable<string> Lines() { if (Title != null) yield return "title " + TextView.Quote(Title); }
		internal virtual IEnumerable<string> Buttons() => Enumerable.Empty<string>();
		internal virtual bool Click(string text) => false;
	}

	public class AlertDialog : Dialog
	{
		internal string Message;
		internal readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> ButtonsByWhich = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

		protected internal AlertDialog(Context context) : base(context) { }

		public void SetMessage(string message) => Message = message;

		internal override IEnumerable<string> Lines()
		{
			foreach (var l in base.Lines()) yield return l;
			if (Message != null) yield return "message " + TextView.Quote(Message);
		}

		internal override IEnumerable<string> Buttons() =>
			new[] { DialogButtonType.Negative, DialogButtonType.Neutral, DialogButtonType.Positive }.Where(ButtonsByWhich.ContainsKey).Select(w => ButtonsByWhich[w].text);

		internal override bool Click(string text)
		{
			foreach (var (which, b) in ButtonsByWhich)
				if (b.text == text) { b.handler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); return true; }
			return false;
		}

		public class Builder : Java.Lang.Object
		{
			protected readonly AlertDialog dialog;
			public Builder(Context context) : this(new AlertDialog(context)) { }
			internal Builder(AlertDialog d) { dialog = d; }
			public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
			/// <summary>
			/// The icon id is only looked up, not kept, so the shown dialog carries no icon, unlike
			/// Android, which displays it beside the title.
			/// </summary>
			public Builder SetIcon(int iconId) { AppHost.Drawable(iconId); return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonsByWhich[DialogButtonType.Positive] = (text, handler); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonsByWhich[DialogButtonType.Negative] = (text, handler); return this; }
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonsByWhich[DialogButtonType.Neutral] = (text, handler); return this; }
			/// <summary>
			/// Create and Show hand back the one dialog the builder made, so two calls give the
			/// same object, unlike Android, which builds a new dialog on each call.
			/// </summary>
			public AlertDialog Create() => dialog;
			public AlertDialog Show() { dialog.Show(); return dialog; }
		}
	}

	public class DatePickerDialog : AlertDialog
	{
		readonly EventHandler<DateSetEventArgs> callBack;
		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			this.callBack = callBack;
			DatePicker = new DatePicker(context) { DateTime = new DateTime(year, 1, 1).AddMonths(monthOfYear).AddDays(dayOfMonth - 1) };
			ButtonsByWhich[DialogButtonType.Negative] = ("Cancel", null);
			ButtonsByWhich[DialogButtonType.Positive] = ("OK", (s, e) => { var d = DatePicker.DateTime; callBack?.Invoke(this, new DateSetEventArgs(d.Year, d.Month - 1, d.Day)); });
		}
		public DatePicker DatePicker { get; }
		internal override IEnumerable<string> Lines() => base.Lines().Append("datePicker " + DatePicker.DateTime.ToString("yyyy-MM-dd"));

		public class DateSetEventArgs : EventArgs
		{
			public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
			public int Year { get; } public int MonthOfYear { get; } public int DayOfMonth { get; }
			public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
		}
	}

	public class TimePickerDialog : AlertDialog
	{
		readonly TimePicker picker;
		/// <summary>
		/// is24HourView is ignored: the print always shows the time as two-digit 24-hour HH:mm,
		/// unlike Android, whose picker then shows a 12-hour clock with AM and PM.
		/// </summary>
		public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
		{
			picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
			ButtonsByWhich[DialogButtonType.Negative] = ("Cancel", null);
			ButtonsByWhich[DialogButtonType.Positive] = ("OK", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(picker.Hour, picker.Minute)));
		}
		public void UpdateTime(int hourOfDay, int minuteOfHour) { picker.Hour = hourOfDay; picker.Minute = minuteOfHour; }
		// Called after the user turned the picker.
		public virtual void OnTimeChanged(TimePicker view, int hourOfDay, int minute) { }
		internal void Turn(int hourOfDay, int minute) { UpdateTime(hourOfDay, minute); OnTimeChanged(picker, hourOfDay, minute); }
		internal override IEnumerable<string> Lines() => base.Lines().Append("timePicker " + picker.Hour.ToString("00") + ":" + picker.Minute.ToString("00"));

		public class TimeSetEventArgs : EventArgs
		{
			public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
			public int HourOfDay { get; } public int Minute { get; }
		}
	}
}

namespace Android.Widget
{
	public class DatePicker : FrameLayout
	{
		public DatePicker(Context context) : base(context) { }
		public bool CalendarViewShown { get; set; }
		internal DateTime DateTime;
	}

	public class TimePicker : FrameLayout
	{
		public TimePicker(Context context) : base(context) { }
		public int Hour { get; set; }
		public int Minute { get; set; }
	}
}
