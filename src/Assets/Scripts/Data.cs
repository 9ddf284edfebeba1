/*
 * Holds the player's progress (wave position, gold, upgrade levels and sorcerer count) on an
 * object that survives scene loads. It loads that progress from a JSON file under the persistent
 * data path on start and writes it back when SaveInJson is called. Other scripts find it by the
 * object name Data, change its public fields, then call SaveInJson to keep them. The private
 * GameData class is the shape written to disk.
 */
using UnityEngine;
using System.IO;
using System;

public class Data : MonoBehaviour
{
    [NonSerialized] public int waveLevel;
    [NonSerialized] public int waveStage;
    [NonSerialized] public int lifeBase;
    [NonSerialized] public int gold;
    [NonSerialized] public int sorcererDamageLv;
    [NonSerialized] public int sorcererAttackSpeedLv;
    [NonSerialized] public int lifeBaseLv;
    [NonSerialized] public int nbSorcerer;
    private void Start()
    {
        // Kept alive across scene changes so the camp and field scenes share one copy of the
        // progress.
        DontDestroyOnLoad(gameObject);

        string jsonFilePath = Path.Combine(Application.persistentDataPath, "gameData.json");

        if (File.Exists(jsonFilePath))
        {
            string jsonData = File.ReadAllText(jsonFilePath);
            GameData gameData = JsonUtility.FromJson<GameData>(jsonData);

            waveLevel = gameData.waveLevel;
            waveStage = gameData.waveStage;
            gold = gameData.gold;
            sorcererDamageLv = gameData.sorcererDamageLv;
            sorcererAttackSpeedLv = gameData.sorcererAttackSpeedLv;
            lifeBaseLv = gameData.lifeBaseLv;
            nbSorcerer = gameData.nbSorcerer;
        }
        else
        {
            // With no save file a fresh game starts at wave 1 - 1 with zero gold, one sorcerer and
            // every upgrade level at 0.
            waveLevel = 1;
            waveStage = 1;
            gold = 0;
            nbSorcerer = 1;
            sorcererDamageLv = 0;
            sorcererAttackSpeedLv = 0;
            lifeBaseLv = 0;
        }
    }

    [Serializable]
    private class GameData
    {
        public int waveLevel;
        public int waveStage;
        public int gold;
        public int lifeBaseLv;
        public int sorcererDamageLv;
        public int sorcererAttackSpeedLv;
        public int nbSorcerer;
    }

    public void SaveInJson()
    {
        GameData gameData = new GameData
        {
            waveLevel = this.waveLevel,
            waveStage = this.waveStage,
            gold = this.gold,
            lifeBaseLv = this.lifeBaseLv,
            sorcererDamageLv = this.sorcererDamageLv,
            sorcererAttackSpeedLv = this.sorcererAttackSpeedLv,
            nbSorcerer = this.nbSorcerer
        };

        string jsonData = JsonUtility.ToJson(gameData);

        string jsonFilePath = Path.Combine(Application.persistentDataPath, "gameData.json");
        File.WriteAllText(jsonFilePath, jsonData);
    }
}
