using System;
using System.Linq;
using UnityEngine;

// The start: dotnet run --project example -- LEVEL [STEP]...
// Builds the briefing of level LEVEL (0 to 9), plays it, clicks Play, and plays the level past the
// ready countdown. A STEP that is a number plays that many seconds; a name clicks the public method
// of that name ("name:arg" hands arg over), then plays 1 s. The HUD is printed after each.
if (args.Length == 0 || !int.TryParse(args[0], out var level) || level < 0 || level > 9)
{
    Console.WriteLine("usage: dotnet run --project example -- LEVEL(0-9) [SECONDS | BUTTON[:ARG]]...");
    return 2;
}
var game = new SceneBuilder();
GlobalScripts.CurrLevelIndex = level;
game.Load(1);
game.Run(3);
var m = game.Mission;
Console.WriteLine($"Briefing of level {level}: {m.MissionTop.text}: {m.MissionBottom.text}");
Console.WriteLine($"  progress {m.MissionBarText.text} bar {m.MissionBar.fillAmount:0.0}, gold {m.TotalGold.text}, diamonds {m.TotalDiamonds.text}" +
    (m.AlertPanel.activeSelf ? $", alert: {m.Alert.text}" : ""));
Console.WriteLine($"  title '{game.Missions.missionTextMesh.text}', objective {game.Missions.MissionInLevel.text}");
m.PlayButton();
game.Build();
game.Run(11);
Console.WriteLine(Hud("Level " + level + " after the ready countdown"));
foreach (var step in args.Skip(1))
{
    if (float.TryParse(step, out var seconds)) game.Run(seconds);
    else
    {
        try
        {
            game.Click(step);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
            return 2;
        }
        game.Run(1);
    }
    if (game.AtMenu)
    {
        Console.WriteLine($"{step}: scene 0, the menu, is loaded; it is not in these files, so the run ends. " +
            $"Saved progress (level_num) {PlayerPrefs.GetInt("level_num")}, gold {PlayerPrefs.GetInt("Gold")}, diamonds {PlayerPrefs.GetInt("Diamond")}.");
        return 0;
    }
    Console.WriteLine(Hud(step));
}
return 0;

string Hud(string title)
{
    var ui = game.UI;
    if (ui == null || Application.loadedLevel != 2) return $"{title}: scene {Application.loadedLevel}";
    string Aid(UnityEngine.UI.Text timer) => timer.gameObject.activeSelf ? "on " + timer.text : "off";
    var panels = new[] { ui.infoPanel, ui.sprite_logo, ui.Every_Panel, ui.Pause_Panel, ui.Succes_Panel, ui.Failed_Panal, ui.CongratsPanel,
        game.Manage.BulletInApp, game.Manage.BulletInAppPanel, game.Manage.AutoSpotrPanel, game.Manage.SlowMotionPanel, game.Manage.ControlPanel };
    return $"{title}:\n  health {ui.player_healthbar.fillAmount:0.00}, ammo {ui.BulletCount.text}, kills {ui.enemycount.text}, hit '{ui.HitInfo.text}'" +
        $"\n  thermal {Aid(ui.ThermalText)}, auto-spotter {Aid(ui.AutoSpotrText)}, slow motion {Aid(ui.SlowEnvText)}, notice '{ui.Auto_Slow_Info.text}'" +
        $"\n  shown: {string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name))}";
}
