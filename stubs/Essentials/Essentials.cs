// Stand-ins for the device services that MAUI Essentials gives a phone, which are reference-only on
// plain net10.0. Compiled into the app, they take the place of Essentials' types of the same names.
using Android.App;

namespace Microsoft.Maui.Networking
{
    // The device's network state: Internet unless the phone is switched offline.
    public class Connectivity
    {
        public static Connectivity Current { get; } = new();

        public NetworkAccess NetworkAccess => Phone.Online ? NetworkAccess.Internet : NetworkAccess.None;
    }
}
