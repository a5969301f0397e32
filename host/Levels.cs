/*
 * Registers the builders of the two levels with Engine by name and, when a level loads, builds it
 * as one root object holding UIRoot and that level's main script. It then attaches the window
 * scripts to the panels that the main script's fields point to, so each main script must be
 * attached before the lines that read its panel fields.
 */
using UnityEngine;

/// <summary>The two levels, as the missing scenes would hold them: which scripts sit where.</summary>
public static class Levels
{
    public static void Register()
    {
        Engine.RegisterLevel("GameStart", BuildGameStart);
        Engine.RegisterLevel("DoubleCastle", BuildDoubleCastle);
    }

    static void BuildGameStart()
    {
        GameObject root = new GameObject("GameStart");
        Engine.Attach<UIRoot>(root);
        GameStartInfo info = Engine.Attach<GameStartInfo>(root);
        Engine.Attach<AboutWindow>(info.creditPanel.gameObject);
    }

    static void BuildDoubleCastle()
    {
        GameObject root = new GameObject("DoubleCastle");
        Engine.Attach<UIRoot>(root);
        Main main = Engine.Attach<Main>(root);
        Engine.Attach<RankWindow>(main.rankWindowPanel.gameObject);
        Engine.Attach<ConfigWindow>(main.configWindowPanel.gameObject);
        Engine.Attach<GameOverInfo>(main.youWinLosePanel.gameObject);
        Engine.Attach<GuideInfo>(main.guidePanel.gameObject);
        Engine.Attach<HelpWindow>(main.unitHelpWindowPanel.gameObject);
        Engine.Attach<HelpWindow>(main.buildingHelpWindowPanel.gameObject);
        // Both help panels carry a HelpWindow, and their named children get the unit and the
        // building details.
        Engine.Attach<UnitInfo>(main.unitHelpWindowPanel.transform.FindChild("unitInfo").gameObject);
        Engine.Attach<BuildingInfo>(main.buildingHelpWindowPanel.transform.FindChild("buildingInfo").gameObject);
    }
}
