/*
 * End-of-run state. Entering shows the rainbow, runs the game manager's GameOver and hides the
 * play UI. After a 3-second delay it shows the rainbow UI and checks whether the score qualifies
 * for the ranking. Leaving hides that UI and destroys the rainbow. Name entry and both exit
 * buttons work through RecordData, and isInputName decides whether an automatic entry is saved on
 * exit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RainbowState : FSMState
{
    void Awake()
    {
        stateID = StateID.Rainbow;
        AddTransition(Transition.OnClickRainbowToMenu, StateID.Menu);//点击退出至主菜单UI
        AddTransition(Transition.OnClickRainbowToPlay, StateID.Play);//点击找回砖块重新开始游戏
    }

    public override void DoBeforeEntering()
    {
        ctr.gameManager.ShowRainbow();

        ctr.view.HideRainbowUI();
        //隐藏障碍，隐藏挡板，停止生成障碍
        ctr.gameManager.GameOver();
        //隐藏计数眼睛
        ctr.view.HidePlayUI();
        // Started by name so the delay runs as a coroutine on this MonoBehaviour while the
        // transition finishes.
        StartCoroutine("ShowGameOverUI");

    }

    public override void DoBeforeLeaving()
    {
        ctr.view.HideRainbowUI();

        ctr.gameManager.DestroyRainbow();
    }


    /// <summary>
    /// 点击退出至主菜单UI
    /// </summary>
    public void OnClickRainbowToMenu()
    {
        ctr.audioManager.PlayOnClickUI();

        // Saves the run under a default name unless the player has already entered one.
        RecordData.Instance.AutoInputRankInfo();




        fsm.PerformTransition(Transition.OnClickRainbowToMenu);
    }
    /// <summary>
    /// 点击找回砖块重新开始游戏
    /// </summary>
    public void OnClickRainbowToPlay()
    {
        ctr.audioManager.PlayOnClickUI();

        RecordData.Instance.AutoInputRankInfo();
        // The game is restarted and the camera restored before the transition, so Play's
        // DoBeforeEntering runs against a fresh game.
        ctr.gameManager.StartGame();


        ctr.cameraManager.CameraRestore();
        fsm.PerformTransition(Transition.OnClickRainbowToPlay);
    }




    IEnumerator ShowGameOverUI()
    {
        ctr.audioManager.StopPlayMusic();//停止游戏背景音乐
        yield return new WaitForSeconds(3);
        ctr.view.ShowRainbowUI();

        ctr.targetLine.transform.localPosition = new Vector3(0, 10, 15);//层级
        // Offers name entry only when the score qualifies, and reads the score shown in the view.
        RecordData.Instance.IsShowRankUI();

        // Cleared on every arrival, so leaving without entering a name produces an automatic
        // entry.
        RecordData.Instance.isInputName = false;
    }


    public void OnClickShowNameRankUI()
    {
        ctr.audioManager.PlayOnClickUI();


        ctr.view.ShowRankUI();
        RecordData.Instance.LoadPrefab();

        ctr.view.ShowRankUIAddName();
    }

    public void OnClickAddName()
    {
        ctr.audioManager.PlayOnClickUI();


        // Saves the typed name with the run's score and redraws the ranking rows.
        RecordData.Instance.GameOverSave(ctr.view.RankUIAddName());
        ctr.view.HideInputButton();
        ctr.view.ClearInputField();

        // Set so that AutoInputRankInfo skips its default-name save when the player leaves.
        RecordData.Instance.isInputName = true;
    }

}
