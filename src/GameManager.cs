/*
 * Runs a round. StartGame shows the target line and plant, and Update then spawns a random shape
 * and material whenever no brick is falling, each spawn taking one brick from the model. A
 * PlayerKernalData listener raises the target line by 5 when HighScore reaches it and grants
 * reward bricks. GameOver saves the rounded high score and resets the line, the text, the model
 * values and the timer. ShowRainbow and DestroyRainbow broadcast to every brick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public delegate void del_MakeRainbow(bool bo);
public class GameManager : MonoBehaviour {
    public BrickManager[] bricks;
    public Material[] brickMaterials;
    [HideInInspector]
    public BrickManager InstanceBrick;
    private Vector3 spawnPosition;

    private float addTopSpawnPosition=2;
    private Material spawnMaterial;
    private Transform brickParent;

    private Ctr ctr;
    [HideInInspector]
    public bool isStartGame;
    [HideInInspector]
    public bool isPause;

    //飘出来的奖励数目
    public Image rewardBricksByTarget;

    public Image rewardBricksByAds;

    public Sprite[] backgroundSprites;
    //判断是否增加了方块高度
    public bool isAddDisappearText;
    private Vector3 disappearTextPosition;

    private float OriginalTargetLineOfX;
    /// <summary>
    /// Target line y is stored as the goal height; MoveTargetLineOfY adds the 0.125 offset.
    /// </summary>
    private float OriginalTargetLineOfY =5f;
    //记录目标线的纵坐标
    private float targetLineOfY = 5;

    private float OriginalPlantOfX;
    private float OriginalPlantOfY;

    //记录最原始的Targetlinetext位置
    private Vector3 OriginalTargetLineTextlocalScale;
    //计时
    public float t = 0;

    public static event del_MakeRainbow eveMakeRainbow;
    private void Awake()
    {
        Model.PlayerKernalData.evePlayerKernalData += TargetLineMove;
        ctr = GetComponent<Ctr>();
    }
    // Use this for initialization
    void Start () {
        OriginalTargetLineOfX = -ctr.cameraManager.OriginalCameraSize * ctr.mainCamera.aspect;

        OriginalTargetLineTextlocalScale = ctr.backGround.transform.localScale;
    }
	
	// Update is called once per frame
	void Update () {
        if (isStartGame)
        {
            t += Time.deltaTime;
            // t is reset only in GameOver, so after the first 1.5 seconds a brick spawns as soon
            // as BrickManager clears InstanceBrick.
            if (t >= 1.5f && InstanceBrick == null)
            {
                SpawnBrick();
            }
        }
	}

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        RestoreTargetLine();
        RestoreTargetLineHighText();
        isStartGame = false;
        // Saving and showing come before RestoreHighScore, so this round's score is used before
        // the model resets it.
        RecordData.Instance.SaveData(Mathf.RoundToInt(Model.PlayerKernalDataProxy.GetInstance().HighScore));
        ctr.view.ShowCurrentHighOfRainbow();
        Model.PlayerKernalDataProxy.GetInstance().RestoreHighScore();
        Model.PlayerKernalDataProxy.GetInstance().RestoreRemainBricks();
        ctr.view.RestoreAds();
        ctr.view.ShowHistoryDataOfMenu();
        t = 0;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        ctr.targetLine.gameObject.SetActive(true);
        ctr.plant.gameObject.SetActive(true);
        ctr.plantManager.meshrenderer.enabled = true;
        MoveTargetLineOfX(OriginalTargetLineOfX);
        MoveTargetLineOfY(OriginalTargetLineOfY);
        ctr.plant.transform.DOMoveX(OriginalPlantOfX, 1).SetEase(Ease.InExpo);
        ctr.plant.transform.DOMoveY(OriginalPlantOfY, 1).SetEase(Ease.OutQuart);
        ctr.rainbowBackground.sprite = backgroundSprites[UnityEngine.Random.Range(0, backgroundSprites.Length)];
        isStartGame = true;
    }

    /// <summary>
    /// 显示目标线高度文本
    /// </summary>
    public void ShowTargetLineHighText()
    {
        // The text is the line's y minus the 0.125 offset plus 5, truncated, so a line at 10.125
        // reads "15m".
        ctr.targetLineHighText.text = ((int)(ctr.targetLine.transform.position.y - 0.125f + 5)).ToString() + "m";
        // The label scales with zoom: at twice the original camera size, with factor 0.6, it is
        // 1.2 times its original scale.
        float scaleRatio = ctr.mainCamera.orthographicSize / ctr.cameraManager.OriginalCameraSize;
        float factor = 0.6f;
        float scaleX = OriginalTargetLineTextlocalScale.x * scaleRatio * factor;
        float scaleY = OriginalTargetLineTextlocalScale.y * scaleRatio * factor;
        ctr.backGround.localScale = new Vector3(scaleX, scaleY, 1);
        ctr.backGround.localPosition = new Vector3(scaleX * 0.5f, -scaleY * 0.5f - 0.125f, 0);
    }

    /// <summary>
    /// 复原目标线高度文本
    /// </summary>
    public void RestoreTargetLineHighText()
    {
        ctr.targetLineHighText.text = "5m";
        ctr.backGround.localScale = OriginalTargetLineTextlocalScale;
        ctr.backGround.localPosition = new Vector3(OriginalTargetLineTextlocalScale.x * 0.5f, -OriginalTargetLineTextlocalScale.y * 0.5f - 0.125f, 0);
    }

    /// <summary>
    /// 数据监听:达到目标线后上移目标线
    /// </summary>
    /// <param name="kv"></param>
    private void TargetLineMove(KeyValueUpdate kv)
    {
        // Triggers within 0.03 of the target, so with the target at 5 a score of 4.98 counts. The
        // target rises only one step of 5 per update, even if the score jumps past two targets.
        if (kv.Key.Equals("HighScore") && (float)kv.Value > targetLineOfY - 0.03f)
        {
            isAddDisappearText = true;
            targetLineOfY += 5;
            Model.PlayerKernalDataProxy.GetInstance().AccessRewardBricks();
            MoveTargetLineOfY(targetLineOfY);
            ShowTargetLineHighText();
        }
    }

    /// <summary>
    /// 飘出奖励的方块数目
    /// </summary>
    /// <param name="spawnPoint"></param>
    public void AddDisappearText(Vector3 spawnPoint)
    {
        // spawnPoint is a screen position from BrickManager, and clearing the flag limits the
        // label to one brick per target reached.
        rewardBricksByTarget.transform.position = spawnPoint;
        rewardBricksByTarget.gameObject.SetActive(true);
        ctr.audioManager.PlayAddScore();
        isAddDisappearText = false;
    }

    public void RewardBricks()
    {
        StartCoroutine("WaitReward");
    }

    /// <summary>
    /// Started by name in RewardBricks, so renaming this method means updating that string.
    /// </summary>
    private IEnumerator WaitReward()
    {
        yield return new WaitForSeconds(0.5f);
        rewardBricksByAds.gameObject.SetActive(true);
        ctr.audioManager.PlayAddScore();
    }

    public void MoveTargetLineOfX(float x)
    {
        ctr.targetLine.transform.DOMoveX(x, 1).SetEase(Ease.InExpo);
    }

    public void MoveTargetLineOfY(float y)
    {
        ctr.targetLine.transform.DOMoveY(y + 0.125f, 1).SetEase(Ease.OutQuart);
    }

    /// <summary>
    /// 复原目标线
    /// </summary>
    public void RestoreTargetLine()
    {
        ctr.targetLine.gameObject.SetActive(false);
        // Snaps the hidden line to local (0, 10, 15), and StartGame later tweens it to its
        // starting x and y.
        ctr.targetLine.transform.localPosition = new Vector3(0, 10, 15);
        targetLineOfY = OriginalTargetLineOfY;
    }

    /// <summary>
    /// 生成方块
    /// </summary>
    private void SpawnBrick()
    {
        // Integer Random.Range excludes its upper bound, so indices stay valid. The shape index
        // also becomes BrickNum for the height lookup.
        int brickIndex = UnityEngine.Random.Range(0, bricks.Length);
        int materialIndex = UnityEngine.Random.Range(0, brickMaterials.Length);
        InstanceBrick = Instantiate<BrickManager>(bricks[brickIndex], SpawnRandomPosition(), Quaternion.identity);
        brickParent = ctr.brickClonePool;
        InstanceBrick.transform.parent = brickParent;
        InstanceBrick.meshRenderer.material = brickMaterials[materialIndex];
        InstanceBrick.ctr = ctr;
        InstanceBrick.BrickNum = brickIndex;
        SetRemainBricks();
    }

    private void SetRemainBricks()
    {
        Model.PlayerKernalDataProxy.GetInstance().DecreaseRemainBricks();
    }

    /// <summary>
    /// 随机生成位置
    /// </summary>
    /// <returns></returns>
    private Vector3 SpawnRandomPosition()
    {
        float size = ctr.mainCamera.orthographicSize;
        // With size 5 and aspect 0.5, x falls within ±1.675 and y is 5 × 2 − 1 + 2 = 11.
        float rangeX = size * ctr.mainCamera.aspect * 0.67f;
        spawnPosition.x = UnityEngine.Random.Range(-rangeX, rangeX);
        spawnPosition.y = size * 2 - 1 + addTopSpawnPosition;
        spawnPosition.z = 0;
        return spawnPosition;
    }

    /// <summary>
    /// 显示彩虹
    /// </summary>
    public void ShowRainbow()
    {
        // With no brick subscribed, the background rainbow does not fade either.
        if (eveMakeRainbow != null)
        {
            ctr.rainbowBackground2.DOFade(1, 3);
            eveMakeRainbow(true);
        }
    }

    /// <summary>
    /// 销毁彩虹
    /// </summary>
    public void DestroyRainbow()
    {
        if (eveMakeRainbow != null)
        {
            ctr.rainbowBackground2.DOFade(0, 3);
            eveMakeRainbow(false);
        }
    }
}
