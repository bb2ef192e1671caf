using UnityEngine;
using taltanor;

/// <summary>
/// Gives the clip names of the attacks and of the matching reactions. Each (type, index, step)
/// has its own pair, e.g. type 1, index 0, step 2 gives "taltanor_attack_1_0_2" and
/// "taltanor_beattacked_1_0_2"; a miss (type -1) has its own attack clip.
/// </summary>
public class AttackAnimationManager
{
    private static AttackAnimationManager instance;

    private const string attack_ = "taltanor_attack_";
    private const string beAttacked_ = "taltanor_beattacked_";
    private const string miss_ = "miss";

    public static AttackAnimationManager GetInstance()
    {
        if (instance == null)
        {
            instance = new AttackAnimationManager();
        }

        return instance;
    }

    private AttackAnimationManager()
    {
    }

    public string GetAttackSkillName(int type, int index, int step)
    {
        if (type == TAG.ATTACK_FAILED)
        {
            return attack_ + miss_;
        }

        return attack_ + type + "_" + index + "_" + step;
    }

    public string GetBeAttackedAnimationName(int type, int index, int step)
    {
        return beAttacked_ + type + "_" + index + "_" + step;
    }
}
