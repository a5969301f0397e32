using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Drives the host's own levels and commands, as a fresh run of the program would.</summary>
static class Play
{
    public static string Prefs;
    static StringWriter log;

    /// <summary>Starts the program with a new settings file holding the given "key=value" lines.</summary>
    public static void Start(int seed = 1, params string[] saved)
    {
        Prefs = Path.GetTempFileName();
        File.WriteAllLines(Prefs, saved);
        Restart(seed);
    }

    /// <summary>Starts the program again on the same settings file.</summary>
    public static void Restart(int seed = 1)
    {
        log = new StringWriter();
        UnityEngine.Debug.Output = log;
        YoumiAD.isShowedFirst = false;
        YoumiAD.instance = null;
        Castle.isMyArrowTowerInCastle = false;
        Castle.isEnemyArrowTowerInCastle = false;
        Player.Start(Prefs, seed);
    }

    public static string Log { get { return log.ToString(); } }

    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Player.Execute));
    }

    /// <summary>From the start menu into a running battle.</summary>
    public static Main Battle(int seed = 1, params string[] saved)
    {
        Start(seed, saved);
        Do("click START", "wait 1", "click NEXT", "wait 1");
        return Main.getInstance();
    }

    /// <summary>A battle whose tutorial was finished in an earlier run.</summary>
    public static Main BattleAfterTutorial(int seed = 1, params string[] saved)
    {
        return Battle(seed, saved.Append("GuideStep=6").ToArray());
    }

    /// <summary>A value as the settings file holds it.</summary>
    public static int Saved(string key)
    {
        string line = File.ReadAllLines(Prefs).FirstOrDefault(l => l.StartsWith(key + "="));
        return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
    }

    /// <summary>Lets game time pass until the condition holds, for at most the given seconds.</summary>
    public static bool WaitFor(System.Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 1) Do("wait 1");
        return condition();
    }

    /// <summary>Taps a building tile and waits until it is built.</summary>
    public static void Build(Main main, params string[] buildings)
    {
        foreach (string name in buildings)
        {
            Do("click " + name);
            Building tile = main.buildings.First(b => b.type.ToString() == name);
            Assert.True(WaitFor(() => tile.status == BuildingStatus.builded, 60), name);
        }
    }

    /// <summary>Taps a unit button and waits until the unit has come out.</summary>
    public static Unit Train(Main main, string unit)
    {
        Castle castle = main.myCastleInstance;
        int before = castle.units.Count;
        Do("click " + unit);
        Assert.True(WaitFor(() => castle.units.Count > before, 60), unit);
        return castle.units.Last();
    }
}
