// The host's part that Unity's scene files play: the objects of CampScene and FieldScene, with the public fields they set.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds by hand what Unity's scene files would hold, setting each script's public references;
/// Boot must run before the host looks any object up by name.
/// </summary>
public static class Scenes
{
    // Registers the scenes, makes Data once and lets it start before CampScene loads.
    public static void Boot()
    {
        // Engine.Frame calls the builder registered under the name given to LoadScene.
        SceneManager.scenes["CampScene"] = Camp;
        SceneManager.scenes["FieldScene"] = Field;
        new GameObject("Data").AddComponent<Data>();
        Engine.Frame(0f);
        SceneManager.LoadScene("CampScene");
        // LoadScene only queues the name; this frame removes the objects not kept, builds
        // CampScene and starts its scripts.
        Engine.Frame(0f);
    }

    // What the physics engine delivers when two bodies touch.
    public static void Touch(Component a, Component b)
    {
        // Both objects get the message, each with an empty Collision2D, so a handler learns
        // nothing about the other body from its argument.
        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
    }

    static void Camp()
    {
        var camera = At("Main Camera", 0f, 0f, -10f).AddComponent<Camera>();
        var player = At("Player", 0f, 0f).AddComponent<PlayerCamp>();
        player.mainCamera = camera;

        // One panel object is shared by the obelisk and GameManagerCamp, so both show and hide the
        // same panel.
        var obeliskUI = Inactive("ObeliskUI");
        var obelisk = With<ObeliskWarp>(At("Obelisk", 4f, 3f));
        obelisk.obeliskUI = obeliskUI;
        obelisk.player = player;
        var camp = With<GameManagerCamp>(new GameObject("GameManagerCamp"));
        camp.obeliskUI = obeliskUI;
        camp.player = player;

        var stand = With<GeneralUpgrade>(At("GeneralUpgrade", -4f, 3f));
        stand.generalUpgradeUI = Inactive("GeneralUpgradeUI");
        stand.damageUpgrade = new GameObject("DamageUpgrade");
        stand.attackSpeedUpgrade = new GameObject("AttackSpeedUpgrade");
        stand.lifeUpgrade = new GameObject("LifeUpgrade");
        stand.sorcererUpgrade = new GameObject("SorcererUpgrade");
        stand.player = player;
    }

    static void Field()
    {
        var manager = With<GameManager>(new GameObject("GameManager"));
        manager.enemyList = new List<GameObject>();
        // Because its object is inactive, the slime serves as a template: Engine.Frame runs no
        // Start or Update on it, and Find skips it.
        var slime = Inactive("Slime").AddComponent<Enemy>();
        slime.deathSlime = Inactive("DeathSlime");
        slime.warp = Inactive("Warp");
        manager.EnemyToSpawn = slime.gameObject;
        // Plain marker objects, all at y 9; the two X markers sit at -4 and 3.
        manager.minSpawnX = At("MinSpawnX", -4f, 9f);
        manager.maxSpawnX = At("MaxSpawnX", 3f, 9f);
        manager.spawnY = At("SpawnY", 0f, 9f);

        var fireBolt = Inactive("FireBolt").AddComponent<FireBolt>();
        fireBolt.speedBullet = 10f;
        fireBolt.fireExplosion = Inactive("FireExplosion");
        var turret = Inactive("Turret").AddComponent<Turret>();
        turret.fireBolt = fireBolt.gameObject;
        manager.turret = turret.gameObject;
        manager.turretListSpawnPoint = new List<Transform>();
        // Seven points at y 0, from x -3 (i = 0) to x 3 (i = 6), one unit apart.
        for (int i = 0; i < 7; i++)
            manager.turretListSpawnPoint.Add(At("TurretSpawnPoint", -3f + i, 0f).transform);

        With<UIManager>(new GameObject("UIManager")).UIClose = Inactive("UIClose");
    }

    // Adds the script, with a text object for each of its TextMeshProUGUI fields.
    static T With<T>(GameObject gameObject) where T : MonoBehaviour, new()
    {
        var script = gameObject.AddComponent<T>();
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(TextMeshProUGUI))
                field.SetValue(script, new GameObject(field.Name).AddComponent<TextMeshProUGUI>());
        return script;
    }

    static GameObject At(string name, float x, float y, float z = 0f)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    // A prefab, or a panel not shown yet.
    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
