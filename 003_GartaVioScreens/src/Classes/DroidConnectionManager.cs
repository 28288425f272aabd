using Android.Net;
using BelneLin.BL.Contracts;

namespace GartaVio.Classes
{
    /// <summary>
    /// Tells GalbeliaService whether the device is online, from the active network.
    /// </summary>
    public class DroidConnectionManager : IConnectionManager
    {
        private readonly ConnectivityManager _connectivityManager;

        public DroidConnectionManager(ConnectivityManager connectivityManager)
        {
            _connectivityManager = connectivityManager;
        }

        /// <summary>
        /// No active network counts as offline.
        /// </summary>
        public bool IsConnected()
        {
            return _connectivityManager.ActiveNetworkInfo?.IsConnected ?? false;
        }
    }
}
