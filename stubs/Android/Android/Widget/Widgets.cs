// Stands in for the plain widgets of Mono.Android's Android.Widget (TextView, EditText, Button, the compound
// buttons, RadioGroup, ImageView, the layouts, SeekBar) with their state and events.
using System;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Views
{
	public partial class ViewGroup
	{
		internal virtual void FinishInflate() { }
	}
}

namespace Android.Text
{
	/// <summary>
	/// Carries only the new text, as a string; Mono.Android's event args also give Start,
	/// BeforeCount and AfterCount.
	/// </summary>
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string text) { Text = text; }
		public string Text { get; }
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		string text = "";
		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual string Text
		{
			get => text;
			set
			{
				value ??= "";
				// Setting the same text raises no TextChanged here, while Android notifies its
				// text watchers on every setText.
				if (text == value) return;
				text = value;
				TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(value));
			}
		}
		internal string Hint;
		internal Color? TextColor { get; private set; }
		internal Drawable StartDrawable { get; private set; }
		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

		public void SetTextColor(Color color) => TextColor = color;
		/// <summary>
		/// Keeps only the list's default color, where Android keeps the whole state list.
		/// </summary>
		public void SetTextColor(Android.Content.Res.ColorStateList colors) => TextColor = colors?.DefaultColor is int c ? new Color(c) : (Color?)null;
		public Android.Content.Res.ColorStateList TextColors => new Android.Content.Res.ColorStateList(TextColor?.ToArgb() ?? Color.Black.ToArgb());
		/// <summary>
		/// Only the left drawable is kept; Android sets all four.
		/// </summary>
		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => StartDrawable = left;

		internal override void Apply(XElement e)
		{
			base.Apply(e);
			if (Attr(e, "text") is string t) text = AppHost.Text(t);
			if (Attr(e, "hint") is string h) Hint = AppHost.Text(h);
		}

		internal override string Describe() => Quote(Text) + (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? " hint " + Quote(Hint) : "");
		internal static string Quote(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class CompoundButton : Button
	{
		bool isChecked;
		public CompoundButton(Context context) : base(context) { }
		public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual bool Checked
		{
			get => isChecked;
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
				(ParentGroup as RadioGroup)?.ChildChecked(this);
			}
		}
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}

		// A touch toggles, then the click listeners run.
		internal virtual void Toggle() => Checked = !Checked;
		internal override bool PerformClick() { Toggle(); base.PerformClick(); return true; }

		internal override void Apply(XElement e)
		{
			base.Apply(e);
			if (Attr(e, "checked") == "true") isChecked = true;
		}
		internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }
		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		// A checked radio button stays checked when touched again.
		internal override void Toggle() { if (!Checked) Checked = true; }
	}

	public class ToggleButton : CompoundButton
	{
		public ToggleButton(Context context) : base(context) { }
		public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal string TextOn = "ON", TextOff = "OFF";
		/// <summary>
		/// Setting Text is ignored here; Android's ToggleButton shows the given text until the
		/// checked state next changes.
		/// </summary>
		public override string Text { get => Checked ? TextOn : TextOff; set { } }
		internal override void Apply(XElement e)
		{
			base.Apply(e);
			if (Attr(e, "textOn") is string on) TextOn = AppHost.Text(on);
			if (Attr(e, "textOff") is string off) TextOff = AppHost.Text(off);
		}
	}

	public class CheckedTextView : TextView
	{
		public CheckedTextView(Context context) : base(context) { }
		public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public bool Checked { get; set; }
		internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal Drawable Image { get; private set; }
		internal Bitmap Bitmap { get; private set; }
		public void SetImageResource(int resId) { Image = AppHost.Drawable(resId); Bitmap = null; }
		public void SetImageBitmap(Bitmap bm) { Bitmap = bm; Image = null; }
		internal override void Apply(XElement e)
		{
			base.Apply(e);
			// A framework drawable such as @android:drawable/x leaves no image here, where Android
			// would load it.
			if (Attr(e, "src") is string src && !src.StartsWith("@android:")) Image = AppHost.Drawable(AppHost.IdOf(src));
		}
		internal override string Describe() => Image != null ? "image " + Image.Name : Bitmap != null ? "bitmap " + Bitmap.Width + "x" + Bitmap.Height : null;
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { }
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout(Context context) : base(context) { }
		public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context) { }
		public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RadioGroup : LinearLayout
	{
		public RadioGroup(Context context) : base(context) { }
		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int CheckedRadioButtonId { get; private set; } = -1;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
			public int CheckedId { get; }
		}

		public void Check(int id)
		{
			if (id == -1) { foreach (var r in Children.OfType<RadioButton>()) r.Checked = false; Set(-1); return; }
			// An id with no RadioButton under the group changes nothing here; Android unchecks the
			// current button and records the id anyway.
			if (FindViewById(id) is RadioButton b) b.Checked = true;
		}

		// One checked child at a time; unchecking the one before is not reported on its own, as on Android.
		bool protect;
		internal void ChildChecked(CompoundButton b)
		{
			if (protect) return;
			if (!b.Checked) { if (b.Id == CheckedRadioButtonId) Set(-1); return; }
			protect = true;
			foreach (var r in Children.OfType<RadioButton>().Where(r => r != b)) r.Checked = false;
			protect = false;
			Set(b.Id);
		}

		void Set(int id)
		{
			if (CheckedRadioButtonId == id) return;
			CheckedRadioButtonId = id;
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
		}

		internal override void FinishInflate()
		{
			var c = Children.OfType<RadioButton>().LastOrDefault(r => r.Checked);
			if (c != null) CheckedRadioButtonId = c.Id;
		}
	}

	public class ProgressBar : View
	{
		int progress;
		public ProgressBar(Context context) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int Max { get; set; } = 100;
		public int Progress { get => progress; set => SetProgress(value, false); }
		internal virtual void SetProgress(int value, bool fromUser) => progress = Math.Clamp(value, 0, Max);
		internal override void Apply(XElement e)
		{
			base.Apply(e);
			if (Attr(e, "max") is string m) Max = int.Parse(m);
			// The progress attribute is stored unclamped, where Android clamps it to the range as
			// setProgress does.
			if (Attr(e, "progress") is string p) progress = int.Parse(p);
		}
		internal override string Describe() => Progress + "/" + Max;
	}

	public class SeekBar : ProgressBar
	{
		public SeekBar(Context context) : base(context) { }
		public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
		internal override void SetProgress(int value, bool fromUser)
		{
			var old = Progress;
			base.SetProgress(value, fromUser);
			if (old != Progress) ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
		}
		// The device drags the thumb.
		internal void Drag(int value) => SetProgress(value, true);
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		readonly string text;
		Toast(string text) { this.text = text; }
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
		/// <summary>
		/// Show records a toast event and draws nothing, and the duration is ignored.
		/// </summary>
		public void Show() => AppHost.Event("toast", text);
	}
}
