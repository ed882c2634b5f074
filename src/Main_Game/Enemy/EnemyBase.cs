/*
 * Base component for enemies. Awake caches the transform, motor, Spine skeleton, collider,
 * renderer, HP bar and movement controller. The other members are helpers on those references:
 * they flip and tint the skeleton, start animations, toggle the motor and controller, and spawn
 * reward pickups. The collision and trigger handlers are empty virtual hooks for subclasses. Every
 * helper dereferences a field set in Awake, so none of them works before Awake runs or on an
 * object without the matching component.
 */
using Rooster;
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    [HideInInspector]
    public Transform            enemyTrans;
    protected SkeletonAnimation skeletonAnimation;

    protected BoxCollider2D     collider2D;

    protected MeshRenderer      meshRederer;
    protected PlatformerMotor2D _motor;

    protected float             currentIndexScale;

    protected EnemyHPBar        enemyHPBar;
    protected EnemyController2D enemyController2D;
    protected EnemyController2D enm2D;
    /// <summary>
    /// Last name given to SetAnimationName or SetAnimationState, and the value GetStateAnimation
    /// returns. Animations started directly on skeletonAnimation do not update it.
    /// </summary>
    protected string            animationName;


    [Header("Chỉ số enemy")]
    public float                attack;
    public float                HP;
    public Transform            bullet;
    [Header("Chỉ số Bullet")]
    public float                bulletSpeed;
    [Header("LayerMask Cho từng AI")]
    public LayerMask            groundLayerMask;
    public LayerMask            playerlayerMask;

    [Header("Phần thưởng Enemy khi chết")]
    public int                  rewardCoin;
    public int                  rewardBeam;
    public int                  rewardLife;



    void Awake()
    {
        enemyTrans = transform;
        _motor = GetComponent<PlatformerMotor2D>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        collider2D = GetComponent<BoxCollider2D>();
        meshRederer = GetComponent<MeshRenderer>();
        currentIndexScale = enemyTrans.localScale.y;
        enemyHPBar = GetComponent<EnemyHPBar>();
        enemyController2D = GetComponent<EnemyController2D>();
        enm2D = GetComponent<EnemyController2D>();
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    {

    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        
    }

    public virtual void OnTriggerExit2D(Collider2D col)
    {

    }

    /// <summary>
    /// True while the skeleton is mirrored on X. EnemyAI sets it when moving in +x, so true means
    /// facing right there.
    /// </summary>
    public bool FlipFace
    {
        get
        {
            return skeletonAnimation.skeleton.flipX;
        }
    }

    public virtual void FlipFaceAsisX(bool flip)
    {
        skeletonAnimation.skeleton.flipX = flip;
    }

    public void FlipFaceAsisY(bool flip)
    {
        skeletonAnimation.skeleton.flipY = flip;
    }

    public void SetAnimationName(string animationName)
    {
        this.animationName = animationName;
        skeletonAnimation.AnimationName = animationName;
    }

    /// <summary>
    /// Plays on an explicit Spine track. EnemyAI puts fire and death on track 1, so they run beside
    /// the walk or idle animation it sets by name every frame.
    /// </summary>
    public void SetAnimationState(int trackIndex, string animationName, bool loop)
    {
        this.animationName = animationName;
        skeletonAnimation.state.SetAnimation(trackIndex, animationName, loop);
    }

    public string GetStateAnimation()
    {
        return this.animationName;
    }
    public void DeacticePlayerPlatform()
    {
        enemyController2D.enabled = false;
    }

    public void DeactiveMotorPlatform()
    {
        _motor.enabled = false;
    }

    public void ActiveMotorPlatform()
    {
        _motor.enabled = true;
    }

    /// <summary>
    /// Spawns rewardCoin coins, then rewardBeam beams, then rewardLife lives from their pools, each
    /// 0.6 above the enemy's position with z at 0, and calls Drop on each one. Example: rewardCoin
    /// 3 with the others 0 gives three coins at (x, y + 0.6).
    /// </summary>
    public void AddReward()
    {
        if(rewardCoin > 0)
        {
            for (int i = 0; i < rewardCoin; i++)
            {
                Coin coin = PoolUtils.Spawn<Coin>("[CoinsBox]", new Vector3(enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
                coin.Drop();  
            }
        }
        if (rewardBeam > 0)
        {
            for (int i = 0; i < rewardBeam; i++)
            {
                Beam beam = PoolUtils.Spawn<Beam>("[BeamBox]", new Vector3(enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
                beam.Drop();
            }
        }
        if (rewardLife > 0)
        {
            for (int i = 0; i < rewardLife; i++)
            {
                Life life = PoolUtils.Spawn<Life>("[LifeBox]", new Vector3(enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
                life.Drop();
            }
        }
    }

    public void SetColor(Color color)
    {
        skeletonAnimation.skeleton.SetColor(color);
    }

}
