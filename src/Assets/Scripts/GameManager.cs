/*
 * Runs a field wave: it reads progress from Data, places turrets, spawns enemies on a timer and
 * tracks the live ones in enemyList, keeping barrier life and gold shown on screen. Enemies call
 * back into TakeDamage or DestroyEnemy. Clearing every spawned enemy advances to the next wave,
 * while barrier life dropping to zero or below restarts the same wave. Both outcomes rebuild the
 * wave parameters through SetWave and write progress back through Data.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public GameObject EnemyToSpawn;
    public GameObject minSpawnX;
    public GameObject maxSpawnX;
    public GameObject spawnY;

    public int totalEnemyToSpawn = 10;
    public float spawnInterval = 10f;

    private float elapsedTime = 0f;
    private int CountSpawned = 0;

    public List<GameObject> enemyList;

    private int lifeEnemy;
    private float speedEnemy;
    private int barrierDamage;

    private Data data;
    private int waveLevel;
    private int waveStage;
    [SerializeField]
    private int life;
    private int gold;

    public TextMeshProUGUI textLife;
    public TextMeshProUGUI textWave;
    public TextMeshProUGUI textGold;

    public GameObject turret;
    public List<Transform> turretListSpawnPoint;

    private void Start()
    {
        data = GameObject.Find("Data").GetComponent<Data>();

        waveLevel = data.waveLevel;
        waveStage = data.waveStage;
        gold = data.gold;
        textGold.text = gold.ToString();

        life = 9 + data.lifeBaseLv;

        SpawnTurret();
        SetWave();
        elapsedTime = 0f;
    }

    private void SpawnTurret()
    {
        // turretListSpawnPoint needs at least nbSorcerer entries; the upgrade screen stops adding
        // sorcerers at 7.
        for(int i =0;i<data.nbSorcerer;i++)
            Instantiate(turret, turretListSpawnPoint[i].position, Quaternion.identity);
    }

    private void SetWave()
    {
        CountSpawned = 0;
        // Example: waveLevel 2, waveStage 1 gives 12 enemies spawned 20/12 ≈ 1.67 s apart, each
        // with 4 life and dealing 2 barrier damage.
        totalEnemyToSpawn = (10 + waveLevel) * waveStage;
        spawnInterval = 20f / totalEnemyToSpawn;

        life = 9 + data.lifeBaseLv;
        textLife.text = life.ToString();
        lifeEnemy = (2 + waveLevel) * waveStage;
        // Integer division, so speed stays 1 for waveLevel 1 to 9.
        speedEnemy = 1 + (waveLevel / 10);
        barrierDamage = waveLevel*(waveStage);

        textWave.text = waveLevel.ToString()+" - " + waveStage.ToString();  


    }

    private void Update()
    {
        if (CountSpawned < totalEnemyToSpawn)
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime >= spawnInterval)
            {
                elapsedTime = 0f;
                SpawnEnemy();
            }
        }
    }

    private void SpawnEnemy()
    {
        if(EnemyToSpawn != null)
        {
            float randomX = GenerateRandomNumber(minSpawnX.transform.position.x, maxSpawnX.transform.position.x);
            Vector3 spawnPosition = new Vector3(randomX, spawnY.transform.position.y, -1f);
            GameObject newEnemy = Instantiate(EnemyToSpawn, spawnPosition, Quaternion.identity);
            Enemy enemy = newEnemy.GetComponent<Enemy>();
            enemy.life = lifeEnemy;
            enemy.speed = speedEnemy;
            enemy.barrierDamage = barrierDamage;
            enemyList.Add(newEnemy);
            CountSpawned++;
        }
    }

    private float GenerateRandomNumber(float min, float max)
    {
        // The float overload returns a value from min to max + 1, so the spawn x can land up to
        // one unit past maxSpawnX.
        return Random.Range(min, max + 1f);
    }

    public void TakeDamage(int damage,GameObject objectToRemove)
    {
        life -= damage;
        textLife.text = life.ToString();
        if (life <= 0)
        {
            LoseWave();
        }
        else
        {
            DestroyEnemy(objectToRemove, false);
        }
    }

    public void DestroyEnemy(GameObject objectToRemove, bool killed = true)
    {
        // Remove fails for an enemy already handled, so a second call in the same frame, such as
        // two bolts finishing it, gives no gold and no second wave check.
        if (!enemyList.Remove(objectToRemove))
            return;
        Destroy(objectToRemove);
        if (killed)
            gold += lifeEnemy;
        textGold.text = gold.ToString();
        // The wave ends only after all its enemies have spawned and none remain alive.
        if (totalEnemyToSpawn == CountSpawned && enemyList.Count == 0 && life >0)
        {
            NextWave();
        }
    }

    private void NextWave()
    {
        // Example: clearing stage 1 level 2 grants 12 gold; level 9 rolls over to the next stage
        // at level 1.
        gold += waveStage*10 + waveLevel;
        textGold.text = gold.ToString();

        waveLevel++;
        if (waveLevel >= 10)
        {
            waveStage++;
            waveLevel = 1;
        }
        SetWave();
        SaveData();
    }

    private void LoseWave()
    {
        foreach (GameObject objectToRemove in enemyList)
            Destroy(objectToRemove);
        enemyList.Clear();
        SetWave();
        SaveData();
    }

    public void SaveData()
    {
        data.gold = gold;
        data.waveLevel = waveLevel;
        data.waveStage = waveStage;
        data.SaveInJson();
    }
}
