// Builds the scenes and prefabs the game loads, from the real classes; art is a blank placeholder.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Holoville.HOTween.Path;
using PathologicalGames;
using Rooster;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// These layer numbers are also used as bit masks. 1 &lt;&lt; 8 is 256 for the ground, 1
    /// &lt;&lt; 9 is 512 for the player and 1 &lt;&lt; 10 is 1024 for enemies.
    /// </summary>
    public const int GroundLayer = 8;
    public const int PlayerLayer = 9;
    public const int EnemyLayer = 10;

    // the scene loaded last, and every object its builder made, active or not
    public static string Current;
    /// <summary>
    /// Build clears this for each scene and Level clears it for each level. While filled, it makes
    /// Obj return the existing object for a repeated name.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Built = new Dictionary<string, GameObject>();

    public static void Register()
    {
        // Each later level load calls Build with the scene's name.
        Application.sceneBuilder = Build;
        // A prefab is a plain named object registered under its path, so Resources.Load with that
        // path returns it.
        Prefab("HpBoss");
        Prefab("[CoinDecor]");
        // AddComponent returns the new component, so .gameObject leads back to the object and the
        // Rigidbody2D lands beside the box script.
        Prefab("[CoinsBox]").AddComponent<Coin>().gameObject.AddComponent<Rigidbody2D>();
        Prefab("[BeamBox]").AddComponent<Beam>().gameObject.AddComponent<Rigidbody2D>();
        Prefab("[LifeBox]").AddComponent<Life>().gameObject.AddComponent<Rigidbody2D>();
        // Each effect name in Constants.ExplosionArrs gets its own prefab, with an Explosion and a
        // sprite animator.
        foreach (string effect in Constants.ExplosionArrs)
            Prefab(effect).AddComponent<Explosion>().gameObject.AddComponent<tk2dSpriteAnimator>();
        Prefab("BulletEnemy").AddComponent<BulletEnemy>();
        Prefab("BulletTreeGun").AddComponent<BulletTreeGun>();
        // These clips are registered by name because SoundManager loads each clip through
        // Resources.Load(name) as AudioClip. The loading effect is made directly in LoadingScene
        // instead.
        foreach (string clip in new[] { "button_click", Constants.MENU_MUSIC, Constants.MAIN_MUSIC, "victory", "defeat", "eat_coin", "enemy_die", "explosion_single" })
            Resources.Register(clip, new AudioClip { name = clip });
        // Every level is built here, keyed by world and level: world 2, level 3 is "Level2-3".
        // This comes after the bullet prefabs, because Level loads them.
        for (int world = 1; world <= GameSharedPref.MAX_WORLD; world++)
            for (int level = 1; level <= GameSharedPref.MAX_LEVEL; level++)
                Resources.Register("Level" + world + "-" + level, Level(world, level));
    }

    private static GameObject Prefab(string path)
    {
        GameObject go = new GameObject(path);
        Resources.Register(path, go);
        return go;
    }

    public static void Build(string scene)
    {
        // Current is set first so Show reports the scene. Built is cleared so this scene gets new
        // objects instead of ones left by the last scene or by the level builder.
        Current = scene;
        Built.Clear();
        // An unknown scene name builds nothing, and only Current changes.
        switch (scene)
        {
            case "LoadingScene":
                LoadingManager loading = Add<LoadingManager>("Loading");
                // The loading sound gets its own AudioSource and a clip made here, not one from
                // Resources.
                loading.audio = loading.gameObject.AddComponent<AudioSource>();
                loading.audio.clip = new AudioClip { name = "loading_effect" };
                break;
            case "MenuScene":
                MenuManager menu = Add<MenuManager>("MenuManager");
                menu.buttonSound = Add<UISprite>("ButtonSound");
                menu.buttonMusic = Add<UISprite>("ButtonMusic");
                Add<OpenIABEventManager>("OpenIAB");
                Leaderboards();
                Confirm();
                break;
            case "MapScene":
                Map();
                break;
            case "ShopScene":
                Shop();
                break;
            case "MainGameScene":
                MainGame();
                break;
        }
    }

    // a named object, found again by name when it exists
    private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go;
        // On a repeated name, the first object comes back unchanged, and parent, position and
        // active are ignored. For example, the later Add<BoxCollider2D>("BulletKame") reaches the
        // BulletKame object made earlier.
        if (!Built.TryGetValue(name, out go))
        {
            go = Built[name] = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            // The position is local, so it is relative to the parent when one is given.
            go.transform.localPosition = new Vector3(x, y);
            go.SetActive(active);
        }
        return go;
    }

    private static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
    {
        GameObject go = Obj(name, parent, x, y);
        // Looking for the component first means a repeated Add with the same name and type returns
        // the existing component rather than adding a second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    private static List<GameObject> Objs(string name, int count, GameObject parent, float step, bool active = false)
    {
        // Names and spacing count from 1. Objs("Dot", 3, null, 30) makes Dot1 at x 0, Dot2 at x 30
        // and Dot3 at x 60, inactive unless asked otherwise.
        return Enumerable.Range(1, count).Select(i => Obj(name + i, parent, (i - 1) * step, 0, active)).ToList();
    }

    private static AnimationCurve Curve()
    {
        // This is a straight line from (0, 0) to (1, 1).
        return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    private static void Leaderboards()
    {
        GPSManager gps = Add<GPSManager>("GPSManager");
        // The leaderboard manager starts already active and authenticated, with the two board ids.
        gps.IsActive = gps.IsAuthenticate = true;
        gps.LeaderBoards = new List<string> { "leaderboard_level", "leaderboard_highest_score" };
    }

    private static PopupConfirm Confirm(GameObject parent = null)
    {
        PopupConfirm confirm = Add<PopupConfirm>("PopupConfirm", parent);
        confirm.txtTitle = Add<UILabel>("ConfirmTitle", confirm.gameObject);
        confirm.txtMessage = Add<UILabel>("ConfirmMessage", confirm.gameObject);
        // The panel starts at y -1000, the same point its position tween slides from.
        confirm.panelPopup = Obj("ConfirmPanel", confirm.gameObject, 0, -1000);
        confirm.fade = Obj("ConfirmFade", confirm.gameObject);
        confirm.tweenPosition = Slide<TweenPosition>(confirm.panelPopup);
        confirm.tweenAlpha = Slide<TweenAlpha>(confirm.fade);
        return confirm;
    }

    // a popup's tween: slides in from below, or fades in
    private static T Slide<T>(GameObject go) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        // Every tween gets 0.3 s. Types other than position and alpha get nothing else.
        tween.duration = 0.3f;
        TweenPosition position = tween as TweenPosition;
        if (position != null)
            position.from = new Vector3(0, -1000);
        TweenAlpha alpha = tween as TweenAlpha;
        if (alpha != null)
            alpha.from = alpha.value = 0;
        return tween;
    }

    private static void Map()
    {
        MapManager map = Add<MapManager>("MapManager");
        map.curve = Curve();
        map.scrollView = Add<UIScrollView>("WorldScroll");
        map.worldGroup = Obj("WorldGroup", map.scrollView.gameObject).transform;
        // The worlds sit 600 apart and active: World1 at x 0, World2 at x 600.
        map.levelWorldList = Objs("World", GameSharedPref.MAX_WORLD, map.worldGroup.gameObject, 600, true).Select(w => w.transform).ToList();
        for (int i = 0; i < map.levelWorldList.Count; i++)
            Item(map.levelWorldList[i].gameObject, true, i + 1);
        // The page dots are 30 apart, inactive and without a parent.
        map.dotList = Objs("Dot", GameSharedPref.MAX_WORLD, null, 30);
        map.effectBack = Obj("EffectBack", map.levelWorldList[0].gameObject).transform;
        // The level group starts hidden and 1000 below, until a world is opened.
        map.levelGroup = Obj("LevelGroup", null, 0, -1000, false).transform;
        map.txtRuntime = Add<UILabel>("WorldName", map.levelGroup.gameObject);
        map.scrollViewChild = Add<UIScrollView>("LevelScroll", map.levelGroup.gameObject);
        map.gridChild = Add<UIGrid>("LevelGrid", map.scrollViewChild.gameObject);
        // The level buttons are 200 apart and active, and each gets a MapItem with a level id from
        // 1.
        map.levelItemList = Objs("Level", GameSharedPref.MAX_LEVEL, map.gridChild.gameObject, 200, true);
        for (int i = 0; i < map.levelItemList.Count; i++)
            Item(map.levelItemList[i], false, i + 1);
    }

    private static void Item(GameObject go, bool world, int id)
    {
        MapItem item = go.AddComponent<MapItem>();
        item.isWorld = world;
        item.id = id;
    }

    private static void Shop()
    {
        ShopManager shop = Add<ShopManager>("ShopManager");
        shop.txtCoin = Add<UILabel>("CoinLabel");
        shop.shop = Obj("Shop").transform;
        // The in-app shop sits 1500 to the right of the coin shop.
        shop.shopInApp = Obj("ShopInApp", null, 1500).transform;
        shop.buttonShop = Obj("ButtonShop", null, 0, 0, false);
        shop.animCurve = Curve();
        // All three icons start at the same point (-622, -597).
        shop.IconHeart = Obj("IconHeart", null, -622, -597).transform;
        shop.IconKame = Obj("IconKame", null, -622, -597).transform;
        shop.IconPower = Obj("IconPower", null, -622, -597).transform;
        ShopItem(shop.shop.gameObject, "Life", ShopItemType.Life);
        ShopItem(shop.shop.gameObject, "Kame", ShopItemType.Kame);
        ShopItem(shop.shop.gameObject, "Power", ShopItemType.Power);
        Confirm();
    }

    private static void ShopItem(GameObject parent, string title, ShopItemType type)
    {
        // Each item's height is the type's numeric value times 200, so a type valued 2 sits at y
        // 400. Each item also has six active slots 60 apart.
        ShopItem item = Add<ShopItem>("Shop" + title, parent, 0, 200 * (int)type);
        item.title = title;
        item.type = type;
        item.txtTitle = Add<UILabel>(title + "Title", item.gameObject);
        item.txtCoin = Add<UILabel>(title + "Coin", item.gameObject);
        item.txtMoney = Add<UILabel>(title + "Money", item.gameObject);
        item.maxSprite = Obj(title + "Max", item.gameObject);
        // each icon stands in its slot, the slot's first child
        item.iconList = Objs(title + "Slot", 6, item.gameObject, 60, true)
            .Select((slot, i) => Obj(title + "Icon" + (i + 1), slot)).ToList();
    }

    private static void MainGame()
    {
        GameObject ui = Obj("[UI]");
        Obj("PanelTimer", ui, 0, 4);
        // The player starts at (-6, 0.6).
        Songoku songoku = Add<Songoku>("Songoku", null, -6, 0.6f);
        songoku.tag = Tags.PLAYER;
        // Layer 9 is the player bit (512) in the traps' and enemies' masks.
        songoku.gameObject.layer = PlayerLayer;
        songoku.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        // what touches an enemy: the player's shot, a fighting box, an area of death
        Add<BulletKame>("BulletKame").tag = Tags.BULLET_PLAYER;
        Obj("FightBox").tag = Tags.BOX_FIGHTING;
        Obj("AreaDeath", null, 0, -20).tag = Tags.AREA_DEATH;
        // Add finds these three objects again by name and puts one trigger collider on each,
        // rather than making new objects.
        foreach (string touch in new[] { "BulletKame", "FightBox", "AreaDeath" })
            Add<BoxCollider2D>(touch).isTrigger = true;
        ControllerManager controller = Add<ControllerManager>("ControllerManager");
        controller.joyStick = Obj("JoyStick", ui);
        SmoothFollow camera = Add<SmoothFollow>("Camera");
        camera.target = songoku.transform;
        // The camera follows the player from 1 above and 10 back.
        camera.offset = new Vector3(0, 1, -10);
        PanelHelp help = Add<PanelHelp>("PanelHelp", ui, 0, -10);
        help.txtHelp = Add<tk2dTextMesh>("HelpText", help.gameObject);
        Leaderboards();
        Add<GameManager>("GameManager");

        // the settings popup's root, with the confirm its Replay asks
        GameObject root = Obj("PopupRoot", ui);
        UIMainManager main = Add<UIMainManager>("UIMainManager");
        // Both the settings popup and its confirm hang under this root, so HideRoot hides both at
        // once.
        main.root = root;
        PopupVictory victory = main.popupVictory = Add<PopupVictory>("PopupVictory", ui);
        // The victory popup starts inactive, and ShowPopupVictory activates it before calling
        // Show.
        victory.gameObject.SetActive(false);
        // There are five effects, 1 apart and inactive.
        victory.effectList = Objs("Effect", 5, victory.gameObject, 1);
        victory.txtCoin = Add<UILabel>("VictoryCoin", victory.gameObject);
        victory.txtHighest = Add<UILabel>("VictoryHighest", victory.gameObject);
        victory.txtClock = Add<UILabel>("VictoryClock", victory.gameObject);
        victory.clock = Obj("Clock", victory.gameObject, -100, 0);
        // The victory buttons start 1000 below, like the other popups' panels.
        victory.panelButton = Obj("VictoryButtons", victory.gameObject, 0, -1000).transform;
        victory.parentAnchor = victory.transform;
        victory.coinSpriteAnchor = Obj("CoinAnchor", victory.gameObject, 100, 0).transform;

        PopupDefeat defeat = Add<PopupDefeat>("PopupDefeat", ui);
        defeat.txtCoin = Add<UILabel>("DefeatCoin", defeat.gameObject);
        defeat.panelButton = Obj("DefeatButtons", defeat.gameObject, 0, -1000).transform;

        PopupFinishBoss boss = Add<PopupFinishBoss>("PopupFinishBoss", ui);
        boss.buttonTouch = Obj("ReceiveButton", boss.gameObject, 0, -1000).transform;
        // There are three stars, 50 apart and inactive.
        boss.stars = Objs("Star", 3, boss.gameObject, 50);

        // Unlike the confirm popup, whose tweens sit on child objects, the settings popup carries
        // its slide and fade on its own object, which starts at y -1000.
        PopupSettings settings = Add<PopupSettings>("PopupSettings", root, 0, -1000);
        settings.buttonMusic = Add<UISprite>("SettingsMusic", settings.gameObject);
        settings.buttonSound = Add<UISprite>("SettingsSound", settings.gameObject);
        settings.tweenPosition = Slide<TweenPosition>(settings.gameObject);
        settings.tweenAlpha = Slide<TweenAlpha>(settings.gameObject);
        Confirm(root);
    }

    // one builder for every level: ground, a help sign, the seven traps and two enemies
    private static GameObject Level(int world, int level)
    {
        // Clearing Built lets the shared names, Ground, TrapSaw and the rest, make new objects for
        // this level instead of returning the previous level's.
        Built.Clear();
        GameObject root = Obj("Level" + world + "-" + level);
        LevelManager manager = root.AddComponent<LevelManager>();
        // Each level gets 10 s more than the one before: level 3 gets 60 + 30 = 90.
        manager.time = 60 + 10 * level;
        // The boss appears on level MAX_LEVEL of every world except the last.
        manager.levelBoss = level == GameSharedPref.MAX_LEVEL && world < GameSharedPref.MAX_WORLD;
        // World 1's boss is Tenshinhan, and every later boss world gets Picollo, both 8 along and
        // 1 up.
        if (manager.levelBoss && world == 1)
            Add<BossTenshinhan>("BossTenshinhan", root, 8, 1);
        else if (manager.levelBoss)
            Add<BossPicollo>("BossPicollo", root, 8, 1);

        // The ground is 20 wide and 1 high, centred at y -0.4, so its top is at y 0.1.
        Box("Ground", root, 0, -0.4f, 20, 1);
        Box("Wall", root, 10.5f, 2, 1, 4);
        Add<TableHelp>("HelpSign", root, -5, 0.5f).message = "Jump over the saws!";

        TrapSaw saw = Trap<TrapSaw>("TrapSaw", root, -3, 2);
        saw.speed = 2;
        // The saw moves between two points 2 apart.
        saw.path = Path(saw.gameObject, new Vector3(0, 0), new Vector3(2, 0));
        saw.rotate = Add<Rotate>("SawBlade", saw.gameObject);

        TrapSawDrop drop = Trap<TrapSawDrop>("TrapSawDrop", root, -1, 4);
        drop.drop = drop.usePhysic = true;
        drop.pointBegin = Obj("DropBegin", drop.gameObject, 0, -0.5f).transform;
        drop.pointEnd = Obj("DropEnd", drop.gameObject, 0, -4).transform;
        // Shift binds tighter than |, so the mask is 512 + 1024 = 1536: the player and enemy
        // layers.
        drop.layerMask = 1 << PlayerLayer | 1 << EnemyLayer;
        drop.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        // With gravity scale 0, the body does not fall on its own.
        drop.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;

        TrapSawRotation rotation = Trap<TrapSawRotation>("TrapSawRotation", root, 1, 3);
        rotation.timeDelay = 0.5f;
        rotation.timeRotation = 1;

        TrapSpider spider = Trap<TrapSpider>("TrapSpider", root, 3, 5);
        spider.speed = 1;
        spider.scaleRope = 2;
        spider.rope = Obj("Rope", spider.gameObject).transform;
        spider.spider = Obj("Spider", spider.gameObject, 0, -1).transform;
        // on even levels the spider waits for something to cross its line
        spider.type = level % 2 == 0 ? SpiderType.DetectMove : SpiderType.Move;
        spider.begin = Obj("SpiderBegin", spider.gameObject, -1, -4.2f).transform;
        // The spider's line runs 2 wide, from x -1 to x 1, at y -4.2 below the trap.
        spider.end = Obj("SpiderEnd", spider.gameObject, 1, -4.2f).transform;
        spider.layerMask = 1 << PlayerLayer | 1 << EnemyLayer;

        TrapSpikes spikes = Trap<TrapSpikes>("TrapSpikes", root, 5, 0.3f);
        spikes.IsMove = true;
        spikes.speed = 2;
        // The spikes follow three points: up 1, then right 1.
        spikes.path = Path(spikes.gameObject, new Vector3(0, 0), new Vector3(0, 1), new Vector3(1, 1));

        TrapTreeGun gun = Trap<TrapTreeGun>("TrapTreeGun", root, 7, 1);
        gun.timeAttack = 1.5f;
        gun.prefixAnim = "TreeGun";
        // This loads the prefab that Register added before building the levels.
        gun.bullet = ((GameObject)Resources.Load("BulletTreeGun")).transform;
        gun.gunTip = Obj("GunTip", gun.gameObject, 0, 0.5f).transform;
        // The attack type is the level number modulo 3: levels 1, 2 and 3 give 1, 2 and 0.
        gun.attackType = (AttackType)(level % 3);
        gun.numberDirectionBullet = 3;
        gun.angle = 30;
        gun.speedBullet = 3;
        gun.gameObject.AddComponent<tk2dSpriteAnimator>();

        TrapTreeMonster monster = Trap<TrapTreeMonster>("TrapTreeMonster", root, 9, 1);
        monster.timeAttack = 2;
        monster.prefixAnim = "TreeMonster";
        monster.gameObject.AddComponent<tk2dSpriteAnimator>();
        monster.gameObject.AddComponent<BoxCollider2D>();

        // Defeating the walker rewards 2 coins, 1 beam and 1 life.
        EnemyAI walker = Enemy("EnemyWalker", root, -8, 0.5f);
        walker.aiType = EnemyAIType.Walk_Fire;
        walker.shootType = EnemyShootType.ShootStraight;
        walker.rewardCoin = 2;
        walker.rewardBeam = walker.rewardLife = 1;

        // The flyer starts at (3, 6), follows a three-point path and rewards 1 coin.
        EnemyAI flyer = Enemy("EnemyFlyer", root, 3, 6);
        flyer.aiType = EnemyAIType.Fly_ByPath;
        flyer.shootType = EnemyShootType.ShootFollow;
        flyer.path = Path(flyer.gameObject, new Vector3(0, 0), new Vector3(3, 0), new Vector3(3, 2));
        flyer.rewardCoin = 1;
        return root;
    }

    private static void Box(string name, GameObject parent, float x, float y, float width, float height)
    {
        BoxCollider2D box = Add<BoxCollider2D>(name, parent, x, y);
        box.size = new Vector2(width, height);
        // Layer 8 is the ground bit (256) in each enemy's ground mask.
        box.gameObject.layer = GroundLayer;
    }

    private static T Trap<T>(string name, GameObject parent, float x, float y) where T : TrapBase
    {
        T trap = Add<T>(name, parent, x, y);
        // Every trap is tagged TRAP.
        trap.tag = Tags.TRAP;
        return trap;
    }

    private static HOPath Path(GameObject go, params Vector3[] points)
    {
        HOPath path = go.AddComponent<HOPath>();
        // The points are kept in the order given.
        path.Points = points;
        return path;
    }

    private static EnemyAI Enemy(string name, GameObject parent, float x, float y)
    {
        EnemyAI enemy = Add<EnemyAI>(name, parent, x, y);
        enemy.tag = Tags.ENEMY;
        GameObject go = enemy.gameObject;
        go.layer = EnemyLayer;
        go.AddComponent<SkeletonAnimation>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<EnemyController2D>().gameObject.GetComponent<PlatformerMotor2D>().groundSpeed = 2;
        go.AddComponent<TargetTracker>().perimeterPositionOffset = new Vector3(1, 0, 0);
        EnemyHPBar bar = go.AddComponent<EnemyHPBar>();
        // The HP bar sits 1 above the enemy and starts hidden.
        bar.barMain = Obj(name + "HpBar", go, 0, 1, false);
        bar.barChild = Add<tk2dClippedSprite>(name + "HpFill", bar.barMain);
        enemy.gunTip = Obj(name + "GunTip", go, -0.5f, 0.5f).transform;
        // The melee point starts inactive.
        enemy.fightTip = Obj(name + "FightTip", go, -0.5f, 0.5f, false);
        // Like the tree gun's shot, this loads a prefab that Register added before the levels.
        enemy.bullet = ((GameObject)Resources.Load("BulletEnemy")).transform;
        enemy.HP = 3;
        enemy.attack = 1;
        enemy.bulletSpeed = 5;
        // The ground mask is 256 and the player mask is 512.
        enemy.groundLayerMask = 1 << GroundLayer;
        enemy.playerlayerMask = 1 << PlayerLayer;
        enemy.fireAnimation = "fire";
        enemy.walkAnimation = "walk";
        enemy.idleAnimation = "idle";
        enemy.deathAnimation = "death";
        enemy.hitAnimation = "hit";
        return enemy;
    }
}
