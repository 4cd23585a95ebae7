using Android.Webkit;
using Xunit;
using Phone = Android.App.Phone;

namespace DalnoRia.Tests;

public class UploadTests : AppTest
{
    static readonly string CacheFolder = Path.Combine(Path.GetTempPath(), "DalnoRia", "cache");

    FileInputCallback Upload(string answers)
    {
        Phone.User = new StringReader(answers);
        FileInputCallback callback = null;
        // Run inside Phone.Run, so the sheet, the picker and the posted activity result are all
        // handled before the callback is read.
        Phone.Run(() => callback = PlatformWebView.PressFileInput());
        return callback;
    }

    static Android.Net.Uri SingleFile(FileInputCallback callback) =>
        (Android.Net.Uri)Assert.Single(Assert.IsType<Java.Lang.ObjectArray>(Assert.Single(callback.Received)).Items);

    static string Picture(string name, int size)
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, name);
        // The bytes follow i*7 wrapped to a byte, e.g. i = 37 gives 259, stored as 3, so files of
        // different sizes also differ in content.
        File.WriteAllBytes(path, Enumerable.Range(0, size).Select(i => (byte)(i * 7)).ToArray());
        return path;
    }

    [Fact]
    public void TakePhotoLeavesPhotoJpgHoldingExactlyTheLatestPhoto()
    {
        Launch();
        var big = Picture("big.jpg", 20000);
        var small = Picture("small.jpg", 3000);

        var photo = SingleFile(Upload($"Take Photo\n{big}\n"));
        Assert.Equal(Path.Combine(CacheFolder, "Photo.jpg"), photo.Path);
        Assert.Equal(File.ReadAllBytes(big), File.ReadAllBytes(photo.Path));

        // The smaller second photo checks that nothing of the first remains: all of Photo.jpg must
        // equal these 3000 bytes, not the start of the earlier 20000.
        photo = SingleFile(Upload($"Take Photo\n{small}\n"));
        Assert.Equal(File.ReadAllBytes(small), File.ReadAllBytes(photo.Path));
    }

    [Fact]
    public void ChooseFileHandsThePickedFileCopiedIntoTheCache()
    {
        Launch();
        var shot = Picture("shot.png", 5000);

        var file = SingleFile(Upload($"Choose File\n{shot}\n"));

        Assert.Equal(Path.Combine(CacheFolder, "shot.png"), file.Path);
        Assert.Equal(File.ReadAllBytes(shot), File.ReadAllBytes(file.Path));
    }

    [Fact]
    public void CancelAndBackingOutOfTheCameraHandNull()
    {
        Launch();

        Assert.Null(Assert.Single(Upload("Cancel\n").Received));
        Assert.Null(Assert.Single(Upload("Take Photo\n\n").Received));

        // A canceled result hands null, not the last photo, even when the picker's task did not say so.
        Upload($"Take Photo\n{Picture("last.jpg", 100)}\n");
        // Sets MainActivity's static callback directly, then delivers a canceled photo result as
        // though the camera had returned.
        var callback = new FileInputCallback();
        MainActivity.mUploadCallbackAboveL = callback;
        Phone.Run(() => Phone.FinishActivity(MainActivity.PHOTO_REQUEST, Android.App.Result.Canceled));
        Assert.Null(Assert.Single(callback.Received));
    }

    [Fact]
    public void APickThatFailsHandsNull()
    {
        Launch();

        // The named file does not exist, so opening the pick fails.
        Assert.Null(Assert.Single(Upload($"Choose File\n{Path.Combine(Path.GetTempPath(), "no-such-picture.jpg")}\n").Received));
    }

    [Fact]
    public void WithoutACameraTakePhotoHandsNullAndChooseFileStillWorks()
    {
        Launch(camera: false);
        var shot = Picture("shot.png", 5000);

        Assert.Null(Assert.Single(Upload("Take Photo\n").Received));
        Assert.Equal(File.ReadAllBytes(shot), File.ReadAllBytes(SingleFile(Upload($"Choose File\n{shot}\n")).Path));
    }
}
