/*
 * Moves a spawned enemy straight down at speed units per second. It hands the enemy to the
 * GameManager when bolt damage brings its life to zero or below, or when it reaches y 1.5; its
 * stats are set by the GameManager right after instantiation.
 */
using UnityEngine;

public class Enemy : MonoBehaviour 
{
    [System.NonSerialized]
    public int life;
    [System.NonSerialized]
    public float speed;
    [System.NonSerialized]
    public int barrierDamage;
    private GameManager manager;
    public GameObject deathSlime;
    public GameObject warp;
    private void Start()
    {
        GetGameManager();
    }

    private void Update()
    {
        Move();
    }

    public void TakeDamage(int damage)
    {
        life -= damage;
        if (life <= 0)
        {
            GameObject death = Instantiate(deathSlime, transform.position, Quaternion.identity);
            Destroy(death, 0.25f);
            manager.DestroyEnemy(gameObject);
        }
    }

    private void GetGameManager()
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void Move()
    {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
        // 1.5 is the barrier line; there the manager either removes this enemy or restarts the
        // wave.
        if(transform.position.y <= 1.5f)
        {
            GameObject warping = Instantiate(warp, transform.position, Quaternion.identity);
            Destroy(warping, 0.5f);
            manager.TakeDamage(barrierDamage,gameObject);
        }
    }
}
