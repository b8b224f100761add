/*
 * Drives the slot machine page through the host as a user would, finding buttons by text or name
 * and reading money and bet from label text. Each test opens the page with PLAY, then checks the
 * starting state, the bet limits, the top-up, the spin lock and the outcome of a spin. Spins end
 * on a timer, so tests poll the buttons until all are enabled again.
 */
using Android.Content.PM;
using RouletteGames;
using RouletteGames.Models;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The app and MAUI keep static state, so each test starts its own host and none run in parallel.
public class SlotMachineTests
{
    private readonly AndroidHost host = AndroidHost.Start();

    private int Money => int.Parse(host.Run(() => Screen.Find<Label>(host, "moneyLabel").Text));
    private int Bet => int.Parse(host.Run(() => Screen.Find<Label>(host, "betLabel").Text));

    private void Tap(string name, int times = 1)
    {
        for (int i = 0; i < times; i++)
            host.Tap(Screen.Find<Button>(host, name));
    }

    /// <summary>
    /// Casts each column's ItemsSource to an array, so a spin that assigns new arrays shows up as
    /// different references.
    /// </summary>
    private ShapeCell[][] Columns() =>
        host.Run(() => Screen.Views(host).OfType<CollectionView>().Select(column => (ShapeCell[])column.ItemsSource).ToArray());

    private bool[] Enabled() => host.Run(() => Screen.Views(host).OfType<Button>().Select(button => button.IsEnabled).ToArray());

    private void WaitForTheSpinToEnd()
    {
        // Polls every 50 ms until every button is enabled, giving up after 100 tries, about five
        // seconds, so a stuck spin fails the next assertion instead of hanging.
        for (int i = 0; i < 100 && !Enabled().All(enabled => enabled); i++)
            Thread.Sleep(50);
    }

    [Fact]
    public void StartOpensTheEntryPage() => Assert.IsType<PagerEnter>(host.Window.Page);

    [Fact]
    public void PlayOpensTheSlotMachineInLandscape()
    {
        Tap("PLAY");

        Assert.IsType<MainPage>(host.Window.Page);
        Assert.Equal(ScreenOrientation.SensorLandscape, host.Activity.RequestedOrientation);
        Assert.Equal((900, 100), (Money, Bet));
        var columns = Columns();
        Assert.Equal(5, columns.Length);
        Assert.All(columns, column => Assert.Equal(3, column.Select(cell => cell.Type).Distinct().Count()));
    }

    [Fact]
    public void BetMovesBy25Between25And1000()
    {
        Tap("PLAY");

        Tap("upBetBnt");
        Assert.Equal(125, Bet);
        // From 125, 40 steps would reach 1125, so the bet must stop at 1000.
        Tap("upBetBnt", 40);
        Assert.Equal(1000, Bet);
        // From 1000, 45 steps down would reach -125, so the bet must stop at 25.
        Tap("downBetBnt", 45);
        Assert.Equal(25, Bet);
    }

    [Fact]
    public void AddMoneyAdds1000()
    {
        Tap("PLAY");
        Tap("AddMoney");

        Assert.Equal(1900, Money);
    }

    [Fact]
    public void SpinTakesTheStakeAndLocksTheButtonsWhileTheColumnsAreFilledAnew()
    {
        Tap("PLAY");
        var before = Columns();

        Tap("SPIN");
        Assert.Equal(800, Money);
        Assert.Equal(new[] { false, false, false, false }, Enabled());

        WaitForTheSpinToEnd();
        Assert.Equal(new[] { true, true, true, true }, Enabled());
        Assert.All(Columns().Zip(before), pair => Assert.NotSame(pair.First, pair.Second));
    }

    [Fact]
    public void SpinIsRefusedWhenTheBetIsAboveTheMoney()
    {
        Tap("PLAY");
        // 33 steps of 25 raise the bet from 100 to 925, above the 900 money, so the spin must
        // change nothing.
        Tap("upBetBnt", 33);

        Tap("SPIN");
        Assert.Equal((900, 925), (Money, Bet));
        Assert.All(Enabled(), Assert.True);
    }

    [Fact]
    public void EachSpinEndsInALossOrAWinOfFiveTimesTheBet()
    {
        Tap("PLAY");
        bool won = false, lost = false;
        for (int spin = 0; spin < 40 && !(won && lost); spin++)
        {
            // Tops up first, so that no spin is refused for lack of money.
            if (Money < Bet)
                Tap("AddMoney");
            int money = Money;
            Tap("SPIN");
            WaitForTheSpinToEnd();
            int after = Money;
            // The bet stays at its default of 100, so a win nets 400 and a loss costs 100.
            won |= after == money - 100 + 500;
            lost |= after == money - 100;
            Assert.Contains(after, new[] { money - 100, money - 100 + 500 });
        }
        Assert.True(won && lost);
    }
}
