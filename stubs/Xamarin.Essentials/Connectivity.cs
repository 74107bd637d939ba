// Stand-in for Xamarin.Essentials.Connectivity (the served package's netstandard build throws on subscribe).
// The host machine's network does not come and go as a phone's does, so the event is never raised here.
using System;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
    }
}
