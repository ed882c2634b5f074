/// <summary>
/// Twelve enemy behaviours, named by the prefix Walk_, Fly_ or Slient_ and then by variant.
/// </summary>
public enum EnemyAIType
{
    Walk_Only,
    Walk_Fire,
    Walk_FastAttack,
    Walk_ByPath,
    Walk_Forever,
    Fly_FollowTarget,
    Fly_FollowTargetAndFire,
    Fly_SlientOneDirection,
    Fly_SlientTwoDirection,
    Fly_ByPath,
    Slient_FireOneDirection,
    Slient_FireTwoDirection
}
