/*
 * Every timeAttack seconds, plays the attack animation with its collider on, then after half that
 * time turns the collider off and goes idle; e.g. with timeAttack 2 the collider is on for 1 s of
 * every 2 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TrapTreeMonster : TrapBase {
	
	[Header("Thời gian tấn công")]
	public float timeAttack;

	public string prefixAnim;
	
	tk2dSpriteAnimator anim;
	bool isPlay;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<tk2dSpriteAnimator>();
		

		StartCoroutine("TrapAttack");

				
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
			collider2D.enabled = true;
			anim.Play(prefixAnim + "_Attack");
			
			DOTween.Sequence()
				.AppendInterval(timeAttack/2)
				.AppendCallback(() => {
					Idle();
				});
			
			isPlay = true;
		}
	}
	
	void Idle()
	{
		collider2D.enabled = false;
		isPlay = false;
		anim.Play(prefixAnim + "_Idle");
	}
	#endregion
}
