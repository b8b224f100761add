/*
 * Runs a five-column slot game. Each column shows three distinct random shapes. A spin first takes
 * the bet from the balance and disables the buttons. It then slides and fades the columns out,
 * refills them, and slides them back in. Finally it makes a random win check that pays five times
 * the bet. Money and Bet push every real change into their labels.
 */
using Android.Widget;
using RouletteGames.Enums;
using RouletteGames.Models;
using System.Collections.Generic;

namespace RouletteGames;

public partial class MainPage : ContentPage
{
    /// <summary>
    /// Maps column index 0–4 to that column's three cells; FillNewShapeCells replaces the whole
    /// dictionary on each fill.
    /// </summary>
    private Dictionary<int, ShapeCell[]> _shapeCells = new Dictionary<int, ShapeCell[]>();
    private int _money;
    public int Money
    {
        get => _money;
        set
        {
            // The label is written only when the value actually changes, so the initial Money =
            // 900 (from the default 0) does update it.
            if (_money != value)
            {
                _money = value;
                moneyLabel.Text = _money.ToString();
            }
        }
    }
    private int _bet;
    public int Bet
    {
        get => _bet;
        set
        {
            if (_bet != value)
            {
                _bet = value;
                betLabel.Text = _bet.ToString();
            }
        }
    }

    int s = 50;
    /// <summary>
    /// Shared generator used only by CheckWin.
    /// </summary>
    System.Random rand = new System.Random();

    public MainPage()
    {
        Platform.CurrentActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape;
        InitializeComponent();
        InitEvents();
        // Must follow InitializeComponent, because it assigns ItemsSource on the XAML-defined
        // columns.
        FillNewShapeCells();
        Money = 900;
        Bet = 100;
    }

    private void InitEvents()
    {
        spinBnt.Clicked += SpinBnt_Clicked;
        upBetBnt.Clicked += UpBetBnt_Clicked;
        downBetBnt.Clicked += DownBetBnt_Clicked;
        AddMoney.Clicked += AddMoney_Clicked;
    }

    private void AddMoney_Clicked(object sender, EventArgs e)
    {
        Money += 1000;
    }

    private void DownBetBnt_Clicked(object sender, EventArgs e)
    {
        // Keeps the bet at or above 25: at 50 it drops to 25, at 25 nothing happens.
        if(Bet - 25>=25)
            Bet -= 25;
    }

    private void UpBetBnt_Clicked(object sender, EventArgs e)
    {
        // Caps the bet at 1000 in steps of 25.
        if (Bet + 25 <= 1000)
            Bet += 25;
    }

    private async void SpinBnt_Clicked(object sender, EventArgs e)
    {
        // Spins only if the balance covers the bet; with Money 75 and Bet 100 the click does
        // nothing.
        if (Money - Bet >= 0)
        {
            Money -= Bet;
            SetEnableFalseBntsUI();
            // Animations are started without awaiting so all ten run in parallel; the following
            // 500 ms delay matches their duration.
            colCollectionView1.FadeTo(0, 500);
            colCollectionView1.TranslateTo(0, 500, 500);
            colCollectionView2.FadeTo(0, 500);
            colCollectionView2.TranslateTo(0, 500, 500);
            colCollectionView3.FadeTo(0, 500);
            colCollectionView3.TranslateTo(0, 500, 500);
            colCollectionView4.FadeTo(0, 500);
            colCollectionView4.TranslateTo(0, 500, 500);
            colCollectionView5.FadeTo(0, 500);
            colCollectionView5.TranslateTo(0, 500, 500);

            await Task.Delay(500);
            FillNewShapeCells();

            // Jumping above the view makes the new columns slide down from the top into place.
            colCollectionView1.TranslationY = -500;
            colCollectionView2.TranslationY = -500;
            colCollectionView3.TranslationY = -500;
            colCollectionView4.TranslationY = -500;
            colCollectionView5.TranslationY = -500;

            colCollectionView1.FadeTo(1, 500);
            colCollectionView1.TranslateTo(0, 0, 500);
            colCollectionView2.FadeTo(1, 500);
            colCollectionView2.TranslateTo(0, 0, 500);
            colCollectionView3.FadeTo(1, 500);
            colCollectionView3.TranslateTo(0, 0, 500);
            colCollectionView4.FadeTo(1, 500);
            colCollectionView4.TranslateTo(0, 0, 500);
            colCollectionView5.FadeTo(1, 500);
            colCollectionView5.TranslateTo(0, 0, 500);
            await Task.Delay(500);

            if (CheckWin())
            {
                // The bet was already deducted, so a win nets four times the bet: with bet 100,
                // money goes −100 then +500.
                Money += _bet * 5;
            }

            SetEnableTrueBntsUI();
        }
    }

    private void FillNewShapeCells()
    {
        _shapeCells = new Dictionary<int, ShapeCell[]>();
        for (int i = 0; i < 5; i++)
        {
            _shapeCells.Add(i, RandomShapeCells());
        }
        colCollectionView1.ItemsSource = _shapeCells[0];
        colCollectionView2.ItemsSource = _shapeCells[1];
        colCollectionView3.ItemsSource = _shapeCells[2];
        colCollectionView4.ItemsSource = _shapeCells[3];
        colCollectionView5.ItemsSource = _shapeCells[4];
    }

    private ShapeCell[] RandomShapeCells()
    {
        // Removing each picked type from the pool of 0–7 keeps the three shapes in one column
        // distinct; columns are drawn independently.
        List<int> types = Enumerable.Range(0, 8).ToList();
        ShapeCell[] cells = new ShapeCell[3];

        Random random = new Random();
        for (int i = 0; i < cells.Length; i++)
        {
            int index = random.Next(types.Count);
            cells[i] = new ShapeCell
            {
                Type = (TypeShapeCell)types[index]
            };
            // The values in types are unique, so removing by value deletes exactly the picked
            // entry.
            types.Remove(types[index]);
        }
        return cells;
    }
    
    private bool CheckWin()
    {
        // Next(0, 10) yields 0–9; only 0, 1 and 2 win, a 3-in-10 chance.
        if (rand.Next(0, 10) > 2)
            return false;
        return true;
    }

    /// <summary>
    /// Called only after the spin's animations and payout finish.
    /// </summary>
    private void SetEnableTrueBntsUI()
    {
        spinBnt.IsEnabled = true;
        upBetBnt.IsEnabled = true;
        downBetBnt.IsEnabled = true;
        AddMoney.IsEnabled = true;
    }

    private void SetEnableFalseBntsUI()
    {
        spinBnt.IsEnabled = false;
        upBetBnt.IsEnabled = false;
        downBetBnt.IsEnabled = false;
        AddMoney.IsEnabled = false;
    }
}
