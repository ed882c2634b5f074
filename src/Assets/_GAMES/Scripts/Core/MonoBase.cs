using UnityEngine;

// Base of the scripts that take triggers
public class MonoBase : MonoBehaviour
{
	public virtual void OnTriggerEnter2D(Collider2D col)
	{
	}

	public virtual void OnTriggerExit2D(Collider2D col)
	{
	}
}
