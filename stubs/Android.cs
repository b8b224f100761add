// Stand-in for the Android SDK's members that the app calls; there is no Android device here.
namespace Android.Widget
{
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        SensorLandscape = 6
    }
}

namespace Android.App
{
    public class Activity
    {
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; } = Android.Content.PM.ScreenOrientation.Unspecified;
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // On a device this refreshes the ids of library resources; no library resources are here.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        private bool _supportMultipleWindows;

        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        public void SetSupportMultipleWindows(bool support) => _supportMultipleWindows = support;
        public bool SupportMultipleWindows() => _supportMultipleWindows;
    }

    // Fetches nothing: it keeps the list of the pages it has loaded.
    public class WebView
    {
        private readonly List<string> _history = new List<string>();

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => _history.LastOrDefault();

        public void LoadUrl(string url) => _history.Add(url);
        public bool CanGoBack() => _history.Count > 1;

        public void GoBack()
        {
            if (CanGoBack())
                _history.RemoveAt(_history.Count - 1);
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    // MAUI's Android Platform; its net10.0 build has no CurrentActivity, so this one takes its place in the app.
    public static class Platform
    {
        public static Android.App.Activity CurrentActivity { get; set; }
    }
}
