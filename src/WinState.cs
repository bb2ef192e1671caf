/*
 * Loops the victory clip and reports the win once more than 3 seconds have passed since entry.
 */
using UnityEngine;

public class WinState : FSMState
{
    private float playTime;
    public WinState(MCharacter character) : base()
    {
        stateID = StateID.Win;

        Controller = character;

        animationName = "taltanor_1_000_shengli";
    }

    public override void DoBeforeEntering()
    {
        shouldPlayAnimation = true;
        playTime = Time.time;
    }

    public override void DoBeforeLeaving()
    {
    }

    public override void Reason(GameObject player, GameObject npc)
    {
    }

    public override void Act(GameObject player, GameObject npc)
    {
        if (shouldPlayAnimation)
        {
            shouldPlayAnimation = false;
            // Looping keeps the clip repeating until the state is left.
            player.animation[animationName].wrapMode = WrapMode.Loop;
            player.animation.CrossFade(animationName);
        }

        // This check has no flag, so SetWin is called on every Act call once 3 seconds have
        // passed.
        if (Time.time - playTime > 3.0f)
        {
            Controller.SetWin();
        }
    }
}
