/*
 * Checks what each scene shows on first entry, and that no exception text was printed: the menu's
 * consent dialog, the garage's cash and default bus, the level-selection locks, and the chosen bus
 * placed on the level start point.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
    [Fact]
    public void MenuShowsTheConsentDialogOnAFirstRun()
    {
        Assert.True(Shown("GDPRDialog"));
        // PlayerPrefs.GetInt returns 0 for a missing key, so the -1 was stored by the menu on its
        // first run.
        Assert.Equal(-1, PlayerPrefs.GetInt("GDPRPolicy"));
        Assert.DoesNotContain("Exception", Printed);
    }

    [Fact]
    public void GarageShowsSavedCashAndOwnsBusZero()
    {
        PlayerPrefs.SetInt("cash", 2500);
        Run("load 1");
        Assert.Equal("2500", GameObject.Find("Cash").GetComponent<UnityEngine.UI.Text>().text);
        // Bus 0 is saved as owned on entering the garage, so no Lock is shown.
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle0lock"));
        Assert.False(Shown("Lock"));
        Assert.DoesNotContain("Exception", Printed);
    }

    [Fact]
    public void LevelSelectionOpensLevelOneAndLocksLevelTwo()
    {
        Run("load 2");
        Assert.False(Shown("Lock1"));
        Assert.True(Shown("Lock2"));
        Assert.DoesNotContain("Exception", Printed);
    }

    [Fact]
    public void LevelPutsTheChosenBusAtTheLevelStartPoint()
    {
        PlayerPrefs.SetInt("vehicle", 1);
        StartLevel(3);
        var bus = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Bus1", bus.name);
        // The start point is the first child of the level object.
        Assert.Equal(GameObject.Find("Level3").transform.GetChild(0).position, bus.transform.position);
        Assert.True(Shown("ObjectiveDialog"));
        Assert.DoesNotContain("Exception", Printed);
    }
}
