/*
 * A saw that, when drop is set, checks a line between two points every 0.05 s and falls once
 * something on layerMask crosses it.
 */
using UnityEngine;
using System.Collections;

public class TrapSawDrop : TrapBase 
{
	public bool drop;
	public bool usePhysic;
	
	public Transform pointBegin;
	public Transform pointEnd;
	public Transform pointLife;
	
	public LayerMask layerMask;
	
	// Use this for initialization
	void Start () 
	{
		if(drop)
			StartCoroutine("CastStart");		
	}
	
	#region CastStart
	IEnumerator CastStart()
	{		
		while(true)
		{
			yield return new WaitForSeconds(0.05f);
			RaycastHit2D hit = Physics2D.Linecast(pointBegin.position, pointEnd.position, layerMask);
			Debug.DrawLine(pointBegin.position, pointEnd.position, Color.red);
			
			if(hit)
				Action();
		}		
	}
	
	void Action()
	{
		// Making the collider solid and turning on gravity lets the saw fall; polling stops so
		// this runs only once.
		collider2D.isTrigger = false;
		rigid2D.gravityScale = 1;
		
		StopCoroutine("CastStart");
		if(usePhysic)
			rigid2D.AddTorque(25);
		
	}
	#endregion	
}
