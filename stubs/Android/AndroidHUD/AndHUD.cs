// Stands in for AndroidHUD (AndHUD, MaskType): the progress indicator is the device's HUD line; its text is printed.
using System;
using Android.App;
using Android.Content;
using Android.Host;

namespace AndroidHUD
{
	public enum MaskType { None = 1, Clear, Black }

	public class AndHUD
	{
		public static AndHUD Shared { get; } = new AndHUD();
		public Dialog CurrentDialog { get; private set; }

		/// <summary>
		/// Only the status is used; progress, mask type, timeout, centering and every callback are
		/// ignored, unlike AndroidHUD.
		/// </summary>
		public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null,
			Action clickCallback = null, bool centered = true, Action cancelCallback = null, Action<Dialog> prepareDialogCallback = null, Action<Dialog> dialogShownCallback = null)
		{
			CurrentDialog?.Dismiss();
			CurrentDialog = new Dialog(context);
			CurrentDialog.ShowOverlay();
			AppHost.Hud = status ?? "";
			AppHost.Event("hud", status ?? "(busy)");
		}

		public void ShowSuccess(Context context, string status = null, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
		{
			CurrentDialog?.Dismiss();
			CurrentDialog = null;
			AppHost.Hud = null;
			AppHost.Event("hud", "success" + (string.IsNullOrEmpty(status) ? "" : " " + status));
		}

		public void Dismiss(Context context = null)
		{
			CurrentDialog?.Dismiss();
			CurrentDialog = null;
			AppHost.Hud = null;
		}
	}
}
