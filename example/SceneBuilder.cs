using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Does Unity's part for the game's scripts: builds the objects of scene 1 (the mission briefing)
/// and scene 2 (a level) in code, as their scene files would, runs frames and clicks buttons. When
/// a script loads a scene, the builder builds it after that frame or click; scene 0, the menu, is not in these files.
/// </summary>
public class SceneBuilder
{
    public const float Frame = 1f / 30;
    /// <summary>Enemies per level, as the level's objective says.</summary>
    public static readonly int[] EnemyCounts = { 2, 4, 5, 6, 2, 6, 5, 7, 8, 9 };

    public MissionControl Mission;
    public Missions Missions;
    public GameUI UI;
    public PlayerManage Manage;
    public PlayerMotion Motion;
    public PlayerRayController Sight;
    public PlayerCntrlr FinalPlayer;
    public PositionManager Positions;
    public GameObject Player, Pistol;
    public GameObject[] Levels, LevelPos;
    public List<GameObject> Enemies = new List<GameObject>();
    public bool AtMenu;

    /// <summary>Loads a scene as a script would, and builds it.</summary>
    public void Load(int scene)
    {
        Application.LoadLevel(scene);
        Build();
    }

    /// <summary>Runs frames of 1/30 s for the given seconds of real time, or until the menu is loaded.</summary>
    public void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame) && !AtMenu; i++)
        {
            Engine.Step(Frame);
            Build();
        }
    }

    /// <summary>Calls the public method of that name on the first script of the scene that has it;
    /// "name:arg" hands arg over as its string or int argument.</summary>
    public void Click(string button)
    {
        var parts = button.Split(':');
        foreach (var script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[0] && m.DeclaringType == script.GetType() && m.GetParameters().Length == parts.Length - 1);
            if (method == null) continue;
            var args = parts.Skip(1).Select(a => method.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(a) : a).ToArray();
            method.Invoke(script, args);
            Build();
            return;
        }
        throw new ArgumentException("No script of this scene has a button " + button);
    }

    /// <summary>Builds the scene that a script has loaded, if any.</summary>
    public void Build()
    {
        var scene = Engine.TakeLoad();
        if (scene == null) return;
        AtMenu = scene == 0;
        if (scene == 1) BuildBriefing();
        else if (scene == 2) BuildLevel();
    }

    void BuildBriefing()
    {
        var canvas = Obj("Canvas").transform;
        Mission = Add<MissionControl>(Obj("MissionControl"), canvas);
        Hide(Mission.Player2, Mission.Player3, Mission.Player5, Mission.Player6, Mission.AlertPanel, Mission.loading, Mission.AfterMissionPanel);
        Missions = Add<Missions>(Obj("Missions"), canvas);
    }

    static Vector3 LevelPlace(int level) => new Vector3(10 * level, 0, 0);

    void BuildLevel()
    {
        int level = GlobalScripts.CurrLevelIndex;
        Enemies.Clear();
        var canvas = Obj("Canvas").transform;
        var controlPanel = Obj("Control Panel", canvas);

        // The player: inactive until the ready countdown ends, as GameUI.Start leaves it.
        Player = Obj("Player", null, "Player");
        Player.SetActive(false);
        var box = Player.AddComponent<BoxCollider>();
        (box.center, box.size) = (new Vector3(0, 1, 0), new Vector3(2, 2, 2));
        Player.AddComponent<FPSController>();
        Player.AddComponent<FPSInputController>();
        Player.AddComponent<FPSInputControllerMobile>();
        var cameras = Obj("Cameras", Player.transform);
        var normalCamera = Obj("NormalCamera", cameras.transform);
        normalCamera.AddComponent<Camera>().enabled = false;
        var fpsCamera = Obj("FPSCamera", cameras.transform);
        fpsCamera.AddComponent<Camera>().enabled = false;
        fpsCamera.AddComponent<NoiseAndGrain>().enabled = false;
        fpsCamera.AddComponent<DepthOfFieldDeprecated>().enabled = false;
        Obj("ThermalView", fpsCamera.transform).SetActive(false);
        var man = Obj("Man", null, "Man").AddComponent<Animation>();
        man.AddClip("idle", 1);
        man.AddClip("run", 1);

        Pistol = Obj("Pistol", null, "Pistol");
        Pistol.AddComponent<Gun>();
        Obj("Pistol1", null, "Pistol1").AddComponent<Gun>();
        var sight = Obj("Sight", Player.transform);
        Place(sight, new Vector3(0, 1.7f, 0));
        Sight = Add<PlayerRayController>(sight, canvas, s => (s.NormalCamera, s.Player, s.length) = (normalCamera, Pistol, 500));
        FinalPlayer = Add<PlayerCntrlr>(Obj("Final Player"), null, p =>
        {
            p.enabled = false;
            p.Guns = Enumerable.Range(1, 4).Select(i => Obj("Gun" + i, p.transform)).ToArray();
            foreach (var gun in p.Guns) gun.AddComponent<Gun>();
        });

        // The levels and their start points; only the chosen level gets its enemies.
        Levels = Enumerable.Range(0, 10).Select(i => Obj("Level" + i)).ToArray();
        LevelPos = Enumerable.Range(1, 9).Select(i => Obj("LevelPos" + i)).ToArray();
        for (int i = 0; i < 10; i++)
        {
            Place(Levels[i], LevelPlace(i));
            Levels[i].SetActive(false);
            if (i > 0) Place(LevelPos[i - 1], LevelPlace(i));
        }
        var blood = Prefab("Blood");
        GameObject Bullet(string name)
        {
            var bullet = Prefab(name);
            Add<EnemyBulletControl>(bullet, null, b => (b.speed, b.Blood, b.length, b.DecayDuration) = (40, blood, 5, 1));
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            Obj("Shell", bullet.transform);
            Obj("Trail", bullet.transform);
            return bullet;
        }
        var (lastBullet, defaultBullet) = (Bullet("EnemyLastBullet"), Bullet("EnemyBullet"));
        // Each enemy its own fire countdown, as a scene sets them one by one: 12 s, plus 4 s for each
        // enemy placed before it, so their shots come apart.
        for (int k = 0; k < EnemyCounts[level]; k++)
            Enemies.Add(Enemy("Enemy" + (k % 6 + 1), level, (k + 1) / 2 * (k % 2 == 0 ? -15 : 15), 12 + 4 * k, lastBullet, defaultBullet));

        var scripts = Obj("GameManagerScripts");
        UI = Add<GameUI>(Obj("GameUIManager", scripts.transform), canvas, ui =>
        {
            (ui.Player, ui.levels) = (Player, Levels);
            ui.SoundLevels = Enumerable.Range(0, 10).Select(i => new AudioClip { length = 5 }).ToArray();
            ui.AutoSpotrTime = ui.SlowMotionTime = ui.ThermalTime = 20;
        });
        Hide(UI.infoPanel, UI.Pause_Panel, UI.Dead_Panel, UI.Succes_Panel, UI.Failed_Panal, UI.CongratsPanel);
        Manage = Add<PlayerManage>(scripts, canvas, m => (m.Player, m.ControlPanel, m.levelPos) = (Player, controlPanel, LevelPos));
        Hide(Manage.BulletInApp, Manage.BulletInAppPanel, Manage.AutoSpotrPanel, Manage.SlowMotionPanel, Manage.ThermalBtn);
        Motion = Add<PlayerMotion>(Player, canvas, m =>
        {
            // Cover points beside the starts of levels 0 (the default set), 1 (odd levels) and 4 (levels 4 and 8).
            Transform Cover(string name, int atLevel, float side) => Place(Obj(name), LevelPlace(atLevel) + new Vector3(side, 0, 0));
            (m.leftTarget, m.rightTerget) = (Cover("LeftCover", 0, -5), Cover("RightCover", 0, 5));
            (m.leftTarget1, m.rightTerget1) = (Cover("LeftCover1", 1, -5), Cover("RightCover1", 1, 5));
            (m.leftTarget2, m.rightTerget2) = (Cover("LeftCover2", 4, -5), Cover("RightCover2", 4, 5));
            m.turn = 5;
        });
        Hide(Motion.blood);
        Positions = Add<PositionManager>(Obj("PositionManager"), canvas);
        Hide(Positions.RangerJoystick);
        Add<Rotatiion>(Obj("Windmill"), null, r => r.rotateY = true);
    }

    GameObject Enemy(string name, int level, float angle, float shootDuration, GameObject lastBullet, GameObject defaultBullet)
    {
        var enemy = Obj(name, Levels[level].transform, "Enemy");
        double a = angle * Math.PI / 180;
        var place = LevelPlace(level) + new Vector3(40 * (float)Math.Sin(a), 0, 40 * (float)Math.Cos(a));
        Place(enemy, place).rotation = Quaternion.LookRotation(LevelPlace(level) - place, Vector3.up);
        var animation = enemy.AddComponent<Animation>();
        foreach (var (clip, length) in new[] { ("reloadStand", 1.5f), ("sit", 1f), ("shoot", 1f), ("Aiming", 1f), ("death", 2f) })
            animation.AddClip(clip, length);
        enemy.AddComponent<CharterScript>().enabled = false;
        // The enemy's footing, always there: the player's sight meets it as the enemy (tag "Enemy").
        var footing = enemy.AddComponent<BoxCollider>();
        (footing.center, footing.size) = (new Vector3(0, 0.1f, 0), new Vector3(1, 0.2f, 1));
        GameObject Part(string part, float height, Vector3 size)
        {
            var o = Obj(part, enemy.transform, "EnemyChild");
            Place(o, place + new Vector3(0, height, 0));
            var box = o.AddComponent<BoxCollider>();
            (box.size, box.enabled) = (size, false);
            o.AddComponent<CollisionController>();
            return o;
        }
        var head = Part("Head", 1.7f, new Vector3(0.3f, 0.3f, 0.3f));
        Part("Body", 1.1f, new Vector3(0.5f, 0.7f, 0.4f));
        var leg = Part("Leg", 0.4f, new Vector3(0.4f, 0.7f, 0.4f));
        var healthBar = Obj("HealthBar", Obj("Canvas", enemy.transform).transform);
        healthBar.AddComponent<Slider>().value = 100;
        // In front of the enemy, outside its own boxes.
        var bulletPos = Obj("BulletPos", enemy.transform);
        Place(bulletPos, place + new Vector3(0, 1.2f, 0) + enemy.transform.forward * 1.5f);
        var marker = Obj("Marker", enemy.transform);
        marker.SetActive(false);
        Add<ThermalControl>(enemy, null, t => t.Marker = marker);
        Add<RayController>(enemy, null, r => (r.trns1, r.trns2, r.length) = (head.transform, leg.transform, 100));
        Add<RotateTurret>(enemy, null, r => (r.player, r.shootDuration, r.EnemyBulletPrefeb, r.EnemyBulletDefault, r.BulletPos) =
            (Player.transform, shootDuration, lastBullet, defaultBullet, bulletPos));
        return enemy;
    }

    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        return o;
    }

    static GameObject Prefab(string name)
    {
        var o = Obj(name);
        Engine.Prefab(o);
        return o;
    }

    static Transform Place(GameObject o, Vector3 position)
    {
        o.transform.position = position;
        return o.transform;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (var o in objects) o.SetActive(false);
    }

    /// <summary>Adds a script with its fields filled as the scene would: set fills some, each public
    /// field still empty gets an object of its own under fillUnder, and the script wakes last.</summary>
    static T Add<T>(GameObject go, Transform fillUnder, Action<T> set = null) where T : Component
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        var script = go.AddComponent<T>();
        set?.Invoke(script);
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip());
            else if (field.FieldType == typeof(GameObject)) field.SetValue(script, Obj(field.Name, fillUnder));
            else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(script, Obj(field.Name, fillUnder).AddComponent(field.FieldType));
        }
        go.SetActive(active);
        return script;
    }
}
