namespace DalnoRia;

/// <summary>
/// Shown in place of the portal when the phone has no internet connection.
/// </summary>
public class NoInternetPage : ContentPage
{
    public NoInternetPage()
    {
        Title = "No Internet";
        Content = new Label
        {
            Text = "There is no internet connection. Connect to the internet and pick a menu entry again.",
            Margin = new Thickness(20)
        };
    }
}
