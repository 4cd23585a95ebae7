/*
 * Handles a web page's file-input request inside an Android WebView by offering to take a photo or
 * choose one. OnShowFileChooser stores the page's callback in MainActivity's static
 * mUploadCallbackAboveL and returns at once, while the action sheet and media picker run
 * asynchronously afterwards. A captured or picked image is copied into the app cache directory,
 * and its file URI and a cancel flag are left in MainActivity's static imageUri and isCancel.
 * Cancelling, missing capture support or a failure answers the callback with null and clears it.
 */
using Android.App;
using Android.Webkit;
using Android.Content;
using Android.Runtime;
using Microsoft.Maui.Storage;

namespace DalnoRia.Platforms.Android;

public class CustomWebChromeClient : WebChromeClient
{
    Activity mActivity;
    Microsoft.Maui.Controls.Page mPage;

    private const string TAKE_PHOTO = "Take Photo";
    private const string CHOOSE_FILE = "Choose File";

    public CustomWebChromeClient(Activity activity, Microsoft.Maui.Controls.Page page)
    {
        mActivity = activity;
        mPage = page;
    }
    /// <summary>
    /// Returning true tells the WebView that filePathCallback will be answered later; GetUserAction
    /// is async void, so this returns before the user chooses anything.
    /// </summary>
    public override bool OnShowFileChooser(global::Android.Webkit.WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
    {
        MainActivity.mUploadCallbackAboveL = filePathCallback;
        GetUserAction();
        return true;
    }
    async void GetUserAction()
    {
        // Cancel or dismissing the sheet yields something other than the two option strings, which
        // falls into the else branch.
        var action = await mPage.DisplayActionSheet("What would you like to do?", "Cancel", null, TAKE_PHOTO, CHOOSE_FILE);

        if (action == TAKE_PHOTO || action == CHOOSE_FILE)
        {
            ShowMediaPicker(action);
        }
        else
        {
            if (MainActivity.mUploadCallbackAboveL != null)
            {
                MainActivity.mUploadCallbackAboveL.OnReceiveValue(null);
            }
            MainActivity.mUploadCallbackAboveL = null;
        }
    }

    async void ShowMediaPicker(string action)
    {
        // Only taking a photo needs capture support; without it the callback is answered null.
        if (action == CHOOSE_FILE || Microsoft.Maui.Media.MediaPicker.Default.IsCaptureSupported)
        {
            var imageStorageDir = FileSystem.Current.CacheDirectory;
            FileResult photo = null;

            try
            {
                switch (action)
                {
                    case TAKE_PHOTO:
                        photo = await Microsoft.Maui.Media.MediaPicker.Default.CapturePhotoAsync();
                        break;
                    case CHOOSE_FILE:
                        photo = await Microsoft.Maui.Media.MediaPicker.Default.PickPhotoAsync();
                        break;
                }
                if (photo != null)
                {
                    MainActivity.isCancel = false;
                    if (action == TAKE_PHOTO)
                    {
                        // Every capture gets this same name, so each new photo overwrites the
                        // previously cached Photo.jpg.
                        photo.FileName = "Photo.jpg";
                    }

                    // The cache directory and file name are joined with the platform separator; a
                    // picked file sharing an earlier name replaces it.
                    var cacheFile = new Java.IO.File(imageStorageDir + Java.IO.File.Separator + photo.FileName);

                    MainActivity.imageUri = global::Android.Net.Uri.FromFile(cacheFile);

                    using var sourceStream = await photo.OpenReadAsync();

                    // File.Create truncates any existing file; both streams are disposed when this
                    // if block ends.
                    using var localFileStream = System.IO.File.Create(cacheFile.Path);

                    await sourceStream.CopyToAsync(localFileStream);

                }
                else
                {
                    // An empty result leaves the stored callback untouched; only the flag records
                    // the cancel.
                    MainActivity.isCancel = true; 
                }
            }
            catch (Exception)
            {
                // A denied permission or a failing picker or copy answers null, so the page's file
                // input is not left waiting.
                if (MainActivity.mUploadCallbackAboveL != null)
                {
                    MainActivity.mUploadCallbackAboveL.OnReceiveValue(null);
                }
                MainActivity.mUploadCallbackAboveL = null;
            }


        }
        else
        {
            if (MainActivity.mUploadCallbackAboveL != null)
            {
                MainActivity.mUploadCallbackAboveL.OnReceiveValue(null);
            }
            MainActivity.mUploadCallbackAboveL = null;
        }
    }
}
