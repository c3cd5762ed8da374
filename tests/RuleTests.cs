/*
 * Checks the stored game rules one at a time by calling Constant and SoundController directly
 * instead of playing through the menus. Each test starts from the empty preferences that the
 * shared test base leaves.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void CashIsAddedAndOverspendingLeavesZero()
    {
        Constant.AddCash(120);
        Constant.AddCash(30);
        Assert.Equal(150, Constant.GetTotalCash());
        Constant.ConsumeCash(100);
        Assert.Equal(50, Constant.GetTotalCash());
        Constant.ConsumeCash(80);
        // Spending 80 with only 50 left clamps the total at 0 and never goes negative.
        Assert.Equal(0, Constant.GetTotalCash());
    }

    [Fact]
    public void LevelsUnlockOnlyFromTheHighestAndNeverPastTenPerMission()
    {
        Constant.SelectedMission = 2;
        // With mission 2 at its starting count of 1, completing the selected level 1 raises the
        // count to 2; repeating level 1 changes nothing.
        Constant.SetTotalLevelsUnlock();
        Assert.Equal(2, Constant.GetTotalLevelsUnlock());
        Constant.SetTotalLevelsUnlock();
        Assert.Equal(2, Constant.GetTotalLevelsUnlock());
        // Completing levels 2 to 11 raises the count each time, but it stops at ten.
        for (Constant.SelectedLevel = 2; Constant.SelectedLevel < 12; Constant.SelectedLevel++)
            Constant.SetTotalLevelsUnlock();
        Assert.Equal(10, Constant.GetTotalLevelsUnlock());
        Constant.SelectedMission = 1;
        // Mission 1 keeps its own count, which is still 1.
        Assert.Equal(1, Constant.GetTotalLevelsUnlock());
    }

    [Fact]
    public void VehiclesAreSeededOnceWithVehicleOneOwned()
    {
        Constant.InitVehicle();
        Assert.True(Constant.CheckVehiclePurchased(1));
        Assert.False(Constant.CheckVehiclePurchased(2));
        // A stored 0 means owned, and running InitVehicle again keeps it instead of reseeding.
        PlayerPrefs.SetInt("Vehicle_2", 0);
        Constant.InitVehicle();
        Assert.True(Constant.CheckVehiclePurchased(2));
        Assert.False(Constant.CheckVehiclePurchased(4));
    }

    [Fact]
    public void SoundSettingsSilenceEffectsAndMusic()
    {
        SoundController sound = new GameObject("Sound").AddComponent<SoundController>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonClick = new AudioClip { name = "click" };
        sound.menuMusic = new AudioClip { name = "menu" };
        PlayerPrefs.SetInt("IsSoundOn", 1);
        PlayerPrefs.SetInt("IsMusicOn", 1);
        // With both flags at 1 nothing is printed, so 1 means off and 0 means on for these two
        // settings.
        Assert.Equal("", Printed(() => { sound.ButtonClickPlay(); sound.MenuMusicPlay(); }));
        PlayerPrefs.SetInt("IsSoundOn", 0);
        PlayerPrefs.SetInt("IsMusicOn", 0);
        string played = Printed(() => { sound.ButtonClickPlay(); sound.MenuMusicPlay(); });
        Assert.Contains("plays click once", played);
        Assert.Contains("plays menu", played);
    }
}
