/*
 * Moves a spider on a rope up and down. The Move type starts after timeStart; the DetectMove type
 * waits, after timeStart, until something on layerMask crosses the begin-end line, then starts the
 * same motion once.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using DG.Tweening;

public class TrapSpider : TrapBase {
    public SpiderType type = SpiderType.Move;

	[Header("Tốc độ của nhện và khoảng cách nhện di chuyển")]
	public float speed;
	public float scaleRope;
	public float timeDelay;
	
	[Header("Điểm phát hiện của nhện")]
	public Transform begin;
	public Transform end;
	public LayerMask layerMask;
	
	public Transform rope;
	public Transform spider;
	
	Tweener ropeTween;
	Tweener spiderTween;
	
	[Header("Other")]
	public Ease easyType = Ease.Linear;

	// Use this for initialization
	void Start () 
	{
		if(type == SpiderType.Move)
		{
			DOTween.Sequence()
				.AppendInterval(timeStart)
				.AppendCallback(() => {
					Move();
				});
		}
		else if(type == SpiderType.DetectMove)
		{
			DOTween.Sequence()
				.AppendInterval(timeStart)
				.AppendCallback(() => {
					StartCoroutine("CastStart");		
				});			
		}
	}
	
	void Move()
	{		
		DOTween.Sequence()
			.Append(rope.DOScaleY(scaleRope, speed).SetDelay(timeDelay/2)).SetEase(easyType)
			.SetLoops(-1, LoopType.Yoyo);
			
		DOTween.Sequence()
			.Append(spider.DOLocalMoveY(scaleRope * spider.localPosition.y, speed, false).SetDelay(timeDelay/2)).SetEase(easyType)
			.SetLoops(-1, LoopType.Yoyo);		
	}
	
	#region CastStart
	IEnumerator CastStart()
	{		
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			RaycastHit2D hit = Physics2D.Linecast(begin.position, end.position, layerMask);
			Debug.DrawLine(begin.position, end.position, Color.red);
			
			if(hit)
				Action();
		}		
	}
	
	void Action()
	{
		Move();
		
		// Stopping the scan keeps Move from being started again on later hits.
		StopCoroutine("CastStart");
	}
	#endregion
}
