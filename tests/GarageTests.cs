/*
 * Tests the garage through Garage.Build, checking Garage.Show's text, the prefs file and the
 * console output. Each test starts with no prefs file and a fresh captured console. Open writes
 * raw prefs lines before building, so they are read when the scene wakes and starts. The tests
 * share the prefs file, the console and the static scene, so parallel runs are turned off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the garage scene that the start builds, from no saved prefs unless it writes some.
public class GarageTests
{
    /// <summary>
    /// Captures the Playing lines from sounds and the Loaded scene lines, so tests can count button
    /// sounds and scene loads.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public GarageTests()
    {
        // File.Delete does nothing when the file is absent, and with no file GetInt returns 0 for
        // every key.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(console);
    }

    static WheelChanger Open(string prefs)
    {
        // Uses key=value lines split by \n, the format PlayerPrefs parses; Coins=100 makes the
        // menu wake with 100 coins.
        File.WriteAllText("PlayerPrefs.txt", prefs);
        return Garage.Build();
    }

    [Fact]
    public void OpenFirstRunOwnsTheFirstWheelAndPaint()
    {
        WheelChanger c = Garage.Build();
        Assert.Equal("wheels Wheel0 Wheel0, body Paint0, wheel button '', paint button '', coins 0", Garage.Show(c));
        // Expects a first run to save wheel 0 and paint 0 as owned and 0 for all others.
        Assert.Equal("Owned0=1 Owned1=0 Owned2=0 Owned3=0 Owned4=0 OwnedPaint0=1 OwnedPaint1=0 OwnedPaint2=0",
            File.ReadAllText("PlayerPrefs.txt").Replace("\n", " ").Trim());
    }

    [Fact]
    public void OpenShowsSavedSelectionAndOwnership()
    {
        // Right then left returns to the saved Wheel3, whose button reads Bought because Owned3=1.
        WheelChanger c = Open("Coins=5\nOwned0=1\nOwned3=1\nSelectedIndex=3\nOwnedPaint0=1\nOwnedPaint2=1\nSelectedCarIndex=2");
        c.RightWheelButton();
        c.LeftWheelButton();
        Assert.Equal("wheels Wheel3 Wheel3, body Paint2, wheel button 'Bought', paint button '', coins 5", Garage.Show(c));
    }

    [Fact]
    public void BrowseWheelsWrapsBothWays()
    {
        WheelChanger c = Garage.Build();
        c.LeftWheelButton();
        Assert.StartsWith("wheels Wheel4 Wheel4,", Garage.Show(c));
        Assert.Equal("Buy : 100$", c.wheelButtonText.text);
        c.RightWheelButton();
        Assert.StartsWith("wheels Wheel0 Wheel0,", Garage.Show(c));
        Assert.Equal("Bought", c.wheelButtonText.text);
        // Splitting on the sound line gives one more part than it occurs, so 3 parts mean the two
        // presses played 2 sounds.
        Assert.Equal(2, console.ToString().Split("Playing Button").Length - 1);
    }

    [Fact]
    public void BuyWheelSelectsItAndSavesTheCoinsLeft()
    {
        WheelChanger c = Open("Coins=100");
        c.RightWheelButton();
        c.RightWheelButton();
        c.ConfirmWheelButton();
        // Two right presses from 0 reach Wheel2, and buying it from 100 coins is expected to leave
        // 70.
        Assert.Equal("wheels Wheel2 Wheel2, body Paint0, wheel button 'Bought', paint button '', coins 70", Garage.Show(c));
        Assert.Equal(70, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Owned2"));
        // A new Build reads the saved prefs, so the bought wheel is still selected.
        Assert.StartsWith("wheels Wheel2 Wheel2,", Garage.Show(Garage.Build()));
    }

    [Fact]
    public void BrowsePaintsWrapsBothWays()
    {
        WheelChanger c = Garage.Build();
        c.LeftPaintButton();
        Assert.Contains("body Paint2,", Garage.Show(c));
        Assert.Equal("Buy : 40$", c.paintButtonText.text);
        c.RightPaintButton();
        Assert.Contains("body Paint0,", Garage.Show(c));
        Assert.Equal("Bought", c.paintButtonText.text);
    }

    [Fact]
    public void BuyPaintSelectsItAndSavesTheCoinsLeft()
    {
        WheelChanger c = Open("Coins=100");
        c.RightPaintButton();
        // Clearing the capture leaves only the confirm's output, expected to be one button sound.
        console.GetStringBuilder().Clear();
        c.ConfirmPaintButton();
        // Paint1 costs 15, so 100 - 15 = 85.
        Assert.Equal("wheels Wheel0 Wheel0, body Paint1, wheel button '', paint button 'Bought', coins 85", Garage.Show(c));
        Assert.Equal("Playing Button", console.ToString().Trim());
        Assert.Equal(85, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("OwnedPaint1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCarIndex"));
    }

    [Fact]
    public void ConfirmAllSavesBothAndLeavesForMainMenu()
    {
        WheelChanger c = Open("Owned0=1\nOwned4=1\nOwnedPaint0=1\nOwnedPaint2=1");
        c.LeftWheelButton();
        c.LeftPaintButton();
        c.ConfirmAllButton();
        Assert.EndsWith("Playing Button\nLoaded scene MainMenu", console.ToString().Trim());
        // Left from 0 wraps to Wheel4 and Paint2, both owned here, so confirming saves them.
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedIndex"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCarIndex"));
    }

    [Fact]
    public void PurchaseRefusedWhenTooFewCoinsOrAlreadyOwned()
    {
        string saved = "Coins=14\nOwned0=1\nOwnedPaint0=1\nOwnedPaint2=1";
        WheelChanger c = Open(saved);
        c.ConfirmWheelButton();
        c.RightWheelButton();
        c.ConfirmWheelButton();
        c.LeftPaintButton();
        c.ConfirmPaintButton();
        c.LeftPaintButton();
        c.ConfirmPaintButton();
        // With 14 coins: Wheel0 is already owned, Wheel1 costs 20, left from Paint0 reaches the
        // owned Paint2, and Paint1 costs 15, so nothing is bought.
        Assert.Equal("wheels Wheel1 Wheel1, body Paint1, wheel button 'Buy : 20$', paint button 'Buy : 15$', coins 14", Garage.Show(c));
        // Comparing the exact text shows the prefs file was never rewritten.
        Assert.Equal(saved, File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void ConfirmAllRefusedWhileWheelOrPaintIsNotOwned()
    {
        WheelChanger c = Garage.Build();
        c.RightWheelButton();
        c.ConfirmAllButton();
        c.LeftWheelButton();
        c.RightPaintButton();
        c.ConfirmAllButton();
        Assert.DoesNotContain("MainMenu", console.ToString());
        // Both confirms are refused, first because Wheel1 is not owned and then because Paint1 is
        // not owned, so no selection key is saved.
        Assert.False(PlayerPrefs.HasKey("SelectedIndex") || PlayerPrefs.HasKey("SelectedCarIndex"));
    }
}
