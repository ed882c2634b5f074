/*
 * Sets the blade spin at once; after timeStart, if speed is positive, moves the saw back and forth
 * forever along the path, relative to its position, with speed as one leg's duration.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using DG.Tweening;

public class TrapSaw : TrapBase
{
	[Header("Thời gian di chuyển của bẫy")]
	public float speed;
	public HOPath path;
	public Rotate rotate;
	
	[Header("Tốc độ quay của lưỡi cưa")]
	public float rotateSpeed = 3;

	[Space(8f)]
	public Ease easyType = Ease.Linear;

	// Use this for initialization
	void Start () 
	{
		DOTween.Sequence()
			.AppendInterval(timeStart)
			.AppendCallback(() => {
				if (speed > 0) {
					itemTrans.DOPath(path.Points, speed, PathType.Linear, PathMode.TopDown2D).SetEase(easyType).SetRelative(true).SetLoops(-1, LoopType.Yoyo);
				}
			});
		
		rotate.UpdateSpeed(rotateSpeed);
	}
}
