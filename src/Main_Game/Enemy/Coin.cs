/// <summary>
/// A RewardItem with no members of its own, told apart by type alone.
/// </summary>
public class Coin : RewardItem
{
}
