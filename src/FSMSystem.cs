/*
 * Holds a list of FSMState objects with unique IDs plus a current state, and calls the current
 * state's Update each time its own Update is called. The first state added becomes current without
 * its enter hook being called. PerformTransition calls the old state's DoBeforeLeaving and then
 * the new state's DoBeforeEntering, while SetCurrentState calls only the enter hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSMSystem
{
    private List<FSMState> states;

    private StateID currentStateID;
    public StateID CurrentStateID { get { return currentStateID; } }
    private FSMState currentState;
    public FSMState CurrentState { get { return currentState; } }

    public FSMSystem()
    {
        states = new List<FSMState>();
    }

    public void AddState(FSMState s)
    {
        if (s == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
        }

        // The first state becomes current directly, and DoBeforeEntering is not called for it.
        if (states.Count == 0)
        {
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        // IDs must be unique; a duplicate is logged and not added.
        foreach (FSMState state in states)
        {
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID +
                                 " because state has already been added");
                return;
            }
        }
        states.Add(s);
    }

    public void SetCurrentState(StateID stateID)
    {
        bool isFind = false;
        foreach (FSMState s in states)
        {
            if (s.ID == stateID)
            {
                currentState = s;
                currentStateID = stateID;
                currentState.DoBeforeEntering();
                isFind = true;
                break;
            }
        }
        if (!isFind)
        {
            Debug.LogError("Not found StateID: " + stateID);
        }
    }

    public void DeleteState(StateID id)
    {
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        foreach (FSMState state in states)
        {
            if (state.ID == id)
            {
                // Returning right after Remove keeps the foreach from continuing over the changed
                // list.
                states.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: Impossible to delete state " + id +
                       ". It was not on the list of states");
    }

    public void PerformTransition(StateID nextStateID)
    {
        if (nextStateID == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: State " + currentStateID + " does not have a target state ");
            return;
        }

        // Update the currentStateID and currentState		
        currentStateID = nextStateID;
        foreach (FSMState state in states)
        {
            if (state.ID == currentStateID)
            {
                // The leave hook runs on the old state before the switch, and the enter hook runs
                // on the new one after it.
                currentState.DoBeforeLeaving();

                currentState = state;

                currentState.DoBeforeEntering();
                break;
            }
        }

    }

    public void Update()
    {
        // Nothing runs before a state has been added or while the current ID is NullStateID.
        if (currentState != null && currentStateID != StateID.NullStateID)
        {
            currentState.Update();
        }
        
    }
}
