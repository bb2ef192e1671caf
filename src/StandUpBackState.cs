/*
 * Plays the paqi clip once on entry and requests AnimationOver when it stops playing, using the
 * same flag-then-IsPlaying pattern as the other animation states.
 */
using UnityEngine;

public class StandUpBackState : FSMState
{
    private const string AnimationStandUpBack = "taltanor_paqi";

    public StandUpBackState(MCharacter characterController) : base()
    {
        stateID = StateID.StandUpBack;
        Controller = characterController;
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
            // The check is skipped until Act has started the clip, because IsPlaying is false
            // before CrossFade.
            if (!player.animation.IsPlaying(AnimationStandUpBack))
            {
                // The transition goes through the MCharacter component found on Controller's
                // GameObject.
                Controller.GetComponent<MCharacter>().SetTransition(Transition.AnimationOver);
            }
        }
    }

    public override void Act(GameObject player, GameObject enermy)
    {
        if (shouldPlayAnimation)
        {
            shouldPlayAnimation = false;
            player.animation.CrossFade(AnimationStandUpBack);
        }
    }
}
