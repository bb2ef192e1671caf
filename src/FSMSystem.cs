using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a fighter's states; the first state added is the current one. A transition moves to the
/// state that the current state maps it to.
/// </summary>
public class FSMSystem
{
    private List<FSMState> states;

    private StateID currentStateID;
    public StateID CurrentStateID
    {
        get
        {
            return currentStateID;
        }
    }

    private FSMState currentState;
    public FSMState CurrentState
    {
        get
        {
            return currentState;
        }
    }

    public FSMSystem()
    {
        states = new List<FSMState>();
    }

    /// <summary>
    /// The first state added becomes the current state without DoBeforeEntering; a state whose ID
    /// is already there is logged and ignored.
    /// </summary>
    public void AddState(FSMState s)
    {
        if (s == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }

        if (states.Count == 0)
        {
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        foreach (FSMState state in states)
        {
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID.ToString() + " because state has already been added");
                return;
            }
        }

        states.Add(s);
    }

    /// <summary>
    /// NullTransition, a transition the current state does not map, or a target state that was
    /// never added is logged and changes nothing.
    /// </summary>
    public void PerformTransition(Transition trans)
    {
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
            return;
        }

        if (currentState == null)
        {
            Debug.LogError("FSM ERROR: There is no current state for transition " + trans.ToString());
            return;
        }

        StateID id = currentState.GetOutputState(trans);
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state for transition " + trans.ToString());
            return;
        }

        foreach (FSMState state in states)
        {
            if (state.ID == id)
            {
                currentState.DoBeforeLeaving();

                currentState = state;
                currentStateID = id;

                currentState.DoBeforeEntering();
                return;
            }
        }

        Debug.LogError("FSM ERROR: State " + id.ToString() + " for transition " + trans.ToString() + " was never added");
    }
}
