/*
 * Hosts the MAUI app as the Android launcher activity and hands activity results back to a web
 * view's file-upload callback. OnCreate publishes the running activity through the static Instance
 * so other code can reach it. The upload state is held in public static fields. Code outside this
 * class can store a callback and an image Uri before starting an activity for a result.
 * OnActivityResult then answers that callback once and drops it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Net;
using Android.Content;

namespace DalnoRia;

/// <summary>
/// Listing these configuration changes stops Android from recreating the activity on rotation,
/// resizing or theme switches, so Instance and the static upload state survive them.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
    public static int PHOTO_REQUEST = 11003;
    public static int FILECHOOSER_RESULTCODE = 11002;
    public static bool isCancel = false;
    /// <summary>
    /// OnActivityResult answers and clears this callback, passing either a one-element Uri array or
    /// null.
    /// </summary>
    public static IValueCallback mUploadCallbackAboveL;
    public static Android.Net.Uri imageUri;
    public static MainActivity Instance;
    public static IValueCallback mUploadMessage;



    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
        // This must be set before a web view asks for a chrome client, because WebViewPage skips
        // that step while Instance is null.
        Instance = this;

    }


    /// <summary>
    /// Both request codes are handled the same way: isCancel or a result other than Ok answers null,
    /// otherwise imageUri is returned; any other code is ignored.
    /// </summary>
    protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
    {
        if (requestCode == PHOTO_REQUEST)
        {
            // A cancelled or failed result still answers the callback with null, and clears
            // isCancel so the next request starts fresh.
            if (isCancel || resultCode != Result.Ok)
            {
                if (mUploadCallbackAboveL != null)
                {
                    mUploadCallbackAboveL.OnReceiveValue(null);
                }
                mUploadCallbackAboveL = null;
                isCancel = false;
                return;
            }

            try
            {
                // When imageUri is null, the callback is neither answered nor cleared.
                if (imageUri != null)
                {
                    if (mUploadCallbackAboveL != null)
                    {
                        mUploadCallbackAboveL.OnReceiveValue(new Android.Net.Uri[] { imageUri });
                    }
                    mUploadCallbackAboveL = null;
                }
            }
            catch (Exception)
            {
                // If answering throws, the callback is still answered with null and cleared.
                if (mUploadCallbackAboveL != null)
                {
                    mUploadCallbackAboveL.OnReceiveValue(null);
                }
                mUploadCallbackAboveL = null;
                return;
            }
        }
        else if (requestCode == FILECHOOSER_RESULTCODE)
        {
            if (isCancel || resultCode != Result.Ok)
            {
                if (mUploadCallbackAboveL != null)
                {
                    mUploadCallbackAboveL.OnReceiveValue(null);
                }
                mUploadCallbackAboveL = null;
                isCancel = false;
                return;
            }

            try
            {
                if (imageUri != null)
                {
                    if (mUploadCallbackAboveL != null)
                    {
                        mUploadCallbackAboveL.OnReceiveValue(new Android.Net.Uri[] { imageUri });
                    }
                    mUploadCallbackAboveL = null;
                }
            }
            catch (Exception)
            {
                if (mUploadCallbackAboveL != null)
                {
                    mUploadCallbackAboveL.OnReceiveValue(null);
                }
                mUploadCallbackAboveL = null;
                return;
            }
        }
    }
}
