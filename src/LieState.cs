/*
 * Lying-down state. On entry it queues the lie clip and sets how long to stay down. Once Act has
 * started the clip, Reason adds up frame time and, at the limit, requests StandUp. A character
 * tagged "Enermy" stays down 4 seconds while game.yazhi is active and 2 seconds otherwise, and any
 * other character gets 0. When the 4-second case ends, yazhi is switched off.
 */
using UnityEngine;

/// <summary>
/// 躺下的状态
/// </summary>
public class LieState : FSMState
{
    private const string AnimationLie = "taltanor_lie";

    private const float yazhi_time = 4.0f;
        
    private float lieTime = 0;

    private float lieTimeLimit = 0;

    private float dualTime = 0;

    public LieState(MCharacter character) : base()
    {
        stateID = StateID.Lie;
        
        Controller = character;
    }

    public override void DoBeforeEntering()
    {
        shouldPlayAnimation = true;
        lieTime = 0;

        animationName = AnimationLie;

        // A limit of 0 means StandUp is requested on the first Reason call after Act has started
        // the clip.
        if (Controller.tag == "Enermy")
        {
            if (Controller.game.yazhi.active)
            {
                lieTimeLimit = yazhi_time;
            }
            else
            {
                lieTimeLimit = 2;
            }
        }
        else
        {
            lieTimeLimit = 0;
        }

        // Moves the character horizontally onto its root's world position while keeping its own
        // height. Zeroing the root's local position afterwards keeps the body where it already
        // appeared.
        Vector3 v = Controller.rootTransform.position;
        v.y = Controller.transform.position.y;
        Controller.transform.position = v;

        Controller.rootTransform.localPosition = new Vector3(0, 0, 0);

        Vector3 rotation = Controller.rootTransform.localEulerAngles;
        rotation.x = Controller.transform.eulerAngles.x;
        rotation.y = Controller.transform.localEulerAngles.y - 90 - Controller.rootTransform.localEulerAngles.y;
        rotation.z = Controller.transform.eulerAngles.z;
    }

    /// <summary>
    /// 做状态改变之前
    /// </summary>
    public override void DoBeforeLeaving()
    {
    }

    public override void Reason(GameObject player, GameObject enermy)
    {
        if (!shouldPlayAnimation)
        {
            // Timing starts only after Act has cleared the flag, so the limit is measured from
            // when the clip starts.
            lieTime += Time.deltaTime;
            if (lieTime >= lieTimeLimit)
            {
                if (animationName == AnimationLie)
                {
                    Controller.SetTransition(Transition.StandUp);
                    // Matching yazhi_time identifies a lie that began while yazhi was active, and
                    // only that case turns yazhi off.
                    if (lieTimeLimit == yazhi_time)
                    {
                        Controller.game.yazhi.SetActiveRecursively(false);
                        Controller.game.yazhi.active = false;
                    }
                }
                else
                {
                    // If another clip name is current, the lie clip is queued again with a zero
                    // limit, so StandUp follows at the first check after it starts.
                    animationName = AnimationLie;
                    lieTimeLimit = 0;
                    shouldPlayAnimation = true;
                    lieTime = 0;
                }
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
