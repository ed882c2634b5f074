/*
 * Every timeAttack seconds after timeStart, plays the attack animation, fires bullets 0.2 s later
 * and returns to idle after 0.5 s; isPlay blocks a new attack until then. Multi-direction fires a
 * fan, rotation fires eight ways, and any other type fires one bullet along the gun's rotation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Rooster;

public class TrapTreeGun : TrapBase {
	
	[Header("Thời gian tấn công")]
	public float timeAttack;

	public string prefixAnim;
	public Transform bullet;
	public Transform gunTip;
	
	public AttackType attackType;
	
	[Header("Tốc độ đạn")]
	public float speedBullet;	
	
	public int numberDirectionBullet;
	public float angle;
	
	tk2dSpriteAnimator anim;
	tk2dSpriteAnimator animFire;
	
	bool isPlay;
	
	// Use this for initialization
	void Start() {
		anim = GetComponent<tk2dSpriteAnimator>();
		
		DOTween.Sequence()
			.AppendInterval(timeStart)
			.AppendCallback(() => {
				StartCoroutine("TrapAttack");		
			});		
		
		Idle();
	}
	
	#region TrapAttack
	IEnumerator TrapAttack()
	{
		while(true)
		{
			yield return new WaitForSeconds(timeAttack);
			Attack();				
		}
	}	
	
	void Attack()
	{
		if(!isPlay)
		{
			DOTween.Sequence()
				.AppendInterval(0.2f)
				.AppendCallback(() => {
					if(attackType == AttackType.PhysicBulletMultiDirection) {
						// Fans numberDirectionBullet bullets around the gun's z angle: 3 gives
						// offsets +angle, 0, -angle; 4 gives +2 angle, +angle, 0, -angle, so even
						// counts lean one way.
						for(int i = Mathf.CeilToInt(numberDirectionBullet/2f) - numberDirectionBullet; i < Mathf.CeilToInt(numberDirectionBullet/2f); i++) {
							BulletTreeGun newBullet = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, Quaternion.Euler(new Vector3(0, 0, itemTrans.localEulerAngles.z - i * angle)));
							newBullet.Move(gameObject, speedBullet, attackType);
						}			
					}
					else if(attackType == AttackType.PhysicBulletRotation)
					{
						for(int i = 0; i < 8; i++) {
							// Eight bullets 45 degrees apart cover a full circle.
							BulletTreeGun newBullet = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, Quaternion.Euler(new Vector3(0, 0, i * 45f)));
							newBullet.Move(gameObject, speedBullet, attackType);
						}
					}
					else {
						BulletTreeGun newBullet = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, itemTrans.rotation);
						newBullet.Move(gameObject, speedBullet, attackType);
					}
				});
			
			
			anim.Play(prefixAnim + "_Attack");
			
			DOTween.Sequence()
				.AppendInterval(0.5f)
				.AppendCallback(() => {
					Idle();
				});
			
			// Idle clears this after 0.5 s; attack ticks arriving sooner are skipped.
			isPlay = true;
		}
	}
	
	void Idle()
	{
		isPlay = false;
		anim.Play(prefixAnim + "_Idle");
	}
	#endregion
}
