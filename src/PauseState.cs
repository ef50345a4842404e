/*
 * Pause state. Entering shows the pause UI and leaving hides it. Its two buttons resume Play or
 * exit to Rainbow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseState : FSMState
{
    void Awake()
    {
        stateID = StateID.Pause;
        AddTransition(Transition.OnClickPauseToPlay, StateID.Play);//点击开始游戏转换玩游戏状态
        AddTransition(Transition.OnClickPauseToRainbow, StateID.Rainbow);//点击退出至彩虹UI
    }
    public override void DoBeforeEntering()
    {
        ctr.view.ShowPauseUI();
    }
    public override void DoBeforeLeaving()
    {
        ctr.view.HidePauseUI();
    }

    /// <summary>
    /// 再玩一次
    /// </summary>
    public void OnClickPauseToPlay()
    {
        ctr.audioManager.PlayOnClickUI();
        // The click sound always plays, but the transition only happens once the view has set
        // isEndShowPauseUI. Resetting it afterwards stops a second tap from firing another
        // transition.
        if (ctr.view.isEndShowPauseUI)
        {
            fsm.PerformTransition(Transition.OnClickPauseToPlay);
            ctr.view.isEndShowPauseUI = false;
        }
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void OnClickPauseToRainbow()
    {
        ctr.audioManager.PlayOnClickUI();
        if (ctr.view.isEndShowPauseUI)
        {
            fsm.PerformTransition(Transition.OnClickPauseToRainbow);
            ctr.view.isEndShowPauseUI = false;
        }
    }
}
