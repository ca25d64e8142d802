using System;

namespace iClass.Lib
{
    /// <summary>
    /// The network's new state, as NetworkStatus.AvailabilityChanged reports it.
    /// </summary>
    public class NetworkStatusChangedArgs : EventArgs
    {
        public NetworkStatusChangedArgs(bool isAvailable)
        {
            IsAvailable = isAvailable;
        }

        public bool IsAvailable { get; }
    }
}
