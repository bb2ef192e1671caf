/*
 * Plays the pa clip once on entry. Reason is empty, so this state never requests a transition on
 * its own.
 */
using UnityEngine;

/// <summary>
/// 爬的状态
/// </summary>
public class PaState : FSMState
{
    private const string AnimationPa = "taltanor_pa";

    public PaState(MCharacter c) : base()
    {
        this.stateID = StateID.Pa;
        Controller = c;
    }


    public override void DoBeforeEntering()
    {
        shouldPlayAnimation = true;     
    }
    

    public override void DoBeforeLeaving()
    {
    }

    public override void Reason(GameObject player, GameObject enermy)
    {
    }

    public override void Act(GameObject player, GameObject enermy)
    {
        if (shouldPlayAnimation)
        {
            shouldPlayAnimation = false;
            player.animation.CrossFade(AnimationPa);
        }
    }
}
