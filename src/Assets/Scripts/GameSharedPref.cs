/*
 * Saves player progress in PlayerPrefs. It stores the coin total, the life, kame and power stats
 * with their limits, a first-run flag, the best coin count for each level, the current world and
 * level, the highest unlocked world, and the unlocked level in each world. The coin, life, kame
 * and power setters add a delta to the stored value instead of replacing it. SetNextLevel uses the
 * current world and that world's unlocked level to move progress forward, and SetMaxWorld also
 * unlocks level 1 of the new world. Keys that were never written read back as 0.
 */
using UnityEngine;

public class GameSharedPref
{
    public const int MIN_LIFE = 2;
    public const int MIN_KAME = 2;
    public const int MIN_POWER = 40;

    public const int MAX_LIFE = 6;
    public const int MAX_KAME = 6;
    public const int MAX_POWER = 120;

    public const int MAX_LEVEL = 7;
    public const int MAX_WORLD= 3;

    /// <summary>
    /// Adds coin to the saved total and never lets it drop below 0; for example, 50 stored with
    /// coin = -80 saves 0.
    /// </summary>
    public static void SetCoin(int coin)
    {
        int newCoin = PlayerPrefs.GetInt("coin") + coin;
        if(newCoin < 0)
        {
            newCoin = 0;
        }
        PlayerPrefs.SetInt("coin", newCoin);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("coin");
    }

    /// <summary>
    /// Adds life to the stored value. A result of 0 or less becomes MIN_LIFE (2), not 0, and a
    /// result of 6 or more is capped at MAX_LIFE. For example, 1 stored with life = -1 gives 0,
    /// which is saved as 2. SetKame and SetPower follow the same pattern, with power kept between
    /// 40 and 120.
    /// </summary>
    public static void SetLife(int life)
    {
        int newLife = PlayerPrefs.GetInt("life") + life;
        if (newLife <= 0)
        {
            newLife = MIN_LIFE;
        }
        if (newLife >= MAX_LIFE)
        {
            newLife = MAX_LIFE;
        }
        PlayerPrefs.SetInt("life", newLife);
    }

    public static int GetLife()
    {
        return PlayerPrefs.GetInt("life");
    }

    /// <summary>
    /// True only when the stored value is exactly MAX_LIFE.
    /// </summary>
    public static bool IsMaxLife
    {
        get { return GetLife() == MAX_LIFE; }
    }

    public static void SetKame(int kame)
    {
        int newKame = PlayerPrefs.GetInt("kame") + kame;
        if (newKame <= 0)
        {
            newKame = MIN_KAME;
        }
        if (newKame >= MAX_KAME)
        {
            newKame = MAX_KAME;
        }
        PlayerPrefs.SetInt("kame", newKame);
    }

    public static int GetKame()
    {
        return PlayerPrefs.GetInt("kame");
    }

    public static bool IsMaxKame
    {
        get { return GetKame() == MAX_KAME; }
    }

    public static void SetPower(int power)
    {
        int newPower = PlayerPrefs.GetInt("power") + power;
        if (newPower <= 0)
        {
            newPower = MIN_POWER;
        }
        if (newPower >= MAX_POWER)
        {
            newPower = MAX_POWER;
        }
        PlayerPrefs.SetInt("power", newPower);
    }

    public static int GetPower()
    {
        return PlayerPrefs.GetInt("power");
    }

    public static bool IsMaxPower
    {
        get { return GetPower() == MAX_POWER; }
    }

    public static bool IsFirst()
    {
        return PlayerPrefs.GetInt("first") == 1;
    }

    public static void SetFirst()
    {
        PlayerPrefs.SetInt("first", 1);
    }

    /// <summary>
    /// Saves coin only when it beats the stored best. An unset best reads as 0, so the first
    /// positive count is always saved, but a count of 0 never is.
    /// </summary>
    public static void SetMaxCoinLevel(int world, int level, int coin)
    {
        int maxCoin = GetMaxCoinLevel(world, level);
        if (coin > maxCoin)
        {
            PlayerPrefs.SetInt("max_coin_" + world + "_" + level, coin);
        }
    }

    public static int GetMaxCoinLevel(int world, int level)
    {
        return PlayerPrefs.GetInt("max_coin_" + world + "_" + level);
    }

    /// <summary>
    /// Sets the current world as well, so the world and the level are always updated together.
    /// </summary>
    public static void SetCurrentLevel(int world, int level)
    {
        SetCurrentWorld(world);
        PlayerPrefs.SetInt("current_level", level);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("current_level");
    }

    /// <summary>
    /// Records world as the highest unlocked world and sets its unlocked level to 1, overwriting
    /// any level already saved for it.
    /// </summary>
    public static void SetMaxWorld(int world)
    {
        PlayerPrefs.SetInt("world", world);
        SetLevelInWorld(world, 1);
    }

    public static int GetMaxWorld()
    {
        return PlayerPrefs.GetInt("world");
    }

    public static void SetCurrentWorld(int world)
    {
        PlayerPrefs.SetInt("current_world", world);
    }

    public static int GetCurrentWorld()
    {
        return PlayerPrefs.GetInt("current_world");
    }

    public static void SetLevelInWorld(int world, int level)
    {
        PlayerPrefs.SetInt("world_level_" + world, level);
    }

    public static int GetLevelInWorld(int world)
    {
        return PlayerPrefs.GetInt("world_level_" + world);
    }

    /// <summary>
    /// Moves progress forward only when the passed level is at or above the current world's
    /// unlocked level, so replaying an earlier level never lowers it. For example, if world 1 has
    /// level 3 unlocked, passing level 3 unlocks level 4.
    /// </summary>
    public static void SetNextLevel(int level)
    {
        if (level >= GetLevelInWorld(GetCurrentWorld()))
        {
            int newLevel = level + 1;
            // Passing MAX_LEVEL (7) in the highest unlocked world unlocks the next world and its
            // level 1. The current world's unlocked level then stays capped at 7.
            if (newLevel > MAX_LEVEL && GetCurrentWorld() >= GetMaxWorld())
            {
                SetMaxWorld(GetCurrentWorld() + 1);
            }
            SetLevelInWorld(GetCurrentWorld(), newLevel > MAX_LEVEL ? MAX_LEVEL : newLevel);
        }
    }
}
