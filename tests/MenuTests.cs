/*
 * Checks the menu after launch: the start page, what a tap loads, highlights and closes, the
 * spinner during a load, the About page and the offline page. Taps are wrapped in Phone.Run so
 * that the work they post to the main thread has finished before the asserts. Expected URLs are
 * built from the same base URL that the app uses.
 */
using DalnoRia.Platforms.Android;
using Xunit;
using Phone = Android.App.Phone;

namespace DalnoRia.Tests;

public class MenuTests : AppTest
{
    [Fact]
    public void StartShowsDashboardWithTheChromeClient()
    {
        Launch();

        Assert.Equal("Dashboard", DetailPage.Title);
        Assert.Equal(WebviewConfig.GetBaseUrl() + "Account/Dashboard/?isapp=true", PlatformWebView.Url);
        Assert.Equal("Dashboard", Highlighted);
        Assert.IsType<CustomWebChromeClient>(PlatformWebView.WebChromeClient);
    }

    [Fact]
    public void TapLoadsItsSectionMovesTheHighlightAndClosesTheFlyout()
    {
        Launch();
        // Opened first, so that the assert at the end shows it is the tap that closes the flyout.
        Menu.IsPresented = true;

        Phone.Run(() => Tap("Assets"));

        Assert.Equal("Assets", DetailPage.Title);
        Assert.Equal(WebviewConfig.GetBaseUrl() + "Account/Vehicles/?isapp=true", PlatformWebView.Url);
        Assert.Equal("Assets", Highlighted);
        Assert.False(Menu.IsPresented);
    }

    [Fact]
    public void SpinnerCoversTheWebViewWhileAPageLoads()
    {
        Launch();
        var spinner = ((Grid)((WebViewPage)DetailPage).Content).Children.OfType<ActivityIndicator>().Single();

        // These asserts run in the same queued action as the tap, before the posted
        // OnPageFinished, so they see the loading state; once Run drains the queue, the page has
        // finished.
        Phone.Run(() =>
        {
            Tap("Issues");
            Assert.False(WebView.IsVisible);
            Assert.True(spinner.IsVisible);
        });

        Assert.True(WebView.IsVisible);
        Assert.False(spinner.IsVisible);
    }

    [Fact]
    public void AboutShowsTheAboutPage()
    {
        Launch();

        Phone.Run(() => Tap("About"));

        Assert.IsType<AboutPage>(DetailPage);
    }

    [Fact]
    public void OfflineShowsTheNoInternetPageAndKeepsTheHighlight()
    {
        Launch(online: false);
        Assert.IsType<NoInternetPage>(DetailPage);

        Launch();
        Phone.Online = false;
        Phone.Run(() => Tap("Billing"));

        Assert.IsType<NoInternetPage>(DetailPage);
        Assert.Equal("Dashboard", Highlighted);
    }
}
