/*
 * DestroyBullet hands the shot back to PoolUtils, deactivating it instead of destroying it.
 */
using Rooster;
using UnityEngine;

// The player's shot
public class BulletKame : MonoBehaviour
{
    public void DestroyBullet()
    {
        PoolUtils.Despawn(transform);
    }
}
