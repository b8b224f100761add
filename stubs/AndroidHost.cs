// Stand-in for MAUI's Android platform: the device's main thread, its animation ticker and the start
// that MainApplication and MainActivity make. It shows the app's window and takes the device's keys.
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace Stubs
{
    public sealed class AndroidHost : IDispatcher, IDispatcherProvider
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _mainThread;

        public Android.App.Activity Activity { get; private set; }
        public Window Window { get; private set; }
        public bool Closed { get; private set; }

        private AndroidHost()
        {
            _mainThread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _mainThread.Start();
        }

        public static AndroidHost Start()
        {
            var host = new AndroidHost();
            host.Run(host.Launch);
            return host;
        }

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
                action();
        }

        private void Launch()
        {
            DispatcherProvider.SetCurrent(this);
            Platform.CurrentActivity = Activity = new Android.App.Activity();
            var mauiApp = RouletteGames.MauiProgram.CreateMauiApp();
            var context = new MauiContext(new Services(mauiApp.Services, new AnimationManager(new MainTicker(this))));
            var app = mauiApp.Services.GetRequiredService<IApplication>();
            var handler = new AppHandler();
            handler.SetMauiContext(context);
            app.Handler = handler;
            Window = (Window)app.CreateWindow(new ActivationState(context));
            Window.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName != nameof(Window.Page))
                    return;
                foreach (var webView in Window.Page.GetVisualTreeDescendants().OfType<WebView>())
                {
                    var webHandler = new WebHandler();
                    webHandler.SetMauiContext(context);
                    webView.Handler = webHandler;
                }
            };
        }

        /// <summary>Runs the action on the main thread and waits for it.</summary>
        public void Run(Action action) => Run(() => { action(); return 0; });

        public T Run<T>(Func<T> func)
        {
            if (!IsDispatchRequired)
                return func();
            var result = new TaskCompletionSource<T>();
            Dispatch(() =>
            {
                try { result.SetResult(func()); }
                catch (Exception e) { result.SetException(e); }
            });
            return result.Task.GetAwaiter().GetResult();
        }

        public void Tap(Button button) => Run(button.SendClicked);

        /// <summary>Android's back key; where the page does not handle it the activity finishes.</summary>
        public void Back() => Closed = !Run(Window.Page.SendBackButtonPressed);

        public bool IsDispatchRequired => Thread.CurrentThread != _mainThread;

        public bool Dispatch(Action action)
        {
            _queue.Add(action);
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => Dispatch(action));
            return true;
        }

        /// <summary>
        /// Throws, where MAUI's Android dispatcher gives a timer run on the main looper, so
        /// anything in the app that asks for a dispatcher timer fails here.
        /// </summary>
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

        public IDispatcher GetForCurrentThread() => IsDispatchRequired ? null : this;

        private sealed class MainContext(AndroidHost host) : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state) => host.Dispatch(() => callback(state));
        }

        private sealed class MainTicker(AndroidHost host) : Ticker
        {
            private Timer _timer;

            public override bool IsRunning => _timer != null;

            /// <summary>
            /// Ticks come from a thread-pool timer every 1000 / MaxFps ms, each queued to the main
            /// thread, where MAUI's Android ticker follows Android's animation frames.
            /// </summary>
            public override void Start() => _timer ??= new Timer(_ => host.Dispatch(() => Fire?.Invoke()), null, 0, 1000 / MaxFps);

            public override void Stop()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private sealed class Services(IServiceProvider services, IAnimationManager animations) : IServiceProvider
        {
            public object GetService(Type type) => type == typeof(IAnimationManager) ? animations : services.GetService(type);
        }

        /// <summary>MAUI's Android WebViewHandler: its platform view is an Android.Webkit.WebView.</summary>
        private sealed class WebHandler : WebViewHandler
        {
            private static readonly PropertyMapper<IWebView, IWebViewHandler> WebMapper = new(Mapper)
            {
                [nameof(IWebView.Source)] = MapUrl
            };
            private static readonly CommandMapper<IWebView, IWebViewHandler> WebCommandMapper = new(CommandMapper)
            {
                [nameof(IWebView.GoBack)] = (handler, webView, _) => MapBack(handler, webView)
            };

            public WebHandler() : base(WebMapper, WebCommandMapper)
            {
            }

            protected override object CreatePlatformView() => new Android.Webkit.WebView();

            private static void MapUrl(IWebViewHandler handler, IWebView webView)
            {
                var platformView = (Android.Webkit.WebView)handler.PlatformView;
                if (webView.Source is UrlWebViewSource source)
                    platformView.LoadUrl(source.Url);
                webView.CanGoBack = platformView.CanGoBack();
            }

            private static void MapBack(IWebViewHandler handler, IWebView webView)
            {
                var platformView = (Android.Webkit.WebView)handler.PlatformView;
                platformView.GoBack();
                webView.CanGoBack = platformView.CanGoBack();
            }
        }

        private sealed class AppHandler : ApplicationHandler
        {
            /// <summary>
            /// A plain object stands where MAUI's Android handler has the Android Application.
            /// </summary>
            protected override object CreatePlatformElement() => new object();
        }
    }
}
