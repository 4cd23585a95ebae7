using Xunit;
using Phone = Android.App.Phone;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoRia.Tests;

/// <summary>
/// Launches the app on the stand-in phone and reads its screen.
/// </summary>
public abstract class AppTest
{
    protected MenuPage Menu { get; private set; }

    protected void Launch(bool online = true, bool camera = true)
    {
        Phone.Online = online;
        Phone.HasCamera = camera;
        Phone.Launch();
        Menu = (MenuPage)Application.Current.Windows[0].Page;
    }

    protected ListView MenuList => (ListView)((ContentPage)Menu.Flyout).Content;

    protected void Tap(string title) =>
        MenuList.SelectedItem = MenuList.ItemsSource.Cast<MenuPage.MenuItem>().Single(item => item.Title == title);

    /// <summary>
    /// Comma-joined titles of all selected rows, so two highlights or none would not equal a single
    /// title.
    /// </summary>
    protected string Highlighted =>
        string.Join(",", MenuList.ItemsSource.Cast<MenuPage.MenuItem>().Where(item => item.IsSelected).Select(item => item.Title));

    protected Page DetailPage => ((NavigationPage)Menu.Detail).CurrentPage;

    protected WebView WebView => ((Grid)((WebViewPage)DetailPage).Content).Children.OfType<WebView>().Single();

    protected Android.Webkit.WebView PlatformWebView => (Android.Webkit.WebView)WebView.Handler.PlatformView;
}
