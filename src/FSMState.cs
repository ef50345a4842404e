using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态ID: every state that FSMSystem can hold; NullStateID stands for no state.
/// </summary>
public enum StateID
{
    NullStateID = 0,
    Menu,
    Play,
    Pause,
    Gameover,
    Rainbow
}

/// <summary>
/// 状态转换: every transition that a state can take; NullTransition stands for none.
/// </summary>
public enum Transition
{
    NullTransition = 0,
    OnClickStartPlay,
    OnClickPlayToPause,
    EnterGameOver,
    OnClickPauseToPlay,
    OnClickPauseToRainbow,
    EnterRewardAdsStartGame,
    OnClickGameOverToRainbow,
    OnClickRainbowToMenu,
    OnClickRainbowToPlay
}

/// <summary>
/// 状态基类: each state sets its stateID and its transitions in Awake; FSMSystem.AddState hands it
/// the controller and the machine.
/// </summary>
public abstract class FSMState : MonoBehaviour
{
    protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
    protected StateID stateID;
    public StateID ID { get { return stateID; } }

    protected Ctr ctr;
    public Ctr CTR { set { ctr = value; } }

    protected FSMSystem fsm;
    public FSMSystem FSM { set { fsm = value; } }

    /// <summary>
    /// 添加转换条件: trans leads from this state to the state id.
    /// </summary>
    public void AddTransition(Transition trans, StateID id)
    {
        if (trans == Transition.NullTransition || id == StateID.NullStateID)
        {
            Debug.LogError("FSMState ERROR: NullTransition and NullStateID are not allowed for a real transition");
            return;
        }
        if (map.ContainsKey(trans))
        {
            Debug.LogError("FSMState ERROR: State " + stateID.ToString() + " already has transition " + trans.ToString());
            return;
        }
        map.Add(trans, id);
    }

    /// <summary>
    /// 获取转换后的状态: NullStateID when this state has no such transition.
    /// </summary>
    public StateID GetOutputState(Transition trans)
    {
        if (map.ContainsKey(trans))
        {
            return map[trans];
        }
        return StateID.NullStateID;
    }

    public virtual void DoBeforeEntering()
    {
    }

    public virtual void DoBeforeLeaving()
    {
    }
}
