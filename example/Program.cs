// The start: plays the device's part. It starts the app through the Android stand-in, prints the page
// that the window shows and takes typed commands, one a line: tap NAME, back, wait MS, open URL.
using RouletteGames.Models;
using Stubs;

var host = AndroidHost.Start();
Console.WriteLine(Screen.Show(host));
string line;
while (!host.Closed && (line = Console.ReadLine()) != null)
{
    Screen.Do(host, line.Trim());
    Console.WriteLine(host.Closed ? "the app closed" : Screen.Show(host));
}

public static class Screen
{
    public static List<Element> Views(AndroidHost host) =>
        host.Run(() => host.Window.Page.GetVisualTreeDescendants().OfType<Element>().ToList());

    /// <summary>A view by its x:Name, or a button by its text.</summary>
    public static T Find<T>(AndroidHost host, string name) where T : Element =>
        Views(host).OfType<T>().FirstOrDefault(view => view.StyleId == name || (view as Button)?.Text == name);

    public static void Do(AndroidHost host, string line)
    {
        var words = line.Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap" when Find<Button>(host, argument) is Button button:
                host.Tap(button);
                break;
            case "back":
                host.Back();
                break;
            case "wait" when int.TryParse(argument, out var ms):
                Thread.Sleep(ms);
                break;
            case "open" when Views(host).OfType<WebView>().FirstOrDefault() is WebView webView:
                // The shown page follows a link, as a tapped one navigates.
                host.Run(() => webView.Source = argument);
                break;
            default:
                Console.WriteLine($"not understood: {line} (tap NAME, back, wait MS, open URL)");
                break;
        }
    }

    public static string Show(AndroidHost host) => host.Run(() =>
    {
        var text = $"{host.Window.Page.GetType().Name} (orientation {host.Activity.RequestedOrientation})";
        foreach (var view in Views(host))
        {
            text += view switch
            {
                Label label => $"\n  label {label.StyleId}: {label.Text}",
                Button button => $"\n  button {button.StyleId} \"{button.Text}\"" + (button.IsEnabled ? "" : " disabled"),
                CollectionView column => $"\n  column {column.StyleId}: " +
                    string.Join(" ", ((IEnumerable<ShapeCell>)column.ItemsSource ?? []).Select(cell => cell.Type)),
                WebView { Handler.PlatformView: Android.Webkit.WebView web } =>
                    $"\n  web view {web.Url}: JavaScriptEnabled {web.Settings.JavaScriptEnabled}, " +
                    $"DomStorageEnabled {web.Settings.DomStorageEnabled}, " +
                    $"JavaScriptCanOpenWindowsAutomatically {web.Settings.JavaScriptCanOpenWindowsAutomatically}, " +
                    $"SupportMultipleWindows {web.Settings.SupportMultipleWindows()}, CanGoBack {web.CanGoBack()}",
                _ => ""
            };
        }
        return text;
    });
}
