/*
 * Drives whole battles through Play's command strings ("click", "wait", "call") and then inspects
 * Main and the castles directly. Each test covers one rule: building, training limits, the arrow
 * tower, attack and retreat, the computer player, castle repair, game speed and the top bar.
 * Several tests set fields such as gold or life directly to reach a case quickly. The tests then
 * use Play.WaitFor with a time limit for events that take an unknown time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void BuildingPaysShowsProgressThenUnlocksItsUnitsAndTheNextTiles()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        float gold = my.gold;
        Play.Do("click barracks");
        // The one-unit margin allows for income earned while the click is handled.
        Assert.InRange(my.gold, gold - 100, gold - 99);
        Assert.Equal(BuildingStatus.building, main.barracks.status);
        Play.Do("wait 5");
        Assert.True(main.barracks.slider.gameObject.activeSelf);
        // Half done after 5 seconds, so a build takes about 10 seconds. The later wait of 5.5
        // seconds, about 10.5 seconds in all, finishes it.
        Assert.InRange(main.barracks.slider.value, 0.4f, 0.6f);
        gold = my.gold;
        // A second click while the barracks is still building must charge nothing.
        Play.Do("click barracks");
        Assert.InRange(my.gold, gold, gold + 1);

        Play.Do("wait 5.5");
        Assert.Equal("Barracks has been builded!", main.msgLb.text);
        Assert.Equal("OK", main.barracks.priceLb.text);
        Assert.Equal(TrainingStatus.enable, main.footman_btn.status);
        Assert.Equal(BuildingStatus.enable, main.blackSmith.status);
        Assert.Equal(BuildingStatus.enable, main.mill.status);
        Assert.Equal(BuildingStatus.disable, main.church.status);
        gold = my.gold;
        // Clicking a finished building or a still-locked tile is free.
        Play.Do("click barracks", "click church");
        Assert.InRange(my.gold, gold, gold + 1);

        // 150 gold is too little for the blacksmith, so the tile stays enabled.
        my.gold = 150;
        Play.Do("click blacksmith");
        Assert.Equal("Not enough gold!", main.msgLb.text);
        Assert.Equal(BuildingStatus.enable, main.blackSmith.status);
        Play.Do("wait 3.5");
        // The message clears by itself within 3.5 seconds.
        Assert.Equal("", main.msgLb.text);
    }

    [Fact]
    public void TrainingPaysShowsProgressAndSendsTheUnitOutOfTheCastle()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        Play.Build(main, "barracks");
        float gold = my.gold;
        Play.Do("click footman");
        // A footman costs 20.
        Assert.InRange(my.gold, gold - 20, gold - 19);
        Assert.Equal("Training FOOTMAN......", main.msgLb.text);
        Assert.Equal(TrainingStatus.training, main.footman_btn.status);
        // A unit in training already counts toward the limit of 3.
        Assert.Equal("1/3", my.unitLabel.text);

        Play.Do("wait 5.5");
        Assert.Equal("Footman has been trained!", main.msgLb.text);
        Unit footman = Assert.Single(my.units);
        Assert.Equal(UnitType.footman, footman.type);
        // A new unit appears past the castle sprite's right edge, at its centre x plus half its
        // width.
        Assert.True(footman.basicPanel.transform.localPosition.x > my.basicPanel.transform.localPosition.x + my.sp.width / 2);
        Assert.Equal("1", main.footman_btn.numLb.text);
        Assert.Equal(TrainingStatus.enable, main.footman_btn.status);
    }

    [Fact]
    public void TrainingIsRefusedAtTheLimitWithoutGoldWhileTrainingAndForASecondHero()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        Play.Build(main, "barracks");
        my.gold = 10;
        Play.Do("click footman");
        // The trailing space is part of the game's text.
        Assert.Equal("Not enough gold! ", main.msgLb.text);
        Assert.InRange(my.gold, 10, 11);

        my.gold = 1000;
        Play.Do("click footman", "click footman");
        // Two quick clicks charge only once (1000 to 980), because the second click arrives while
        // training.
        Assert.InRange(my.gold, 980, 981);
        Assert.True(Play.WaitFor(() => my.units.Count == 1, 6));
        Play.Train(main, "footman");
        Play.Train(main, "footman");
        // Three footmen reach the limit of 3 that a barracks alone gives.
        Assert.Equal("3/3", my.unitLabel.text);
        float gold = my.gold;
        Play.Do("click footman");
        Assert.Equal("Build more room to train more units!", main.msgLb.text);
        Assert.InRange(my.gold, gold, gold + 1);

        // With a pub owned, room no longer blocks training. Seven units sent straight to the scene
        // bring the count to ten, which gives the other refusal.
        my.isHavePub = true;
        for (int i = 0; i < 7; i++) my.SendUnitToScene(UnitType.footman);
        Play.Do("click footman");
        Assert.Equal("You can't train more units!", main.msgLb.text);

        Play.Do("call Main.back");
        // Every unit but the first dies, and the 2-second wait lets the dead be removed before the
        // hero check.
        foreach (Unit u in my.units.Skip(1).ToList()) u.life = 0;
        Play.Do("wait 2");
        // The hero button is forced open, and one robinhood is placed without training, so
        // clicking asks for a second hero.
        main.robinhood_btn.status = TrainingStatus.enable;
        my.SendUnitToScene(UnitType.robinhood);
        Play.Do("click robinhood");
        Assert.Equal("You already have ROBINHOOD!", main.msgLb.text);
    }

    [Fact]
    public void ArrowTowerShootsEnemiesInRangeAndCanBeBoughtAgainWhenItFalls()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        my.gold = 10000;
        Play.Build(main, "barracks", "blacksmith", "arrowTower");
        Unit tower = my.units.Single(u => u.type == UnitType.arrowTower);
        Assert.True(Castle.isMyArrowTowerInCastle);
        // The tower does not count as a unit, and the limit reads 5 with these buildings.
        Assert.Equal("0/5", my.unitLabel.text);

        // Experience above zero shows that the tower has hit something. Enemies may take up to two
        // minutes to come in range.
        Assert.True(Play.WaitFor(() => tower.exp > 0, 120));
        Assert.Contains(main.bullets, b => b.type == BulletType.arrow);

        tower.life = 0;
        Play.Do("wait 1");
        Assert.DoesNotContain(tower, my.units);
        // Losing the tower clears the static flag and reopens its tile for purchase.
        Assert.False(Castle.isMyArrowTowerInCastle);
        Assert.Equal(BuildingStatus.enable, main.arrowTower.status);
        Play.Build(main, "arrowTower");
        Assert.Contains(my.units, u => u.type == UnitType.arrowTower);
    }

    [Fact]
    public void AttackSendsUnitsToFightAndBackBringsThemHome()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        my.gold = 10000;
        Play.Build(main, "barracks", "blacksmith");
        Unit footman = Play.Train(main, "footman");
        Unit bowman = Play.Train(main, "bowman");
        float x = footman.basicPanel.transform.localPosition.x;
        Play.Do("call Main.attack", "wait 3");
        Assert.Equal(UnitStatus.ATTACK, footman.status);
        // After 3 seconds of attacking, the footman has moved 150 to 250 units toward the enemy.
        Assert.InRange(footman.basicPanel.transform.localPosition.x - x, 150, 250);

        Assert.True(Play.WaitFor(() => my.killedNum > 0, 120));
        Assert.True(main.score > 0);
        Assert.Equal(my.killedNum.ToString(), main.killedNumLb.text);

        Play.Do("call Main.back");
        // The first non-tower unit is picked, since towers do not walk home.
        Unit survivor = my.units.First(u => u.type != UnitType.arrowTower);
        x = survivor.basicPanel.transform.localPosition.x;
        Assert.Equal(WarStatus.BACK, my.warStatus);
        // A retreating unit must move more than 50 units back within 10 seconds.
        Assert.True(Play.WaitFor(() => survivor.basicPanel.transform.localPosition.x < x - 50, 10));
    }

    [Fact]
    public void ComputerOpponentBuildsTrainsAttacksAndRepairs()
    {
        Main main = Play.BattleAfterTutorial();
        Castle enemy = main.enemyCastleInstance;
        // The computer player alone must own a barracks and a blacksmith and field attacking units
        // within a minute.
        Assert.True(Play.WaitFor(() => enemy.isHaveBlackSmith && enemy.units.Count > 0, 60));
        Assert.True(enemy.isHaveBarracks);
        Assert.Equal(WarStatus.ATTACK, enemy.warStatus);
        Assert.Contains(enemy.units, u => u.status == UnitStatus.ATTACK);

        // 500 damage should make the computer start repairing within 10 seconds.
        enemy.beDemage(500);
        Assert.True(Play.WaitFor(() => main.isFixingEnemyCastle, 10));
        float life = enemy.curCastleLife;
        Play.Do("wait 1");
        Assert.True(enemy.curCastleLife > life);
    }

    [Fact]
    public void RepairSpendsGoldRestoresLifeAndStopsAtFullLifeOrNoGold()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        my.beDemage(100);
        // The 1-second wait lets the damage settle before repair is switched on.
        Play.Do("wait 1", "call Main.excuteFixCastle");
        Assert.True(my.hammerSp.gameObject.activeSelf);
        float life = my.curCastleLife, gold = my.gold;
        Play.Do("wait 1");
        Assert.Equal(life + 3, my.curCastleLife, 0);
        // In one second repair adds 3 life and costs 3 gold. The gold change is therefore the
        // normal income term minus 3.
        Assert.Equal(SpeedCfg.CASTLE_GOLD_RAISE_SPEED * 21 / 20 - 3, my.gold - gold, 1);

        // 97 missing life at 3 per second takes about 33 seconds, so 40 leaves room.
        Assert.True(Play.WaitFor(() => !main.isFixingMyCastle, 40));
        Assert.True(my.lifePercent >= 1);
        Assert.False(my.hammerSp.gameObject.activeSelf);

        my.beDemage(100);
        // A second call switches repair off again, so the calls toggle it.
        Play.Do("wait 1", "call Main.excuteFixCastle", "call Main.excuteFixCastle");
        Assert.False(main.isFixingMyCastle);
        Play.Do("call Main.excuteFixCastle");
        my.gold = 0;
        Play.Do("wait 0.1");
        // Running out of gold stops a repair within a tenth of a second.
        Assert.False(main.isFixingMyCastle);
    }

    [Fact]
    public void SpeedCyclesThroughThreeStepsAndFiveCheatTapsAdvanceItOnce()
    {
        Main main = Play.BattleAfterTutorial();
        string[] seen = new string[3];
        for (int i = 0; i < 3; i++)
        {
            Play.Do("call Main.changeSpeed");
            seen[i] = main.speedNumSp.spriteName + ":" + Cheat.GAME_SPEED;
        }
        // Each call moves one step: sprite X2 with speed 3, then X3 with 5, then back to X1 with
        // 1.
        Assert.Equal(new[] { "X2:3", "X3:5", "X1:1" }, seen);

        // Four taps change nothing, and the fifth does what one changeSpeed call does.
        Play.Do("call Main.cheatSpeed", "call Main.cheatSpeed", "call Main.cheatSpeed", "call Main.cheatSpeed");
        Assert.Equal(1, Cheat.GAME_SPEED);
        Play.Do("call Main.cheatSpeed");
        Assert.Equal(3, Cheat.GAME_SPEED);
        float gold = main.myCastleInstance.gold;
        Play.Do("wait 1");
        // At speed 3 one second brings three times the normal income.
        Assert.Equal(3 * SpeedCfg.CASTLE_GOLD_RAISE_SPEED * 21 / 20, main.myCastleInstance.gold - gold, 1);
    }

    [Fact]
    public void TopBarShowsCountsLifeColoursAndFires()
    {
        Main main = Play.BattleAfterTutorial();
        Castle my = main.myCastleInstance;
        Play.Do("wait 1");
        Assert.Equal(((int)my.gold).ToString(), main.goldNumLb.text);
        Assert.Equal("0/3", main.unitNumLb.text);
        Assert.Equal("0", main.lostNumLb.text);
        Assert.Equal("0", main.scoreLb.text);
        Assert.Equal(Color.green, main.myCastleLifeSlider.transform.FindChild("Foreground").GetComponent<UISprite>().color);
        Assert.False(my.littleFireSp1.gameObject.activeSelf);

        my.beDemage(1600);
        main.enemyCastleInstance.beDemage(4000);
        Play.Do("wait 1");
        // 5000 minus 1600 leaves 3400 life, 0.68 of full, which turns the bar yellow.
        Assert.Equal(0.68f, main.myCastleLifeSlider.value, 2);
        Assert.Equal(Color.yellow, main.myCastleLifeSlider.transform.FindChild("Foreground").GetComponent<UISprite>().color);
        // The enemy keeps 1000 of 5000 (0.2), which shows red.
        Assert.Equal(Color.red, main.enemyCastleLifeSlider.transform.FindChild("Foreground").GetComponent<UISprite>().color);
        // At 68 percent only the first small fire shows, while the enemy's 20 percent shows the
        // big fire.
        Assert.True(my.littleFireSp1.gameObject.activeSelf);
        Assert.False(my.littleFireSp2.gameObject.activeSelf);
        Assert.True(main.enemyCastleInstance.bigFireSp.gameObject.activeSelf);
        Assert.StartsWith("castleBigFire0", main.enemyCastleInstance.bigFireSp.spriteName);
        Assert.Equal("3400/5000", my.lifeLabel.text);
    }
}
