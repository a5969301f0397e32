/*
 * Spawns units straight into a running battle and checks damage, experience, levelling, healing,
 * casts, splash damage and the building chain against the configured numbers. Spawn sends a unit
 * from a castle and takes the newest entry of that castle's units list. Every test starts a battle
 * after the tutorial, so no guide step pauses the game while time passes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitRuleTests
{
    static Unit Spawn(Castle castle, UnitType type)
    {
        castle.SendUnitToScene(type);
        return castle.units.Last();
    }

    [Fact]
    public void DamageToThePlayersUnitsScalesWithDifficultyAndAKillEarnsABonus()
    {
        float[] taken = new float[3];
        // These are saved RANK values; 1 and 4 are what easy and hard store in the menu flow.
        int[] ranks = { 1, 2, 4 };
        for (int i = 0; i < 3; i++)
        {
            Main main = Play.BattleAfterTutorial(1, "RANK=" + ranks[i]);
            Unit mine = Spawn(main.myCastleInstance, UnitType.footman);
            Unit theirs = Spawn(main.enemyCastleInstance, UnitType.footman);
            mine.bePhysicAttack(10, theirs);
            theirs.bePhysicAttack(10, mine);
            // One second of game time passes before life and experience are read.
            Play.Do("wait 1");
            taken[i] = 100 - mine.life;
            // The attacker earns experience equal to the damage it dealt, and the enemy takes the
            // plain 10 at any difficulty.
            Assert.Equal(taken[i], theirs.exp, 3);
            Assert.Equal(90, theirs.life, 3);
        }
        // The same 10 damage to the player's footman becomes 8, 10 and 12 for RANK 1, 2 and 4.
        Assert.Equal(new[] { 8f, 10f, 12f }, taken.Select(t => (float)System.Math.Round(t, 3)));

        Main last = Main.getInstance();
        Unit victim = Spawn(last.enemyCastleInstance, UnitType.footman);
        Unit killer = Spawn(last.myCastleInstance, UnitType.footman);
        // 150 damage exceeds the footman's 100 life. Experience still counts all 150 plus the kill
        // bonus, not just the life removed.
        victim.bePhysicAttack(150, killer);
        Play.Do("wait 1");
        Assert.Equal(150 + ExpCfg.KILL_EXP, killer.exp, 3);
        Assert.True(victim.isDead);
        Assert.DoesNotContain(victim, last.enemyCastleInstance.units);
        Assert.Equal(1, last.myCastleInstance.killedNum);
        Assert.Equal(Config.getScoreByUnitType(UnitType.footman), last.score);
        // Two more seconds let the dead unit's object be destroyed, and a destroyed Unity object
        // compares as false.
        Play.Do("wait 2");
        Assert.False(victim);
    }

    [Fact]
    public void ExperienceRaisesTheLevelRefillsLifeAndStrengthensTheUnit()
    {
        Main main = Play.BattleAfterTutorial();
        Unit footman = Spawn(main.myCastleInstance, UnitType.footman);
        float power = footman.attackPower;
        footman.life = 40;
        // Setting exp to 601 reaches level 2. That refills life to 100 and multiplies attack power
        // by LEVEL_BEISHU[1].
        footman.exp = 601;
        Assert.Equal(2, footman.level);
        Assert.Equal(100, footman.life);
        Assert.Equal("levelStar_01", footman.starSp.spriteName);
        Assert.True(footman.levelUpLb.gameObject.activeSelf);
        Assert.Equal(power * ExpCfg.LEVEL_BEISHU[1], footman.attackPower, 3);
        // Lowering exp afterwards does not lower the level.
        footman.exp = 0;
        Assert.Equal(2, footman.level);
    }

    [Fact]
    public void APrayerHealsAWoundedFriendUpToItsMaximumAndEarnsTheLifeRestored()
    {
        Main main = Play.BattleAfterTutorial();
        Unit footman = Spawn(main.myCastleInstance, UnitType.footman);
        Unit prayer = Spawn(main.myCastleInstance, UnitType.prayer);
        footman.life = 50;
        // The prayer heals within 1.5 seconds without any command, by the first PRAYER_CURE_POWER
        // entry, and the cure cast shows on the footman.
        Play.Do("wait 1.5");
        Assert.Equal(50 + PowerCfg.PRAYER_CURE_POWER[0], footman.life, 3);
        Assert.Contains(footman.enabledCastUIs, c => c.castType == CastType.cure);
        Assert.True(footman.cureAniSp.gameObject.activeSelf);

        footman.life = 95;
        float exp = prayer.exp;
        // A 30-point heal on 95 life stops at 100, and the prayer earns only the 5 points actually
        // restored.
        footman.beCure(30, prayer);
        Play.Do("wait 1");
        Assert.Equal(100, footman.life, 3);
        Assert.Equal(exp + 5, prayer.exp, 3);
    }

    [Fact]
    public void FreezeStopsAUnitCurseSlowsAndHurtsItAndBothWearOff()
    {
        Main main = Play.BattleAfterTutorial();
        Unit frozen = Spawn(main.myCastleInstance, UnitType.footman);
        Unit cursed = Spawn(main.myCastleInstance, UnitType.footman);
        // The attack order sets units moving, so the frozen one's lack of motion can be seen.
        Play.Do("call Main.attack");
        frozen.beFreeze(0, null);
        cursed.beCurse(0, null);
        Play.Do("wait 1");
        Assert.True(frozen.isFreezed);
        Assert.True(frozen.freezeBigSp.gameObject.activeSelf);
        Assert.True(frozen.freezeSp.gameObject.activeSelf);
        Assert.Equal(0.5f, cursed.moveSpeedBeiShu);
        Assert.True(cursed.curseSp.gameObject.activeSelf);
        // Over the next 2 seconds, the frozen unit stays put. The cursed one loses CURSE_DEMAGE
        // per second and covers the footman speed times 360, halved, times 2.
        float x = frozen.basicPanel.transform.localPosition.x, life = cursed.life;
        float cursedX = cursed.basicPanel.transform.localPosition.x;
        Play.Do("wait 2");
        Assert.Equal(x, frozen.basicPanel.transform.localPosition.x);
        Assert.Equal(life - 2 * CastCfg.CURSE_DEMAGE, cursed.life, 1);
        Assert.Equal(SpeedCfg.FOOTMAN_MOVE_SPEEDX * 360 * 0.5f * 2, cursed.basicPanel.transform.localPosition.x - cursedX, 0);

        // After 3.5 more seconds, 6.5 since the casts, both effects have worn off and the frozen
        // unit moves again.
        Play.Do("wait 3.5");
        Assert.False(frozen.isFreezed);
        Assert.False(frozen.freezeBigSp.gameObject.activeSelf);
        Assert.Equal(1f, cursed.moveSpeedBeiShu);
        Assert.Empty(cursed.enabledCastUIs);
        Assert.True(frozen.basicPanel.transform.localPosition.x > x);
    }

    [Fact]
    public void ACatapultShotSplashesNearbyEnemiesWithoutEarningExperienceForThem()
    {
        Main main = Play.BattleAfterTutorial();
        Unit canon = Spawn(main.myCastleInstance, UnitType.canon);
        Unit near = Spawn(main.enemyCastleInstance, UnitType.footman);
        Unit beside = Spawn(main.enemyCastleInstance, UnitType.footman);
        Unit far = Spawn(main.enemyCastleInstance, UnitType.footman);
        Vector3 p = canon.basicPanel.transform.localPosition;
        // near is 300 ahead, beside 350 ahead, and far 480 ahead and 190 up. Freezing keeps all
        // three in place.
        near.basicPanel.transform.localPosition = new Vector3(p.x + 300, p.y);
        beside.basicPanel.transform.localPosition = new Vector3(p.x + 350, p.y);
        far.basicPanel.transform.localPosition = new Vector3(p.x + 480, p.y + 190);
        foreach (Unit u in new[] { near, beside, far }) u.beFreeze(0, null);
        Play.Do("wait 1");
        Play.Do("call Main.attack", "wait 1.5");

        // beside, further from near, loses less than near does, and far is outside the splash.
        Assert.True(near.life < 100);
        Assert.True(beside.life < 100);
        Assert.True(beside.life > near.life);
        Assert.Equal(100, far.life);
        // The catapult's experience equals only near's loss, so the splash on beside earns
        // nothing.
        Assert.Equal(100 - near.life, canon.exp, 3);
    }

    [Fact]
    public void EachBuildingUnlocksItsUnitsAndRaisesTheUnitLimit()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        // Enough gold that no building waits for money.
        my.gold = 100000;
        string[] chain = { "barracks", "mill", "blacksmith", "church", "magicRoom", "stable", "canonRoom", "pub" };
        string[] seen = chain.Select(b =>
        {
            Play.Build(main, b);
            // After each build, records the trainable unit buttons and the castle's unit limit.
            return b + ":" + string.Join("+", main.unitBtns.Where(u => u.status == TrainingStatus.enable).Select(u => u.type)) + ":" + my.getMaxUnit();
        }).ToArray();
        // mill adds nothing. blacksmith adds bowman and raises the limit by 2. Each later building
        // adds one unit and 1 to the limit, except pub, which adds three units.
        Assert.Equal(new[]
        {
            "barracks:footman:3", "mill:footman:3", "blacksmith:footman+bowman:5", "church:footman+bowman+prayer:6",
            "magicRoom:footman+bowman+prayer+magician:7", "stable:footman+bowman+prayer+magician+knight:8",
            "canonRoom:footman+bowman+prayer+magician+knight+canon:9",
            "pub:footman+bowman+prayer+magician+knight+canon+robinhood+lancelot+archmage:10",
        }, seen);
        // Once the whole chain is built, the arrow tower becomes available.
        Assert.Equal(BuildingStatus.enable, main.arrowTower.status);
    }
}
