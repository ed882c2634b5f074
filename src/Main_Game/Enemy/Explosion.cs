/*
 * Pooled effect that, each time it is enabled, restarts its sprite animation from frame zero and
 * returns itself to the pool after timeDestroy seconds.
 */
using System.Collections;
using Rooster;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    private tk2dSpriteAnimator  anim;
    private Transform           trans;
    public float                timeDestroy = 0.8f;

    void Awake()
    {
        trans = transform;
        anim = GetComponent<tk2dSpriteAnimator>();
    }

    void OnEnable()
    {
        StartCoroutine("DestroyExplosion");

        if(anim != null)
        {
            anim.StopAndResetFrame();
            anim.Play();
        }
    }

    void OnDisable()
    {
        // Stops the pending despawn if the object is disabled first.
        StopAllCoroutines();
    }

    IEnumerator DestroyExplosion()
    {
        yield return new WaitForSeconds(timeDestroy);

        PoolUtils.Despawn(trans);
    }
}
