/*
 * When IsMove is set, after timeStart the spikes move forever back and forth along a smoothed
 * curve through the path points, relative to their position, with timeDelay played inside the
 * looping sequence.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using DG.Tweening;

public class TrapSpikes : TrapBase 
{	
	[Header("Cấu hình Spikes")]
    public bool IsMove;
	public float speed;
	public float timeDelay;
	public HOPath path;
	public Ease easyType = Ease.Linear;

	// Use this for initialization
	void Start () 
	{		
		if(IsMove)
		{
			DOTween.Sequence()
				.AppendInterval(timeStart)
				.AppendCallback(() => {
					DOTween.Sequence()
						.Append(itemTrans.DOPath(path.Points, speed, PathType.CatmullRom, PathMode.TopDown2D).SetDelay(timeDelay).SetRelative(true).SetEase(easyType))
						.SetLoops(-1, LoopType.Yoyo);			
				});
		}
	}
}
