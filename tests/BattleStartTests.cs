/*
 * Checks the board right after the battle opens: nine tiles with only the barracks buyable at 100,
 * nine locked unit buttons, and two castles at 500 gold and 5000 life. Test parallelization is off
 * because games share static state such as Cheat and Main's instance.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BattleStartTests
{
    [Fact]
    public void NextStartsTheBattleWithTilesLockedUnitsAndTwoCastles()
    {
        Main main = Play.Battle();

        Assert.Equal(9, main.buildings.Count);
        Assert.Equal(BuildingStatus.enable, main.barracks.status);
        Assert.Equal("100", main.barracks.priceLb.text);
        Assert.All(main.buildings.Where(b => b != main.barracks), b => Assert.Equal(BuildingStatus.disable, b.status));
        Assert.Equal(9, main.unitBtns.Count);
        Assert.All(main.unitBtns, u => Assert.Equal(TrainingStatus.disable, u.status));
        Assert.Equal(2, main.castles.Count);
        Assert.All(main.castles, c => Assert.Equal(500f, c.gold));
        Assert.All(main.castles, c => Assert.Equal(5000f, c.curCastleLife));
        // The expected tutorial text keeps its double spaces.
        Assert.Contains("Step  1 : Build  a  Barracks.", Play.Do("show"));
    }
}
