/*
 * Plays battles to their end and checks the win and lose screens, the score formula, the saved
 * high score and the game's state after a replay. The strings passed to BattleAfterTutorial seed
 * saved prefs as key=value lines. Play.Saved then reads them back. Play.Restart and the START
 * button check that a later run reads the saved values.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>Plays with the game's own tuning knobs set, and puts them back afterwards.</summary>
    static void WithCheats(int castleLife, float attack, Action play)
    {
        int life = Cheat.MY_CASTLE_MAX_LIFE_1;
        float beishu = Cheat.MY_ATTACK_BEISHU;
        Cheat.MY_CASTLE_MAX_LIFE_1 = castleLife;
        Cheat.MY_ATTACK_BEISHU = attack;
        try { play(); }
        finally
        {
            Cheat.MY_CASTLE_MAX_LIFE_1 = life;
            Cheat.MY_ATTACK_BEISHU = beishu;
        }
    }

    [Fact]
    public void WinningShowsTheScoreAndSavesANewRecordThatALaterRunSees()
    {
        // Castle life 1000 and a 100 times attack multiplier make the win come quickly. WithCheats
        // restores both before the asserts below, and Main.getInstance still gives the finished
        // battle.
        WithCheats(1000, 100, () =>
        {
            Main main = Play.BattleAfterTutorial(1, "isEffectSoundOn=1", "RANK=1", "highestScore=5");
            Play.Build(main, "barracks");
            Play.Train(main, "footman");
            Play.Do("call Main.attack");
            Assert.True(Play.WaitFor(() => main.isGameOver, 120));
        });
        Main won = Main.getInstance();
        GameOverInfo info = won.youWinLosePanel.GetComponent<GameOverInfo>();
        Assert.True(won.isWin);
        Assert.Equal("bigImg/you_win_01", won.youWinLoseTexture.mainTexture.name);
        Assert.Contains(AudioSource.played, s => s.StartsWith("youWinSound"));
        Assert.True(won.youWinLosePanel.gameObject.activeInHierarchy);
        Assert.Equal(won.myCastleInstance.killedNum.ToString(), info.killedLb.text);
        Assert.Equal(won.enemyCastleInstance.killedNum.ToString(), info.lostLb.text);
        int seconds = (int)won.gameLastTime;
        // The time reads hours:minutes:seconds with hours fixed at 00, so 95 seconds shows
        // "00:01:35".
        Assert.Equal(string.Format("00:{0:00}:{1:00}", seconds / 60, seconds % 60), info.timeLb.text);
        // Worked example: a score of 300 plus 900 gold over 60 seconds gives 100 × 1200 / 60 =
        // 2000, times 10 = 20000.
        int score = 10 * (int)(100f * (won.score + won.myCastleInstance.gold) * 1 / seconds);
        Assert.Equal(score.ToString(), info.scoreLb.text);
        Assert.Equal(score.ToString(), info.highestScoreLb.text);
        Assert.True(info.newRecordSp.gameObject.activeSelf);
        // The new score replaces the seeded record of 5.
        Assert.Equal(score, Play.Saved("highestScore"));
        // The bool test uses the fake null, so destroyed units are not counted. None may remain
        // alive.
        Assert.Empty(won.myCastleInstance.units.Where(u => u));

        Play.Do("click REPLAY");
        Assert.Equal("GameStart", Engine.LoadedLevel);

        Play.Restart();
        Play.Do("click START", "wait 1");
        // After a restart the record, RANK and the sound setting come back from the saved prefs.
        Assert.Equal(score, Main.getInstance().sysConfig.highestScore);
        Assert.Equal(1, Main.getInstance().sysConfig.RANK);
        Assert.True(Main.getInstance().configWindowPanel.GetComponent<ConfigWindow>().effectSoundCB.value);
        Play.Do("click NEXT", "wait 1");
        Assert.False(Main.getInstance().isPaused);
    }

    [Fact]
    public void ABattleLeftRunningIsLostWithTheLosePictureAndQuitEnds()
    {
        Main lost = Play.BattleAfterTutorial(1, "isEffectSoundOn=1", "highestScore=5");
        // Left alone, the computer player wins within ten minutes.
        Assert.True(Play.WaitFor(() => lost.isGameOver, 600));
        GameOverInfo info = lost.youWinLosePanel.GetComponent<GameOverInfo>();
        Assert.False(lost.isWin);
        Assert.Equal(0, lost.myCastleInstance.curCastleLife);
        Assert.Equal("bigImg/you_lose_01", lost.youWinLoseTexture.mainTexture.name);
        Assert.Contains(AudioSource.played, s => s.StartsWith("youLoseSound"));
        Assert.False(info.scoreInfoSp.gameObject.activeSelf);
        Assert.False(info.newRecordSp.gameObject.activeSelf);
        // A loss keeps the old record of 5.
        Assert.Equal(5, Play.Saved("highestScore"));

        Play.Do("click QUIT");
        Assert.True(Player.Quit);
    }

    [Fact]
    public void ASecondBattleAfterReplayStartsCleanly()
    {
        Main first = Play.BattleAfterTutorial();
        first.myCastleInstance.gold = 10000;
        Play.Build(first, "barracks", "blacksmith", "arrowTower");
        Assert.True(Castle.isMyArrowTowerInCastle);
        // 5000 damage equals the enemy's full life, so the game must end within 5 seconds.
        first.enemyCastleInstance.beDemage(5000);
        Assert.True(Play.WaitFor(() => first.isGameOver, 5));
        Play.Do("click REPLAY", "click START", "wait 1", "click NEXT", "wait 1");

        Main second = Main.getInstance();
        Assert.NotSame(first, second);
        Assert.False(second.isGameOver);
        // The replay must reset the static game speed and the arrow tower flag, and must leave no
        // exception in the log.
        Assert.Equal(1, Cheat.GAME_SPEED);
        Assert.All(second.castles, c => Assert.Equal(5000f, c.curCastleLife));
        Assert.Empty(second.myCastleInstance.units);
        second.myCastleInstance.gold = 10000;
        Play.Build(second, "barracks", "blacksmith", "arrowTower");
        Assert.Contains(second.myCastleInstance.units, u => u.type == UnitType.arrowTower);
        Assert.DoesNotContain("Exception", Play.Log);
    }
}
