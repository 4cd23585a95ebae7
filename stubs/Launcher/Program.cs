// The stand-in phone: launches the app as Android does and prints what its screen shows, then passes
// in the user's lines: a menu entry's title taps that row, "offline" and "online" switch the network,
// "upload" presses the web page's file input; the action sheet, camera and gallery read the next lines.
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
    else if (line == "upload" && ((NavigationPage)menu.Detail).CurrentPage is WebViewPage webViewPage)
    {
        Android.Webkit.FileInputCallback callback = null;
        Phone.Run(() => callback = PlatformWebView(webViewPage).PressFileInput());
        foreach (var value in callback.Received)
        {
            var files = (value as Java.Lang.ObjectArray)?.Items.Cast<Android.Net.Uri>();
            Console.WriteLine("The file input got: " + (files == null ? "null"
                : string.Join(", ", files.Select(uri => $"{uri} ({new FileInfo(uri.Path).Length} bytes)"))));
        }
    }
    else if (line == "upload")
    {
        Console.WriteLine("This page has no file input.");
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
        Console.WriteLine($"  web view: {PlatformWebView(webViewPage).Url}");
        var spinner = ((Grid)webViewPage.Content).Children.OfType<ActivityIndicator>().Single();
        Console.WriteLine($"  spinner: {(spinner.IsVisible ? "shown" : "hidden")}");
    }
    Console.WriteLine($"  highlighted: {entries.FirstOrDefault(item => item.IsSelected)?.Title}");
}

Android.Webkit.WebView PlatformWebView(WebViewPage page) =>
    (Android.Webkit.WebView)((Grid)page.Content).Children.OfType<WebView>().Single().Handler.PlatformView;
