/*
 * Plays the game end to end by sending text commands to Game.Command, then checks what the run
 * printed and the state of the components it finds in the current scene. Start boots the game and
 * captures its output. Play sends a batch of command lines in order and returns everything printed
 * during them, so tests can match printed lines for ads, music and opened pages. Find returns the
 * first live component of a type, so after a scene change or replay a component has to be looked
 * up again, as later tests do. The last test instead launches the built program twice as separate
 * processes that share one preferences file.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job of the game, played through example's Game as the program plays it.</summary>
public class JobTests : GameTest
{
    static string Start()
    {
        // Returns the output printed while the game boots, such as the banner and menu music
        // lines.
        return Printed(Game.Start);
    }

    static string Play(params string[] lines)
    {
        // Each line goes to Game.Command in the given order, and the combined output of all of
        // them is returned, so one call can cover a whole run of clicks, waits and trigger events.
        return Printed(() => { foreach (string line in lines) Game.Command(line); });
    }

    static T Find<T>() where T : Component
    {
        // A reference found before a scene change still points at the old object, so tests that
        // change scene call this again.
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static string StartLevel1()
    {
        // The boot output is dropped; only the output from the navigation into level 1 is
        // returned.
        Start();
        // The half-second wait lets the gameplay scene come up before the caller starts sending
        // trigger events.
        return Play("click missions", "click mission1", "click level1", "wait 0.5");
    }

    [Fact]
    public void MainMenuOpensWithPricesCashBannerAndMusic()
    {
        // Cash is stored before Start so the menu's cash label shows it.
        PlayerPrefs.SetInt("TotalCash", 250);
        string printed = Start();
        UIController ui = Find<UIController>();
        // The prices belong to vehicles 2 to 4, so vehicle 2 maps to index 0 and vehicle 3 to
        // index 1, as the store and garage tests check.
        Assert.Equal(new[] { "300", "600", "1000" }, ui.priceList.Select(t => t.text));
        Assert.Equal("TotalCash 250", ui.TotalCash.text);
        // The test base wiped all preferences, so vehicle 1 counting as owned means starting the
        // game seeds it.
        Assert.True(Constant.CheckVehiclePurchased(1));
        Assert.Contains("would show banner", printed);
        Assert.Contains("plays menuMusic (loop)", printed);
        Assert.False(ui.levelSelectionPanel.activeSelf);
    }

    [Fact]
    public void MenuButtonsOpenPanelsPagesStoreAndQuit()
    {
        Start();
        UIController ui = Find<UIController>();
        Play("click settings", "wait 0.1", "click close", "wait 0.3");
        // The panel is still up 0.3 seconds after the close click and gone after another 0.3, so
        // closing takes effect somewhere between those points.
        Assert.True(ui.settingsPanel.activeSelf);
        Play("wait 0.3");
        Assert.False(ui.settingsPanel.activeSelf);
        // The page opens after a delay, so it shows up in the next batch of output, after the
        // 0.2-second wait, and not in this click's output.
        Assert.DoesNotContain("facebook.com", Play("click facebook"));
        string pages = Play("wait 0.2", "click privacypolicy", "click RateUs", "click moregames", "click removeads", "wait 0.3");
        Assert.Contains("facebook.com", pages);
        Assert.Contains("OpenURL: https://files.example/privacy-policy.pdf", pages);
        Assert.Contains("details?id=" + Application.identifier, pages);
        Assert.Contains("developer?id=", pages);
        // The ads manager does not pay by default, so the remove-ads purchase only reports that it
        // was not paid.
        Assert.Contains("remove_ads not paid", pages);
        // Clicking no closes the exit panel with the same delay as the settings panel.
        Play("click exit", "wait 0.1", "click no", "wait 0.3");
        Assert.True(ui.exitPanel.activeSelf);
        Play("wait 0.3", "click exit", "wait 0.1", "click yes", "wait 0.1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GarageCameraEasesToItsSpotAndArrowsWrap()
    {
        Start();
        UIController ui = Find<UIController>();
        // Each pair is a click and the garage spot the camera should reach within 2 seconds: the
        // garage opens on spot 1, left from 1 wraps to 4, right from 4 wraps back to 1, and back
        // returns to the menu spot 0.
        foreach ((string click, int spot) in new[] { ("garage", 1), ("left", 4), ("right", 1), ("back", 0) })
        {
            Play("click " + click, "wait 2");
            // Only one decimal place is compared, so a camera that is still closing in within that
            // tolerance passes.
            Assert.Equal(ui.vehiclePosList[spot].position.x, ui.mainCam.position.x, 1);
        }
    }

    [Fact]
    public void GarageBuysWithEnoughCashAndRefusesWithout()
    {
        Start();
        UIController ui = Find<UIController>();
        ConfirmationPanel popup = ui.PurchasingPOPUP.GetComponent<ConfirmationPanel>();
        Play("click garage", "click vehicle3");
        // With no cash, the popup only reports the shortfall, and its first button is hidden so
        // nothing can be confirmed.
        Assert.StartsWith("Not Enough Cash", popup.MSG.text);
        Assert.False(popup.PopUpBtns[0].activeSelf);
        // 700 covers vehicle 3's price of 600, so after buying it 100 should be left.
        Constant.AddCash(700);
        // No closes the popup without spending anything.
        Play("click vehicle3", "click NoBtn");
        Assert.False(popup.gameObject.activeSelf);
        Play("click vehicle3", "click YesBtn");
        Assert.Equal(100, Constant.GetTotalCash());
        Assert.True(Constant.CheckVehiclePurchased(3));
        // A bought vehicle's price label is blanked, here index 1 for vehicle 3.
        Assert.Equal("", ui.priceList[1].text);
        Assert.False(popup.gameObject.activeSelf);
        // Clicking a vehicle that is already owned selects it without opening the popup.
        Play("click vehicle3");
        Assert.Equal(3, Constant.SelectedVehicle);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void StorePurchasesReachTheGameOnlyWhenPaid()
    {
        Start();
        UIController ui = Find<UIController>();
        Play("click Removeads");
        // Without payment, the purchase leaves no remove_ads key in the preferences.
        Assert.False(PlayerPrefs.HasKey("remove_ads"));
        AdsManager.Instance.payForTests = true;
        Play("click Removeads");
        Assert.True(PlayerPrefs.HasKey("remove_ads"));
        // The first product SKU grants vehicle 2, selects it and blanks its price at index 0.
        AdsManager.Instance.BuyProduct(Constant.SKU_Product_1);
        Assert.True(Constant.CheckVehiclePurchased(2));
        Assert.Equal(2, Constant.SelectedVehicle);
        Assert.Equal("", ui.priceList[0].text);
    }

    [Fact]
    public void LevelsOfTheChosenMissionUnlockUpToItsCount()
    {
        // Each mission keeps its own unlock count under a key ending in its number.
        PlayerPrefs.SetInt("TotalLevelsUnlock_1", 1);
        PlayerPrefs.SetInt("TotalLevelsUnlock_2", 3);
        Start();
        LevelSelection levels = Find<UIController>().levelSelectionPanel.GetComponent<LevelSelection>();
        Play("click missions", "click mission2");
        // Of the ten buttons, the first three in mission 2 can be clicked, and the other seven
        // show a lock image.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i < 3), levels.levelList.Select(b => b.interactable));
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i >= 3), levels.levelsLockImg.Select(l => l.activeSelf));
        Play("click mission1");
        Assert.Equal(1, levels.levelList.Count(b => b.interactable));
        // Level 2 is locked in mission 1, so the click finds no button and the scene stays on the
        // menu.
        Assert.Contains("no button level2", Play("click level2", "wait 0.5"));
        Assert.Equal("MainMenuScene", SceneManager.current);
    }

    [Fact]
    public void LevelStartsWithTheChosenLevelAndVehicleAtItsPose()
    {
        Start();
        // A stored 0 marks vehicle 3 as owned, so the garage click selects it directly with no
        // popup.
        PlayerPrefs.SetInt("Vehicle_3", 0);
        PlayerPrefs.SetInt("TotalLevelsUnlock_1", 2);
        string printed = Play("click garage", "click vehicle3", "click back", "click missions", "click mission1", "click level2", "wait 1");
        Assert.Equal("GamePlay", SceneManager.current);
        LevelManager levelManager = Find<LevelManager>();
        // Level 2 is index 1 of the level list and vehicle 3 is index 2 of the car list, and only
        // those entries are active.
        Assert.Same(levelManager.LevelList[1].GetComponent<Level>(), levelManager.currentlevel);
        Assert.Equal(new[] { false, true }, levelManager.LevelList.Take(2).Select(l => l.activeSelf));
        Assert.Equal(new[] { false, false, true, false }, levelManager.CarList.Select(c => c.activeSelf));
        // The active car is placed at the spawn pose with its own index.
        Assert.Equal(levelManager.vehiclePosList[2].position, levelManager.CarList[2].transform.position);
        Assert.Equal(levelManager.vehiclePosList[2].rotation, levelManager.CarList[2].transform.rotation);
        Assert.Contains("banner hidden", printed);
        Assert.Contains("plays gamePlayMusic", printed);
        // The timer label starts at 99.
        Assert.Equal("99", levelManager.currentlevel.Timetext.text);
    }

    [Fact]
    public void PickupFillsResetsOnLeavingThenBoardsThePeople()
    {
        StartLevel1();
        UIManager ui = Find<UIManager>();
        Level level = Find<LevelManager>().currentlevel;
        Rigidbody vehicle = Find<PlayerController>().GetComponent<Rigidbody>();
        Play("enter FirstPoint", "wait 0.5");
        Assert.True(ui.Slider.activeSelf);
        // Half a second in the first point fills the bar only partway, between 0.4 and 0.7 here.
        Assert.InRange(ui.Progressbar.fillAmount, 0.4f, 0.7f);
        Play("exit FirstPoint");
        // Leaving the point resets the fill to zero, so the next stay starts over.
        Assert.Equal(0, ui.Progressbar.fillAmount);
        Play("enter FirstPoint", "wait 1");
        // Right after the bar fills, the first point is hidden, and the final destination is not
        // shown yet.
        Assert.False(level.Firstparkingpoint.activeSelf);
        Assert.False(level.FinalDestination.activeSelf);
        Play("wait 1");
        Assert.True(level.CameraFirstPoint.activeSelf);
        Assert.True(level.FinalDestination.activeSelf);
        Assert.True(level.PeopleArray.All(p => p.GetComponent<SWS.splineMove>().enabled));
        // While the people board, the boarding camera is on and the vehicle is held kinematic; two
        // seconds later both are released.
        Assert.True(vehicle.isKinematic);
        Play("wait 2");
        Assert.False(vehicle.isKinematic);
        Assert.False(level.CameraFirstPoint.activeSelf);
    }

    [Fact]
    public void DroppingThePeopleCompletesTheLevelAndNextOpensLevelSelection()
    {
        StartLevel1();
        UIManager ui = Find<UIManager>();
        Level level = Find<LevelManager>().currentlevel;
        // Leaving the destination half a second in and then waiting 3 seconds must not complete
        // the level, and the bar goes back to zero.
        string printed = Play("enter FirstPoint", "wait 4", "enter FinalDestination", "wait 0.5", "exit FinalDestination", "wait 3");
        Assert.False(ui.levelComplete.activeSelf);
        Assert.Equal(0, ui.Progressbar.fillAmount);
        printed += Play("enter FinalDestination", "wait 6");
        LevelCompelteUI complete = ui.levelComplete.GetComponent<LevelCompelteUI>();
        Assert.True(ui.levelComplete.activeSelf);
        Assert.Contains("would show level complete ad", printed);
        // Exactly one badge is shown on the complete screen.
        Assert.Single(complete.batchesList, b => b.activeSelf);
        // Cash started at zero, so the total is exactly the reward, which lies between 50 and 199,
        // and the label shows it.
        Assert.InRange(Constant.GetTotalCash(), 50, 199);
        Assert.Equal(Constant.GetTotalCash().ToString(), complete.cashTxt.text);
        Assert.Equal(2, Constant.GetTotalLevelsUnlock());
        float left = level.time;
        Play("click NextLevel", "wait 0.1");
        // The clock no longer runs once the level is complete.
        Assert.Equal(left, level.time);
        Assert.Equal("MainMenuScene", SceneManager.current);
        UIController menu = Find<UIController>();
        Assert.True(menu.levelSelectionPanel.activeSelf);
        Assert.True(menu.levelSelectionPanel.GetComponent<LevelSelection>().levelList[1].interactable);
        // Completing level 9 unlocks level 10, the last of the ten per mission, and Next then
        // opens level selection, where level 10 can be played.
        PlayerPrefs.SetInt("TotalLevelsUnlock_1", 9);
        Play("click missions", "click mission1", "click level9", "wait 0.5", "enter FirstPoint", "wait 4", "enter FinalDestination", "wait 6");
        Assert.Equal(10, Constant.GetTotalLevelsUnlock());
        Play("click NextLevel", "wait 0.1", "click level10", "wait 0.5");
        // Level 10 is index 9 of the level list.
        Assert.True(Find<LevelManager>().LevelList[9].activeSelf);
    }

    [Fact]
    public void ClockRunningOutOrHittingAHurdleEndsInGameOver()
    {
        StartLevel1();
        // The clock starts at about 100 seconds, so 101 seconds of waiting runs it out.
        string printed = Play("wait 101");
        Assert.True(Find<UIManager>().gameOver.activeSelf);
        Assert.Contains("plays gameOver once", printed);
        Assert.Contains("would show level failed ad", printed);
        Play("click Replay", "wait 0.5", "hit Hurdle");
        // Replay puts new objects in place, so the UI manager is looked up again.
        UIManager ui = Find<UIManager>();
        Assert.True(Find<PlayerController>().Blast.activeSelf);
        // Hitting a hurdle shows the blast and disables the level, and game over follows only
        // after a second.
        Assert.False(Find<LevelManager>().currentlevel.enabled);
        Assert.False(ui.gameOver.activeSelf);
        Play("wait 1");
        Assert.True(ui.gameOver.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheClockAndResumeReplayHomeGoOn()
    {
        StartLevel1();
        Level level = Find<LevelManager>().currentlevel;
        Play("click pause");
        float left = level.time;
        Play("wait 2");
        // While paused, the clock holds its value through 2 seconds of waiting.
        Assert.Equal(left, level.time);
        Play("click Resme", "wait 1");
        // After resuming, one second of waiting takes about one second off the clock.
        Assert.InRange(level.time, left - 1.1f, left - 0.9f);
        Assert.False(Find<UIManager>().pauseUI.activeSelf);
        Play("click pause", "click Replay", "wait 0.1");
        // Replay from pause builds a new level with the clock restarted between 99 and 100.
        Assert.NotSame(level, Find<LevelManager>().currentlevel);
        Assert.InRange(Find<LevelManager>().currentlevel.time, 99, 100);
        Play("click pause", "click Home", "wait 0.1");
        Assert.Equal("MainMenuScene", SceneManager.current);
        // Going home from pause leaves Time.timeScale at 1, so the menu does not inherit a frozen
        // clock.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MusicSwitchesWithTheScene()
    {
        Assert.Contains("plays menuMusic", Start());
        Assert.Contains("plays gamePlayMusic", Play("click missions", "click mission1", "click level1", "wait 0.5"));
        Assert.Contains("plays menuMusic", Play("click pause", "click Home", "wait 0.1"));
    }

    [Fact]
    public void ASecondRunFindsTheProgressAgain()
    {
        // A temporary file holds the saved preferences, and both runs reach it through
        // PLAYERPREFS_PATH.
        string prefs = Path.GetTempFileName();
        Run(prefs, "click missions", "click mission1", "click level1", "wait 0.5", "enter FirstPoint", "wait 4", "enter FinalDestination", "wait 6");
        string second = Run(prefs, "click missions", "click mission1", "show");
        File.Delete(prefs);
        // The cash label must show at least two digits with no leading zero, so 10 or more,
        // carried over from the first run's reward.
        Assert.Matches("TotalCash \"TotalCash [1-9][0-9]+\"", second);
        // A level2 button listed after level1 shows that the unlock survived into the second run.
        Assert.Matches("buttons: .*level1 level2\n", second);
    }

    static string Run(string prefs, params string[] lines)
    {
        // The test assembly's own Game type locates the built program that dotnet runs.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Game).Assembly.Location);
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.Environment["PLAYERPREFS_PATH"] = prefs;
        using (Process game = Process.Start(start))
        {
            game.StandardInput.Write(string.Join("\n", lines) + "\n");
            // Closing input lets the game see the end of its commands and exit.
            game.StandardInput.Close();
            // Output is read to the end before waiting for exit, so a full output pipe cannot
            // stall the child process.
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            return output;
        }
    }
}
