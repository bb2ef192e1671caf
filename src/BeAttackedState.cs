/*
 * Plays a character's reaction to the opponent's attack. On entry it reads the attacker's type,
 * step and level, then picks the hit animation, a sound, a wait time and a follow-up transition.
 * Once the clip has ended, Reason applies anger and blood a single time, except after P hits. It
 * then counts frame time up to needWaitTime before sending a stand-up, AnimationOver or Tanqi
 * transition. With Tanqi it also sends BeTanqi to an attacker still in its Attack state. While the
 * clip plays, Act pulls the character toward a set distance from the attacker. Everything pauses
 * while the attacker is in Win.
 */
using UnityEngine;
using taltanor;

public class BeAttackedState : FSMState 
{
	private const string shake_ = "Shake";
	
	private const float shake_height = 3.5f;
	
	/// <summary>
	/// Seconds to wait after the hit clip ends before leaving, for G1, G2, U and P hits.
	/// </summary>
	private const float next_attack_wait_time = 1.8f;
	
	/// <summary>
	/// Replaces the normal wait for a step 0 G1 hit while the game is in help mode.
	/// </summary>
	private const float HelpWaitTime = 3f;
	
	private AttackAnimationManager skillNameManager;
	
	private float needWaitTime;
	
	private float waitTime;
	
	private bool shake;
	
	/// <summary>
	/// True while anger and blood still have to be applied for this hit, so Reason does it on one
	/// frame only.
	/// </summary>
	private bool UpdateData
	{
		get;set;
	}

	private Vector3 rootEulerAngles;
	private Vector3 vector3_2;
	
	private Vector3 origin;
	
	public BeAttackedState(MCharacter character)
	{
		stateID = StateID.BeAttacked;
		Controller = character;
		skillNameManager = AttackAnimationManager.GetInstance();
		
		rootEulerAngles = Controller.rootTransform.localEulerAngles;
	}

	public override void DoBeforeEntering ()
	{
		if(Controller.CompareTag("Player"))
		{
			// Any hit on the player resets PerfectGold to 0.
			DataManager.GetInstance().PerfectGold = 0;
		}
		
		Controller.CheckCloseYazhiButton();
		
		waitTime = 0;
		shouldPlayAnimation = true;
		int beAttackType = Controller.enermyController.CurrentAttackType;
		int step = Controller.enermyController.attackStep;
		int beAttackLevel = DataManager.GetInstance().GetAttackIndex(
			Controller.enermyController.tag, beAttackType);
		
		
		if(beAttackType == TAG.P)
		{
			UpdateData = false;
		}
		else
		{
			UpdateData = true;
		}
		
		
		animationName = AttackAnimationManager.GetInstance().GetBeAttackedAnimationName(
			beAttackType, beAttackLevel, step);
		
		if(step == 0)
		{
			Controller.LookAtEnermy();
		}
		else
		{
			// NeedChangeView stays set for the whole reaction and is cleared in DoBeforeLeaving.
			Controller.NeedChangeView = true;
		}
		
		Controller.LookAtEnermy();
		
		// S and G3 hits leave as soon as the clip ends (wait 0), while the others wait 1.8
		// seconds. Any transition other than Tanqi set here is replaced in Reason when the wait
		// ends.
		switch(beAttackType)
		{
		case TAG.S:
			needWaitTime = 0;
			NextTransition = Transition.AnimationOver;
			DataManager.GetInstance().PlaySound("jizhongshenti");
			break;
		case TAG.G1:
			needWaitTime = next_attack_wait_time;
			if(step == 0)
			{
				shake = true;
				
				if(Controller.game.IsInHelp)
				{
					needWaitTime = HelpWaitTime;
				}
			}
			NextTransition = Transition.NullTransition;
			DataManager.GetInstance().PlaySound("baojihuanhu");
			break;
		case TAG.G2:
			if(step == 0)	
			{
				shake = true;
			}
			NextTransition = Transition.NullTransition;
			needWaitTime = next_attack_wait_time;
			DataManager.GetInstance().PlaySound("beijingeryu_putong");
			break;
		case TAG.G3:
			needWaitTime = 0;
			NextTransition = Transition.AnimationOver;
			DataManager.GetInstance().PlaySound("guanjiesuoding");
			break;
		case TAG.U:
			DataManager.GetInstance().PlaySound("guanjiesuoding");
			NextTransition = Transition.AnimationOver;
			needWaitTime = next_attack_wait_time;
			break;
		case TAG.P:
			needWaitTime = next_attack_wait_time;
			NextTransition = Transition.Tanqi;
			DataManager.GetInstance().PlaySound("beijingeryu_yazhi");
			break;
		}
		shake = true;
	}
	
