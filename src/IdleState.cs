using UnityEngine;

/// <summary>
/// 站立呼吸的状态
/// </summary>
public class IdleState : FSMState
{
    private const string AnimationBreathe = "taltanor_breathe";

    public IdleState(MCharacter characterController) : base()
    {
        stateID = StateID.Idle;
        Controller = characterController;

        animationName = AnimationBreathe;

        // Idle is the first state, which is current without DoBeforeEntering, so the clip is
        // requested here as well.
        shouldPlayAnimation = true;
    }

    public override void DoBeforeEntering()
    {
        shouldPlayAnimation = true;
    }

    public override void DoBeforeLeaving()
    {
    }

    /// <summary>
    /// No transition of its own; input, the enemy AI and the opponent's attacks move on from Idle.
    /// </summary>
    public override void Reason(GameObject player, GameObject enermy)
    {
    }

    public override void Act(GameObject player, GameObject enermy)
    {
        // The breathing clip loops, so it is started once per entry.
        if (shouldPlayAnimation)
        {
            shouldPlayAnimation = false;
            player.animation[animationName].wrapMode = WrapMode.Loop;
            player.animation.CrossFade(animationName);
        }
    }
}
