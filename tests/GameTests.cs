using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's world is one: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    [Fact]
    public void DataStartsFreshThenReadsBackWhatWasSaved()
    {
        var data = new GameObject("Data").AddComponent<Data>();
        Engine.Frame(0.02f);
        Assert.Equal((1, 1, 1, 0), (data.waveLevel, data.waveStage, data.nbSorcerer, data.gold));

        (data.waveLevel, data.waveStage, data.gold, data.lifeBaseLv, data.sorcererDamageLv, data.sorcererAttackSpeedLv, data.nbSorcerer) = (4, 2, 120, 3, 5, 6, 2);
        data.SaveInJson();
        Engine.Reset();
        var read = new GameObject("Data").AddComponent<Data>();
        Engine.Frame(0.02f);
        Assert.Equal((4, 2, 120, 3, 5, 6, 2), (read.waveLevel, read.waveStage, read.gold, read.lifeBaseLv, read.sorcererDamageLv, read.sorcererAttackSpeedLv, read.nbSorcerer));
    }
}
