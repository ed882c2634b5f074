/*
 * After timeStart, loops forever: wait timeDelay, turn to 180 degrees over timeRotation, wait
 * again, turn back; e.g. delay 1 and rotation 0.5 give a 3 s cycle.
 */
using UnityEngine;
using DG.Tweening;

public class TrapSawRotation : TrapBase 
{
	[Header("Thời gian bắt đầu xoay bẫy")]
	public float timeDelay;
	public float timeRotation;

	void Start () 
	{
		DOTween.Sequence()
			.AppendInterval(timeStart)
			.AppendCallback(() => {
				DOTween.Sequence()
					.Append(itemTrans.DORotate(new Vector3(0, 0, 180), timeRotation).SetDelay(timeDelay))
					.Append(itemTrans.DORotate(new Vector3(0, 0, 0), timeRotation).SetDelay(timeDelay))
					.SetLoops(-1, LoopType.Restart);
			});
	}
}
