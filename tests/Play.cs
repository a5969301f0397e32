using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Drives the host's own levels and commands, as a fresh run of the program would.</summary>
static class Play
{
    public static string Prefs;

    public static void Start(int seed = 1, string prefs = null)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        YoumiAD.isShowedFirst = false;
        YoumiAD.instance = null;
        Castle.isMyArrowTowerInCastle = false;
        Castle.isEnemyArrowTowerInCastle = false;
        Player.Start(Prefs, seed);
    }

    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Player.Execute));
    }

    /// <summary>From the start menu into a running battle, the tutorial's first step showing.</summary>
    public static Main Battle(int seed = 1)
    {
        Start(seed);
        Do("click START", "wait 1", "click NEXT", "wait 1");
        return Main.getInstance();
    }
}
