/// <summary>
/// Shared game constants: effect prefab names, music keys, coin reward values and confirmation
/// prompt texts. RATIO_COIN_BONUS 0.3 gives one bonus coin per RoundToInt(1 / 0.3) = 3 seconds of
/// time left in PopupVictory.
/// </summary>
public class Constants
{
    public static string[] ExplosionArrs = { "[Effect]Attack", "[Effect]Dust1", "[Effect]Dust2", "[Effect]Fire" };
    public const string MENU_MUSIC = "menu_music";
    public const string MAIN_MUSIC = "play_music";

    public const string PACKAGE_NAME = "com.lorlelin.goku";

    public const int VERSION = 1;

    public const float RATIO_COIN_BONUS = 0.3f;

    public const int COIN_INVITE_FRIENDS = 100;
    public const int COIN_PUSH_NOTIFICATION = 100;

    public const string SHOP_BUY_ITEM = "Are you sure to buy?";
    public const string SHOP_MAX_ITEM = "Max level reached";

    public const string MENU_EXIT_GAME = "Are you sure to exit game?";
    public const string POPUP_SETTING = "Are you sure to restart level?";
}
