/*
 * Base trap whose Awake caches its transform, 2D collider and 2D body once for subclasses;
 * timeStart is the delay before it starts.
 */
using UnityEngine;

// Base of the traps
public class TrapBase : MonoBehaviour
{
	[Header("Thời gian trước khi bẫy bắt đầu")]
	public float timeStart;

	protected Transform itemTrans;
	protected Collider2D collider2D;
	protected Rigidbody2D rigid2D;

	void Awake()
	{
		itemTrans = transform;
		collider2D = GetComponent<Collider2D>();
		rigid2D = GetComponent<Rigidbody2D>();
	}
}
