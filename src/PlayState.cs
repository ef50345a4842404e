/*
 * Gameplay state. Entering starts the play music if it isn't already playing, shows the play UI
 * and flags the game as started. Pause and game-over events move on to Pause or Gameover.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayState : FSMState
{
    void Awake()
    {
        stateID = StateID.Play;
        AddTransition(Transition.OnClickPlayToPause, StateID.Pause);//点击暂停游戏转换暂停游戏状态
        AddTransition(Transition.EnterGameOver, StateID.Gameover);//检测到结束游戏转换结束游戏状态
    }

    public override void DoBeforeEntering()
    {
        // Music is only restarted when channel 0 holds a different clip, so resuming from Pause
        // keeps the current track going.
        if (ctr.audioManager.audioSource[0].clip != ctr.audioManager.audPlayMusic || ctr.audioManager.audioSource[0].clip == null)
        {
            ctr.audioManager.PlayPlayMusic();
        }
        ctr.view.ShowPlayUI();
        // Set on every entry, including a return from Pause.
        ctr.gameManager.isStartGame = true;
    }

    /// <summary>
    /// Nothing is hidden here, so the play UI stays visible under the Pause and Gameover screens.
    /// </summary>
    public override void DoBeforeLeaving()
    {

    }

    /// <summary>
    /// 点击暂停游戏转换暂停游戏状态
    /// </summary>
    public void OnClickPlayToPause()
    {
        ctr.audioManager.PlayOnClickUI();
        fsm.PerformTransition(Transition.OnClickPlayToPause);
    }

    /// <summary>
    /// 检测到结束游戏转换结束游戏状态
    /// </summary>
    public void EnterGameOver()
    {
        fsm.PerformTransition(Transition.EnterGameOver);
    }
}
