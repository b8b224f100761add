/*
 * Checks that BIG BASS opens the Bigbasspenis page on the fixed link, with scripts, storage and
 * automatic windows on but multiple windows off, and that back only steps through web history.
 */
using RouletteGames;
using Stubs;
using Xunit;

public class BigBassTests
{
    private const string Link = "https://www.pragmaticplay.com/en/games/big-bass-bonanza/";

    private readonly AndroidHost host = AndroidHost.Start();

    private Android.Webkit.WebView OpenBigBass()
    {
        host.Tap(Screen.Find<Button>(host, "BIG BASS"));
        // The platform view exists because the host gives each WebView a WebHandler whenever
        // Window.Page changes.
        return (Android.Webkit.WebView)Screen.Views(host).OfType<WebView>().Single().Handler.PlatformView;
    }

    [Fact]
    public void BigBassLoadsTheLinkWithScriptsStorageAndAutomaticWindowsOn()
    {
        var web = OpenBigBass();

        Assert.IsType<Bigbasspenis>(host.Window.Page);
        Assert.Equal(Link, web.Url);
        Assert.True(web.Settings.JavaScriptEnabled && web.Settings.DomStorageEnabled);
        Assert.True(web.Settings.JavaScriptCanOpenWindowsAutomatically);
        Assert.False(web.Settings.SupportMultipleWindows());
    }

    [Fact]
    public void BackGoesBackInTheWebHistoryAndNeverLeavesThePage()
    {
        var web = OpenBigBass();
        Screen.Do(host, "open https://example.org/");
        Assert.Equal("https://example.org/", web.Url);

        host.Back();
        Assert.Equal(Link, web.Url);
        // The second back has no earlier web page to reach, yet the test still expects the page to
        // take the key.
        host.Back();
        Assert.False(host.Closed);
        Assert.IsType<Bigbasspenis>(host.Window.Page);
        Assert.Equal(Link, web.Url);
    }
}
