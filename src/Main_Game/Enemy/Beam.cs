/// <summary>
/// Adds nothing to RewardItem; only its type sets it apart from Coin and Life.
/// </summary>
public class Beam : RewardItem
{
}
