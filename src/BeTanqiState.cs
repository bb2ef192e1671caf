/*
 * Plays the BeTanqi clip once on entry and hides the game's yazhi object if one exists. When the
 * clip stops playing, it sends AnimationOver to the MCharacter on the player object's parent.
 */
using UnityEngine;

public class BeTanqiState : FSMState 
{
	private const string AnimationBeTanqi = "taltanor_Betanqi";
	
	public BeTanqiState(MCharacter c):base()
	{
		stateID = StateID.BeTanqi;
		Controller = c;
	}
	
	public override void DoBeforeEntering ()
	{
		shouldPlayAnimation = true;
		if(Controller.game.yazhi)
		{
			Controller.game.yazhi.SetActiveRecursively(false);
			Controller.game.yazhi.active = false;
		}
	}
	
	public override void DoBeforeLeaving ()
	{
	}
	
	public override void Reason (GameObject player, GameObject enermy)
	{
		if(!shouldPlayAnimation)
		{
			if(!player.animation.IsPlaying(AnimationBeTanqi))
			{
				player.transform.parent.GetComponent<MCharacter>().SetTransition(Transition.AnimationOver);
			}
		}
	}

	public override void Act (GameObject player, GameObject enermy)
	{
		if(shouldPlayAnimation)
		{
			player.animation.CrossFade(AnimationBeTanqi);
			shouldPlayAnimation = false;
		}
	}
}
