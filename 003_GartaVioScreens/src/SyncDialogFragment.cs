using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelneLin.BL.Managers;
using BelneLin.Data;
using BelneLin.Helpers;

namespace GartaVio.Screens
{
    /// <summary>
    /// Sends the records kept offline to the server and applies its changes, showing the progress
    /// and then the outcome. The dialog can't be dismissed while the sync runs.
    /// </summary>
    public class SyncDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        /// <summary>
        /// True when the user has already agreed to sync (the home screen's "Sync?" prompt), so
        /// the sync starts at once; false shows the last sync and waits for the Sync button.
        /// </summary>
        private bool _startSync;

        private TextView _statusText;
        private ProgressBar _progressBar;
        private Button _syncButton;
        private Button _closeButton;

        public static SyncDialogFragment NewInstance(bool startSync)
        {
            return new SyncDialogFragment { _startSync = startSync };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.SyncDialogFragment, container, false);
            _statusText = view.FindViewById<TextView>(Resource.Id.syncStatusText);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.syncProgressBar);
            _syncButton = view.FindViewById<Button>(Resource.Id.syncStartButton);
            _closeButton = view.FindViewById<Button>(Resource.Id.syncCloseButton);

            _statusText.Text = Settings.LastSync > DateTime.MinValue ? "Last synced on " + Settings.LastSync.ToString("g") : "Not synced yet.";
            _progressBar.Visibility = ViewStates.Gone;
            _syncButton.Click += (s, e) => StartSync();
            _closeButton.Click += (s, e) => Dismiss();

            if (_startSync)
            {
                _startSync = false;
                StartSync();
            }
            return view;
        }

        /// <summary>
        /// A step SyncManager reports moves the bar by its share of 100; StartSyncing now sends one
        /// request and reports none, so the bar only shows that the sync runs.
        /// </summary>
        private async void StartSync()
        {
            // Like home's prompt and invoicing, a sync needs a connection; the records stay unsynced.
            if (!GalbeliaService.Instance.IsConnected())
            {
                _statusText.Text = GetString(Resource.String.no_connection);
                return;
            }
            Cancelable = false;
            _syncButton.Enabled = _closeButton.Enabled = false;
            _progressBar.Progress = 0;
            _progressBar.Visibility = ViewStates.Visible;
            _statusText.Text = "Syncing...";

            var progress = new Progress<float>(step => _progressBar.Progress += (int)Math.Round(step));
            var result = await SyncManager.Instance.StartSyncing(progress);

            _progressBar.Visibility = ViewStates.Gone;
            _statusText.Text = result == "Success" ? "Sync complete." : "Sync failed, please try again.";
            _syncButton.Enabled = _closeButton.Enabled = true;
            Cancelable = true;
        }
    }
}
