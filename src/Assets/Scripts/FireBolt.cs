/*
 * Flies a projectile toward the position an enemy had when the bolt was launched, deals damage on
 * arrival if that enemy still exists, then plays an explosion and removes itself; a Turret must
 * call Initialisation before it moves.
 */
using UnityEngine;

public class FireBolt : MonoBehaviour
{
    private Enemy enemy;

    public float speedBullet;

    private bool isReady;

    private Vector3 posTarget;

    private int damage;
    public GameObject fireExplosion;

    public void Initialisation(Enemy enemyScript, int _damage)
    {
        enemy = enemyScript;
        // Upgrade level 0 deals 1 damage, level 3 deals 4.
        damage = 1 + _damage;
        posTarget = enemy.gameObject.transform.position;
        RotateTowardsEnemy();
        isReady = true;
    }


    private void Update()
    {
        if (isReady)
        {
            Move();
        }
    }

    private void RotateTowardsEnemy()
    {
        if (enemy != null)
        {
            Vector3 direction = (posTarget - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Adds 180 degrees to the atan2 angle, so the sprite's local negative x axis points at
            // the target.
            transform.rotation = Quaternion.Euler(0, 0, angle + 180f);
        }
    }

    private void Move()
    {
        // Aims 1.25 units below the recorded enemy position.
        Vector3 newPostarget= new Vector3(posTarget.x, posTarget.y - 1.25f, posTarget.z);
        Vector3 direction = (newPostarget - transform.position).normalized;
        float distanceTraveled = speedBullet * Time.deltaTime;

        if (Vector3.Distance(transform.position, newPostarget) <= distanceTraveled)
        {
            transform.position = newPostarget;
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }
            GameObject fireEffect=Instantiate(fireExplosion, transform.position, Quaternion.identity);
            Destroy(fireEffect, 0.25f);
            Destroy(gameObject);
        }
        else
        {
            transform.position += direction * distanceTraveled;
        }
    }

}
