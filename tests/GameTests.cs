using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is one: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        // A fresh temporary folder per test keeps one test's save from being read by the next.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string Saved() => File.ReadAllText(Path.Combine(Application.persistentDataPath, "gameData.json"));

    static void PlayUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 20000, "never happened");
            Engine.Frame(0.02f);
        }
    }

    // Boots at camp with these values in Data, then goes to the field.
    static GameManager Field(Action<Data> set)
    {
        Scenes.Boot();
        set(Find<Data>("Data"));
        Find<GameManagerCamp>("GameManagerCamp").GoField();
        Engine.Frame(0.02f);
        return Find<GameManager>("GameManager");
    }

    [Fact]
    public void DataStartsFreshThenReadsBackWhatWasSaved()
    {
        var data = new GameObject("Data").AddComponent<Data>();
        Engine.Frame(0.02f);
        // With an empty save folder, Data starts at wave 1 - 1 with one sorcerer and no gold.
        Assert.Equal((1, 1, 1, 0), (data.waveLevel, data.waveStage, data.nbSorcerer, data.gold));

        (data.waveLevel, data.waveStage, data.gold, data.lifeBaseLv, data.sorcererDamageLv, data.sorcererAttackSpeedLv, data.nbSorcerer) = (4, 2, 120, 3, 5, 6, 2);
        data.SaveInJson();
        // Reset empties the world but keeps the save folder, so the new Data reads back the file
        // just written.
        Engine.Reset();
        var read = new GameObject("Data").AddComponent<Data>();
        Engine.Frame(0.02f);
        Assert.Equal((4, 2, 120, 3, 5, 6, 2), (read.waveLevel, read.waveStage, read.gold, read.lifeBaseLv, read.sorcererDamageLv, read.sorcererAttackSpeedLv, read.nbSorcerer));
    }

    [Fact]
    public void ClickWalksTheSorcererAndTheCameraFollows()
    {
        Scenes.Boot();
        var player = Find<PlayerCamp>("Player");
        // 216 pixels right and 108 up, at 108 pixels per unit (1080 / (2 × 5)), is world point (2,
        // 1) with the camera at the origin.
        Input.Press(new Vector3(960f + 216f, 540f + 108f, 0f));
        Engine.Frame(0.1f);
        Assert.NotEqual(new Vector3(2f, 1f, 0f), player.transform.position);
        PlayUntil(() => Vector3.Distance(player.transform.position, new Vector3(2f, 1f, 0f)) < 0.001f);
        Assert.Equal(new Vector3(2f, 1f, -10f), player.mainCamera.transform.position);
    }

    [Fact]
    public void NoWalkingInUIACollisionStopsTheWalkAndTheCameraStaysInBounds()
    {
        Scenes.Boot();
        var player = Find<PlayerCamp>("Player");
        player.inUI = true;
        Input.Press(new Vector3(1920f, 1080f, 0f));
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(0f, 0f, 0f), player.transform.position);

        player.inUI = false;
        Input.Press(new Vector3(1920f, 1080f, 0f));
        Engine.Frame(0.1f);
        // After the collision, a sorcerer placed by hand stays where it was put, so the walk has
        // ended.
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        player.transform.position = new Vector3(20f, -20f, 0f);
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(20f, -20f, 0f), player.transform.position);
        // With the sorcerer at (20, -20), the camera stops at (10.5, -6.5).
        Assert.Equal(new Vector3(10.5f, -6.5f, -10f), player.mainCamera.transform.position);
    }

    [Fact]
    public void UpgradeStandSellsWhatTheGoldPays()
    {
        Scenes.Boot();
        Find<Data>("Data").gold = 100;
        var stand = Find<GeneralUpgrade>("GeneralUpgrade");
        Scenes.Touch(Find<PlayerCamp>("Player"), stand);
        Assert.True(stand.generalUpgradeUI.activeSelf && stand.player.inUI);
        // At 100 gold, damage level 0 costs 10 and an added sorcerer costs 500, and that 500
        // button is hidden.
        Assert.Equal(("100", "10", "Lv.0", "500"), (stand.textGold.text, stand.textDamageCost.text, stand.textDamageLv.text, stand.textSorcererAddCost.text));
        Assert.False(stand.sorcererUpgrade.activeSelf);

        stand.UpgradeDamage();
        Assert.Equal(("90", "20", "Lv.1"), (stand.textGold.text, stand.textDamageCost.text, stand.textDamageLv.text));
        Assert.Contains("\"sorcererDamageLv\":1", Saved());
        stand.Close();
        Assert.False(stand.generalUpgradeUI.activeSelf || stand.player.inUI);
    }

    [Fact]
    public void UpgradeStandShowsMaxAndHidesWhatCannotBeBought()
    {
        Scenes.Boot();
        var data = Find<Data>("Data");
        (data.gold, data.sorcererAttackSpeedLv, data.nbSorcerer, data.lifeBaseLv) = (100000, 90, 7, 100000);
        var stand = Find<GeneralUpgrade>("GeneralUpgrade");
        Scenes.Touch(Find<PlayerCamp>("Player"), stand);
        Assert.Equal(("Max", "Max"), (stand.textAttackSpeedCost.text, stand.textSorcererAddCost.text));
        Assert.Equal((true, false, false, false), (stand.damageUpgrade.activeSelf, stand.attackSpeedUpgrade.activeSelf, stand.lifeUpgrade.activeSelf, stand.sorcererUpgrade.activeSelf));
    }

    [Fact]
    public void ObeliskShowsTheWaveAndWarpsToTheField()
    {
        Scenes.Boot();
        var data = Find<Data>("Data");
        var obelisk = Find<ObeliskWarp>("Obelisk");
        var camp = Find<GameManagerCamp>("GameManagerCamp");
        Scenes.Touch(obelisk.player, obelisk);
        Assert.Equal("Wave 1 - 1", obelisk.textWave.text);
        Assert.True(obelisk.obeliskUI.activeSelf && obelisk.player.inUI);
        camp.BackCamp();
        Assert.False(obelisk.obeliskUI.activeSelf || obelisk.player.inUI);

        camp.GoField();
        Engine.Frame(0.02f);
        // After the load frame, the destroyed obelisk compares equal to null, while the same Data
        // object lives on and is the only one of that name.
        Assert.True(obelisk == null && GameObject.Find("GameManager") != null);
        Assert.Same(data, Find<Data>("Data"));
        Assert.Single(Engine.objects, o => o.name == "Data");
    }

    [Fact]
    public void ClearingAWavePaysTheBonusAndSavesTheNextWave()
    {
        var manager = Field(data => (data.nbSorcerer, data.lifeBaseLv) = (0, 5));
        // Life base level 5 shows 14 life, and wave 1 - 1 has 11 enemies to spawn.
        Assert.Equal(("1 - 1", "14", 11), (manager.textWave.text, manager.textLife.text, manager.totalEnemyToSpawn));
        // With no sorcerers, life first drops to 13; clearing the wave still moves to 2 - 1, shows
        // 14 life again and pays 11 gold.
        PlayUntil(() => manager.textLife.text == "13");
        PlayUntil(() => manager.textWave.text != "1 - 1");
        Assert.Equal(("2 - 1", "14", "11"), (manager.textWave.text, manager.textLife.text, manager.textGold.text));
        Assert.Contains("\"waveLevel\":2", Saved());
    }

    [Fact]
    public void OneTurretASorcererAndWaveNineGoesToTheNextStage()
    {
        var manager = Field(data => (data.nbSorcerer, data.lifeBaseLv, data.waveLevel) = (3, 200, 9));
        Assert.Equal(3, Engine.objects.Count(o => o.activeSelf && o.GetComponent<Turret>() != null));
        PlayUntil(() => manager.textWave.text != "9 - 1");
        // Clearing wave 9 of stage 1 moves to 1 - 2, which has 22 enemies to spawn.
        Assert.Equal(("1 - 2", 22), (manager.textWave.text, manager.totalEnemyToSpawn));
    }

    [Fact]
    public void LosingAllLifeClearsTheFieldAndRestartsTheWave()
    {
        var manager = Field(data => data.nbSorcerer = 0);
        // With no sorcerers, life runs down to 1, then reads 9 once the wave restarts, with the
        // enemy list emptied and the wave still 1 - 1.
        PlayUntil(() => manager.textLife.text == "1");
        PlayUntil(() => manager.textLife.text == "9");
        Assert.Empty(manager.enemyList);
        Assert.Equal("1 - 1", manager.textWave.text);
        // The slimes' destroys land at the end of the next frame; spawning then starts again.
        Engine.Frame(0.02f);
        Assert.DoesNotContain(Engine.objects, o => o.activeSelf && o.GetComponent<Enemy>() != null);
        PlayUntil(() => manager.enemyList.Count > 0);
    }

    [Fact]
    public void TurretsShootTheFirstSlimeWhichDiesAndPaysOnce()
    {
        var manager = Field(data => (data.sorcererDamageLv, data.sorcererAttackSpeedLv) = (1, 50));
        PlayUntil(() => manager.enemyList.Count > 0);
        // Attack speed level 50 gives a 0.5 s turret interval.
        Assert.Equal(0.5f, Find<Turret>("Turret").spawnInterval, 3);
        var slime = manager.enemyList[0].GetComponent<Enemy>();
        PlayUntil(() => slime.life < 3);
        Assert.Equal(1, slime.life);
        PlayUntil(() => !manager.enemyList.Contains(slime.gameObject));
        Assert.Equal("3", manager.textGold.text);
        // One more second of frames destroys the slime without paying its 3 gold again.
        for (int frame = 0; frame < 50; frame++)
            Engine.Frame(0.02f);
        Assert.True(slime == null);
        Assert.Equal("3", manager.textGold.text);
        // Two bolts landing in one frame kill the next slime once.
        PlayUntil(() => manager.enemyList.Count > 0);
        var next = manager.enemyList[0].GetComponent<Enemy>();
        // Two direct hits of 3 on the next slime pay 3 more gold, 6 in all, not 9.
        next.TakeDamage(3);
        next.TakeDamage(3);
        Assert.Equal("6", manager.textGold.text);
    }

    [Fact]
    public void TurretIntervalIsNeverUnderATenth()
    {
        Field(data => data.sorcererAttackSpeedLv = 95);
        Engine.Frame(0.02f);
        Assert.Equal(0.1f, Find<Turret>("Turret").spawnInterval, 3);
    }

    [Fact]
    public void FieldMenuOpensClosesAndGoesBackToCamp()
    {
        var manager = Field(data => data.gold = 7);
        var ui = Find<UIManager>("UIManager");
        ui.OpenUIClose();
        Assert.True(ui.UIClose.activeSelf);
        ui.CloseUIClose();
        Assert.False(ui.UIClose.activeSelf);
        ui.GoToCamp();
        // Gold is saved before the scene changes; the next frame destroys the field manager and
        // rebuilds the camp.
        Assert.Contains("\"gold\":7", Saved());
        Engine.Frame(0.02f);
        Assert.True(manager == null && GameObject.Find("Player") != null);
    }
}
