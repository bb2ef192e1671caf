/*
 * Keeps the player's progress, gear and match state in one lazily built instance, beside fixed
 * tables for skills, gear, props and cage matches. The first GetInstance call runs Load, which
 * reads every value from PlayerPrefs with a default for a new player. After that, each setter
 * writes its key and flushes at once. A match runs through StartMatch, then UpdateMatchGold during
 * play, then EndMatch once at the end. EndMatch pays the reward, adds experience, advances league
 * or tattoo progress, clears the props used and calls OnLevelUp for each level crossed. Enemy
 * stats come from the current tier and match level, and shop bars read gear stats as fractions of
 * each table's largest value.
 */
using UnityEngine;
using taltanor;

/// <summary>
/// The player's saved data and the game's data tables. Every change is written to PlayerPrefs at
/// once; the values are read back when the instance is first made. Gold goes through
/// DoodlePreferences.SaveCoins.
/// </summary>
public class DataManager
{
    /// <summary>
    /// The mode is saved as its int value under "MatchMode", so the order of these members fixes
    /// what saved numbers mean; NORMAL is the league mode.
    /// </summary>
    public enum MatchMode
    {
        NORMAL,
        CAGE
    }

    private static DataManager instance;

    /// <summary>
    /// The first call builds the instance and so runs Load; every later call returns that same
    /// object.
    /// </summary>
    public static DataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new DataManager();
        }
        return instance;
    }

    #region Tables

    /// <summary>
    /// These counts size the saved arrays and bound the Load loops; tier_number also caps how far a
    /// league win can open the next tier.
    /// </summary>
    private const int tier_number = 6;
    private const int league_level_number = 6;
    private const int skill_number = 4;
    private const int dress_number = 12;
    private const int belt_number = 6;
    private const int tattoo_number = 6;

    /// <summary>
    /// Level is exp / 100 with integer division, so 250 exp is level 2. A win adds 50 per tier
    /// (tier 3 gives 150), and a loss adds a flat 10.
    /// </summary>
    private const int exp_per_level = 100;
    private const int win_exp_per_tier = 50;
    private const int lose_exp = 10;

    // cage levels 1..3; level 3 is paid and rewarded in diamonds
    private int[] cageMoneyCost = new int[] { 200, 500, 5 };
    /// <summary>
    /// Indexed by cage level - 1: level 2 costs 500 and pays 800, while level 3 pays 10 and, per
    /// IsRewardInDiamond, pays it in diamonds.
    /// </summary>
    private int[] cageReward = new int[] { 300, 800, 10 };

    // skills, indexed by skill index 0..3
    private int[] skillDamage = new int[] { 10, 15, 20, 25 };
    private int[] ultimateDamage = new int[] { 60, 80, 100, 120 };
    private int[] skillAngerCost = new int[] { 10, 15, 20, 25 };
    private int[] ultimateAngerCost = new int[] { 50, 60, 70, 80 };
    /// <summary>
    /// Unlock levels compare with the 0-based player level, so skill index 0 of the ordinary types
    /// is open from the start, while the ultimate's index 0 waits for level 3.
    /// </summary>
    private int[] skillUnlockLevel = new int[] { 0, 3, 6, 9 };
    private int[] ultimateUnlockLevel = new int[] { 3, 6, 9, 12 };
    /// <summary>
    /// GetSkillPrice picks one of these two tables by the skill's current level; for example, index
    /// 2 at level 1 costs 700 to upgrade.
    /// </summary>
    private int[] skillPriceFromLevel1 = new int[] { 300, 500, 700, 900 };
    private int[] skillPriceFromLevel2 = new int[] { 800, 1200, 1600, 2000 };
    // back throw: index 0 standing, 1 against a lying enemy
    private int[] backThrowDamage = new int[] { 15, 25 };

    // suits 1..12 are stored at index - 1
    private int[] dressPrice = new int[] { 0, 500, 800, 1200, 1600, 2000, 2600, 3200, 4000, 5000, 6000, 8000 };
    /// <summary>
    /// Stats and prices share the index - 1 layout, so suit 1 is free and adds nothing.
    /// </summary>
    private int[] dressAttack = new int[] { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 24 };
    private int[] dressDefence = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12 };
    private int[] dressBlood = new int[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 120 };

    // belts 1..6, index 0 is no belt
    private int[] beltAttack = new int[] { 0, 2, 4, 6, 8, 10, 12 };
    private int[] beltDefence = new int[] { 0, 1, 2, 3, 4, 5, 6 };
    private int[] beltBlood = new int[] { 0, 10, 20, 30, 40, 50, 60 };

    // tattoos 1..6 (diamonds), index 0 is bare skin
    private int[] tattooPrice = new int[] { 0, 10, 20, 30, 40, 50, 60 };
    private int[] tattooAttack = new int[] { 0, 3, 6, 9, 12, 15, 18 };
    private int[] tattooDefence = new int[] { 0, 2, 4, 6, 8, 10, 12 };
    private int[] tattooBlood = new int[] { 0, 15, 30, 45, 60, 75, 90 };

    // props: 0 atk, 1 def, 2 anger add, 3 hp; the value is a percent for the next match
    private int[] propPrice = new int[] { 100, 100, 150, 200 };
    /// <summary>
    /// GetProp stores this value as the prop's percent; buying prop 2 stores 30.
    /// </summary>
    private int[] propWorth = new int[] { 20, 20, 30, 20 };

    public int maxSkillDamage = 150;
    public int maxAngerCost = 80;

    #endregion

    #region Saved state

    /// <summary>
    /// Writing the field directly changes only memory; AddGold and ReduceGold also persist the
    /// total.
    /// </summary>
    public int gold;
    public int diamond;

    /// <summary>
    /// Raw experience; the level is derived from it on every read and never stored.
    /// </summary>
    private int playerExp;
    private int matchBonus;

    /// <summary>
    /// The selected tier, 1..6. It also sets the enemy rank, the league base reward and the
    /// experience a win gives.
    /// </summary>
    private int currentGameScene;
    // league progress of tiers 1..6 (index 0 unused): 0 locked, else the highest open level
    private int[] leagueProcess = new int[tier_number + 1];
    /// <summary>
    /// These are 1-based levels within the chosen tier and within the cage; the tables use them at
    /// - 1.
    /// </summary>
    private int currentLeagueLevel;
    private int currentCageMatchLevel;
    private MatchMode matchMode;

    // skill levels of types 1..4 (TAG.G1..U) at [type - 1, index]
    private int[,] skillLevel = new int[skill_number, skill_number];
    /// <summary>
    /// Per type (type - 1): the skill shown on the skill screen and the skill used in fights. Only
    /// the equipped one reaches damage lookups, through GetPlayerAttackIndex.
    /// </summary>
    private int[] skillShowIndex = new int[skill_number];
    private int[] skillEquippedIndex = new int[skill_number];
    // the back-throw index (type 0) is chosen per attack and not saved
    private int backThrowIndex;
    // the enemy's skill index per attack type 0..5
    private int[] aiAttackIndex = new int[6];

    // stored statuses are 0 locked, 1 for sale, 2 owned; equipped (3) comes from the equipped index
    private int[] dressStatus = new int[dress_number];
    /// <summary>
    /// The shop's selected suit. Buying and equipping act on it rather than on a passed index, so
    /// it must be set first.
    /// </summary>
    private int showDressIndex;
    private int equippedDressIndex;
    private int[] beltStatus = new int[belt_number + 1];
    private int showBeltIndex;
    private int equippedBeltIndex;
    private int[] tattooStatus = new int[tattoo_number + 1];
    private int showTattooIndex;
    private int equippedTattooIndex;

    /// <summary>
    /// Per prop: 0 when not bought, otherwise its percent from propWorth.
    /// </summary>
    private int[] propValue = new int[4];
    // the props that the match being played started with
    private bool[] propInMatch = new bool[4];

    /// <summary>
    /// Badge flags for the shop and skill tabs; level-ups and wins set them, and they are saved as
    /// 1 or 0.
    /// </summary>
    private bool haveDressNewSuit;
    private bool haveDressNewBelt;
    private bool haveDressNewTattoo;
    private bool haveG1New;
    private bool haveG2New;
    private bool haveG3New;
    private bool haveUNew;

    #endregion

    private DataManager()
    {
        // This runs only once, because the constructor is private and reached only through
        // GetInstance.
        Load();
    }

    private void Load()
    {
        // The defaults give a new player 1000 gold and 20 diamonds.
        gold = PlayerPrefs.GetInt("Coins", 1000);
        diamond = PlayerPrefs.GetInt("Diamond", 20);
        playerExp = PlayerPrefs.GetInt("PlayerExp", 0);
        matchBonus = PlayerPrefs.GetInt("MatchBonus", 0);

        currentGameScene = PlayerPrefs.GetInt("CurrentGameScene", 1);
        // Tier 1 starts open at level 1; every other tier starts at 0, locked, until EndMatch
        // opens it.
        for (int tier = 1; tier <= tier_number; tier++)
        {
            leagueProcess[tier] = PlayerPrefs.GetInt("LeagueProcess" + tier, tier == 1 ? 1 : 0);
        }
        currentLeagueLevel = PlayerPrefs.GetInt("CurrentLeagueLevel", 1);
        currentCageMatchLevel = PlayerPrefs.GetInt("CurrentCageMatchLevel", 1);
        matchMode = (MatchMode)PlayerPrefs.GetInt("MatchMode", (int)MatchMode.NORMAL);

        // The loop runs from TAG.G1 to TAG.U and indexes type - 1, so these types must map type -
        // 1 into 0..3 to fit the 4 by 4 array.
        for (int type = TAG.G1; type <= TAG.U; type++)
        {
            for (int index = 0; index < skill_number; index++)
            {
                // skill 0 of each type is open; G1's starts at level 2 for the first match's combo
                int start = TAG._skill_lock;
                if (index == 0)
                {
                    start = type == TAG.G1 ? TAG._skill_level_3 : TAG._skill_level_1;
                }
                skillLevel[type - 1, index] = PlayerPrefs.GetInt("SkillLevel" + type + "_" + index, start);
            }
            skillShowIndex[type - 1] = PlayerPrefs.GetInt("SkillShowIndex" + type, 0);
            skillEquippedIndex[type - 1] = PlayerPrefs.GetInt("SkillEquippedIndex" + type, 0);
        }
        // One enemy skill index per attack type 0..5, each defaulting to the first skill.
        for (int type = 0; type < aiAttackIndex.Length; type++)
        {
            aiAttackIndex[type] = PlayerPrefs.GetInt("AIAttackIndex" + type, 0);
        }

        // Suit keys are 1-based while the array is 0-based; suit 1 defaults to the same status
        // BuyDress gives, and the rest default to locked.
        for (int i = 1; i <= dress_number; i++)
        {
            dressStatus[i - 1] = PlayerPrefs.GetInt("DressStatus" + i,
                i == 1 ? TAG.equipment_status_equip : TAG.equipment_status_lock);
        }
        showDressIndex = PlayerPrefs.GetInt("ShowDressIndex", 1);
        equippedDressIndex = PlayerPrefs.GetInt("EquippedDressIndex", 1);

        // Belt 0 and tattoo 0 are the bare defaults: they start with the bought status and are
        // also the default equipped index.
        for (int i = 0; i <= belt_number; i++)
        {
            beltStatus[i] = PlayerPrefs.GetInt("BeltStatus" + i,
                i == 0 ? TAG.equipment_status_equip : TAG.equipment_status_lock);
        }
        showBeltIndex = PlayerPrefs.GetInt("ShowBeltIndex", 0);
        equippedBeltIndex = PlayerPrefs.GetInt("EquippedBeltIndex", 0);

        for (int i = 0; i <= tattoo_number; i++)
        {
            tattooStatus[i] = PlayerPrefs.GetInt("TattooStatus" + i,
                i == 0 ? TAG.equipment_status_equip : TAG.equipment_status_lock);
        }
        showTattooIndex = PlayerPrefs.GetInt("ShowTattooIndex", 0);
        equippedTattooIndex = PlayerPrefs.GetInt("EquippedTattooIndex", 0);

        for (int i = 0; i < propValue.Length; i++)
        {
            propValue[i] = PlayerPrefs.GetInt("PropValue" + i, 0);
        }

        // Flags are stored as 1 or 0, and any other stored number reads as false.
        haveDressNewSuit = PlayerPrefs.GetInt("HaveDressNewSuit", 0) == 1;
        haveDressNewBelt = PlayerPrefs.GetInt("HaveDressNewBelt", 0) == 1;
        haveDressNewTattoo = PlayerPrefs.GetInt("HaveDressNewTattoo", 0) == 1;
        haveG1New = PlayerPrefs.GetInt("HaveG1New", 0) == 1;
        haveG2New = PlayerPrefs.GetInt("HaveG2New", 0) == 1;
        haveG3New = PlayerPrefs.GetInt("HaveG3New", 0) == 1;
        haveUNew = PlayerPrefs.GetInt("HaveUNew", 0) == 1;
    }

    /// <summary>
    /// Every setter goes through here, so each change is flushed with PlayerPrefs.Save immediately
    /// instead of waiting for quit.
    /// </summary>
    private void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    private void SaveBool(string key, bool value)
    {
        SaveInt(key, value ? 1 : 0);
    }

    #region Money

    /// <summary>
    /// Not saved: the scene to go back to from the shop.
    /// </summary>
    public string LastScene { get; set; }

    public bool IsGoldEnough(int n)
    {
        return gold >= n;
    }

    /// <summary>
    /// A negative n subtracts gold; IsGoldEnough is the check to make before spending.
    /// </summary>
    public void AddGold(int n)
    {
        gold += n;
        // Gold is persisted by handing the new total to DoodlePreferences.SaveCoins and then
        // flushing; Load reads it back from the "Coins" key.
        DoodlePreferences.SaveCoins(gold);
        PlayerPrefs.Save();
    }

    public void ReduceGold(int n)
    {
        AddGold(-n);
    }

    /// <summary>
    /// Because this is private, diamonds grow only through match rewards and the daily bonus.
    /// </summary>
    private void AddDiamond(int n)
    {
        diamond += n;
        SaveInt("Diamond", diamond);
    }

    public void ReduceDiamond(int n)
    {
        AddDiamond(-n);
    }

    /// <summary>
    /// Day d = count % 7 gives (d+1)*100 gold; the seventh day (d = 6) gives 10 diamonds instead.
    /// </summary>
    public void DailyBonusGet(int count)
    {
        // For example, count 9 gives day 2 and 300 gold, while count 13 gives day 6 and 10
        // diamonds.
        int day = count % 7;
        if (day == 6)
        {
            AddDiamond(10);
        }
        else
        {
            AddGold((day + 1) * 100);
        }
    }

    #endregion

    public void PlaySound(string name)
    {
        // Does nothing when sound is off. The clip is loaded from the Resources "Sound" folder on
        // each call, and a missing clip is skipped without an error.
        if (DoodlePreferences.GetSoundOn())
        {
            AudioClip clip = Resources.Load("Sound/" + name) as AudioClip;
            if (clip != null)
            {
                // The clip plays once at the world origin.
                AudioSource.PlayClipAtPoint(clip, Vector3.zero);
            }
        }
    }

    #region Player

    public int PlayerExp
    {
        get { return playerExp; }
        // Every write is saved, and EndMatch raises experience through this setter.
        set
        {
            playerExp = value;
            SaveInt("PlayerExp", playerExp);
        }
    }

    /// <summary>
    /// 0-based; the screens show it + 1.
    /// </summary>
    private int GetPlayerLevel()
    {
        // For example, 250 exp gives level 2, which makes attack 24, defence 7 and hp 340 below.
        return playerExp / exp_per_level;
    }

    public int GetAtk()
    {
        return 20 + 2 * GetPlayerLevel();
    }

    public int GetDef()
    {
        return 5 + GetPlayerLevel();
    }

    public int GetHp()
    {
        return 300 + 20 * GetPlayerLevel();
    }

    public int GetAngerAdd()
    {
        return 10;
    }

    public int GetAngerMax()
    {
        return 100;
    }

    #endregion

    #region Match choice

    public int GetCurrentGameScene()
    {
        return currentGameScene;
    }

    public void SetCurrentGameScene(int tier)
    {
        currentGameScene = tier;
        SaveInt("CurrentGameScene", currentGameScene);
    }

    /// <summary>
    /// The tier runs 1..6, and index 0 of the array is unused.
    /// </summary>
    public int GetCurrentLeagueProcess(int tier)
    {
        return leagueProcess[tier];
    }

    private void SetLeagueProcess(int tier, int process)
    {
        leagueProcess[tier] = process;
        SaveInt("LeagueProcess" + tier, process);
    }

    public int GetCurrentLeagueLevel()
    {
        return currentLeagueLevel;
    }

    public void SetCurrentLeagueLevel(int level)
    {
        currentLeagueLevel = level;
        SaveInt("CurrentLeagueLevel", currentLeagueLevel);
    }

    public int GetCurrentCageMatchLevel()
    {
        return currentCageMatchLevel;
    }

    public void SetCurrentCageMatchLevel(int level)
    {
        currentCageMatchLevel = level;
        SaveInt("CurrentCageMatchLevel", currentCageMatchLevel);
    }

    /// <summary>
    /// The cost, reward, energy, enemy rank and EndMatch paths all branch on this one check.
    /// </summary>
    public bool IsGameTypeIsCage()
    {
        return matchMode == MatchMode.CAGE;
    }

    public void SetGameModeCage()
    {
        matchMode = MatchMode.CAGE;
        SaveInt("MatchMode", (int)matchMode);
    }

    public void SetGameModeLeague()
    {
        matchMode = MatchMode.NORMAL;
        SaveInt("MatchMode", (int)matchMode);
    }

    public MatchMode GetMatchMode()
    {
        return matchMode;
    }

    /// <summary>
    /// The league level, or the cage level in a cage match.
    /// </summary>
    public int GetMatchLevel()
    {
        // For example, in cage level 2 this returns 2 even if the league level is 5.
        return IsGameTypeIsCage() ? currentCageMatchLevel : currentLeagueLevel;
    }

    /// <summary>
    /// League matches are free; cage level 3 costs diamonds, the others gold.
    /// </summary>
    public int GetMatchMoneyCost()
    {
        // Cage level 2 returns 500; league matches return 0.
        return IsGameTypeIsCage() ? cageMoneyCost[currentCageMatchLevel - 1] : 0;
    }

    /// <summary>
    /// A cage match uses 2 energy and a league match uses 1.
    /// </summary>
    public int GetEnergyCostNumber()
    {
        return IsGameTypeIsCage() ? 2 : 1;
    }

    private bool IsRewardInDiamond()
    {
        return IsGameTypeIsCage() && currentCageMatchLevel == 3;
    }

    #endregion

    #region Match money and result

    // A match's own gold, not saved: it ends with the match.
    public int ComboGold { get; set; }

    /// <summary>
    /// StartMatch sets it to half the base reward.
    /// </summary>
    public int PerfectGold { get; set; }

    public int MatchBonus
    {
        get { return matchBonus; }
        // Saved on each change, so the last computed bonus survives a restart.
        set
        {
            matchBonus = value;
            SaveInt("MatchBonus", matchBonus);
        }
    }

    /// <summary>
    /// In the league, tier 2 level 3 gives 100 * 2 + 20 * 3 = 260; cage level 1 gives 300.
    /// </summary>
    private int GetBaseReward()
    {
        if (IsGameTypeIsCage())
        {
            return cageReward[currentCageMatchLevel - 1];
        }
        return 100 * currentGameScene + 20 * currentLeagueLevel;
    }

    public void UpdateMatchGold()
    {
        // For example, base 260 + combo 40 + perfect 130 = 430.
        int bonus = GetBaseReward() + ComboGold + PerfectGold;
        // called every frame by the bonus label: only a change is saved
        if (bonus != matchBonus)
        {
            MatchBonus = bonus;
        }
    }

    /// <summary>
    /// Start of a match. PerfectGold is cleared when the player takes a hit.
    /// </summary>
    public void StartMatch()
    {
        // Must run before play. It resets combo gold, seeds PerfectGold with half the base (130
        // for a 260 base) and records which props are in use, so that EndMatch clears only those.
        ComboGold = 0;
        PerfectGold = GetBaseReward() / 2;
        for (int i = 0; i < propValue.Length; i++)
        {
            propInMatch[i] = propValue[i] != 0;
        }
    }

    /// <summary>
    /// The result of a match, called once per match.
    /// </summary>
    public void EndMatch(bool isWin)
    {
        // The level is captured before experience is added, so the loop at the end knows which
        // levels were crossed.
        int oldLevel = GetPlayerLevel();
        int tier = currentGameScene;
        if (isWin)
        {
            // Recomputed first, so the paid bonus includes the final combo and perfect gold.
            UpdateMatchGold();
            if (IsRewardInDiamond())
            {
                // Cage level 3 pays the bonus in diamonds; every other match pays it in gold.
                AddDiamond(matchBonus);
            }
            else
            {
                AddGold(matchBonus);
            }
            // Win experience scales with the tier, so a tier 2 win gives 100.
            PlayerExp += win_exp_per_tier * tier;

            if (IsGameTypeIsCage())
            {
                // A cage win puts the tattoo numbered by the current tier on sale; it still has to
                // be bought with diamonds.
                UnlockTattoo(tier);
            }
            else
            {
                // Only a win at the highest open level advances progress, so replaying an earlier
                // level opens nothing. For example, tier 1 at progress 3 won at level 3 becomes 4,
                // and progress stops at 6.
                if (currentLeagueLevel == leagueProcess[tier] && leagueProcess[tier] < league_level_number)
                {
                    SetLeagueProcess(tier, leagueProcess[tier] + 1);
                }
                // the last level opens the next tier and wins this tier's belt
                if (currentLeagueLevel == league_level_number)
                {
                    // The next tier is opened only while it is still 0, so a repeat win never
                    // lowers its progress.
                    if (tier < tier_number && leagueProcess[tier + 1] == 0)
                    {
                        SetLeagueProcess(tier + 1, 1);
                    }
                    WinBelt(tier);
                }
            }
        }
        else
        {
            // A loss still gives 10 experience and can cause a level-up.
            PlayerExp += lose_exp;
        }

        // the match's combo and perfect gold end with it, as do the props it started with; one
        // bought during it is for the next
        ComboGold = 0;
        PerfectGold = 0;
        for (int i = 0; i < propValue.Length; i++)
        {
            if (propInMatch[i])
            {
                propInMatch[i] = false;
                propValue[i] = 0;
                SaveInt("PropValue" + i, 0);
            }
        }

        // One call per level crossed: going from 180 to 280 exp calls OnLevelUp(2), and a gain of
        // two levels calls it twice.
        for (int level = oldLevel + 1; level <= GetPlayerLevel(); level++)
        {
            OnLevelUp(level);
        }
    }

    /// <summary>
    /// Reaching a level puts its suit on sale and flags the skill types that have a skill of that
    /// unlock level as new.
    /// </summary>
    private void OnLevelUp(int level)
    {
        // Suit i goes on sale at level i - 1, so level 5 opens suit 6; suits already on sale or
        // bought are left as they are.
        for (int i = 1; i <= dress_number; i++)
        {
            if (GetDressLevel(i) == level && dressStatus[i - 1] == TAG.equipment_status_lock)
            {
                SetDressStatus(i, TAG.equipment_status_unlock);
                HaveDressNewSuit = true;
            }
        }

        // At level 3, skill index 1 of the three ordinary types and the ultimate's index 0 all
        // match, so all four flags are set.
        for (int type = TAG.G1; type <= TAG.U; type++)
        {
            for (int index = 0; index < skill_number; index++)
            {
                if (GetSkillUnlockLevel(type, index) == level)
                {
                    SetSkillNew(type);
                }
            }
        }
    }

    private void SetSkillNew(int type)
    {
        // Any other type value sets nothing.
        switch (type)
        {
            case TAG.G1:
                HaveG1New = true;
                break;
            case TAG.G2:
                HaveG2New = true;
                break;
            case TAG.G3:
                HaveG3New = true;
                break;
            case TAG.U:
                HaveUNew = true;
                break;
        }
    }

    private void WinBelt(int belt)
    {
        // Only a locked belt changes, so winning a tier again gives no new badge. The belt goes
        // straight to the status BuyDress and BuyTattoo give, with no purchase.
        if (beltStatus[belt] == TAG.equipment_status_lock)
        {
            beltStatus[belt] = TAG.equipment_status_equip;
            SaveInt("BeltStatus" + belt, beltStatus[belt]);
            HaveDressNewBelt = true;
        }
    }

    private void UnlockTattoo(int tattoo)
    {
        // A locked tattoo goes on sale rather than being owned; one already on sale or bought is
        // left alone.
        if (tattooStatus[tattoo] == TAG.equipment_status_lock)
        {
            tattooStatus[tattoo] = TAG.equipment_status_unlock;
            SaveInt("TattooStatus" + tattoo, tattooStatus[tattoo]);
            HaveDressNewTattoo = true;
        }
    }

    #endregion

    #region Enemy

    /// <summary>
    /// The enemy rank runs over all matches of all tiers: (tier - 1) * 6 + match level.
    /// </summary>
    private int GetEnemyRank()
    {
        // Tier 2 with match level 3 gives rank 9. In cage matches the cage level takes the place
        // of the league level.
        return (currentGameScene - 1) * league_level_number + GetMatchLevel();
    }

    public int GetDamageAI()
    {
        // Rank 9 gives damage 42, defence 12 and hp 520.
        return 15 + 3 * GetEnemyRank();
    }

    public int GetDefenceAI()
    {
        return 3 + GetEnemyRank();
    }

    public int GetHpAI()
    {
        return 250 + 30 * GetEnemyRank();
    }

    public int GetAngerMaxAI()
    {
        return 100;
    }

    public int GetAngerAddBaseOnLevel()
    {
        // For example, match level 4 gives 12 per gain.
        return 8 + GetMatchLevel();
    }

    public int GetDamageSkillAMF()
    {
        // The result doubles in cage matches.
        return IsGameTypeIsCage() ? 2 : 1;
    }

    public void SetAIAttackIndex()
    {
        // Match level 1 gives index 0, and level 4 and above gives 3, the last skill.
        int index = System.Math.Min(GetMatchLevel() - 1, skill_number - 1);
        for (int type = 0; type < aiAttackIndex.Length; type++)
        {
            // The TAG.S and TAG.P slots always stay at index 0, whatever the level.
            aiAttackIndex[type] = (type == TAG.S || type == TAG.P) ? 0 : index;
            SaveInt("AIAttackIndex" + type, aiAttackIndex[type]);
        }
    }

    #endregion

    #region Skills

    public int GetSkillLevel(int type, int index)
    {
        // With type - 1 indexing, a type outside the four skill types throws
        // IndexOutOfRangeException.
        return skillLevel[type - 1, index];
    }

    public void UpgradeSkill(int type, int index)
    {
        // Adds one level; GetSkillPrice then reads the new level to price the next step.
        skillLevel[type - 1, index]++;
        SaveInt("SkillLevel" + type + "_" + index, skillLevel[type - 1, index]);
    }

    /// <summary>
    /// Gold for the next level; 0 when locked or at the top level.
    /// </summary>
    public int GetSkillPrice(int type, int index)
    {
        // Only the two levels that can still be upgraded have a price; locked and top levels fall
        // through to 0.
        switch (GetSkillLevel(type, index))
        {
            case TAG._skill_level_1:
                return skillPriceFromLevel1[index];
            case TAG._skill_level_2:
                return skillPriceFromLevel2[index];
            default:
                return 0;
        }
    }

    public int GetSkillUnlockLevel(int type, int index)
    {
        return type == TAG.U ? ultimateUnlockLevel[index] : skillUnlockLevel[index];
    }

    public int GetAttackSkillShowIndex(int type)
    {
        return skillShowIndex[type - 1];
    }

    public void SetAttackSkillShowIndex(int type, int index)
    {
        skillShowIndex[type - 1] = index;
        SaveInt("SkillShowIndex" + type, index);
    }

    /// <summary>
    /// The equipped skill; type 0 gives the back-throw index, type 5 and -1 give 0.
    /// </summary>
    public int GetPlayerAttackIndex(int type)
    {
        // The back-throw index lives only in memory and starts at 0 each session.
        if (type == TAG.S)
        {
            return backThrowIndex;
        }
        if (type >= TAG.G1 && type <= TAG.U)
        {
            return skillEquippedIndex[type - 1];
        }
        return 0;
    }

    public void SetAttackIndex(int type, int index)
    {
        // Any type other than the back throw and the four skill types is ignored.
        if (type == TAG.S)
        {
            backThrowIndex = index;
        }
        else if (type >= TAG.G1 && type <= TAG.U)
        {
            skillEquippedIndex[type - 1] = index;
            SaveInt("SkillEquippedIndex" + type, index);
        }
    }

    public int GetAttackIndex(string tag, int type)
    {
        // The player's indices come from the equipped skills, and the enemy's come from
        // SetAIAttackIndex.
        if (tag == TAG.PLAYER)
        {
            return GetPlayerAttackIndex(type);
        }
        // A miss (negative type) uses index 0.
        if (type < 0)
        {
            return 0;
        }
        return aiAttackIndex[type];
    }

    public int GetActivateSkillLevel(int type)
    {
        if (type >= TAG.G1 && type <= TAG.U)
        {
            // Returns the level of the skill currently equipped for that type.
            return GetSkillLevel(type, GetPlayerAttackIndex(type));
        }
        return 0;
    }

    public int GetDamage(int type, int index, int step)
    {
        switch (type)
        {
            case TAG.S:
                return backThrowDamage[index];
            case TAG.G1:
            case TAG.G2:
            case TAG.G3:
                // Each step adds one more multiple, so G2 index 1 step 2 gives 15 * 3 = 45.
                return skillDamage[index] * (step + 1);
            case TAG.U:
                // The ultimate deals all its damage on step 0, and later steps deal none.
                return step == 0 ? ultimateDamage[index] : 0;
            default:
                return 0;
        }
    }

    public int GetAngerCost(int type, int index)
    {
        // Back throws and every other type cost no anger.
        switch (type)
        {
            case TAG.G1:
            case TAG.G2:
            case TAG.G3:
                return skillAngerCost[index];
            case TAG.U:
                return ultimateAngerCost[index];
            default:
                return 0;
        }
    }

    public bool HaveG1New
    {
        get { return haveG1New; }
        set
        {
            haveG1New = value;
            SaveBool("HaveG1New", value);
        }
    }

    public bool HaveG2New
    {
        get { return haveG2New; }
        set
        {
            haveG2New = value;
            SaveBool("HaveG2New", value);
        }
    }

    public bool HaveG3New
    {
        get { return haveG3New; }
        set
        {
            haveG3New = value;
            SaveBool("HaveG3New", value);
        }
    }

    public bool HaveUNew
    {
        get { return haveUNew; }
        set
        {
            haveUNew = value;
            SaveBool("HaveUNew", value);
        }
    }

    #endregion

    #region Suits

    public int GetDressStatus(int index)
    {
        // The equipped suit reports the equipped status, while its stored status stays underneath
        // and shows again once another suit is equipped.
        if (index == equippedDressIndex)
        {
            return TAG.equipment_status_equipped;
        }
        return dressStatus[index - 1];
    }

    private void SetDressStatus(int index, int status)
    {
        dressStatus[index - 1] = status;
        SaveInt("DressStatus" + index, status);
    }

    public int GetDressPrice(int index)
    {
        return dressPrice[index - 1];
    }

    /// <summary>
    /// The player level (0-based) that puts the suit on sale.
    /// </summary>
    public int GetDressLevel(int index)
    {
        // Suit 1 maps to level 0 and so is never opened by OnLevelUp, whose levels start at 1; it
        // starts out bought instead.
        return index - 1;
    }

    public float GetDressAttackPercentage(int index)
    {
        // Returns a fraction of the table's largest value for the shop bars; suit 6 gives 10 / 24,
        // about 0.42.
        return dressAttack[index - 1] / (float)Max(dressAttack);
    }

    public float GetDressDefencePercentage(int index)
    {
        return dressDefence[index - 1] / (float)Max(dressDefence);
    }

    public float GetDressBloodPercentage(int index)
    {
        return dressBlood[index - 1] / (float)Max(dressBlood);
    }

    public int GetDressAttack()
    {
        // Gives the equipped suit's stats; suits use index - 1, while belts and tattoos use their
        // index as is.
        return dressAttack[equippedDressIndex - 1];
    }

    public int GetDressDefence()
    {
        return dressDefence[equippedDressIndex - 1];
    }

    public int GetDressBlood()
    {
        return dressBlood[equippedDressIndex - 1];
    }

    public int GetCurrentShowTaozhuangIndex()
    {
        return showDressIndex;
    }

    public void SetCurrentShowTaozhuangIndex(int index)
    {
        showDressIndex = index;
        SaveInt("ShowDressIndex", index);
    }

    public int GetEquippedDressIndex()
    {
        return equippedDressIndex;
    }

    /// <summary>
    /// Equips the shown suit.
    /// </summary>
    public void SetEquippedDressIndex()
    {
        // Copies the shown index, so set the shown suit first.
        equippedDressIndex = showDressIndex;
        SaveInt("EquippedDressIndex", equippedDressIndex);
    }

    /// <summary>
    /// Pays the price in gold and owns the shown suit.
    /// </summary>
    public void BuyDress(int price)
    {
        // The price comes from the caller and is taken as given. The shown suit then gets the
        // bought status.
        ReduceGold(price);
        SetDressStatus(showDressIndex, TAG.equipment_status_equip);
    }

    public bool HaveDressNewSuit
    {
        get { return haveDressNewSuit; }
        set
        {
            haveDressNewSuit = value;
            SaveBool("HaveDressNewSuit", value);
        }
    }

    #endregion

    #region Belts

    public int GetBeltStatus(int index)
    {
        // As with suits, the equipped belt overrides the stored status.
        if (index == equippedBeltIndex)
        {
            return TAG.equipment_status_equipped;
        }
        return beltStatus[index];
    }

    /// <summary>
    /// Belts are won, never sold.
    /// </summary>
    public int GetBeltPrice(int index)
    {
        // Returns 0 for every index.
        return 0;
    }

    public float GetBeltAttackPercentage(int index)
    {
        // For example, belt 3 gives 6 / 12 = 0.5.
        return beltAttack[index] / (float)Max(beltAttack);
    }

    public float GetBeltDefencePercentage(int index)
    {
        return beltDefence[index] / (float)Max(beltDefence);
    }

    public float GetBeltBloodPercentage(int index)
    {
        return beltBlood[index] / (float)Max(beltBlood);
    }

    public int GetBeltAttack()
    {
        // Belt 0 is no belt and adds nothing.
        return beltAttack[equippedBeltIndex];
    }

    public int GetBeltDefence()
    {
        return beltDefence[equippedBeltIndex];
    }

    public int GetBeltBlood()
    {
        return beltBlood[equippedBeltIndex];
    }

    public int CurrentShowBeltIndex
    {
        get { return showBeltIndex; }
        set
        {
            showBeltIndex = value;
            SaveInt("ShowBeltIndex", value);
        }
    }

    public int CurrentEquippedBeltIndex
    {
        get { return equippedBeltIndex; }
        // Unlike suits and tattoos, this is set from a value rather than copied from the shown
        // index.
        set
        {
            equippedBeltIndex = value;
            SaveInt("EquippedBeltIndex", value);
        }
    }

    public bool HaveDressNewBelt
    {
        get { return haveDressNewBelt; }
        set
        {
            haveDressNewBelt = value;
            SaveBool("HaveDressNewBelt", value);
        }
    }

    #endregion

    #region Tattoos

    public int GetTattooStatus(int index)
    {
        if (index == equippedTattooIndex)
        {
            return TAG.equipment_status_equipped;
        }
        return tattooStatus[index];
    }

    /// <summary>
    /// In diamonds.
    /// </summary>
    public int GetTattooPrice(int index)
    {
        // Tattoo 3 costs 30 diamonds, and tattoo 0 costs nothing.
        return tattooPrice[index];
    }

    public float GetTattooAttackPercentage(int index)
    {
        // For example, tattoo 2 gives 6 / 18, about 0.33.
        return tattooAttack[index] / (float)Max(tattooAttack);
    }

    public float GetTattooDefencePercentage(int index)
    {
        return tattooDefence[index] / (float)Max(tattooDefence);
    }

    public float GetTattooBloodPercentage(int index)
    {
        return tattooBlood[index] / (float)Max(tattooBlood);
    }

    public int GetTattooAttack()
    {
        return tattooAttack[equippedTattooIndex];
    }

    public int GetTattooDefence()
    {
        return tattooDefence[equippedTattooIndex];
    }

    public int GetTattooBlood()
    {
        return tattooBlood[equippedTattooIndex];
    }

    public int GetCurrentShowTattooIndex()
    {
        return showTattooIndex;
    }

    public void SetCurrentShowTattooIndex(int index)
    {
        showTattooIndex = index;
        SaveInt("ShowTattooIndex", index);
    }

    public int GetEquippedTattooIndex()
    {
        return equippedTattooIndex;
    }

    /// <summary>
    /// Equips the shown tattoo.
    /// </summary>
    public void SetEquippedTattooIndex()
    {
        // Copies the shown index, as for suits.
        equippedTattooIndex = showTattooIndex;
        SaveInt("EquippedTattooIndex", equippedTattooIndex);
    }

    /// <summary>
    /// Pays the price in diamonds and owns the shown tattoo.
    /// </summary>
    public void BuyTattoo(int price)
    {
        // Takes the diamonds, then saves the shown tattoo's new status under the same key pattern
        // Load reads.
        ReduceDiamond(price);
        tattooStatus[showTattooIndex] = TAG.equipment_status_equip;
        SaveInt("TattooStatus" + showTattooIndex, tattooStatus[showTattooIndex]);
    }

    public bool HaveDressNewTattoo
    {
        get { return haveDressNewTattoo; }
        set
        {
            haveDressNewTattoo = value;
            SaveBool("HaveDressNewTattoo", value);
        }
    }

    #endregion

    #region Props

    public int GetPropPrice(int index)
    {
        // Price per prop index 0..3; for example, the hp prop costs 200.
        return propPrice[index];
    }

    /// <summary>
    /// Makes the prop worth its percent in the next match.
    /// </summary>
    public void GetProp(int index)
    {
        // Buying again resets the prop to the same worth, so values don't stack.
        propValue[index] = propWorth[index];
        // bought again during the match that uses it, it still counts in the next
        propInMatch[index] = false;
        SaveInt("PropValue" + index, propValue[index]);
    }

    /// <summary>
    /// 0 when the prop is not bought.
    /// </summary>
    public int GetPropValue(int index)
    {
        return propValue[index];
    }

    #endregion

    private static int Max(int[] values)
    {
        // The search starts from 0, so an empty or all-negative array returns 0. An all-zero table
        // would make the percentage getters divide 0 by 0 and return NaN.
        int max = 0;
        foreach (int v in values)
        {
            if (v > max)
            {
                max = v;
            }
        }
        return max;
    }
}
