/// <summary>
/// Five enemy attack modes; ShootNone comes first, so it is the default value.
/// </summary>
public enum EnemyShootType
{
    ShootNone,
    ShootStraight,
    ShootCannon,
    ShootFollow,
    Fighting
}
