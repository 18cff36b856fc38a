/*
 * Tests the garage (build index 1) and level selection (index 2) through the Play base class. Each
 * test seeds PlayerPrefs, runs command strings that load scenes, wait, press keys or call scene
 * scripts by name, then checks which objects are shown, what UI texts say and which prefs were
 * saved. Store purchases are simulated by invoking InAppManager.OnPurchaseSuccess directly, since
 * BuyProduct never succeeds. The navigation asserts fix index 0 as the menu and 3 as the scene a
 * chosen level loads.
 */
using AdvancedInAppPurchaseSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Play
{
    /// <summary>
    /// GameObject.Find skips inactive objects, so this throws a NullReferenceException when the
    /// named text object is hidden or missing.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Cash is saved before the garage loads because the garage shows it on load, as the first
    /// test's "700" proves; the default of 0 cannot pay for any locked bus.
    /// </summary>
    void OpenGarage(int cash = 0)
    {
        PlayerPrefs.SetInt("cash", cash);
        Run("AdsManager.SetGDPRActivation true", "load 1");
    }

    [Fact]
    public void GarageOpensWithBusZeroAndFillsItsBars()
    {
        OpenGarage(700);
        Run("wait 1");
        Assert.Equal("700", Text("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle"));
        Assert.True(Shown("Bus0") && !Shown("Lock") && !Shown("BuyButton"));
        var speed = GameObject.Find("SpeedBar").GetComponent<Image>().fillAmount;
        Assert.InRange(speed, 0.5f, 0.521f);
        Assert.True(Shown("WatchVideoButton"));
    }

    [Fact]
    public void WatchVideoButtonsAreHiddenWithNoRewardedVideo()
    {
        Run("AdsManager.SetGDPRActivation true");
        // NoVideo comes before load 1, so the garage sets up its buttons while no rewarded video
        // is available.
        NoVideo();
        Run("load 1");
        Assert.False(Shown("WatchVideoButton"));
    }

    [Fact]
    public void BusesWrapBothWaysAndShowTheirLockAndPrice()
    {
        OpenGarage();
        // Buses run 0, 1, 2: one Next from 0 shows bus 1, two more go to 2 and wrap to 0, and Prev
        // from 0 wraps to 2; the vehicle pref follows the bus on show.
        Run("vehicleSelection.NextVehicle");
        Assert.True(Shown("Bus1") && Shown("Lock") && Shown("BuyButton"));
        Assert.Equal("5000", Text("Price"));
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle"));
        Run("vehicleSelection.NextVehicle", "vehicleSelection.NextVehicle");
        Assert.True(Shown("Bus0") && !Shown("Lock"));
        Run("vehicleSelection.PrevVehicle");
        Assert.True(Shown("Bus2") && !Shown("Bus0"));
        Assert.Equal("12000", Text("Price"));
        Assert.Equal(2, PlayerPrefs.GetInt("vehicle"));
    }

    [Fact]
    public void BuyingABusNeedsEnoughCashAndIsKept()
    {
        // 4999 is one short of bus 1's price of 5000, so buying only opens the warning; once cash
        // is raised to 6000, the purchase leaves 6000 - 5000 = 1000.
        OpenGarage(4999);
        Run("vehicleSelection.NextVehicle", "vehicleSelection.BuyBtn");
        Assert.True(Shown("CashWarningDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle1lock"));
        PlayerPrefs.SetInt("cash", 6000);
        Run("vehicleSelection.CashWarningBack", "vehicleSelection.BuyBtn");
        Assert.False(Shown("CashWarningDialog"));
        Assert.Equal("1000", Text("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle1lock"));
        Assert.True(Shown("CongratulationDialog") && !Shown("Lock"));
        // After a reload, stepping to bus 1 again shows no lock, so the saved vehicle1lock pref is
        // what keeps the purchase.
        Run("vehicleSelection.Congrats_Ok", "load 1", "vehicleSelection.NextVehicle");
        Assert.False(Shown("CongratulationDialog") || Shown("Lock"));
    }

    [Fact]
    public void PlayNeedsAnOwnedBusAndBackGoesToTheMenu()
    {
        OpenGarage();
        // Play on locked bus 1 stays in scene 1 with LockedDialog open; back on owned bus 0, Play
        // moves on to index 2, while Escape and Back lead to 0.
        Run("vehicleSelection.NextVehicle", "vehicleSelection.Play");
        Assert.True(Shown("LockedDialog"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("vehicleSelection.lockedOKBtn", "vehicleSelection.PrevVehicle", "vehicleSelection.Play");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Run("load 1", "key Escape");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("load 1", "vehicleSelection.Back");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void WatchingAVideoGivesFiveHundredCashOncePerTwelveSeconds()
    {
        OpenGarage(100);
        // Two watches in a row pay only once: 100 + 500 = 600; after 12 s a third pays again,
        // giving 1100, and with no video a later watch pays nothing.
        Run("vehicleSelection.WatchVideo", "vehicleSelection.WatchVideo");
        Assert.Equal(600, PlayerPrefs.GetInt("cash"));
        Assert.Equal("600", Text("Cash"));
        Run("wait 12", "vehicleSelection.WatchVideo");
        Assert.Equal(1100, PlayerPrefs.GetInt("cash"));
        NoVideo();
        Run("wait 12", "vehicleSelection.WatchVideo");
        Assert.Equal(1100, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void UnlockAllPurchaseOwnsEveryBusAndHoldsOnTheNextVisit()
    {
        OpenGarage();
        Run("InAppManager.BuyProduct unlock_all_buses");
        Assert.Contains("not paid", Printed);
        // These direct invocations throw if the garage has not subscribed; an id other than
        // unlock_all_buses, here cash_99, unlocks nothing.
        InAppManager.OnPurchaseSuccess("Other", "cash_99");
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle2lock"));
        Assert.True(Shown("UnlockAllButton"));
        InAppManager.OnPurchaseSuccess("Unlock all buses", "unlock_all_buses");
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle1lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle2lock"));
        Assert.True(Shown("CongratulationDialog") && !Shown("UnlockAllButton"));
        Run("load 1", "vehicleSelection.PrevVehicle");
        Assert.True(Shown("Bus2") && !Shown("Lock") && !Shown("UnlockAllButton"));
        // Leaving for scene 2 leaves OnPurchaseSuccess null, so the garage's handler is gone once
        // it unloads.
        Run("load 2");
        Assert.Null(InAppManager.OnPurchaseSuccess);
    }

    [Fact]
    public void StoreCashPackAddsToTheGamesCash()
    {
        OpenGarage(300);
        // The cash_5000 pack adds to the saved cash, 300 + 5000 = 5300, and updates the label at
        // once; an unknown id such as cash_1 adds nothing.
        InAppManager.OnPurchaseSuccess("5000 cash", "cash_5000");
        Assert.Equal(5300, PlayerPrefs.GetInt("cash"));
        Assert.Equal("5300", Text("Cash"));
        InAppManager.OnPurchaseSuccess("Unknown", "cash_1");
        Assert.Equal(5300, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void ButtonReleaseRestoresItsSize()
    {
        OpenGarage();
        Run("vehicleSelection.NextVehicle");
        var button = GameObject.Find("Button");
        Assert.Equal(0.8f, button.transform.localScale.x);
        Run("vehicleSelection.ButtonReleased");
        Assert.Equal(1f, button.transform.localScale.x);
    }

    [Fact]
    public void LevelSelectionShowsTheSavedUnlocksAndAChartboostAd()
    {
        // Only level 3 is saved as unlocked, yet Lock1 is hidden too while Lock2 and Lock4 stay,
        // so level 1 needs no unlock.
        PlayerPrefs.SetInt("unlocklevelno3", 1);
        Run("AdsManager.SetGDPRActivation true", "load 2");
        Assert.False(Shown("Lock1") || Shown("Lock3"));
        Assert.True(Shown("Lock2") && Shown("Lock4"));
        Assert.Contains("[ad] Chartboost interstitial shown", Printed);
    }

    [Fact]
    public void SelectingALevelSavesItAndLoadsItAndBackGoesToTheGarage()
    {
        // Choosing level 5 saves levelno and loads index 3; Escape and BackClicked both return to
        // the garage, index 1.
        Run("AdsManager.SetGDPRActivation true", "load 2", "LevelSelectionScript.LevelSelect 5");
        Assert.Equal(5, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Run("load 2", "key Escape");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("load 2", "LevelSelectionScript.BackClicked");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void WatchingAVideoUnlocksThatLevel()
    {
        // Only level 6, the one watched for, unlocks; level 5 keeps its lock.
        Run("AdsManager.SetGDPRActivation true", "load 2", "LevelSelectionScript.WatchVideoToUnlock 6", "wait 0.2");
        Assert.Contains("[ad] AppLovin rewarded video shown", Printed);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocklevelno6"));
        Assert.False(Shown("Lock6"));
        Assert.True(Shown("Lock5"));
    }

    [Fact]
    public void WithNoVideoTheWarningShowsForAMomentAndNothingUnlocks()
    {
        Run("AdsManager.SetGDPRActivation true", "load 2");
        NoVideo();
        Run("LevelSelectionScript.WatchVideoToUnlock 6");
        Assert.True(Shown("NoVideoWarning"));
        Run("wait 2.1");
        Assert.False(Shown("NoVideoWarning"));
        Assert.True(Shown("Lock6"));
        Assert.NotEqual(1, PlayerPrefs.GetInt("unlocklevelno6"));
    }

    [Fact]
    public void LockDialogOkAndOtherAppLinks()
    {
        Run("load 2");
        Run("LevelSelectionScript.LockClicked");
        Assert.True(Shown("LockDialog"));
        // The OpenOtherUrl text ends up in Application.OpenURL, which prints it with a [url]
        // prefix here.
        Run("LevelSelectionScript.LockDialogeOkBtn", "LevelSelectionScript.OpenOtherUrl https://store.example/other");
        Assert.False(Shown("LockDialog"));
        Assert.Contains("[url] https://store.example/other", Printed);
    }
}
