// Stand-in for MAUI's Android platform layer, which the MAUI packages hold for Android alone.
using Android.App;

namespace Microsoft.Maui;

public class MauiAppCompatActivity : Activity
{
}
