/*
 * Shows one web view with a loading spinner over it and hides the page while a navigation is in
 * progress. LoadUrl starts a navigation and sets the page title, and once the native view exists
 * an Android chrome client is attached.
 */
namespace DalnoRia;

public class WebViewPage : ContentPage
{
    private readonly WebView webView;
    private readonly ActivityIndicator activityIndicator;

    public WebViewPage()
    {
        webView = new WebView();
        activityIndicator = new ActivityIndicator
        {
            WidthRequest = 100,
            HeightRequest = 100,
            IsRunning = true,
            IsVisible = true
        };
        webView.Navigated += WebView_Navigated;
        webView.Navigating += WebView_Navigating;

        // Both children sit in the grid's single cell, so the indicator overlays the web view.
        Grid parentGrid = new Grid();
        parentGrid.Children.Add(webView);
        parentGrid.Children.Add(activityIndicator);
        Content = parentGrid;

    }

    private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        webView.IsVisible = false;
        activityIndicator.IsRunning = true;
        activityIndicator.IsVisible = true;
    }

    private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        webView.IsVisible = true;
        activityIndicator.IsRunning = false;
        activityIndicator.IsVisible = false;
    }

    /// <summary>
    /// Assigning Source starts navigation, which raises Navigating and then Navigated to toggle the
    /// spinner.
    /// </summary>
    public void LoadUrl(string url, string title)
    {
        webView.Source = new UrlWebViewSource { Url = url };
        Title = title;
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();

        if (Application.Current != null && webView.Handler != null)
        {
            var mainPage = Application.Current.MainPage;
            var platformWebView = webView.Handler.PlatformView as Android.Webkit.WebView;

            // Skipped if MainActivity has not yet run OnCreate or there is no main page.
            if (platformWebView != null && mainPage != null && MainActivity.Instance != null)
            {
                platformWebView.SetWebChromeClient(new Platforms.Android.CustomWebChromeClient(MainActivity.Instance, mainPage));
            }
        }
    }
}
