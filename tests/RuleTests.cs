/*
 * Checks the per-level rules as data. A theory runs one case per row through the GameTest helpers,
 * loading the row's briefing or level and comparing texts, panels, positions, statics and
 * PlayerPrefs with the row's values. The last fact checks that playing below the saved level does
 * not lower it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on, a test a rule with its cases as data.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Objective gold is 40 per enemy: 2 enemies give 80 and 9 give 400. The alert shows on levels
    /// 1, 3, 5 and 7 only.
    /// </summary>
    [Theory]
    [InlineData(0, "Kill enemies", "80", "Kill 2 enemies", false, "Player2")]
    [InlineData(1, "Eliminate enemies", "160", "Kill 4 enemies", true, "Player2")]
    [InlineData(2, "Take down enemies", "200", "Kill 5 enemies", false, "Player3")]
    [InlineData(3, "Eliminate enemies", "240", "Kill 6 enemies", true, "Player3")]
    [InlineData(4, "Kill special enemies", "80", "Kill 2 enemies", false, "Player5")]
    [InlineData(5, "Eliminate special forces enemies", "240", "Kill 6 enemies", true, "Player5")]
    [InlineData(6, "Kill elite enemies", "200", "Kill 5 enemies", false, "Player3")]
    [InlineData(7, "Take out enemies", "280", "Kill 7 enemies", true, "Player3")]
    [InlineData(8, "Counter attack", "360", "Kill 8 enemies", false, "Player6")]
    [InlineData(9, "Time for war", "400", "Kill 9 enemies", false, "Player6")]
    public void Briefing_and_objective_texts_per_level(int level, string top, string objective, string inLevel, bool alert, string preview)
    {
        // Two frames of briefing are enough for these texts; the typed title is not checked here.
        Briefing(level, 2 * Frame);
        Assert.Equal((top, alert), (Game.Mission.MissionTop.text, Game.Mission.AlertPanel.activeSelf));
        Assert.Equal((objective, inLevel, inLevel), (Game.Missions.Objectv.text, Game.Missions.MissionInLevel.text, Game.Missions.SuccessText.text));
        Game.Click("AfterMissionPanelController");
        // The four preview fields are read by name through reflection, and exactly the row's model
        // must be active.
        var shown = new[] { "Player2", "Player3", "Player5", "Player6" }.Where(p => ((GameObject)typeof(MissionControl).GetField(p).GetValue(Game.Mission)).activeSelf);
        Assert.Equal(new[] { preview }, shown);
    }

    /// <summary>
    /// Rows give the ammo, whether the thermal button and health bar show, and a word from the
    /// alert text.
    /// </summary>
    [Theory]
    [InlineData(0, 20, false, false, "")]
    [InlineData(1, 30, false, false, "slow-mo")]
    [InlineData(2, 40, false, true, "")]
    [InlineData(3, 45, true, true, "")]
    [InlineData(5, 100, true, true, "")]
    [InlineData(6, 100, false, true, "")]
    [InlineData(9, 100, false, true, "auto-spotter")]
    public void Level_set_up_per_level(int level, int ammo, bool thermalButton, bool healthBar, string alert)
    {
        Play(level, Frame);
        // Level 0 starts at the origin, and any other level at LevelPos[level - 1].
        var start = level == 0 ? Vector3.zero : Game.LevelPos[level - 1].transform.position;
        Assert.True(Near(start, Game.Player.transform.position));
        Assert.Equal((ammo, thermalButton, healthBar), (GlobalScripts.PlayerBullet, Manage.ThermalBtn.activeSelf, Manage.healthBar.activeSelf));
        // The logo shows when the row has an alert, and the info panel only on level 0. An empty
        // alert matches any text.
        Assert.Equal((alert != "", level == 0), (UI.sprite_logo.activeSelf, UI.infoPanel.activeSelf));
        Assert.Contains(alert, UI.AlertMsg.text);
    }

    /// <summary>A default bullet of the level hits the player; then health at the level's threshold arms the last bullet, one above does not.</summary>
    [Theory]
    [InlineData(0, 5, -100)]
    [InlineData(1, 5, -100)]
    [InlineData(2, 10, 10)]
    [InlineData(3, 10, 10)]
    [InlineData(4, 15, 15)]
    [InlineData(5, 10, 10)]
    [InlineData(6, 10, 10)]
    [InlineData(7, 5, 5)]
    [InlineData(8, 5, 5)]
    [InlineData(9, 4, 4)]
    public void Damage_and_last_bullet_threshold_per_level(int level, float damage, float threshold)
    {
        // A default enemy bullet spawned 1 up and 4 ahead of the player hits within half a second.
        // On level 4 it costs 15, leaving 85; health 16 then keeps enemyLastBullet off, and 15
        // turns it on.
        Play(level);
        var prefab = Game.Enemies[0].GetComponent<RotateTurret>().EnemyBulletDefault;
        Object.Instantiate(prefab, Game.Player.transform.position + new Vector3(0, 1, 4), Quaternion.identity);
        Game.Run(0.5f);
        Assert.Equal(100 - damage, GlobalScripts.damage_player);
        GlobalScripts.damage_player = threshold + 1;
        Game.Run(Frame);
        Assert.False(GlobalScripts.enemyLastBullet);
        GlobalScripts.damage_player = threshold;
        Game.Run(Frame);
        // On levels 0 and 1 the flag stays off even at their threshold of -100.
        Assert.Equal(level > 1, GlobalScripts.enemyLastBullet);
    }

    /// <summary>Roles by name and level: the pose after the start, and whether the colliders stay on after the first shot.</summary>
    [Theory]
    [InlineData(2, 0, "Aiming", true)]
    [InlineData(2, 1, "sit", false)]
    [InlineData(3, 0, "sit", false)]
    [InlineData(3, 5, "Aiming", true)]
    [InlineData(4, 1, "sit", false)]
    [InlineData(7, 1, "reloadStand", false)]
    [InlineData(8, 0, "reloadStand", true)]
    public void Enemy_roles_by_name_and_level(int level, int enemy, string pose, bool collidersStayOn)
    {
        // The pose is checked once the countdown is over. The wait for the head box grows by 4
        // seconds per enemy index, up to 25 for enemy 5. Then 8 more seconds show whether the
        // colliders stay on.
        Play(level);
        var e = Game.Enemies[enemy];
        Assert.True(e.GetComponent<Animation>().IsPlaying(pose), pose);
        RunUntil(() => Box(e, "Head").enabled, 5 + 4 * enemy);
        Game.Run(8);
        Assert.Equal(collidersStayOn, Box(e, "Head").enabled);
    }

    [Theory]
    [InlineData(6, 2, "TWO")]
    [InlineData(7, 3, "THREE")]
    public void Aid_charges_and_notices_below_and_from_level_7(int level, int charges, string notice)
    {
        // Thermal has 3 charges on both levels.
        Play(level);
        Assert.Equal(3, GlobalScripts.ThermalCount);
        foreach (var (aid, button) in new[] { ("AutoSpotr", Manage.AutoSpotrButton), ("EnvSlowMotion", Manage.slowMotionButton) })
        {
            Game.Click(aid);
            Assert.Contains($"only {notice} times", UI.Auto_Slow_Info.text);
            // Each charge is an on click and an off click. After 2 × charges − 1 clicks the button
            // still works and the next one locks it, so level 6 locks on the 4th click and level 7
            // on the 6th.
            for (int use = 2; use < charges * 2; use++) Game.Click(aid);
            Game.Run(Frame);
            Assert.True(button.interactable);
            Game.Click(aid);
            Game.Run(Frame);
            Assert.False(button.interactable);
        }
    }

    [Theory]
    [InlineData("b1", 350, 10)]
    [InlineData("b2", 450, 20)]
    [InlineData("b3", 550, 30)]
    [InlineData("b4", 650, 40)]
    public void Bullet_prices_and_refusals(string pack, int price, int bullets)
    {
        // One diamond short leaves bullets and diamonds unchanged. The exact price empties the
        // diamonds and adds the pack, so b3 for 550 takes 3 bullets to 33.
        Play(0, Frame);
        GlobalScripts.PlayerBullet = 3;
        PlayerPrefs.SetInt("Diamond", price - 1);
        Game.Click("BuyBulletInApp:" + pack);
        Assert.Equal((3, price - 1), (GlobalScripts.PlayerBullet, PlayerPrefs.GetInt("Diamond")));
        PlayerPrefs.SetInt("Diamond", price);
        Game.Click("BuyBulletInApp:" + pack);
        Assert.Equal((3 + bullets, 3 + bullets, 0), (GlobalScripts.PlayerBullet, GlobalScripts.TotalPlayerBullet, PlayerPrefs.GetInt("Diamond")));
    }

    [Fact]
    public void Saved_progress_only_rises()
    {
        PlayerPrefs.SetInt("level_num", 5);
        // With level 5 saved, finishing level 2 moves on to level 3 but keeps the save at 5.
        Play(2, Frame);
        Game.Click("Next_Level");
        Assert.Equal((3, 5), (GlobalScripts.CurrLevelIndex, PlayerPrefs.GetInt("level_num")));
    }
}
