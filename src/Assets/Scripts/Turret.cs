/*
 * Fires a FireBolt at the oldest live enemy in the GameManager's enemyList. The interval between
 * shots is shortened by the attack-speed upgrade, and the damage upgrade level is passed on to the
 * bolt.
 */
using System.Linq;
using UnityEngine;

public class Turret : MonoBehaviour
{
    private GameManager gameManager;

    private float elapsedTime = 0f;
    public float spawnInterval = 0f;

    public GameObject fireBolt;

    private Data data;
    private int bulletDamage;
    private float intervalReductionFactor = 0.01f;
    private void Start()
    {
        GetGameManager();
        GetData();

        // Example: attack speed Lv 30 gives 0.7 s between shots; levels of 90 and above are held
        // at 0.1 s.
        spawnInterval = 1f - intervalReductionFactor * data.sorcererAttackSpeedLv;
        if (spawnInterval < 0.1f)
        {
            spawnInterval = 0.1f;
        }

        // Starting with a full timer lets the first shot fire as soon as an enemy exists.
        elapsedTime = spawnInterval;
    }

    private void Update()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime >= spawnInterval && gameManager.enemyList.Count >0)
        {
            elapsedTime = 0f;
            SpawnBullet();
        }
    }

    private void GetData()
    {
        data = GameObject.Find("Data").GetComponent<Data>();
    }

    private void GetGameManager()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void SpawnBullet()
    {
        GameObject bullet = Instantiate(fireBolt, transform.position, Quaternion.identity);
        Enemy enemy = gameManager.enemyList.First().GetComponent<Enemy>();
        bullet.GetComponent<FireBolt>().Initialisation(enemy, data.sorcererDamageLv);
    }

}
