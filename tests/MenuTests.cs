/*
 * Drives the start menu and the battle screen through Play's text commands, and checks what the
 * player would see and what ends up in the settings file. Each test begins with Play.Start or one
 * of the battle helpers. These write a fresh temporary settings file and reset static game state,
 * so no test depends on another's order. Results are read from live components, from
 * Engine.LoadedLevel, from Play.Saved, and from the ad calls and Debug log the engine records.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartMenuShowsAboutClosesItAndStartsTheBattle()
    {
        Play.Start();
        // Play.Do joins what each command returns, so "show" yields the screen text that is
        // searched here for the about text.
        Assert.Contains(AboutInfo.txt, Play.Do("click ABOUT", "show"));
        Assert.DoesNotContain(AboutInfo.txt, Play.Do("click BACK", "show"));
        // The whole Debug log is searched, so an exception from any of the clicks above fails the
        // test.
        Assert.DoesNotContain("Exception", Play.Log);

        // START must still load the battle level when pressed while the about panel is open, and
        // again after BACK has closed it.
        Play.Do("click ABOUT", "click START");
        Assert.Equal("DoubleCastle", Engine.LoadedLevel);

        Play.Do("click BACK", "click START");
        Assert.Equal("DoubleCastle", Engine.LoadedLevel);
    }

    [Fact]
    public void QuitAndEscapeEndTheProgram()
    {
        Play.Start();
        Play.Do("click QUIT");
        Assert.True(Player.Quit);

        // Play.Battle restarts the program, which clears the quit flag that QUIT set, so Escape in
        // battle is checked from a clean state.
        Play.Battle();
        Assert.False(Player.Quit);
        Play.Do("key Escape");
        Assert.True(Player.Quit);
    }

    [Fact]
    public void EachBattleAdvancesTheSeasonAndAsksForAnAd()
    {
        // The file saves season 1 with effects on and has no isBgOn line, so the music checkbox is
        // expected to be off.
        Play.Start(1, "isEffectOn=1", "curSeasonId=1");
        string[] seasons = new string[4];
        bool[] rain = new bool[4], snow = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            // Waiting one second lets the difficulty window open, with the battle paused behind
            // it.
            Play.Do("click START", "wait 1");
            Main main = Main.getInstance();
            Assert.True(main.isPaused);
            Assert.True(main.rankWindowPanel.gameObject.activeSelf);
            Assert.True(main.configWindowPanel.GetComponent<ConfigWindow>().effectCB.value);
            Assert.False(main.configWindowPanel.GetComponent<ConfigWindow>().bgSoundCB.value);
            Assert.Contains(main.curBGSound, new[] { main.BGSound01, main.BGSound02, main.BGSound03 });
            seasons[i] = main.bgTexture.mainTexture.name;
            rain[i] = main.rainPS.gameObject.activeSelf;
            snow[i] = main.snowPS.gameObject.activeSelf;
            Play.Do("click BACK");
        }

        // Starting from season 1, the four battles show seasons 2, 3 and 4 and then wrap to 1.
        // Rain falls only in the first of these and snow only in the third.
        Assert.Equal(new[] { "bg/background_02", "bg/background_03", "bg/background_04", "bg/background_01" }, seasons);
        Assert.Equal(new[] { true, false, false, false }, rain);
        Assert.Equal(new[] { false, false, true, false }, snow);
        // The first battle asks for a banner ad and every later one asks for a spot ad.
        Assert.Equal(new[] { "showBannerFirst", "showSpot", "showSpot", "showSpot" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void DifficultyIsStoredAndUsedByTheBattle()
    {
        // With no RANK saved, the battle shows the knight icon.
        Main main = Play.Battle();
        Assert.Equal("knight_icon01", main.rankSp.spriteName);

        Play.Start();
        // Choosing easy writes RANK 1 to the file at once, before any battle starts, and BACK then
        // returns to the menu level.
        Play.Do("click START", "wait 1", "call RankWindow.selectEasy");
        Assert.Equal(1, Play.Saved("RANK"));
        Play.Do("click BACK");
        Assert.Equal("GameStart", Engine.LoadedLevel);

        Play.Do("click START", "wait 1", "call RankWindow.selectHard");
        // Hard is stored as 4. The battle after NEXT shows the lancelot icon and hides the
        // difficulty window.
        Assert.Equal(4, Play.Saved("RANK"));
        Play.Do("click NEXT", "wait 1");
        Assert.Equal("lancelot_icon01", Main.getInstance().rankSp.spriteName);
        Assert.False(Main.getInstance().rankWindowPanel.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsChangeMusicEffectSoundsAndWeatherAndAreSaved()
    {
        // Starting in season 1 makes the next battle season 2, which has rain, so the effect
        // toggle has something visible to reveal.
        Main main = Play.BattleAfterTutorial(1, "curSeasonId=1");
        Play.Do("call Main.openConfigWindow");
        Assert.True(main.isPaused);

        // Toggling a checkbox only changes its value. The matching ConfigWindow handler must then
        // be called to apply and save it.
        Play.Do("toggle bgSoundCB", "call ConfigWindow.turnBGSound");
        Assert.Equal(1f, main.curBGSound.volume);
        Assert.Equal(1, Play.Saved("isBgOn"));

        Play.Do("toggle effectCB", "call ConfigWindow.turnEffect");
        Assert.True(main.rainPS.gameObject.activeInHierarchy);
        Assert.Equal(1, Play.Saved("isEffectOn"));

        Play.Do("toggle effectSoundCB", "call ConfigWindow.turnEffectSound", "click BACK");
        Assert.False(main.isPaused);
        // Clearing the record first means only sounds from the attack below are counted.
        AudioSource.played.Clear();
        Play.Do("call Main.attack");
        Assert.Contains("attackSound 1", AudioSource.played);

        // Leaving through MENU still keeps the music setting that was just turned off, so the file
        // holds 0 again.
        Play.Do("call Main.openConfigWindow", "toggle bgSoundCB", "call ConfigWindow.turnBGSound", "click MENU");
        Assert.Equal(0, Play.Saved("isBgOn"));
        Assert.Equal("GameStart", Engine.LoadedLevel);
    }

    [Fact]
    public void HelpWindowsPageThroughAllUnitsAndBuildingsBothWays()
    {
        Main main = Play.BattleAfterTutorial();
        Play.Do("call Main.openUnitHelpWindow", "wait 0.1");
        UnitInfo units = main.unitHelpWindowPanel.GetComponentInChildren<UnitInfo>();
        // Reads the name and then pages down, nine times. A tenth read would show Footman again,
        // because the pages wrap.
        string[] names = Enumerable.Range(0, 9).Select(i => { string n = units.unitNameLb.text; Play.Do("click pageDownBtn"); return n; }).ToArray();
        Assert.Equal(new[] { "Footman", "Bowman", "Prayer", "Magician", "Knight", "Catapult", "Robinhood", "Lancelot", "Archmage" }, names);
        Assert.Equal("Footman", units.unitNameLb.text);
        // Paging up from the first page wraps round to the last unit.
        Play.Do("click pageUpBtn");
        Assert.Equal("Archmage", units.unitNameLb.text);
        Assert.Equal("cast_freeze", units.skillSp2.spriteName);
        Assert.Equal(0.75f, units.moveSpeedSlider.value, 3);
        Assert.Equal(0.8f, units.attackRangeSlider.value, 3);
        Play.Do("click BACK");
        Assert.False(main.unitHelpWindowPanel.gameObject.activeSelf);

        Play.Do("call Main.openBuildingHelpWindow", "wait 0.1");
        BuildingInfo buildings = main.buildingHelpWindowPanel.GetComponentInChildren<BuildingInfo>();
        // Paging up from the first building wraps to Pub, the last one. Two pages down then wrap
        // to the first and stop on the second, Blacksmith.
        Play.Do("click pageUpBtn");
        Assert.Equal("Pub", buildings.buildingNameLb.text);
        Assert.Equal("500", buildings.priceLb.text);
        Assert.Equal("STABLE", buildings.needBuildingNameLb.text);
        Play.Do("click pageDownBtn", "click pageDownBtn");
        Assert.Equal("Blacksmith", buildings.buildingNameLb.text);
        Assert.Equal("bowman_walk01", buildings.productSp2.spriteName);
        Assert.Equal("BARRACKS", buildings.needBuildingNameLb.text);
        Play.Do("click BACK");
        Assert.False(main.buildingHelpWindowPanel.gameObject.activeSelf);
        Assert.False(main.isPaused);
    }

    [Fact]
    public void TutorialStepsShowInOrderEachPausingUntilItsActionAndStayDone()
    {
        Main main = Play.Battle();
        GuideInfo guide = main.guidePanel.GetComponent<GuideInfo>();
        string[] actions = { "click barracks", "click footman", "call Main.attack", "call Main.back", "call Main.excuteFixCastle", "call Main.changeSpeed" };
        string[] shown = new string[6];
        for (int i = 0; i < 6; i++)
        {
            string previous = i == 0 ? null : shown[i - 1];
            // Each step must pause the game with a label different from the one before, within 300
            // seconds of game time, since Play.WaitFor advances one second per try.
            Assert.True(Play.WaitFor(() => main.isPaused && guide.label.text != previous, 300), "step " + (i + 1));
            shown[i] = guide.label.text;
            float gold = main.myCastleInstance.gold;
            // Two seconds inside the pause must leave gold unchanged, which shows that game time
            // is held and not only the input.
            Play.Do("wait 2");
            Assert.True(main.isPaused);
            Assert.Equal(gold, main.myCastleInstance.gold);
            // Only the step's own action resumes play.
            Play.Do(actions[i]);
            Assert.False(main.isPaused);
        }
        Assert.Equal(new[] { "Step  1 : Build  a  Barracks.", "Step  2 : Train  a  Footman.", "Step  3:  Now  you  can  attack  the  enemy!",
            "Press  here  to  go  back.", "You  need  fix  your  castle.", "You  can  speed  up  this  game  by  press  here." }, shown);

        // Restart keeps the same settings file, so the finished tutorial must not come back in the
        // next battle.
        Play.Restart();
        Play.Do("click START", "wait 1", "click NEXT", "wait 2");
        Assert.False(Main.getInstance().isPaused);
        Assert.False(Main.getInstance().guidePanel.gameObject.activeSelf);
    }
}
