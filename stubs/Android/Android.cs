// Stand-in for Android, the host, and its Java types: only the members that the app calls.
namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Activity : Java.Lang.Object
    {
        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Content.Intent data)
        {
        }
    }
}

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        public string Path { get; private init; }

        public static Uri FromFile(Java.IO.File file) => new() { Path = file.Path };

        public override string ToString() => "file://" + Path;
    }
}

namespace Android.Webkit
{
    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
        }
    }

    public class WebView : Java.Lang.Object
    {
        WebChromeClient chromeClient;

        public void SetWebChromeClient(WebChromeClient client) => chromeClient = client;
    }
}

namespace Java.IO
{
    public class File(string path) : Java.Lang.Object
    {
        public static string Separator => "/";

        public string Path => path;
    }
}

namespace Java.Lang
{
    public class Object
    {
        // As in Mono.Android, an array of Java objects passes as one Java object.
        public static implicit operator Object(Object[] items) => new ObjectArray(items);
    }

    public sealed class ObjectArray(Object[] items) : Object
    {
        public Object[] Items => items;
    }
}

// Made by the Android build from the app's resources.
namespace _Microsoft.Android.Resource.Designer
{
    public class ResourceConstant
    {
    }
}
