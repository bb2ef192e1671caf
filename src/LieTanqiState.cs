/*
 * Plays the tanqi clip once on entry and requests AnimationOver once the clip is no longer
 * playing.
 */
using UnityEngine;

/// <summary>
/// 躺下探起来的动作
/// </summary>
public class LieTanqiState : FSMState
{
    private const string AnimationTanqi = "taltanor_tanqi";

    public LieTanqiState(MCharacter characterController) : base()
    {
        stateID = StateID.Tanqi;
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
            // The flag check makes Reason wait until Act has called CrossFade. Before that call,
            // IsPlaying would be false and the state would end at once.
            if (!player.animation.IsPlaying(AnimationTanqi))
            {
                Controller.SetTransition(Transition.AnimationOver);
            }
        }
    }

    public override void Act(GameObject player, GameObject enermy)
    {
        if (shouldPlayAnimation)
        {
            shouldPlayAnimation = false;
            player.animation.CrossFade(AnimationTanqi);
        }
    }
}
