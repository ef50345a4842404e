/*
 * Game-over screen state. Entering shows the game-over UI, and leaving hides it and the ads. After
 * a reward ad, the player is credited with bricks, gameManager.t is zeroed and the state moves to
 * Play. The exit button plays a click and moves to Rainbow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverState : FSMState
{
    private void Awake()
    {
        stateID = StateID.Gameover;
        AddTransition(Transition.EnterRewardAdsStartGame, StateID.Play);//看完广告从GameOverUI开始游戏
        AddTransition(Transition.OnClickGameOverToRainbow, StateID.Rainbow);//点击退出至彩虹UI
    }

    public override void DoBeforeEntering()
    {
        ctr.view.ShowGameOverUI();
    }
    public override void DoBeforeLeaving()
    {
        ctr.view.HideAds();
        ctr.view.HideGameOverUI();
    }
    /// <summary>
    /// 看完广告从GameOverUI开始游戏
    /// </summary>
    public void EnterRewardAdsStartGame()
    {
        //计算奖励次数
        Model.PlayerKernalDataProxy.GetInstance().RewardAdsBricks();
        //更新游戏数据
        ctr.gameManager.RewardBricks();
        //皮肤使用时间清0;
        ctr.gameManager.t = 0;
        // PerformTransition runs this state's DoBeforeLeaving first, so the ads and game-over UI
        // are hidden before Play's DoBeforeEntering shows its own UI.
        fsm.PerformTransition(Transition.EnterRewardAdsStartGame);
    }
    /// <summary>
    /// 点击退出至彩虹UI
    /// </summary>
    public void OnClickGameOverToRainbow()
    {
        ctr.audioManager.PlayOnClickUI();
        fsm.PerformTransition(Transition.OnClickGameOverToRainbow);
    }
}
