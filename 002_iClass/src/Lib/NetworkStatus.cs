using System;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;

namespace iClass.Lib
{
    /// <summary>
    /// Whether this computer is on a network, and whether the licence server answers.
    /// </summary>
    public static class NetworkStatus
    {
        /// <summary>
        /// Raised with the new state each time the system reports that the network became
        /// available or unavailable.
        /// </summary>
        public static event NetworkStatusChangedHandler AvailabilityChanged;

        static NetworkStatus()
        {
            NetworkChange.NetworkAvailabilityChanged += (sender, e) =>
                AvailabilityChanged?.Invoke(null, new NetworkStatusChangedArgs(e.IsAvailable));
        }

        /// <summary>
        /// True when a network interface other than loopback is up.
        /// </summary>
        public static bool IsAvailable
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            }
        }

        /// <summary>
        /// True when the licence server (Settings.URL) answers an HTTP request within five seconds,
        /// whatever its status code.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                using (client.GetAsync(Properties.Settings.Default.URL, HttpCompletionOption.ResponseHeadersRead).Result)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
