/*
 * An entry page whose two buttons replace App.Instance.MainPage: one with a new MainPage, the
 * other with a Bigbasspenis page opened on the fixed link.
 */
namespace RouletteGames
{
    public partial class PagerEnter : ContentPage
    {
        private const string link = "https://www.pragmaticplay.com/en/games/big-bass-bonanza/";

        public PagerEnter()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the buttons it hooks.
            InitEvents();
        }

        private void InitEvents()
        {
            playBnt.Clicked += PlayBnt_Clicked;
            bigBassBnt.Clicked += BigBassBnt_Clicked;
        }

        private void PlayBnt_Clicked(object sender, EventArgs e)
        {
            App.Instance.MainPage = new MainPage();
        }

        private void BigBassBnt_Clicked(object sender, EventArgs e)
        {
            App.Instance.MainPage = new Bigbasspenis(link);
        }
    }
}
