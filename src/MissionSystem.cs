/*
 * Tracks four one-time missions in a singleton whose progress is read from PlayerPrefs when first
 * created and saved again on every change. The Check methods move a mission from not done to
 * claimable through Complete; a later SetMisstionProcess call with the claimed value pays that
 * mission's cash reward through DataManager.
 */
using UnityEngine;

/// <summary>
/// Four one-time missions, one per check. Progress: 0 not done, 1 claimable, 2 claimed; saved in
/// PlayerPrefs.
/// </summary>
public class MissionSystem
{
    private const int mission_combo = 0;
    private const int mission_buy_suit = 1;
    private const int mission_unlock_tattoo = 2;
    private const int mission_equip_belt = 3;

    private const int process_not_done = 0;
    private const int process_claimable = 1;
    private const int process_claimed = 2;

    private static MissionSystem instance;

    private string[] names = new string[] { "Combo Starter", "New Look", "Inked", "Belt Holder" };
    private string[] descriptions = new string[]
    {
        "Land the third hit of a G1 combo.",
        "Buy a suit.",
        "Unlock a tattoo.",
        "Equip a belt."
    };
    // cash
    private int[] rewards = new int[] { 100, 200, 300, 300 };

    /// <summary>
    /// Indexed like names, descriptions and rewards, so every index must be 0 to 3; other values
    /// throw IndexOutOfRangeException in each accessor.
    /// </summary>
    private int[] process = new int[4];

    public static MissionSystem GetInstance()
    {
        if (instance == null)
        {
            instance = new MissionSystem();
        }
        return instance;
    }

    private MissionSystem()
    {
        for (int i = 0; i < process.Length; i++)
        {
            // Each mission has its own key, such as "MissionProcess2" for the tattoo mission; a
            // missing key reads as not done (0).
            process[i] = PlayerPrefs.GetInt("MissionProcess" + i, process_not_done);
        }
    }

    public string GetMisstionName(int index)
    {
        return names[index];
    }

    public string GetMisstionDescription(int index)
    {
        return descriptions[index];
    }

    public int GetReward(int index)
    {
        return rewards[index];
    }

    public int GetMisstionProcess(int index)
    {
        return process[index];
    }

    /// <summary>
    /// Claiming (2) a claimable mission pays its reward.
    /// </summary>
    public void SetMisstionProcess(int index, int value)
    {
        // Pays only on the step from claimable to claimed: claiming mission 1 adds 200 gold once,
        // and a second claim finds 2 and pays nothing.
        if (value == process_claimed && process[index] == process_claimable)
        {
            DataManager.GetInstance().AddGold(rewards[index]);
        }
        // The value is stored and saved whether or not a reward was paid.
        process[index] = value;
        PlayerPrefs.SetInt("MissionProcess" + index, value);
        PlayerPrefs.Save();
    }

    public void CheckCombo1()
    {
        Complete(mission_combo);
    }

    public void CheckBuy1Suit()
    {
        Complete(mission_buy_suit);
    }

    public void CheckUnlockTattoo()
    {
        Complete(mission_unlock_tattoo);
    }

    public void CheckUnlockBelt()
    {
        Complete(mission_equip_belt);
    }

    /// <summary>
    /// Only a mission not done yet becomes claimable, so a claimed one stays claimed.
    /// </summary>
    private void Complete(int index)
    {
        if (process[index] < process_claimable)
        {
            SetMisstionProcess(index, process_claimable);
        }
    }
}
