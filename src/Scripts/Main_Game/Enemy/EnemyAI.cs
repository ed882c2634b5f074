/*
 * Drives one enemy by aiType. Start either begins ground-probing walk or disables the controller
 * for flying, with an optional looping path tween, and then sets the starting facing and tracker
 * offset. OnDetectedPlayer and OnNotDetectedPlayer start and stop firing, player-facing and
 * following for each type. Update maps the controller's direction to the walk or idle animation
 * and facing, and fires every fireRateDelay seconds while isFire is set. Trigger hits call Hurt,
 * which subtracts the player's attack and either shows the HP bar or calls Death. The revert sign
 * is shared by the probes and the tracker offset.
 */
using DG.Tweening;
using Holoville.HOTween.Path;
using PathologicalGames;
using Rooster;
using System.Collections;
using UnityEngine;

public class EnemyAI : EnemyBase
{
    [Header("Điều khiển nhân vật")]
    public Transform            gunTip;
    public GameObject           fightTip;

    /// <summary>
    /// Chooses the behaviour in Start, OnDetectedPlayer and OnNotDetectedPlayer; a type missing
    /// from one of those switches gets no action there. In this class, Walk_Forever starts moving
    /// only from its GameController trigger.
    /// </summary>
    public EnemyAIType          aiType;
    public EnemyShootType       shootType;

    [Header("Danh sách animation")]
    [SpineAnimation]
    public string               fireAnimation;

    [SpineAnimation]
    public string               walkAnimation;

    [SpineAnimation]
    public string               idleAnimation;

    [SpineAnimation]
    public string               deathAnimation;

    [SpineAnimation]
    public string               hitAnimation;

    [Header("Hướng bắt đầu của enemy")]
    public BeginDirection       beginDirection;

    /// <summary>
    /// Left starts unflipped with revert 1 and MoveLeft; Right starts flipped with revert -1 and
    /// MoveRight.
    /// </summary>
    public enum BeginDirection
    {
        Left,
        Right
    }

    // Check enemy có bi hit hay chết hay ko
    [HideInInspector]
    public bool                 isHurt;

    /// <summary>
    /// Set once Death starts; it blocks further hits, deaths and shots.
    /// </summary>
    [HideInInspector]
    public bool                 isDie;


    [Header("Thời gian đạn bắn")]
    public float                fireRateDelay   = 0.2f;

    private bool                isFire;
    private float               nextFire;
    /// <summary>
    /// Sign of the forward side: probes reach to x - width * revert, so 1 looks left and -1 looks
    /// right. It also sets the sign of the tracker's x offset.
    /// </summary>
    private int                 revert          = 1;
    private bool                _isJumping;
    private float               maxHP;


    private Collider2D          playerDetect;
    private WaitForSeconds      wait;
    private TargetTracker       tracker;

    /// <summary>
    /// Scratch vector for FlipFightingTip. Its z is never set, so the tip's local z becomes 0 when
    /// it is flipped.
    /// </summary>
    private Vector3 posFightingTip = Vector3.zero;
    private Vector3 posPiece = Vector3.zero;

    public bool isDebug = true;
    public HOPath path;

    [Header("(WalkAndFastAttack) tốc độ tấn công")]
    public float speedAttack = 2f;

    [Header("(FlyFollowTarget) tốc độ bay theo mục tiêu")]
    public float speedFollow = 2f;

    [Header("(FlyByPath) tốc độ bay của path")]
    public float speedPath = 2f;

    /// <summary>
    /// Tracker x offset read at Start; from then on revert supplies its sign.
    /// </summary>
    private float offset;
    private Songoku songoku;
    private Tweener tween;
    /// <summary>
    /// Toggled each time the path tween flips the facing. OnNotDetectedPlayer uses it to restore
    /// the current leg's facing before resuming.
    /// </summary>
    private bool IsChangeDirection;
    /// <summary>
    /// Keeps WalkForever from starting a second WalkForeverAI.
    /// </summary>
    private bool isWalkForever;

