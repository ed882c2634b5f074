/// <summary>
/// Adds no members to RewardItem; its class alone marks this kind of reward.
/// </summary>
public class Life : RewardItem
{
}
