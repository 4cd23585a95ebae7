namespace DalnoRia;

/// <summary>
/// Says what the app is; shown by the About menu entry.
/// </summary>
public class AboutPage : ContentPage
{
    public AboutPage()
    {
        Title = "About";
        Content = new Label
        {
            Text = "DalnoRia shows the sections of the maintenance web portal on your phone.",
            Margin = new Thickness(20)
        };
    }
}
