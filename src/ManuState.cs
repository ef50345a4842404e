/*
 * Main menu state. Entering starts the menu music when needed and shows the menu UI. The start
 * button moves to Play, and the rank buttons open and close the ranking panel without changing
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManuState : FSMState
{
    void Awake()
    {
        stateID = StateID.Menu;
        AddTransition(Transition.OnClickStartPlay, StateID.Play);//点击开始游戏转换玩游戏状态
    }
    public override void DoBeforeEntering()
    {
        // Restarts menu music only when channel 0 holds another clip or none, so coming back to
        // the menu doesn't restart a track already playing.
        if (ctr.audioManager.audioSource[0].clip != ctr.audioManager.audMenuMusic || ctr.audioManager.audioSource[0].clip == null)
        {
            ctr.audioManager.PlayMenuMusic();
        }
        ctr.view.ShowMenuUI();
    }
    public override void DoBeforeLeaving()
    {
        ctr.view.HideMenuUI();
    }

    /// <summary>
    /// 点击开始游戏转换玩游戏状态
    /// </summary>
    public void OnClickStartPlay()
    {

        // Clicks are ignored until the view has set isEndShowStartUI. Clearing it after the
        // transition means further taps do nothing until the view sets it again.
        if (ctr.view.isEndShowStartUI)
        {
            ctr.audioManager.PlayOnClickUI();
            ctr.gameManager.StartGame();
            ctr.cameraManager.CameraRestore();
            fsm.PerformTransition(Transition.OnClickStartPlay);
            ctr.view.isEndShowStartUI = false;
        }


    }

    public void OnClickRank()
    {
        ctr.audioManager.PlayOnClickUI();
        ctr.view.ShowRankUI();
        // Rebuilds the ranking rows from RecordData's list each time the panel opens.
        RecordData.Instance.LoadPrefab();
        ctr.view.ShowNoRankUIAddName();
        ctr.view.HideMenuNameUI();
    }
    public void OnClickHideRank()
    {
        ctr.audioManager.PlayOnClickUI();
        ctr.view.HideRankUI();
        ctr.view.ShowMenuNameUI();
    }
}
