using Rooster;
using UnityEngine;

// The enemy's shot: straight the way the enemy faces, along its rotation, or in an arc
public class BulletEnemy : MonoBehaviour
{
    private Vector3 velocity;
    private bool cannon;

    public void Action(EnemyShootType shootType, bool flip, float speed, Transform owner)
    {
        // flipX true faces right
        float side = flip ? speed : -speed;
        cannon = shootType == EnemyShootType.ShootCannon;
        if (shootType == EnemyShootType.ShootFollow)
            velocity = transform.rotation * Vector3.right * side;
        else
            velocity = new Vector3(side, cannon ? speed : 0);
        // Returned to the pool 3 seconds after firing.
        PoolUtils.Despawn(transform, 3f);
    }

    void Update()
    {
        if (cannon)
            velocity.y += Physics2D.gravity.y * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
    }
}
