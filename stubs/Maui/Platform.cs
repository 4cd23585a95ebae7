// Stand-in for MAUI's Android platform layer, which the MAUI packages hold for Android alone: the
// application and activity bases, the main thread's dispatcher, and the handlers that give the window,
// the pages and WebView their platform side. Pages draw nothing; WebView gets the Android web view.
using Android.App;
using Android.OS;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace Microsoft.Maui;

public abstract class MauiApplication : global::Android.App.Application, IPlatformApplication
{
    protected MauiApplication(IntPtr handle, global::Android.Runtime.JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    public IServiceProvider Services { get; private set; }

    public IApplication Application { get; private set; }

    protected abstract MauiApp CreateMauiApp();

    public override void OnCreate()
    {
        DispatcherProvider.SetCurrent(new MainThreadDispatcher());
        var mauiApp = CreateMauiApp();
        mauiApp.Services.GetRequiredService<IMauiHandlersFactory>().GetCollection()
            .AddHandler<Window, WindowStandInHandler>()
            .AddHandler<Page, PageStandInHandler>()
            .AddHandler<WebView, WebViewStandInHandler>();
        Services = mauiApp.Services;
        Application = Services.GetRequiredService<IApplication>();
        IPlatformApplication.Current = this;
        base.OnCreate();
    }
}

public class MauiAppCompatActivity : Activity
{
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        var platformApplication = IPlatformApplication.Current;
        var context = new MauiContext(new PlatformServices(platformApplication.Services));
        var window = (Window)platformApplication.Application.CreateWindow(new ActivationState(context));
        window.ToHandler(context);
        // As on a phone, the views of the shown pages are made once OnCreate has returned, and those
        // of a page shown later when it is shown.
        Phone.Post(() => MakeViews(window, context));
        window.DescendantAdded += (sender, e) => Phone.Post(() => MakeViews(e.Element, context));
    }

    // Children first, so that a page's WebView has its handler when the page gets its own.
    static void MakeViews(Element root, IMauiContext context)
    {
        foreach (var element in root.GetVisualTreeDescendants().Reverse().Where(element => element is Page or WebView))
        {
            ((Element)element).ToHandler(context);
        }
    }
}

// The app's services, and the system dialog that shows an action sheet.
sealed class PlatformServices(IServiceProvider services) : IKeyedServiceProvider
{
    public object GetService(Type serviceType) => services.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) =>
        serviceKey is "Microsoft.Maui.Controls.DisplayActionSheet"
            ? new Func<Page, ActionSheetArguments, Task<string>>(ShowActionSheet)
            : ((IKeyedServiceProvider)services).GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No {serviceType} for {serviceKey}.");

    // Shows the sheet's title and buttons; the user's answer is the button pressed.
    static Task<string> ShowActionSheet(Page page, ActionSheetArguments sheet)
    {
        Console.WriteLine(sheet.Title);
        foreach (var button in sheet.Buttons.Append(sheet.Cancel))
        {
            Console.WriteLine($"  [{button}]");
        }
        return Task.FromResult(Phone.User.ReadLine());
    }
}

sealed class MainThreadDispatcher : IDispatcher, IDispatcherProvider
{
    public bool IsDispatchRequired => false;

    public IDispatcher GetForCurrentThread() => this;

    public bool Dispatch(Action action)
    {
        Phone.Post(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action) => throw new NotSupportedException();

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
}

sealed class WindowStandInHandler() : ElementHandler<IWindow, object>(new PropertyMapper<IWindow>())
{
    protected override object CreatePlatformElement() => new();
}

// A NavigationPage's navigation ends as soon as it is asked for.
sealed class PageStandInHandler() : ViewHandler<IView, object>(new PropertyMapper<IView>(), Commands)
{
    static readonly CommandMapper<IView, PageStandInHandler> Commands = new()
    {
        [nameof(IStackNavigation.RequestNavigation)] = (handler, view, request) =>
            ((IStackNavigation)view).NavigationFinished(((NavigationRequest)request).NavigationStack)
    };

    protected override object CreatePlatformView() => new();
}

sealed class WebViewStandInHandler() : ViewHandler<IWebView, global::Android.Webkit.WebView>(Mapper), IWebViewDelegate
{
    static readonly PropertyMapper<IWebView, WebViewStandInHandler> Mapper = new()
    {
        [nameof(IWebView.Source)] = (handler, view) => view.Source?.Load(handler)
    };

    protected override global::Android.Webkit.WebView CreatePlatformView()
    {
        var webView = new global::Android.Webkit.WebView();
        webView.SetWebViewClient(new Client(VirtualView));
        return webView;
    }

    public void LoadUrl(string url) => PlatformView.LoadUrl(url);

    public void LoadHtml(string html, string baseUrl) => throw new NotSupportedException();

    sealed class Client(IWebView view) : global::Android.Webkit.WebViewClient
    {
        public override void OnPageStarted(global::Android.Webkit.WebView webView, string url) =>
            view.Navigating(WebNavigationEvent.NewPage, url);

        public override void OnPageFinished(global::Android.Webkit.WebView webView, string url) =>
            view.Navigated(WebNavigationEvent.NewPage, url, WebNavigationResult.Success);
    }
}
