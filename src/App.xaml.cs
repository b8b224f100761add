namespace RouletteGames
{
    public partial class App : Application
    {
        public static App Instanse;

        public App()
        {
            InitializeComponent();
            // Static handle to this app, assigned before the entry page is built.
            Instanse = this;
            MainPage = new PagerEnter();
        }
    }
}
