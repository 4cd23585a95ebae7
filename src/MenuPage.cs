/*
 * Builds the app's flyout navigation from a fixed list of menu entries. The detail area shows one
 * shared WebViewPage, an about page or a no-connection page. Picking an entry marks it selected,
 * loads the matching site path into the shared web view, wraps the page in a fresh NavigationPage
 * and closes the flyout. Each row's background follows its MenuItem.IsSelected through
 * SelectedBackgroundConverter, and MenuItem raises change notifications so the colour updates
 * live. Connectivity is checked at startup and again on every selection.
 */
using System.ComponentModel;
using System.Linq;

namespace DalnoRia;

public class MenuPage : FlyoutPage
{
    /// <summary>
    /// The page is created once and reused by every web entry, so switching entries changes its URL
    /// rather than creating a new web view.
    /// </summary>
    private readonly WebViewPage webViewPage;
    /// <summary>
    /// The item highlighted last, kept so it can be unhighlighted when another is picked.
    /// </summary>
    private MenuItem previousItem;

    public MenuPage()
    {
        webViewPage = new WebViewPage();

        // Row titles here must match the case labels in OnItemSelected exactly; an entry whose
        // title matches no case only closes the flyout.
        var menuListView = new ListView
        {
            BackgroundColor = Color.FromRgb(51, 122, 183),
            RowHeight = 56,
            ItemsSource = new List<MenuItem>
            {
                new MenuItem { Title = "Dashboard", IconSource = "dashboard_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Assets", IconSource = "assets_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Repair Orders", IconSource = "repairorders_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Scheduled Maintenance", IconSource = "scheduledmaintenance_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Issues", IconSource = "issues_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Inspections", IconSource = "inspections_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Inventory", IconSource = "inventory_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Warranties", IconSource = "warranties_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Billing", IconSource = "billing_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "To Do", IconSource = "todo_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "Settings", IconSource = "settings_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
                new MenuItem { Title = "About", IconSource = "about_icon.png", TextColor = Color.FromRgb(255, 255, 255) },
            },
            ItemTemplate = new DataTemplate(() =>
            {
                var viewCell = new ViewCell();
                // The IsSelected binding colours the whole row.
                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(20, 0)
                };

                var image = new Image
                {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Margin = new Thickness(0, 0, 20, 0)
                };
                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };

                // Create a binding for the background color using IsSelected
                rowLayout.SetBinding(BackgroundColorProperty, new Binding("IsSelected", converter: new SelectedBackgroundConverter()));

                image.SetBinding(Image.SourceProperty, "IconSource");
                label.SetBinding(Label.TextProperty, "Title");
                label.SetBinding(Label.TextColorProperty, "TextColor");

                rowLayout.Children.Add(image);
                rowLayout.Children.Add(label);

                viewCell.View = rowLayout;
                return viewCell;
            }),
        };

        menuListView.ItemSelected += OnItemSelected;
        // Setting SelectedItem after subscribing raises ItemSelected for the first entry, so
        // Dashboard is loaded and highlighted before the detail page is chosen below. Swapping
        // these two lines would leave the web view with no URL.
        menuListView.SelectedItem = menuListView.ItemsSource.Cast<MenuItem>().FirstOrDefault();

        var menuPage = new ContentPage
        {
            Title = "Menu",
            Content = menuListView
        };

        Flyout = menuPage;
        // Detail is set here even though the selection above already set it, so the start screen
        // reflects connectivity at this moment: the shared web view when online, otherwise the
        // no-connection page.
        if (Connectivity.Current.NetworkAccess == NetworkAccess.Internet)
        {
            Detail = new NavigationPage(webViewPage);
        }
        else
        {
            Detail = new NavigationPage(new NoInternetPage());
        }
    }

    /// <summary>
    /// Handles every menu pick, including the one made in the constructor. With no internet it
    /// shows the no-connection page and leaves the highlight and previousItem unchanged.
    /// </summary>
    private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        if (Connectivity.Current.NetworkAccess == NetworkAccess.Internet)
        {
            // Clearing the old row first keeps at most one row highlighted. If the same item comes
            // back, it is turned off and on again, raising two change notifications.
            if (previousItem != null)
            {
                previousItem.IsSelected = false;
            }

            if (e.SelectedItem is MenuItem item)
            {
                item.IsSelected = true;
                previousItem = item;
                switch (item.Title)
                {
                    case "Dashboard":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Dashboard/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Assets":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Vehicles/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Repair Orders":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/RepairOrders/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Scheduled Maintenance":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/ScheduledMaintenance/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Issues":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Issues/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Inspections":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Inspections/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Inventory":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Inventory/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Warranties":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Warranties/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Billing":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Billing/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "To Do":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/ToDo/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    case "Settings":
                        webViewPage.LoadUrl(WebviewConfig.GetBaseUrl() + "Account/Manage/?isapp=true", item.Title);
                        Detail = new NavigationPage(webViewPage);
                        break;
                    // About does not use the web view, so the shared page keeps whatever URL it
                    // last loaded.
                    case "About":
                        Detail = new NavigationPage(new AboutPage());
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            Detail = new NavigationPage(new NoInternetPage());
        }

        // This runs on every path, so the flyout closes even when offline or when the title
        // matched no case.
        IsPresented = false;
    }

    /// <summary>
    /// One-way converter from a row's IsSelected to its background: true gives the darker blue,
    /// false gives a blue close to the list background, and any non-boolean value throws.
    /// </summary>
    public class SelectedBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool isSelected)
            {
                return isSelected ? Color.FromRgb(41, 95, 140) : Color.FromRgb(53, 123, 182);
            }
            throw new InvalidOperationException("Value must be a boolean");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Binding source for one menu row; Title, IconSource and TextColor are required, so each must
    /// be given in the object initializer.
    /// </summary>
    public class MenuItem : INotifyPropertyChanged
    {
        private bool _isSelected;
        public required string Title { get; set; }
        public required string IconSource { get; set; }
        public required Color TextColor { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected
        {
            get => _isSelected;
            // Notifies only on an actual change, which is what repaints the row through the
            // IsSelected binding; assigning the same value raises nothing.
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
