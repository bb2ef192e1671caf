/*
 * Plays the stand clip once on entry and requests AnimationOver when it has finished, after Act
 * has started it.
 */
using UnityEngine;

/// <summary>
/// 站起来的状态
/// </summary>
public class StandUpState : FSMState
{
    private const string AnimationStand = "taltanor_stand";
    
    public StandUpState(MCharacter characterController) : base()
    {
        stateID = StateID.StandUp;
        Controller = characterController;
        
        // The clip name is set once here, and DoBeforeEntering only re-arms the play flag.
        animationName = AnimationStand;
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
        if (!shouldPlayAnimation)
        {
            // Skipped until Act has started the clip, so the state cannot end before the clip
            // begins.
            if (!player.animation.IsPlaying(animationName))
            {
                Controller.SetTransition(Transition.AnimationOver);
            }
        }
    }
    
    public override void Act(GameObject player, GameObject enermy)
    {
        if (shouldPlayAnimation)
        {
            player.animation.CrossFade(animationName);
            shouldPlayAnimation = false;
        }
    }
}
