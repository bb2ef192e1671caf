/*
 * Base for character states. It holds the state ID, the controlling MCharacter, the clip to play,
 * a pending NextTransition, and a map from transitions to target state IDs. Subclasses set
 * animationName and shouldPlayAnimation in DoBeforeEntering, start the clip in Act, and use
 * IsAnimationOver in Reason to decide when to leave. AddTransition logs an error and ignores null
 * transitions, null IDs and a second entry for the same transition. GetOutputState returns
 * NullStateID for any transition not in the map.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class FSMState 
{
	protected StateID stateID;
	public StateID ID { get { return stateID; } }
	
	public Transition NextTransition
	{
		get;set;
	}
	
	public string animationName;
	
	public bool shouldPlayAnimation;
	
	private MCharacter characterController;
	public MCharacter Controller
	{
		get
		{
			return characterController;
		}
		set
		{
			characterController = value;
		}
	}
	
	protected int overflag = 0;
	
	public abstract void Reason(GameObject player, GameObject enermy);
	
	public abstract void Act(GameObject player, GameObject enermy);
	
	public string Lie = "ie";
	
	private string Pa = "pa";
	
	/// <summary>
	/// Returns true whenever animationName is not playing, including before Act has started its
	/// crossfade, so callers also check shouldPlayAnimation.
	/// </summary>
	protected bool IsAnimationOver(Animation animation)
	{
		if(animation.IsPlaying(animationName))
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// The suffix "ie" maps to Lie and "pa" to Pa, checked in that order, and any other name maps
	/// to AnimationOver.
	/// </summary>
	protected void SetNextTransition()
	{
		if(animationName.EndsWith(Lie))
		{
			NextTransition = Transition.Lie;
		}
		else if(animationName.EndsWith(Pa))
		{
			NextTransition = Transition.Pa;
		}
		else
		{
			NextTransition = Transition.AnimationOver;
		}
	}
	
	/// <summary>
	/// Uses a 0.01 dead band: with far 1, a distance of 1.2 moves the parent forward and 0.98 moves
	/// it back, at one unit per second. A distance between 0.99 and 1.01 leaves it in place.
	/// </summary>
	protected void UpdateDistance(GameObject player, float far)
	{
		float distance = Controller.CalculateDistance();
		if(distance > (far + 0.01f))
		{
			player.transform.parent.transform.Translate(Vector3.forward * Time.deltaTime);
		}
		else if(distance < (far - 0.01f))
		{
			player.transform.parent.transform.Translate(Vector3.back * Time.deltaTime);
		}
	}
	
	protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
	
	public void AddTransition(Transition trans, StateID id)
	{
		if(trans == Transition.NullTransition)
		{
			Debug.LogError("FSMState ERROR: NullTransition is not allowed for a real transition");
			return;
		}
		
		if(id == StateID.NullStateID)
		{
			Debug.LogError("FSMState ERROR: NullStateID is not allowed for a real ID");
			return;
		}
		
		if(map.ContainsKey(trans))
		{
			Debug.LogError("FSMState ERROR: State " + stateID.ToString() + " already has transition " + trans.ToString() + "Impossible to assign to another state");
			return;
		}
		else
		{
			map.Add(trans, id);
		}
	}
	
	public void DeleteTransition(Transition trans)
	{
		if(trans == Transition.NullTransition)
		{
			Debug.LogError("FSMState ERROR: NullTransition is not allowed");
			return;
		}
		
		if(map.ContainsKey(trans))
		{
			map.Remove(trans);
		}
		else
		{
			Debug.LogError("FSMState ERROR: Transition " + trans.ToString() + " passed to " + stateID.ToString() + " was not on the state's transition list" );
		}
	}
	
	public StateID GetOutputState(Transition trans)
	{
		if(map.ContainsKey(trans))
			return map[trans];
		
		return StateID.NullStateID;
	}
	
	/// <summary>
	/// Do work before entering the current state.this is for reset.
	/// </summary>
	public virtual void DoBeforeEntering()
	{
		
	}
	
	public virtual void DoBeforeLeaving()
	{
		
	}
}
