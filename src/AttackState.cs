/*
 * Runs one attack by the character. On entry it picks the attack animation from the attack type,
 * its level and the attack step, and pays player combo rewards. For a landed attack it also
 * switches the opponent into BeAttacked and stores the damage. Act starts the animation once and,
 * for G3 attacks, raises a flag late in the clip. After the clip ends, Reason picks a stand-up or
 * AnimationOver transition from the root's height and tilt. A pending BeTanqi is left for the
 * opponent's BeAttackedState to send.
 */
using UnityEngine;
using taltanor;

public class AttackState : FSMState 
{
	private const float shake_height = 1.7f;
	
	/// <summary>
	/// Normalized clip time (0 to 1 over one play) after which a G3 attack sets
	/// isDAttackApproachingOver, e.g. 0.65 sets it and 0.5 does not.
	/// </summary>
	private const float DAttackApproachingOverTime = 0.6f;
	
	public AttackState(MCharacter character)
	{
		stateID = StateID.Attack;
		Controller = character;
		NextTransition = Transition.NullTransition;
	}
	
	public override void DoBeforeEntering ()
	{
		Controller.CheckCloseYazhiButton();
		
		shouldPlayAnimation = true;
		
		// The level is looked up per character tag and attack type, and the same level feeds both
		// the animation name and the damage lookup.
		int attackSkill = Controller.CurrentAttackType;
		int level = DataManager.GetInstance().GetAttackIndex(
			Controller.tag, attackSkill);
		
		animationName = AttackAnimationManager.GetInstance().GetAttackSkillName(
			attackSkill, level, Controller.attackStep);
		
		if(Controller.CompareTag("Player") && (Controller.attackStep == 2)
			&& (attackSkill == TAG.G1))
		{
			MissionSystem.GetInstance().CheckCombo1();
		}
		
		// Every player attack at step 2 adds 10 ComboGold, whatever the attack type.
		if(Controller.CompareTag("Player") && Controller.attackStep == 2)
		{
			DataManager.GetInstance().ComboGold += 10;
		}
		
		if(Controller.CurrentAttackType != TAG.ATTACK_FAILED)
		{
			// The opponent's BeAttackedState reads this controller's CurrentAttackType and
			// attackStep on entry, so both must be set before this call.
			Controller.enermyController.SetTransition(Transition.BeAttacked);
			int damage = DataManager.GetInstance().GetDamage(attackSkill, level, Controller.attackStep);
			if(Controller.CompareTag("Enermy"))
			{
				// Only characters tagged "Enermy" get the extra multiplier, e.g. base 20 times 2
				// gives 40.
				damage *= DataManager.GetInstance().GetDamageSkillAMF();
			}
			Controller.damage = damage;
			Controller.LookAtEnermy();
		}
		
		// A P attack waits for BeTanqi, which the opponent's BeAttackedState sends when its Tanqi
		// wait ends while this state is still active.
		if(attackSkill == TAG.P)
		{
			NextTransition = Transition.BeTanqi;
		}
		else if((attackSkill == TAG.G1) && Controller.attackStep == 1)
		{
			NextTransition = Transition.AnimationOver;
		}
		else
		{
			NextTransition = Transition.AnimationOver;
		}
		
		if(Controller.CurrentAttackType == TAG.ATTACK_FAILED && Controller.tag == "Player")
		{
			Controller.ShowMissReason();
		}
		
	}

	public override void DoBeforeLeaving ()
	{
		// Cleared so a BeTanqi from this attack does not carry into the next entry.
		NextTransition = Transition.NullTransition;
		CloseDAttackStatus();	
	}
	
	public override void Reason (GameObject player, GameObject enermy)
	{
		if(!shouldPlayAnimation && IsAnimationOver(player.animation))
		{
			double y = Controller.rootTransform.localPosition.y;
			
			// Near the ground (root y below 0.3) the character stands up. A tilt between 0 and 100
			// degrees on z picks StandUp, and anything else picks StandUpBack. A pending BeTanqi stays.
			if(y < 0.3 && NextTransition != Transition.BeTanqi)
			{
				if(Controller.rootTransform.localEulerAngles.z > 0
					&& Controller.rootTransform.localEulerAngles.z < 100)
				{
					NextTransition = Transition.StandUp;
				}
				else
				{
					NextTransition = Transition.StandUpBack;
				}
			}
			else if(NextTransition != Transition.BeTanqi)
			{
				NextTransition = Transition.AnimationOver;
			}
			
			if(NextTransition != Transition.BeTanqi)
			{
				Controller.SetTransition(NextTransition);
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
		
		if(Controller.CurrentAttackType == TAG.G3)
		{
			// normalizedTime is read from the clip named in DoBeforeEntering and keeps growing
			// past 1 if the clip loops.
			UpdateDAttackStatus(player.animation[animationName].normalizedTime);
		}
	}
	
	private void UpdateDAttackStatus(float time)
	{
		if(time > DAttackApproachingOverTime)
		{
			Controller.isDAttackApproachingOver = true;
		}
	}
	
	private void CloseDAttackStatus()
	{
		// CurrentAttackType is read when the state is left, so the flag is only cleared if the
		// type is still G3 then.
		if(Controller.CurrentAttackType == TAG.G3)
		{
			Controller.isDAttackApproachingOver = false;
		}
	}
}