	public override void DoBeforeLeaving ()
	{
		Controller.NeedChangeView = false;
	}

	public override void Reason (GameObject player, GameObject enermy)
	{
		// While the attacker is in Win, neither the blood update nor the wait timer advances.
		if(Controller.enermyController.fsm.CurrentStateID == StateID.Win)
		{
			return;
		}
		
		if(!shouldPlayAnimation && IsAnimationOver(player.animation))
		{
			
			//show blood
			if(UpdateData)
			{
				UpdateData = false;
				Controller.AddAngerWhenBeAttacked();
				Controller.UpdateBlood();
			}
			
			
			// Example: a G2 hit with needWaitTime 1.8 at 60 frames per second waits about 108
			// frames after the clip ends.
			if(waitTime >= needWaitTime)
			{
				if(NextTransition != Transition.Tanqi)
				{
					double y = Controller.rootTransform.localPosition.y;
					if(y < 0.3)
					{
						// Here the z-angle test is wider than in AttackState: 300 or 50 gives
						// StandUp, and 180 gives StandUpBack.
						if(Controller.rootTransform.localEulerAngles.z > 240
							|| (Controller.rootTransform.localEulerAngles.z > 0 
							&& Controller.rootTransform.localEulerAngles.z < 100))
						{
							NextTransition = Transition.StandUp;
						}
						else
						{
							NextTransition = Transition.StandUpBack;
						}
					}
					else
					{
						NextTransition = Transition.AnimationOver;
					}
				}
				
				// Moves the character object to the animated root's x and z, keeping its own y, so
				// the next state starts where the body ended up.
				Vector3 temp = Controller.rootTransform.position;
                temp.y = Controller.transform.position.y;
                Controller.transform.position = temp;

                if (NextTransition == Transition.Tanqi)
                {
                    Controller.SetTransition(NextTransition);
					// BeTanqi goes to the attacker only while it is still in Attack; that is the
					// transition AttackState leaves pending after a P attack.
					if(Controller.enermyController.fsm.CurrentStateID == StateID.Attack)
					{
						Controller.enermyController.SetTransition(Transition.BeTanqi);
					}
                }
                else if (NextTransition != Transition.NullTransition && NextTransition != Transition.Tanqi)
				{
					Controller.SetTransition(NextTransition);
				}
            }
			else
			{
				// During a Tanqi wait the timer is held while PlayerExp is 0, so the state stays
				// here until that value changes.
				if(!(NextTransition == Transition.Tanqi && DataManager.GetInstance().PlayerExp == 0))
				{
					waitTime += Time.deltaTime;
				}
				
				//help
				if(Controller.CompareTag("Enermy") && Controller.game.HelpStep == Controller.game.g1_step2_help
					&& Controller.enermyController.fsm.CurrentStateID == StateID.Idle)
				{
					Controller.game.G1Step2Help();
				}
			}
		}
	}

	public override void Act (GameObject player, GameObject enermy)
	{
		if(shouldPlayAnimation)
		{
			shouldPlayAnimation = false;
			
			player.animation.CrossFade(animationName);
		}
		
		if(!IsAnimationOver(player.animation))
		{
			//还调整距离
			float distance = Controller.CalculateDistance();
			// The target distance is 0.7 for G3 hits and 1 otherwise. The character is only moved
			// while it is farther than that, and UpdateDistance then closes it to within 0.01.
			if(Controller.enermyController.CurrentAttackType == TAG.G3)
			{
				if(distance > 0.7f)
				{
					UpdateDistance(player,0.7f);
				}
			}
			else
			{
				if(distance  > 1f)
				{
					UpdateDistance(player,1f);
				}
			}
		}
	}
}
