// The stand-in phone: launches the app as Android does and prints what its screen shows, then passes
// in the user's lines: a menu entry's title taps that row, "offline" and "online" switch the network.
using DalnoRia;
using Phone = Android.App.Phone;

Phone.Launch();
var menu = (MenuPage)Application.Current.Windows[0].Page;
var menuList = (ListView)((ContentPage)menu.Flyout).Content;
var entries = menuList.ItemsSource.Cast<MenuPage.MenuItem>().ToList();
PrintScreen();

while (Console.ReadLine() is { } line)
{
    var entry = entries.FirstOrDefault(item => item.Title == line);
    if (entry != null)
    {
        Phone.Run(() => menuList.SelectedItem = entry);
        PrintScreen();
    }
    else if (line is "offline" or "online")
    {
        Phone.Online = line == "online";
        Console.WriteLine($"The phone is {line}.");
    }
    else
    {
        Console.WriteLine($"There is no menu entry \"{line}\".");
    }
}

void PrintScreen()
{
    var page = ((NavigationPage)menu.Detail).CurrentPage;
    Console.WriteLine($"Page: {page.Title}");
    if (page is WebViewPage webViewPage)
    {
        var parts = ((Grid)webViewPage.Content).Children;
        var webView = (Android.Webkit.WebView)parts.OfType<WebView>().Single().Handler.PlatformView;
        Console.WriteLine($"  web view: {webView.Url}");
        Console.WriteLine($"  spinner: {(parts.OfType<ActivityIndicator>().Single().IsVisible ? "shown" : "hidden")}");
    }
    Console.WriteLine($"  highlighted: {entries.FirstOrDefault(item => item.IsSelected)?.Title}");
}
