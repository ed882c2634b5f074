/// <summary>
/// Tag names used in CompareTag checks, such as the one in TableHelp. Each value must exactly match
/// a tag defined in the Unity project, because CompareTag compares the full string.
/// </summary>
public class Tags
{
    public const string PLAYER = "Player";
    public const string ENEMY = "Enemy";
    public const string UNTAGGED = "Untagged";
    public const string BULLET_ENEMY = "BulletEnemy";
    public const string BULLET_PLAYER = "BulletPlayer";
    public const string BULLET_FIGHTING = "BulletFighting";
    public const string TRAP = "Trap";
    public const string ONEWAY = "OneWay";
    public const string GAME_CONTROLLER = "GameController";
    public const string BOX = "Box";
    public const string BOX_FIGHTING = "BoxFighting";
    public const string CHECK_POINT = "CheckPoint";
    public const string CAMERA_POINT = "CameraPoint";
    public const string AREA_DEATH = "AreaDeath";
    public const string PANEL_HELP = "PanelHelp";
}
