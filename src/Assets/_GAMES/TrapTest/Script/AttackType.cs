/// <summary>
/// Kinds of shot passed to BulletTreeGun.Move along with the shot's speed.
/// </summary>
public enum AttackType
{
	PhysicBullet,
	PhysicBulletMultiDirection,
	PhysicBulletRotation
}
