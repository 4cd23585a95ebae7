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

namespace Microsoft.Maui.Storage
{
    public class FileSystem
    {
        public static FileSystem Current { get; } = new();

        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DalnoRia", "cache")).FullName;
    }

    public class FileResult(string fullPath)
    {
        public string FileName { get; set; } = Path.GetFileName(fullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(fullPath));
    }
}

namespace Microsoft.Maui.Media
{
    // The camera and the photo gallery are devices: the user names the picture, or backs out with an
    // empty answer. As on a phone, the picker's activity result reaches the current activity after the
    // picker's task has returned to the app.
    public class MediaPicker
    {
        public static MediaPicker Default { get; } = new();

        public bool IsCaptureSupported => Phone.HasCamera;

        public Task<FileResult> CapturePhotoAsync() => Pick(DalnoRia.MainActivity.PHOTO_REQUEST);

        public Task<FileResult> PickPhotoAsync() => Pick(DalnoRia.MainActivity.FILECHOOSER_RESULTCODE);

        static Task<FileResult> Pick(int requestCode)
        {
            var path = Phone.User.ReadLine();
            var backedOut = string.IsNullOrEmpty(path);
            Phone.FinishActivity(requestCode, backedOut ? Result.Canceled : Result.Ok);
            return Task.FromResult(backedOut ? null : new FileResult(path));
        }
    }
}