    void Start()
    {
        tracker = GetComponent<TargetTracker>();
        offset = tracker.perimeterPositionOffset.x;

        // One cached wait shared by both probe coroutines, so probing runs about every 0.1 s.
        wait = new WaitForSeconds(0.1f);

        maxHP = HP;

        // Walk types set a direction and start the ground probes. Fly types disable the
        // controller, and Fly_ByPath also builds its looping path tween here.
        switch(aiType)
        {
            case EnemyAIType.Walk_Only:
                this.Walking();
                break;
            case EnemyAIType.Walk_Fire:
                this.Walking();
                break;
            case EnemyAIType.Walk_FastAttack:
                this.Walking();
                break;
            case EnemyAIType.Fly_FollowTarget:
                this.Flying();
                break;
            case EnemyAIType.Fly_FollowTargetAndFire:
                this.Flying();
                break;
            case EnemyAIType.Fly_SlientTwoDirection:
                this.Flying();
                break;
            case EnemyAIType.Fly_SlientOneDirection:
                this.Flying();
                break;
            case EnemyAIType.Fly_ByPath:
                this.Flying();
                this.FlyByPath();
                break;
            case EnemyAIType.Walk_ByPath:

                break;
            
        }

        if(beginDirection == BeginDirection.Left)
        {
            this.FlipFaceAsisX(false);
            this.revert = 1;
            // Mirrors the tracker offset to the facing side: an offset of 2 with a right start
            // becomes -2.
            tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
        }
        else if(beginDirection == BeginDirection.Right)
        {
            this.FlipFaceAsisX(true);
            this.revert = -1;
            tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
        }
    }

