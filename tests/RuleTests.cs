/*
 * Checks two fixed rules without launching the app: the base URL, and the colours that the menu's
 * row converter gives for selected and unselected rows.
 */
using DalnoRia;
using Xunit;

namespace DalnoRia.Tests;

public class RuleTests
{
    [Fact]
    public void BaseUrlIsProductionWithTrailingSlash()
    {
        Assert.Equal("https://www.webportal.example/", WebviewConfig.GetBaseUrl());
    }

    [Fact]
    public void SelectedRowIsDarkerAndOnlyBoolsConvert()
    {
        var converter = new MenuPage.SelectedBackgroundConverter();

        Assert.Equal(Color.FromRgb(41, 95, 140), converter.Convert(true, typeof(Color), null, null));
        Assert.Equal(Color.FromRgb(53, 123, 182), converter.Convert(false, typeof(Color), null, null));
        // A non-bool value throws rather than falling back to a colour.
        Assert.Throws<InvalidOperationException>(() => converter.Convert("yes", typeof(Color), null, null));
    }
}
