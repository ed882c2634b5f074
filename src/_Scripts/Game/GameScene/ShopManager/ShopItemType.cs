/// <summary>
/// The three shop goods; Life, as 0, is the enum's default value.
/// </summary>
public enum ShopItemType
{
    Life,
    Kame,
    Power
}