    /// <summary>
    /// Ignored while still tinted from an earlier hit or while dead, so hits within 0.334 s of each
    /// other count once. Example: HP 10 and player attack 4 give 6 and a bar at 0.6, then 2, then
    /// -2, which calls Death.
    /// </summary>
    public void Hurt()
    {
        if(!isHurt && !isDie)
        {
            
            isHurt          = true;

            this.SetColor(Color.red);


            Rooster.SingletonGame<SmoothFollow>.Instance.ShakeCamera(0.15f);
            DOTween.Sequence().AppendInterval(0.334f).AppendCallback(delegate {
                this.SetColor(Color.white);
                isHurt = false;
            });

            if (aiType != EnemyAIType.Fly_ByPath)
            {

                DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate {
                });
            }

            this.HP -= ControllerManager.GetSongoku().attack;
            if (HP <= 0f)
            {
                enemyHPBar.Hide();
                this.Death();
            }
            else
            {
                enemyHPBar.Show(HP, maxHP);
            }
        }
    }

    

    public void Death()
    {
        // isDie is set first, so repeated calls, hits and Update's firing stop at once. Rewards
        // and Destroy run 0.5 s later, after the non-looping death animation has started on track
        // 1.
        if(!isDie)
        {
            SoundManager.Instance.PlaySound("enemy_die");
            isDie = true;

            this.StopFire();

            this.SetAnimationState(1, deathAnimation, false);

            enemyController2D.StopWalk();

            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate {
                this.AddReward();
                Destroy(gameObject);
            });
        }
    }

    public void Fire()
    {
        if (shootType == EnemyShootType.ShootNone)
            return;

        isFire = true;
    }

    /// <summary>
    /// Also hides fightTip, so fightTip must be assigned even for the bullet shoot types.
    /// </summary>
    public void StopFire()
    {
        isFire = false;
        fightTip.SetActive(false);
    }

    /// <summary>
    /// The gun tip is mirrored to the current facing first. ShootFollow spawns with a rotation
    /// derived from the vector from player to enemy, and the other bullet types spawn unrotated.
    /// Every bullet gets the shoot type, facing, speed and this transform.
    /// </summary>
    public void Shoot()
    {
        if (shootType == EnemyShootType.ShootStraight || shootType == EnemyShootType.ShootCannon || shootType == EnemyShootType.ShootFollow)
        {
            this.FlipGunTip(FlipFace);
            if (shootType == EnemyShootType.ShootFollow)
            {
                Quaternion rotation = Quaternion.LookRotation(transform.position - ControllerManager.GetSongoku().transform.position);
                rotation.x = 0f;
                rotation.y = 0f;
                gunTip.rotation = rotation;
                BulletEnemy clone = PoolUtils.Spawn<BulletEnemy>(bullet, gunTip.position, gunTip.rotation);
                clone.Action(shootType, FlipFace, bulletSpeed, enemyTrans);
            }
            else
            {
                BulletEnemy clone = PoolUtils.Spawn<BulletEnemy>(bullet, gunTip.position, Quaternion.identity);
                clone.Action(shootType, FlipFace, bulletSpeed, enemyTrans);
            }
        }
        // Melee swing: fightTip shows on the facing side and hides 0.1 s before Update can fire
        // again.
        if (shootType == EnemyShootType.Fighting)
        {
            fightTip.SetActive(true);
            this.FlipFightingTip(FlipFace);
            DOTween.Sequence().AppendInterval(fireRateDelay - 0.1f).AppendCallback(delegate {
                fightTip.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Dispatch by tag. Both hit tags spawn dust half the collider height above the position and
    /// call Hurt; a player bullet also plays a sound and is removed through BulletKame. AreaDeath
    /// destroys the enemy without rewards.
    /// </summary>
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("GameController"))
        {
            if (aiType == EnemyAIType.Walk_Forever)
                this.WalkForever();
        }
        else if (col.CompareTag("BoxFighting"))
        {
            PoolUtils.Spawn("[Effect]Dust2", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y/2f), Quaternion.identity);
            this.Hurt();
        }
        else if (col.CompareTag("BulletPlayer"))
        {
            Rooster.PoolUtils.Spawn("[Effect]Dust1", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
            Rooster.SoundManager.Instance.PlaySound("explosion_single");
            this.Hurt();
            col.GetComponent<BulletKame>().DestroyBullet();
        }else if(col.CompareTag("AreaDeath"))
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Nothing in this class sets a direction flag for fly types, so their direction stays 0. They
    /// get the idle name here, and Update leaves their facing to the coroutines and path callbacks.
    /// </summary>
    void Update()
    {
        if (enemyController2D.direction != 0f)
        {
            SetAnimationName(walkAnimation);
        }
        else
        {
            SetAnimationName(idleAnimation);
        }

        // Facing follows movement only when direction is 1 or -1; at 0 the last facing stays.
        if (enemyController2D.direction == 1f)
        {
            this.FlipFaceAsisX(true);
        }
        else if (enemyController2D.direction == -1f)
        {
            this.FlipFaceAsisX(false);
        }

        // nextFire starts at 0, so the first shot comes on the first frame after Fire. With
        // fireRateDelay 0.2, a shot at t = 5.0 blocks further shots until 5.2.
        if (isFire && Time.time >= nextFire && !isDie)
        {
            nextFire = Time.time + fireRateDelay;
            this.SetAnimationState(1, fireAnimation, false);
            this.Shoot();
        }
    }

    /// <summary>
    /// Stores the player for DirectionAI and FlyFollowAI before starting them. The coroutines are
    /// started by name so that the matching StopCoroutine calls in OnNotDetectedPlayer can end
    /// them.
    /// </summary>
    public void OnDetectedPlayer(Songoku songoku)
    {
        this.songoku = songoku;

        switch (aiType)
        {
            case EnemyAIType.Walk_Fire:
                enemyController2D.StopWalk();
                this.Fire();
                break;
            case EnemyAIType.Slient_FireOneDirection:
                this.Fire();
                break;
            case EnemyAIType.Slient_FireTwoDirection:
                this.StartCoroutine("DirectionAI");
                this.Fire();
                break;
            case EnemyAIType.Walk_FastAttack:
                this.Fire();
                enemyController2D.MoveFast(speedAttack);
                break;
            case EnemyAIType.Fly_FollowTarget:
                this.StartCoroutine("DirectionAI");
                this.StartCoroutine("FlyFollowAI");
                break;
            case EnemyAIType.Fly_FollowTargetAndFire:
                this.StartCoroutine("DirectionAI");
                this.StartCoroutine("FlyFollowAI");
                this.Fire();
                break;
            case EnemyAIType.Fly_ByPath:
                this.StartCoroutine("DirectionAI");
                // Relies on the tween that FlyByPath built in Start. It pauses the path and turns
                // toward the player before firing.
                if (tween.IsPlaying())
                    tween.Pause();
                if (songoku.transform.position.x > enemyTrans.position.x)
                {
                    this.FlipFaceAsisX(true);
                }
                else
                {
                    this.FlipFaceAsisX(false);
                }
                this.Fire();
                break;
            case EnemyAIType.Fly_SlientOneDirection:
                this.Fire();
                break;
            case EnemyAIType.Fly_SlientTwoDirection:
                this.StartCoroutine("DirectionAI");
                this.Fire();
                break;

        }

    }

    public void OnNotDetectedPlayer(Songoku songoku)
    {
        switch (aiType)
        {
            case EnemyAIType.Walk_Fire:
                enemyController2D.Walk();
                this.StopFire();
                break;
            case EnemyAIType.Slient_FireOneDirection:
                this.StopFire();
                break;
            case EnemyAIType.Slient_FireTwoDirection:
                this.StopCoroutine("DirectionAI");
                this.StopFire();
                break;
            case EnemyAIType.Walk_FastAttack:
                enemyController2D.ResetMoveFast();
                this.StopFire();
                break;
            case EnemyAIType.Fly_FollowTarget:
                this.StopCoroutine("DirectionAI");
                this.StopCoroutine("FlyFollowAI");
                break;
            case EnemyAIType.Fly_FollowTargetAndFire:
                this.StopCoroutine("DirectionAI");
                this.StopCoroutine("FlyFollowAI");
                this.StopFire();
                break;
            case EnemyAIType.Fly_ByPath:
                this.StopCoroutine("DirectionAI");
                // The four branches leave FlipFace equal to IsChangeDirection, which is the facing
                // the current path leg had, and then resume the tween.
                if (!tween.IsPlaying())
                {
                    if (FlipFace && !IsChangeDirection)
                    {
                        this.FlipFaceAsisX(false);
                        tween.Play();
                    }
                    else if(FlipFace && IsChangeDirection)
                    {
                        tween.Play();
                    }else if (!FlipFace && !IsChangeDirection)
                    {
                        tween.Play();
                    }
                    else if (!FlipFace && IsChangeDirection)
                    {
                        this.FlipFaceAsisX(true);
                        tween.Play();
                    }
                }
                this.StopFire();
                break;
            case EnemyAIType.Fly_SlientOneDirection:
                this.StopFire();
                break;
            case EnemyAIType.Fly_SlientTwoDirection:
                this.StopCoroutine("DirectionAI");
                this.StopFire();
                break;
        }
    }


    public void Walking()
    { 
        this.CheckDirection();
        StartCoroutine(WalkingAI());
    }

    /// <summary>
    /// Only the controller is disabled; the motor stays enabled but no longer receives movement
    /// from it.
    /// </summary>
    public void Flying()
    {
        this.DeacticePlayerPlatform();
    }

    public void FlyByPath()
    {
        this.SetAnimationState(1, walkAnimation, true);
        // DOPath's second argument is the time in seconds for one pass, so a larger speedPath
        // flies slower. Points are relative to the current position, and the path loops back and
        // forth forever. Each turn at an end flips the facing and toggles IsChangeDirection, and
        // OnStart flips once more when the second point lies to the right. Points needs at least
        // two entries.
        tween = enemyTrans.DOPath(path.Points, speedPath, PathType.CatmullRom, PathMode.TopDown2D, 10)
                .SetRelative()
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Yoyo)
                .OnStart(
                delegate
                {
                    if(path.Points[1].x > 0f)
                    { 
                        this.FlipFaceAsisX(!FlipFace);
                        IsChangeDirection = !IsChangeDirection;
                    }
                }
            )
                .OnStepComplete(delegate
                {
                    this.FlipFaceAsisX(!FlipFace);
                    IsChangeDirection = !IsChangeDirection;
                });
    }

    public void WalkByPath()
    {
        // Same relative back-and-forth path and flip callbacks as FlyByPath, without setting an
        // animation or keeping the tween.
        enemyTrans.DOPath(path.Points, speedPath, PathType.CatmullRom, PathMode.TopDown2D, 10)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.Linear)
                .SetRelative()
                .OnStart(delegate
                {
                    if (path.Points[1].x > 0f)
                    {
                        this.FlipFaceAsisX(!FlipFace);
                        IsChangeDirection = !IsChangeDirection;
                    }
                })
                .OnStepComplete(delegate
                {
                    this.FlipFaceAsisX(!FlipFace);
                    IsChangeDirection = !IsChangeDirection;
                });
    }

    public void WalkForever()
    {
        if (isWalkForever)
            return;

        isWalkForever = true;
        this.CheckDirection();
        StartCoroutine(WalkForeverAI());
    }

    /// <summary>
    /// Every 0.1 s, casts a vertical line at the front edge from y + 0.4 to y - 0.5 to look for
    /// floor, and a horizontal line from the centre one width forward at y + 0.4 to look for a
    /// wall. Example: x 3, y 2, width 1 and revert 1 cast (2.5, 2.4)-(2.5, 1.5) and (3, 2.4)-(2,
    /// 2.4).
    /// </summary>
    IEnumerator WalkingAI()
    {
        while(true)
        {
            yield return wait;

            bool isCollideUnderGround = Physics2D.Linecast(new Vector2(enemyTrans.position.x - (collider2D.size.x) * 0.5f * revert, enemyTrans.position.y + 0.4f),
                                    new Vector2(enemyTrans.position.x - (collider2D.size.x) * 0.5f * revert, enemyTrans.position.y - 0.5f), groundLayerMask);

            bool isCollideOnGround = Physics2D.Linecast(new Vector2(enemyTrans.position.x, enemyTrans.position.y + 0.4f),
                                    new Vector2(enemyTrans.position.x - (collider2D.size.x) * revert, enemyTrans.position.y + 0.4f), groundLayerMask);


            if(isDebug)
            {
                Debug.DrawLine(new Vector2(enemyTrans.position.x - (collider2D.size.x) * 0.5f * revert, enemyTrans.position.y + 0.4f),
                                        new Vector2(enemyTrans.position.x - (collider2D.size.x) * 0.5f * revert, enemyTrans.position.y - 0.5f), Color.blue);

                Debug.DrawLine(new Vector2(enemyTrans.position.x, enemyTrans.position.y + 0.4f),
                                        new Vector2(enemyTrans.position.x - (collider2D.size.x) * revert, enemyTrans.position.y + 0.4f), Color.cyan);
            }
            

            // Turns at a ledge every time, but at a wall only when not hurt. Once the controller's
            // direction flips, the facing follows through Update.
            if (!isCollideUnderGround || (isCollideOnGround && !isHurt))
            {
                this.revert *= -1;

                enemyController2D.RevertWalk();

                this.ChangeOffset();
            }
        }
    }

    IEnumerator WalkForeverAI()
    {
        while (true)
        {
            yield return wait;

            // Only a wall probe at y + 0.2; this mode has no ledge check.
            bool isCollideOnGround = Physics2D.Linecast(new Vector2(enemyTrans.position.x, enemyTrans.position.y + 0.2f),
                                    new Vector2(enemyTrans.position.x - (collider2D.size.x) * revert, enemyTrans.position.y + 0.2f), groundLayerMask);
            
            
            if (isCollideOnGround)
            {
                this.revert *= -1;
                this.ChangeOffset();
                enemyController2D.RevertWalk();
            }
        }
    }

    IEnumerator DirectionAI()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();

            // Flipped means facing right, matching Update; songoku must already have been set by
            // OnDetectedPlayer.
            if(songoku.transform.position.x > enemyTrans.position.x)
            {
                this.FlipFaceAsisX(true);
            }else
            {
                this.FlipFaceAsisX(false);
            }
        }
    }

    IEnumerator FlyFollowAI()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();

            // Moves a fixed fraction of the remaining gap each step, so the enemy slows near the
            // player. Example: speedFollow 2 and a 0.02 s delta cover 4 percent of the gap per
            // step.
            enemyTrans.position = Vector3.Lerp(enemyTrans.position, songoku.transform.position, speedFollow * Time.deltaTime);
        }
    }

    /// <summary>
    /// Sets only the controller flag; the facing comes from Start and Update.
    /// </summary>
    void CheckDirection()
    {
        if(beginDirection == BeginDirection.Left)
        {
            enemyController2D.MoveLeft();
        }else
        {
            enemyController2D.MoveRight();
        }
    }

    void ChangeOffset()
    {
        // revert is read when the 0.02 s callback runs, so two quick turns leave the offset
        // matching the latest sign.
        DOTween.Sequence().AppendInterval(0.02f).AppendCallback(delegate 
        {
            tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
        });
    }

    /// <summary>
    /// Lật mặt
    /// </summary>
    /// <param name="flip"> Flip dạng true false</param>
    public override void FlipFaceAsisX(bool flip)
    {
        base.FlipFaceAsisX(flip);
    }

    /// <summary>
    /// Keeps the tip's local x positive when flipped and negative otherwise, and writes only when
    /// the sign is wrong. Example: x -0.5 with flip true becomes 0.5.
    /// </summary>
    public void FlipFightingTip(bool flip)
    {
        if (flip)
        {
            if (fightTip.transform.localPosition.x < 0f)
            {
                posFightingTip.x = -fightTip.transform.localPosition.x;
                posFightingTip.y = fightTip.transform.localPosition.y;

                fightTip.transform.localPosition = posFightingTip;
            }
        }
        else
        {
            if (fightTip.transform.localPosition.x > 0f)
            {
                posFightingTip.x = -fightTip.transform.localPosition.x;
                posFightingTip.y = fightTip.transform.localPosition.y;

                fightTip.transform.localPosition = posFightingTip;
            }
        }
    }

    private Vector3 posFightTip;
    private Vector3 posGunTip;
    /// <summary>
    /// Same mirroring for gunTip, with z likewise reset to 0.
    /// </summary>
    public void FlipGunTip(bool flip)
    {
        if (flip)
        {
            if (gunTip.localPosition.x < 0f)
            {
                posGunTip.x = -gunTip.localPosition.x;
                posGunTip.y = gunTip.localPosition.y;

                gunTip.localPosition = posGunTip;
            }
        }
        else
        {
            if (gunTip.localPosition.x > 0f)
            {
                posGunTip.x = -gunTip.localPosition.x;
                posGunTip.y = gunTip.localPosition.y;

                gunTip.localPosition = posGunTip;
            }
        }
    }
}
