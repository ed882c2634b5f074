using UnityEngine;
using Rooster;

// The tree gun's shot: flies along its own rotation
public class BulletTreeGun : MonoBehaviour
{
	private Vector3 velocity;

	public void Move(GameObject owner, float speed, AttackType attackType)
	{
		velocity = transform.rotation * Vector3.up * speed;
		PoolUtils.Despawn(transform, 3f);
	}

	void Update()
	{
		transform.position += velocity * Time.deltaTime;
	}
}
