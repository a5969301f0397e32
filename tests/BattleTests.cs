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
        Assert.InRange(my.gold, gold - 100, gold - 99);
        Assert.Equal(BuildingStatus.building, main.barracks.status);
        Play.Do("wait 5");
        Assert.True(main.barracks.slider.gameObject.activeSelf);
        Assert.InRange(main.barracks.slider.value, 0.4f, 0.6f);
        gold = my.gold;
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
        Play.Do("click barracks", "click church");
        Assert.InRange(my.gold, gold, gold + 1);

        my.gold = 150;
        Play.Do("click blacksmith");
        Assert.Equal("Not enough gold!", main.msgLb.text);
        Assert.Equal(BuildingStatus.enable, main.blackSmith.status);
        Play.Do("wait 3.5");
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
        Assert.InRange(my.gold, gold - 20, gold - 19);
        Assert.Equal("Training FOOTMAN......", main.msgLb.text);
        Assert.Equal(TrainingStatus.training, main.footman_btn.status);
        Assert.Equal("1/3", my.unitLabel.text);

        Play.Do("wait 5.5");
        Assert.Equal("Footman has been trained!", main.msgLb.text);
        Unit footman = Assert.Single(my.units);
        Assert.Equal(UnitType.footman, footman.type);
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
        Assert.Equal("Not enough gold! ", main.msgLb.text);
        Assert.InRange(my.gold, 10, 11);

        my.gold = 1000;
        Play.Do("click footman", "click footman");
        Assert.InRange(my.gold, 980, 981);
        Assert.True(Play.WaitFor(() => my.units.Count == 1, 6));
        Play.Train(main, "footman");
        Play.Train(main, "footman");
        Assert.Equal("3/3", my.unitLabel.text);
        float gold = my.gold;
        Play.Do("click footman");
        Assert.Equal("Build more room to train more units!", main.msgLb.text);
        Assert.InRange(my.gold, gold, gold + 1);

        my.isHavePub = true;
        for (int i = 0; i < 7; i++) my.SendUnitToScene(UnitType.footman);
        Play.Do("click footman");
        Assert.Equal("You can't train more units!", main.msgLb.text);

        Play.Do("call Main.back");
        foreach (Unit u in my.units.Skip(1).ToList()) u.life = 0;
        Play.Do("wait 2");
        main.robinhood_btn.status = TrainingStatus.enable;
        my.SendUnitToScene(UnitType.robinhood);
        Play.Do("click robinhood");
        Assert.Equal("You already have ROBINHOOD!", main.msgLb.text);
    }
}
