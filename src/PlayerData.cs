/*
 * Keeps the player's progress in PlayerPrefs: each setter writes its key and saves at once, and
 * each getter returns a default when the key is missing. Level is not stored but derived from Exp,
 * where level n takes n*100 exp to pass. Because of that, CurrentLevel, CurrentLevelProgress and
 * CurrentLevelExp each recompute it by walking the levels. Weapon stats come from a fixed table
 * built in the static constructor, while ownership and ammo use per-weapon keys built from the
 * enum name.
 */
using UnityEngine;
using System.Linq;

public static class PlayerData
{
    private const int BaseLevelExp = 100;
    private static WeaponData[] _weaponData;

    public static float RemainHealth
    {
        get
        {
            // With nothing saved, health reads as 100 and armor as 0.
            return PlayerPrefs.GetFloat("RemainHealth", 100.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("RemainHealth", value);
            PlayerPrefs.Save();
        }
    }
    public static float RemainArmor
    {
        get
        {
            return PlayerPrefs.GetFloat("RemainArmor", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("RemainArmor", value);
            PlayerPrefs.Save();
        }
    }
    public static int CaseCount
    {
        get
        {
            return PlayerPrefs.GetInt("CaseCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CaseCount", value);
            PlayerPrefs.Save();
        }
    }
    public static int KeysCount
    {
        get
        {
            return PlayerPrefs.GetInt("KeysCount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("KeysCount", value);
            PlayerPrefs.Save();
        }
    }

    public static bool GotWeapon(WeaponType weaponType)
    {
        // None counts as owned, so it never needs buying.
        if (weaponType == WeaponType.None)
        {
            return true;
        }
        return PlayerPrefs.GetInt("Bought" + weaponType, 0) == 1;
    }

    public static void SetWeapon(WeaponType weaponType)
    {
        // Granting a weapon also fills its ammo to the MaxAmmo from the table before marking it
        // owned with 1.
        SetAmmo(weaponType, GetWeaponData(weaponType).MaxAmmo);
        PlayerPrefs.SetInt("Bought" + weaponType, 1);
        PlayerPrefs.Save();
    }

    static PlayerData()
    {
        _weaponData = new[]
        {
            new WeaponData(WeaponType.Knife, 35, 1, 2, 0, LocalizationManager.TextItems.Knife), 
            new WeaponData(WeaponType.Deagle, 25, 1, 500, 50, LocalizationManager.TextItems.Deagle), 
            new WeaponData(WeaponType.Mp5, 20, 3, 500, 150, LocalizationManager.TextItems.Mp5), 
            new WeaponData(WeaponType.M16, 35, 5, 500, 150, LocalizationManager.TextItems.M16), 
            new WeaponData(WeaponType.Aug, 40, 5, 500, 150, LocalizationManager.TextItems.Aug)
        };
    }

    public static WeaponData GetWeaponData(WeaponType weaponType)
    {
        // First throws when the type has no row, as for any type outside the five listed.
        return _weaponData.First(w => w.Type == weaponType);
    }

    public static int GetAmmo(WeaponType weaponType)
    {
        return PlayerPrefs.GetInt("Ammo " + weaponType, 0);
    }

    public static void SetAmmo(WeaponType weaponType, int amount)
    {
        PlayerPrefs.SetInt("Ammo " + weaponType, amount);
        PlayerPrefs.Save();
    }

    public static int Score
    {
        get
        {
            return PlayerPrefs.GetInt("Score", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Score", value);
            PlayerPrefs.Save();
        }
    }

    public static int Kills
    {
        get
        {
            return PlayerPrefs.GetInt("Kills", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Kills", value);
            PlayerPrefs.Save();
        }
    }

    public static int Round
    {
        get
        {
            // Round starts at 1 when nothing is saved.
            return PlayerPrefs.GetInt("Round", 1);
        }
        set
        {
            PlayerPrefs.SetInt("Round", value);
            PlayerPrefs.Save();
        }
    }

    public static bool IsLogin
    {
        get
        {
            // Only a stored 1 reads as true; any other stored int reads as false.
            return PlayerPrefs.GetInt("IsLogin", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("IsLogin", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static bool ShowStats
    {
        get
        {
            return PlayerPrefs.GetInt("ShowStats", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("ShowStats", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static string PlayerName
    {
        get
        {
            // With no saved name, the localized YourName text is returned.
            return PlayerPrefs.GetString("PlayerName", LocalizationManager.GetText(LocalizationManager.TextItems.YourName));
        }
        set
        {
            PlayerPrefs.SetString("PlayerName", value);
            PlayerPrefs.Save();
        }
    }

    #region Level
    public static int CurrentLevel
    {
        get
        {
            // Subtracts each level's cost in turn until it no longer fits. Example: Exp 350 gives
            // 350-100=250 (level 2), then 250-200=50 (level 3), then 50-300<0, so the result is
            // level 3. The thresholds are 100, 300 and 600 exp.
            int score = Exp;
            int lv = 1;
            while (true)
            {
                score -= lv * BaseLevelExp;
                if (score < 0)
                {
                    break;
                }
                lv++;
            }
            return lv;
        }
    }

    public static float CurrentLevelProgress
    {
        get
        {
            // The same walk leaves the exp gained inside the current level, which is then divided
            // by that level's size. Exp 350 gives 50/300 ≈ 0.167, and Exp 0 breaks at once to
            // 0/100 = 0.
            int score = Exp;
            for (int i = 1; i < CurrentLevel + 1; i++)
            {
                if (score == 0)
                {
                    break;
                }
                score -= BaseLevelExp*i;
                if (score < 0)
                {
                    score += BaseLevelExp*i;
                }
            }
            return (float) score/(BaseLevelExp*CurrentLevel);
        }
    }

    public static int CurrentLevelExp
    {
        get
        {
            // Returns the raw remainder from the same walk, e.g. 50 for Exp 350; EndPanel uses it
            // to know how much of the current level is already done.
            int score = Exp;
            for (int i = 1; i < CurrentLevel + 1; i++)
            {
                if (score == 0)
                {
                    break;
                }
                score -= BaseLevelExp*i;
                if (score < 0)
                {
                    score += BaseLevelExp*i;
                }
            }
            return score;
        }
    }

    public static int Exp
    {
        get
        {
            return PlayerPrefs.GetInt("Exp", 0);
        }
        set
        {
            // Values not above the stored one are ignored, so Exp only grows and a negative gain
            // changes nothing.
            if (value <= Exp)
            {
                return;
            }
            PlayerPrefs.SetInt("Exp", value);
            PlayerPrefs.Save();
        }
    }

    public static int GetExpByLvl(int level)
    {
        // The exp span of one level, e.g. 300 for level 3, matching the steps CurrentLevel
        // subtracts.
        return BaseLevelExp*level;
    }
    #endregion

    public static float ControlsSense
    {
        get
        {
            // Sensitivity defaults to 5 when nothing is saved.
            return PlayerPrefs.GetFloat("ControlsSense", 5.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("ControlsSense", value);
            PlayerPrefs.Save();
        }
    }
}
