/*
 * Starts the app with a single window whose root page is MenuPage.
 */
namespace DalnoRia;

public class App : Application
{
    protected override Window CreateWindow(IActivationState activationState) => new Window(new MenuPage());
}
