/*
 * Shows a link in a full-page WebView, with JavaScript and DOM storage enabled by a handler
 * mapping registered before the view exists; back presses step through the web history.
 */
using Microsoft.Maui.Handlers;

namespace RouletteGames
{
    public class Bigbasspenis : ContentPage
    {
        private WebView ww;

        public Bigbasspenis(string link)
        {
            MyCustomizeWW();

            ww = new WebView();
            Content = ww;
            ww.Source = link;
        }

        private void MyCustomizeWW()
        {
            // The mapping goes on the shared mapper, so it reaches every WebView whose handler is
            // created afterwards, including ww.
            WebViewHandler.Mapper.AppendToMapping("CustomWW", (handler, view) =>
            {
                if (view is WebView ww)
                {
                    var webView = (Android.Webkit.WebView)handler.PlatformView;
                    webView.Settings.JavaScriptEnabled = true;
                    webView.Settings.DomStorageEnabled = true;
                    webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                    webView.Settings.SetSupportMultipleWindows(false);
                }

            });

        }

        protected override bool OnBackButtonPressed()
        {
            if (ww != null && ww.CanGoBack)
            {
                ww.GoBack();
            }
            // Returning true consumes every press, so the back button never closes this page.
            return true;
        }
    }
}
