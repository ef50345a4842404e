using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 状态机管理.用来管理添加 删除 功能，也是从哪个状态到哪个状态的转换
/// </summary>
public class FSMSystem
{
    /// <summary>
    /// State IDs are kept unique by AddState; lookups scan this list linearly.
    /// </summary>
    private List<FSMState> states;

    // The only way one can change the state of the FSM is by performing a transition
    // Don’t change the CurrentState directly

    private StateID currentStateID;
    public StateID CurrentStateID { get { return currentStateID; } }
    private FSMState currentState;
    public FSMState CurrentState { get { return currentState; } }

    public FSMSystem()
    {
        states = new List<FSMState>();
    }



    /// <summary>
    /// Sets the starting state without calling DoBeforeLeaving on any previous state; it is not
    /// checked against the registered list and throws on null.
    /// </summary>
    public void SetCurrentState(FSMState s)//设置当前状态,并调用DoBeforeEntering方法
    {
        currentState = s;
        currentStateID = s.ID;

        //执行当前状态的DoBeforeEntering方法
        s.DoBeforeEntering();
    }

    /// This method places new states inside the FSM,
    /// or prints an ERROR message if the state was already inside the List.
    /// First, it checks if the state is not null (Reference does not point to nothing) and
    /// if the state is not already inside the List. Then, it inserts this new state inside the List.
    /// Remember that States added or removed from the List is not the same as equals.
    public void AddState(FSMState s, Ctr ctr)
    {
        // Check for Null reference before adding
        if (s == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }

        // Every added state receives the controller and this machine before the duplicate check,
        // so a rejected duplicate is still wired to this FSM.
        s.CTR = ctr;

        s.FSM = this;

        if (states.Count == 0)
        {
            states.Add(s);
            return;
        }

        // Add the state to the List if it's not inside it
        foreach (FSMState state in states)
        {
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID.ToString() +
                               " because state has already been added");
                return;
            }
        }
        states.Add(s);
    }


    /// This method delete a state from the FSM List if it exists, 
    ///   or prints an ERROR message if the state was not on the List.
    /// First, it checks if the state is not null (Reference not pointing to nothing) and
    /// if the state exists in the current list.
    /// Then it removes the state from the List.
    public void DeleteState(StateID id)
    {
        // Check for NullState before deleting
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        // Search the List and delete the state if it's inside it
        foreach (FSMState state in states)
        {
            if (state.ID == id)
            {
                // Removing inside the foreach is only valid because the method returns right
                // after.
                states.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: Impossible to delete state " + id.ToString() +
                   ". It was not on the list of states");
    }

    /// This method is used to make transitions between states.
    /// If current state DOES NOT have a transition trans, its an ERROR.
    /// If current state have a transition trans, 
    ///   then gets the ID of the state that trans is leading, called outputState.
    /// Then changes the CurrentStateID and CurrentState to there corresponding values on the State 
    ///   that outputState leads too after going trans
    /// Finally, it updates the currentState by referring to the List, finding the id that matches outputStateID
    /// The States is what controls all of the decisions of the FSM.
    /// That’s why a State have to have a Map of all its possible transitions
    /// and which states it leads when it traverses each transition.
    public void PerformTransition(Transition trans)
    {
        // Check for NullTransition before changing the current state
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
            return;
        }

        // Check if the currentState has the transition passed as argument
        StateID id = currentState.GetOutputState(trans);
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state " +
                           " for transition " + trans.ToString());
            return;
        }

        // Update the currentStateID and currentState		
        currentStateID = id;
        foreach (FSMState state in states)
        {
            if (state.ID == currentStateID)
            {
                // Do the post processing of the state before setting the new one
                currentState.DoBeforeLeaving();

                currentState = state;

                // Reset the state to its desired condition before it can reason or act
                currentState.DoBeforeEntering();
                break;
            }
        }

    } // PerformTransition()

}
