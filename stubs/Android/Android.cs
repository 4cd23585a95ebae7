// Stand-in for Android, the host, and its Java types: only the members that the app calls.
namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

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

    public class Application : Java.Lang.Object
    {
        /// <summary>
        /// Both arguments are ignored here, whereas in Mono.Android this constructor ties the
        /// managed object to its existing Java peer.
        /// </summary>
        protected Application(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
        {
        }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Java.Lang.Object
    {
        internal void Create() => OnCreate(null);

        /// <summary>
        /// The result's Intent is always null here, whereas Android hands OnActivityResult the
        /// Intent the finished activity returned, if it set one.
        /// </summary>
        internal void DeliverResult(int requestCode, Result resultCode) => OnActivityResult(requestCode, resultCode, null);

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

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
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

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    // A renderer, not rebuilt: it fetches nothing, and reports a load's start at once and its end
    // once the main thread is free, as a real one would.
    public class WebView : Java.Lang.Object
    {
        WebViewClient client;

        public string Url { get; private set; }

        public WebChromeClient WebChromeClient { get; private set; }

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            client?.OnPageStarted(this, url);
            App.Phone.Post(() => client?.OnPageFinished(this, url));
        }

        /// <summary>
        /// The user presses the page's file input.
        /// </summary>
        public FileInputCallback PressFileInput()
        {
            var callback = new FileInputCallback();
            // Null chooser parameters are passed here, whereas Android always gives
            // OnShowFileChooser a FileChooserParams describing the input.
            WebChromeClient?.OnShowFileChooser(this, callback, null);
            return callback;
        }
    }

    // The phone's own answer to a file input: it records what it receives.
    public class FileInputCallback : Java.Lang.Object, IValueCallback
    {
        public List<Java.Lang.Object> Received { get; } = [];

        public void OnReceiveValue(Java.Lang.Object value) => Received.Add(value);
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
