/*
 * Plays the game's jobs end to end through the GameTest helpers. A test loads a briefing (scene 1)
 * or a level (scene 2) for a level index, then advances time with Game.Run or RunUntil and presses
 * buttons by name with Game.Click. It then asserts on panels, texts, GlobalScripts statics and
 * PlayerPrefs. Tests that write statics mid-level mostly run a frame before asserting on what the
 * scripts show.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, each from its start as the program runs it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Briefing_shows_alert_progress_texts_and_savings()
    {
        // Savings are stored before the briefing loads, and the briefing shows them as its totals
        // "120" and "7".
        PlayerPrefs.SetInt("Gold", 120);
        PlayerPrefs.SetInt("Diamond", 7);
        Briefing(3);
        var m = Game.Mission;
        Assert.True(m.AlertPanel.activeSelf);
        Assert.Equal("[4/5]", m.MissionBarText.text);
        // The bar's fill equals the shown fraction: level 3 gives [4/5] and 0.8.
        Assert.Equal(0.8f, m.MissionBar.fillAmount, 4);
        Assert.Equal("Eliminate enemies", m.MissionTop.text);
        Assert.StartsWith("6 enemies are counter shooting", m.MissionBottom.text);
        Assert.Equal(("120", "7"), (m.TotalGold.text, m.TotalDiamonds.text));
        // Level 7 gives [3/5] and 0.6. With [1/5] for level 0 in the leaving test, the text
        // matches the level index mod 5 plus one (7 mod 5 = 2, so 3). Game.Mission is read again
        // after this second load rather than through m.
        Briefing(7);
        Assert.Equal(("[3/5]", 0.6f), (Game.Mission.MissionBarText.text, Game.Mission.MissionBar.fillAmount));
    }

    [Fact]
    public void Preview_switch_shows_the_levels_model_and_goes_back()
    {
        // Level 4 is used because its preview model is Player5, as the per-level table in
        // RuleTests also expects.
        Briefing(4);
        var m = Game.Mission;
        // The preview button swaps the briefing's model and panel for the preview ones, and the
        // back button must restore both pairs.
        Game.Click("AfterMissionPanelController");
        Assert.True(m.Player5.activeSelf && m.AfterMissionPanel.activeSelf);
        Assert.False(m.Player.activeSelf || m.MissionPanel.activeSelf);
        Game.Click("BackAfterMissionPanelController");
        Assert.False(m.Player5.activeSelf || m.AfterMissionPanel.activeSelf);
        Assert.True(m.Player.activeSelf && m.MissionPanel.activeSelf);
    }

    [Fact]
    public void Title_is_typed_letter_by_letter_then_hidden()
    {
        var log = new StringWriter();
        // Debug.Log writes to Console.Error, which the GameTest constructor points at
        // TextWriter.Null, so the test swaps in a StringWriter to read the log.
        Console.SetError(log);
        // Only half a second is played, so the title is caught while still being typed.
        Briefing(0, 0.5f);
        var missions = Game.Missions;
        // Only checks that a "show " line naming the selection interstitial id reached the log.
        Assert.Contains("show " + MoPubAds._interstitialOnSelectionId, log.ToString());
        Assert.Equal(("80", "Kill 2 enemies"), (missions.Objectv.text, missions.MissionInLevel.text));
        var typed = missions.missionTextMesh.text;
        // The typed text must be a non-empty proper prefix of the full title; the text itself is
        // the failure message.
        Assert.True(typed.Length > 0 && typed.Length < "Kill enemies.".Length && "Kill enemies.".StartsWith(typed), typed);
        // At two seconds the title is complete and still visible, and two seconds more hide it.
        Game.Run(1.5f);
        Assert.Equal("Kill enemies.", missions.missionTextMesh.text);
        Assert.True(missions.missionTextMesh.gameObject.activeSelf);
        Game.Run(2);
        Assert.False(missions.missionTextMesh.gameObject.activeSelf);
    }

    [Fact]
    public void Play_loads_the_level_and_back_loads_the_menu()
    {
        Briefing(2);
        // PlayButton shows the loading object at once. The level exists only after Game.Build,
        // when loadedLevel is 2 and its GameUIManager can be found.
        Game.Mission.PlayButton();
        Assert.True(Game.Mission.loading.activeSelf);
        Game.Build();
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("GameManagerScripts/GameUIManager"));

        Briefing(2);
        // The clicked back button reaches the menu without a Build, while Missions.BackButton is
        // followed by Game.Build before the same check.
        Game.Click("BackButton");
        Assert.True(Game.AtMenu);
        Briefing(2);
        Game.Missions.BackButton();
        Game.Build();
        Assert.True(Game.AtMenu);
    }

    [Fact]
    public void Level_start_resets_the_mission_and_counts_the_enemies()
    {
        (GlobalScripts.ThermalCount, GlobalScripts.HeadShootCount, GlobalScripts.AutoSpotr, GlobalScripts.damage_player) = (-2, 4, true, 3);
        // The statics get values a fresh start would not leave, so their return to 3, 0, false and
        // 100 shows the level start reset them. One frame is enough, long before the ready
        // countdown ends.
        Play(0, Frame);
        Assert.True(UI.levels[0].activeSelf);
        // Level 0 has two targets, matching its "Kill 2 enemies" objective.
        Assert.Equal((2, 2), (GlobalScripts.LevelTargetCount, GlobalScripts.initEnemyCount));
        Assert.Equal((3, 2, 2), (GlobalScripts.ThermalCount, GlobalScripts.AutoSpotrCount, GlobalScripts.SlowMotionCount));
        Assert.Equal((0, false, 100f), (GlobalScripts.HeadShootCount, GlobalScripts.AutoSpotr, GlobalScripts.damage_player));
        // Level 0 has no alert, so the info panel shows and the alert logo stays hidden.
        Assert.True(UI.infoPanel.activeSelf);
        Assert.False(UI.sprite_logo.activeSelf);
    }

    [Fact]
    public void Player_set_up_places_arms_and_shows_the_chosen_gun()
    {
        // A count of 2 picks the third of the four guns, the only one left active below.
        Selectmanage.count = 2;
        Play(4);
        // Level 4 puts the player and main camera at LevelPos[3]; the position list is indexed by
        // level minus one.
        Assert.True(Near(Game.LevelPos[3].transform.position, Game.Player.transform.position));
        Assert.True(Near(Game.LevelPos[3].transform.position, Manage.MainCam.transform.position));
        Assert.Equal((20, 20), (GlobalScripts.PlayerBullet, GlobalScripts.TotalPlayerBullet));
        Assert.True(Manage.ThermalBtn.activeSelf && Manage.healthBar.activeSelf);
        Assert.Equal(new[] { false, false, true, false }, Game.FinalPlayer.Guns.Select(g => g.activeSelf));
        Assert.True(Game.Positions.RangerJoystick.activeSelf);
    }

    [Fact]
    public void Ready_countdown_brings_on_player_hud_and_sound()
    {
        // 9.5 seconds is just short of the ready countdown, and the player and HUD appear within
        // the next second, which is why Play defaults to 11 seconds.
        Play(2, 9.5f);
        Assert.False(Game.Player.activeSelf || UI.Every_Panel.activeSelf);
        Game.Run(1);
        Assert.True(Game.Player.activeSelf && UI.Every_Panel.activeSelf);
        Assert.Equal(GlobalScripts.GameState.GamePlaying, GlobalScripts.gameState);
        // Music is silent when play begins and reaches 0.6 within five seconds.
        Assert.Equal(0f, UI.audio1.volume);
        Game.Run(5);
        Assert.Equal(0.6f, UI.audio1.volume);
    }

    [Fact]
    public void Hud_shows_health_ammo_kills_and_timers()
    {
        // After the countdown the test writes health, ammo and targets left directly, then runs
        // one frame so the HUD shows them.
        Play(2);
        (GlobalScripts.damage_player, GlobalScripts.PlayerBullet, GlobalScripts.LevelTargetCount) = (45, 12, 3);
        UI.AutoSpotrTime = 75.5f;
        Game.Run(Frame);
        // The bar is damage_player / 100, so 45 gives 0.45.
        Assert.Equal(0.45f, UI.player_healthbar.fillAmount, 4);
        // Bullets show as [12/40]. With three of level 2's five targets left, the kill text is
        // [2/5].
        Assert.Equal(("[12/40]", "[2/5]"), (UI.BulletCount.text, UI.enemycount.text));
        // 75.5 seconds shows as 01:15: minutes and whole seconds, with the fraction dropped.
        Assert.Equal("01:15", UI.AutoSpotrText.text);
    }

    [Fact]
    public void Pause_stops_guns_input_and_time_and_resume_undoes_it()
    {
        Play(2);
        // The pause click turns the gun off at once. The time scale and player input are checked
        // only after a frame has run.
        Game.Click("StopFunc");
        Assert.True(UI.Pause_Panel.activeSelf);
        Assert.False(Game.Pistol.GetComponent<Gun>().enabled);
        Game.Run(Frame);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Game.Player.GetComponent<FPSInputControllerMobile>().enabled);
        // Resume likewise needs a frame before time runs at 1 again.
        Game.Click("Resume_Button");
        Game.Run(Frame);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UI.Pause_Panel.activeSelf);
        Assert.True(UI.Every_Panel.activeSelf && Game.Pistol.GetComponent<Gun>().enabled);
        Assert.True(Game.Player.GetComponent<FPSInputControllerMobile>().enabled);
    }

    [Fact]
    public void Enemies_turn_to_the_player_fire_and_at_the_threshold_one_fires_the_last_bullet()
    {
        Play(2);
        var enemy = Game.Enemies[1].transform;
        // The player is moved aside so the turn can be measured. After a second, the enemy's
        // forward must be within 2 degrees of the unit vector toward the player.
        Game.Player.transform.position = new Vector3(23, 0, 5);
        Game.Run(1);
        var toPlayer = Game.Player.transform.position - enemy.position;
        Assert.True(Angle(enemy.forward, toPlayer * (1 / Vector3.Distance(toPlayer, Vector3.zero))) < 2);
        // Back at the level's start, the first hit takes level 2's damage of 10 from 100, leaving
        // 90.
        Game.Player.transform.position = Game.LevelPos[1].transform.position;
        // Each enemy fires on its own countdown: health falls a bullet at a time to the threshold.
        RunUntil(() => GlobalScripts.damage_player < 100, 5);
        Assert.Equal(90f, GlobalScripts.damage_player);
        // At level 2's threshold of 10 the control panel shows. Once the single EnemyLastBullet
        // clone appears, the panel is hidden and the enemyLastBullet flag is off again.
        RunUntil(() => GlobalScripts.damage_player <= 10, 40);
        Assert.True(Manage.ControlPanel.activeSelf);
        RunUntil(() => Count("EnemyLastBullet(Clone)") == 1, 10);
        Assert.False(Manage.ControlPanel.activeSelf || GlobalScripts.enemyLastBullet);
    }

    [Fact]
    public void Enemy_bullet_hits_where_the_player_stood_once_with_blood()
    {
        Play(0);
        // With enemy 1 off, only enemy 0 fires, so bullets and blood can be counted one at a time.
        Game.Enemies[1].SetActive(false);
        RunUntil(() => Count("EnemyBullet(Clone)") == 1, 5);
        RunUntil(() => Count("Blood(Clone)") == 1, 1);
        RunUntil(() => Count("EnemyBullet(Clone)") == 0, 1);
        // One hit costs level 0's 5 health and leaves exactly one blood effect.
        Assert.Equal(95f, GlobalScripts.damage_player);
        Assert.Equal(1, Count("Blood(Clone)"));

        RunUntil(() => Count("EnemyBullet(Clone)") == 1, 20);
        // The player's spot is taken once the second bullet exists, and after one frame the player
        // steps 5 units aside.
        var stood = Game.Player.transform.position;
        Game.Run(Frame);
        Game.Player.transform.position = stood + new Vector3(5, 0, 0);
        Game.Run(2);
        // The bullet ends within 0.01 of the old spot and is gone 8.5 seconds later. Health is
        // still 95, so the miss cost nothing.
        Assert.True(Near(stood, GameObject.Find("EnemyBullet(Clone)").transform.position));
        Game.Run(8.5f);
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Assert.Equal(95f, GlobalScripts.damage_player);
    }

    [Fact]
    public void Enemy_sight_holds_while_a_ray_first_meets_the_player()
    {
        Play(0);
        var sight = Game.Enemies[0].GetComponent<RayController>();
        Game.Run(Frame);
        // With a clear line from enemy 0 to the player, the sight flag is set after one frame.
        Assert.True(sight.RayFlg);
        var wall = new GameObject("Wall");
        // Physics.Boxes gathers the enabled boxes of live objects on every call, so the new wall
        // counts on the next frame. Raycast keeps the nearest box met, so the wall comes first and
        // the flag clears.
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        wall.transform.position = new Vector3(0, 1, 20);
        Game.Run(Frame);
        Assert.False(sight.RayFlg);
    }

    [Fact]
    public void Player_sight_tags_an_untouched_enemy_and_keeps_the_last_targets_hit()
    {
        Play(0);
        var enemy = Game.Enemies[0];
        GlobalScripts.LevelTargetCount = 1;
        Game.Run(Frame);
        // Before the enemy's head box is enabled, the sight shows no tag.
        Assert.Equal("", Game.Sight.Targettext.text);
        RunUntil(() => Box(enemy, "Head").enabled, 5);
        Game.Run(Frame);
        // Once the head box is on, the sight tags the enemy at 40 yards and turns slow detection
        // on. Its ray hit is at (0, 1.7, 39.85).
        Assert.Equal(("TAGGING TARGET", "Distance 40 Yards"), (Game.Sight.Targettext.text, Game.Sight.DistanceText.text));
        Assert.True(Gun.SlowDetectionBullet);
        Assert.True(Near(new Vector3(0, 1.7f, 39.85f), Game.Sight.GetHitPoint()));

        // Setting the slider under the enemy's fourth child to 99 ends the tag and slow detection.
        // The gun cannot shoot while the sight is off the enemy.
        enemy.transform.GetChild(3).GetChild(0).GetComponent<UnityEngine.UI.Slider>().value = 99;
        Game.Run(Frame);
        Assert.Equal("", Game.Sight.Targettext.text);
        Assert.False(Gun.SlowDetectionBullet);
        Assert.False(Game.Pistol.GetComponent<Gun>().checkShoot);
        // Aiming the sight 0.1 above the enemy's position brings checkShoot back.
        Game.Sight.transform.LookAt(enemy.transform.position + new Vector3(0, 0.1f, 0));
        Game.Run(Frame);
        Assert.True(Game.Pistol.GetComponent<Gun>().checkShoot);
    }

    /// <summary>The player's bullet on a part of the last enemy; it comes from the weapon, not in these files.</summary>
    static GameObject Shoot(GameObject enemy, string part)
    {
        // The bullet is a Rigidbody named bullet_hd with a 0.05 box placed at the part. Its box
        // overlaps the part's box, which Engine.Step reports as a collision after Update.
        var bullet = new GameObject("bullet_hd");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.05f);
        bullet.transform.position = enemy.transform.FindChild(part).position;
        return bullet;
    }

    [Fact]
    public void Final_kill_slows_time_counts_the_shot_and_wins_the_level()
    {
        Play(0);
        var enemy = Game.Enemies[0];
        // One target left and the auto-spotter on make this leg shot the final kill.
        GlobalScripts.LevelTargetCount = 1;
        GlobalScripts.AutoSpotr = true;
        // The test waits up to 5 seconds for the leg box to be enabled before shooting it.
        RunUntil(() => Box(enemy, "Leg").enabled, 5);
        var bullet = Shoot(enemy, "Leg");
        Game.Run(Frame);
        // The final kill sets the time scale to 0.3, plays death, reports a leg shot and takes the
        // target count to 0. It also switches off the bullet, the turret and the spotter marker.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(enemy.GetComponent<Animation>().IsPlaying("death"));
        Assert.Equal(("Leg shot", 1, 0), (UI.HitInfo.text, GlobalScripts.LegsShootCount, GlobalScripts.LevelTargetCount));
        Assert.False(bullet.activeSelf || enemy.GetComponent<RotateTurret>().enabled);
        Assert.False(enemy.GetComponent<ThermalControl>().Marker.activeSelf);
        // Seven seconds on, the hit text and the enemy's slider are gone, but the level is not yet
        // won.
        Game.Run(7);
        Assert.Equal("", UI.HitInfo.text);
        Assert.False(enemy.transform.GetChild(3).GetChild(0).gameObject.activeSelf);
        Assert.False(GlobalScripts.Levelsuccesflag);
        // Zooming is set so its reset at the win can be seen. 27 seconds more bring the win flag,
        // remove Enemy1 and show the success panel.
        Gun.Zooming = true;
        Game.Run(27);
        Assert.True(GlobalScripts.Levelsuccesflag);
        Assert.False(Gun.Zooming);
        Assert.Equal(0, Count("Enemy1"));
        Assert.True(Game.Player.transform.GetChild(0).GetChild(1).GetComponent<Camera>().enabled);
        Assert.True(UI.Succes_Panel.activeSelf);
    }

    [Fact]
    public void Level_won_shows_rewards_saves_them_and_congratulates_on_level_6()
    {
        PlayerPrefs.SetInt("Gold", 9999);
        PlayerPrefs.SetInt("Diamond", 100);
        // Level 6 with 2 head, 1 leg and 3 body shots gives 140, 30 and 150 (70, 30 and 50 each).
        // Gold is 140 + 30 + 150 = 320, added to the 9999 saved; the 200 diamonds take 100 to 300.
        Play(6);
        (GlobalScripts.HeadShootCount, GlobalScripts.LegsShootCount, GlobalScripts.BodyShootCount) = (2, 1, 3);
        GlobalScripts.Levelsuccesflag = true;
        Game.Run(Frame);
        Assert.True(UI.Succes_Panel.activeSelf && UI.CongratsPanel.activeSelf);
        Assert.Equal(new[] { "140", "30", "150", "200", "320", "200" },
            new[] { UI.HeadShotBouns, UI.leg, UI.body, UI.objective, UI.totalGold, UI.totlDiamonds }.Select(t => t.text));
        // Level 6 also congratulates the player, and the panel hides again after 5.1 seconds.
        Assert.StartsWith("Keep it up!", UI.Congratstext.text);
        Assert.Equal((9999 + 320, 300), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Diamond")));
        Game.Run(5.1f);
        Assert.False(UI.CongratsPanel.activeSelf);
    }

    [Fact]
    public void Level_lost_opens_the_failed_panel_with_its_rewards()
    {
        // One head and one body shot give 70 + 50 = 120 gold. The failed panel also shows level
        // 2's objective of 200 and 80 diamonds.
        Play(2);
        (GlobalScripts.LevelTargetCount, GlobalScripts.HeadShootCount, GlobalScripts.BodyShootCount) = (3, 1, 1);
        Game.Click("GameOver");
        Game.Run(Frame);
        Assert.True(UI.Failed_Panal.activeSelf);
        Assert.False(UI.Succes_Panel.activeSelf || UI.Every_Panel.activeSelf);
        Assert.Equal(new[] { "70", "50", "200", "120", "80" },
            new[] { UI.FailHeadShotBouns, UI.Failbody, UI.Failobjective, UI.FailtotalGold, UI.FailtotlDiamonds }.Select(t => t.text));
        // Nothing is saved on a loss, so both balances stay at 0.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Diamond")));
    }

    [Fact]
    public void Aids_switch_on_and_off_with_timers_markers_and_slow_props()
    {
        Play(3);
        var fpsCamera = Game.Player.transform.GetChild(0).FindChild("FPSCamera");
        Game.Click("ThermalEffectControl");
        // Thermal turns on the effect, its text and the camera's first child, and shows a notice
        // for about five seconds.
        Assert.True(GlobalScripts.ThermalEffect && UI.ThermalText.gameObject.activeSelf && fpsCamera.GetChild(0).gameObject.activeSelf);
        Assert.Contains("thermal effect only THREE times", UI.Auto_Slow_Info.text);
        Game.Run(5.1f);
        Assert.Equal("", UI.Auto_Slow_Info.text);
        // After 20.1 seconds in all, the effect is off, noise and grain included, and one of three
        // charges is spent.
        Game.Run(15);
        Assert.False(GlobalScripts.ThermalEffect || fpsCamera.GetChild(0).gameObject.activeSelf || fpsCamera.GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrain>().enabled);
        Assert.Equal(2, GlobalScripts.ThermalCount);
        // A second thermal use shows no notice.
        Game.Click("ThermalEffectControl");
        Assert.Equal("", UI.Auto_Slow_Info.text);

        // Each auto-spotter click toggles the aid. After one click it is on with all markers
        // shown. After four clicks (two on and off uses) it is off and its button is locked.
        Game.Click("AutoSpotr");
        Game.Run(Frame);
        Assert.Equal("ON", UI.AutoSpotrTextTogl.text);
        Assert.All(Game.Enemies, e => Assert.True(e.GetComponent<ThermalControl>().Marker.activeSelf));
        Game.Click("AutoSpotr");
        Game.Click("AutoSpotr");
        Game.Click("AutoSpotr");
        Game.Run(Frame);
        Assert.Equal(("OFF", false), (UI.AutoSpotrTextTogl.text, Manage.AutoSpotrButton.interactable));
        Assert.All(Game.Enemies, e => Assert.False(e.GetComponent<ThermalControl>().Marker.activeSelf));

        var prop = GameObject.Find("Windmill").transform;
        // The slow-motion click turns the windmill 1.5 degrees in one frame, checked to one
        // decimal.
        Game.Click("EnvSlowMotion");
        var before = prop.forward;
        Game.Run(Frame);
        Assert.Equal(1.5f, Angle(before, prop.forward), 1);
        Assert.Contains("slow-motion effect only TWO times", UI.Auto_Slow_Info.text);
    }

    /// <summary>
    /// The angle in degrees between two vectors, from the acos of their dot product. It is right
    /// only for unit vectors; the clamp keeps a rounded value just past ±1 inside acos's range.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b) => (float)(Math.Acos(Math.Clamp(a.x * b.x + a.y * b.y + a.z * b.z, -1, 1)) * 180 / Math.PI);

    [Fact]
    public void Aid_purchase_needs_the_gold_then_unlocks_and_turns_the_aid_on()
    {
        Play(2);
        // Opening the auto-spotter offer pauses time and hides the control panel.
        Game.Click("AutoSpotr_SlowMotion:Auto");
        Assert.True(Manage.AutoSpotrPanel.activeSelf);
        Assert.False(Manage.ControlPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // At 1499 gold the purchase is refused. At 1500 it saves Auto as 1, turns the aid on,
        // closes the offer and resumes time.
        PlayerPrefs.SetInt("Gold", 1499);
        Game.Click("BuyAutoSpotr_SlowMotion:Auto");
        Assert.True(Manage.AutoSpotrPanel.activeSelf && Manage.AutoSpotrButtonDumy.gameObject.activeSelf);
        Assert.False(GlobalScripts.AutoSpotr);
        PlayerPrefs.SetInt("Gold", 1500);
        Game.Click("BuyAutoSpotr_SlowMotion:Auto");
        Assert.Equal((1, true, 1f), (PlayerPrefs.GetInt("Auto"), GlobalScripts.AutoSpotr, Time.timeScale));
        Assert.False(Manage.AutoSpotrPanel.activeSelf || Manage.AutoSpotrButtonDumy.gameObject.activeSelf);
        Assert.True(Manage.ControlPanel.activeSelf);

        // Backing out of the slow-motion offer closes it and resumes time.
        Game.Click("AutoSpotr_SlowMotion:Slow");
        Assert.True(Manage.SlowMotionPanel.activeSelf);
        Game.Click("BuyAutoSpotr_SlowMotionBack");
        Assert.False(Manage.SlowMotionPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Bullet_shop_opens_out_of_ammo_and_sells_for_diamonds()
    {
        Play(2);
        // At zero bullets, the shop button shows and the fire button locks after a frame.
        GlobalScripts.PlayerBullet = 0;
        Game.Run(Frame);
        Assert.True(Manage.BulletInApp.activeSelf);
        Assert.False(Manage.FireButton.interactable);
        // The shop button toggles its panel: opening pauses time and the gun, and closing restores
        // both.
        Game.Click("BulletInAppController");
        Assert.True(Manage.BulletInAppPanel.activeSelf);
        Assert.Equal((0f, false), (Time.timeScale, Game.Pistol.GetComponent<Gun>().enabled));
        Game.Click("BulletInAppController");
        Assert.False(Manage.BulletInAppPanel.activeSelf);
        Assert.Equal((1f, true), (Time.timeScale, Game.Pistol.GetComponent<Gun>().enabled));
        // Pack b2 costs 450 of the 500 diamonds and sets bullets to 20. It also closes the shop
        // and frees the fire button.
        Game.Click("BulletInAppController");
        PlayerPrefs.SetInt("Diamond", 500);
        Game.Click("BuyBulletInApp:b2");
        Assert.Equal((20, 20, 50), (GlobalScripts.PlayerBullet, GlobalScripts.TotalPlayerBullet, PlayerPrefs.GetInt("Diamond")));
        Assert.False(Manage.BulletInApp.activeSelf || Manage.BulletInAppPanel.activeSelf);
        Assert.True(Manage.FireButton.interactable && Game.Pistol.GetComponent<Gun>().enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Heal_box_brings_health_back_to_full()
    {
        Play(2);
        GlobalScripts.damage_player = 30;
        Game.Click("HealBoxController");
        Game.Run(Frame);
        Assert.Equal(1f, UI.player_healthbar.fillAmount);
    }

    [Fact]
    public void Cover_move_runs_to_the_cover_and_hands_control_back_and_enemy_hit_bleeds()
    {
        Play(1);
        var man = GameObject.FindWithTag("Man").GetComponent<Animation>();
        // The left move hides its button, shows the right one, stops the player's controller and
        // plays run. The player reaches the target within 0.5 about 0.3 seconds later, and control
        // and idle then return.
        Game.Click("leftButton");
        Assert.False(Game.Motion.lftBtn.activeSelf || Game.Player.GetComponent<FPSController>().enabled);
        Assert.True(Game.Motion.rgtBtn.activeSelf && man.IsPlaying("run"));
        Game.Run(Frame);
        Assert.False(Near(Game.Motion.leftTarget1.position, Game.Player.transform.position));
        Game.Run(0.3f);
        Assert.True(Vector3.Distance(Game.Motion.leftTarget1.position, Game.Player.transform.position) < 0.5f);
        Assert.True(Game.Player.GetComponent<FPSController>().enabled && Game.Player.GetComponent<FPSInputController>().enabled);
        Assert.True(man.IsPlaying("idle"));

        // An enemy hit costs 2 health and shows blood. 1.6 seconds later the blood is gone and no
        // more health is lost.
        GlobalScripts.EnemyHit = true;
        Game.Run(Frame);
        Assert.Equal((98f, true), (GlobalScripts.damage_player, Game.Motion.blood.activeSelf));
        Game.Run(1.6f);
        Assert.False(Game.Motion.blood.activeSelf);
        Assert.Equal(98f, GlobalScripts.damage_player);
    }

    [Fact]
    public void Leaving_the_level_by_each_button()
    {
        Play(0);
        // Skip hides the info panel, and RingPassed lowers the rings left by one, from 3 to 2.
        Game.Click("Skip");
        Assert.False(UI.infoPanel.activeSelf);
        UI.ringsRemaining = 3;
        Game.Click("RingPassed");
        Assert.Equal(2, UI.ringsRemaining);
        // Replay opens the briefing (scene 1) of the same level.
        Game.Click("Replay_Button");
        Game.Run(Frame);
        Assert.Equal((1, 0, "[1/5]"), (Application.loadedLevel, GlobalScripts.CurrLevelIndex, Game.Mission.MissionBarText.text));
        // These buttons all lead to the menu, each tried from a fresh level 0.
        foreach (var button in new[] { "Main_Button", "Menu_Button", "back_Button" })
        {
            Play(0, Frame);
            Game.Click(button);
            Assert.True(Game.AtMenu, button);
        }
        Play(0, Frame);
        // Next from level 0 returns to the menu with level 1 chosen and saved.
        Game.Click("Next_Level");
        Assert.True(Game.AtMenu);
        Assert.Equal((1, 1), (GlobalScripts.CurrLevelIndex, PlayerPrefs.GetInt("level_num")));
    }
}
