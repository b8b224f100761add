/*
 * Starts the app, keeps the running instance in a static field and opens PagerEnter as the first
 * page.
 */
namespace RouletteGames
{
    public partial class App : Application
    {
        public static App Instance;

        public App()
        {
            InitializeComponent();
            Instance = this;
            MainPage = new PagerEnter();
        }
    }
}
