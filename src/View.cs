/*
 * Runs the game's screens. Awake finds each menu, play, pause, game-over, rainbow and rank element
 * under Canvas once, and public methods called from outside then show, hide and animate them with
 * DOTween. The class listens to the static PlayerKernalData update event and rewrites the play
 * screen's score and brick texts whenever either value changes. Panels slide to on-screen
 * positions or scale up from zero when shown, and are put back at fixed off-screen positions or
 * zero scale when hidden, so every later show animates from the same start. Pause and game-over
 * freeze gameplay with Time.timeScale and animate on unscaled time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using Model;

public class View : MonoBehaviour
{
    /// <summary>
    /// This is assigned from outside. The pause, game-over and rainbow methods reach its
    /// gameManager and audioManager, so it must be set before they run.
    /// </summary>
    [HideInInspector]
    public Ctr ctr;
    public GameObject Canvas;

    private RectTransform menuUI;
    private RectTransform menuNameUI;
    private RectTransform menuStartUI;
    private RectTransform menuAudioUI;
    private RectTransform menuAudio;
    private RectTransform menuUnAudio;
    private RectTransform menuRankUI;
    private Button menuStartUIButton;
    private RectTransform menuShareUI;
    private RectTransform menuBestScoreImage;
    private Text menuHistoryhigh;
    private RectTransform menuBgImage;
    private RectTransform menuFadeImg;

    private RectTransform playUI;
    private Text playUIHighScore;
    private Text playUIRemainBricksScore;

    private RectTransform pauseUI;
    private RectTransform pauseContinueGameUI;
    private RectTransform pauseRainbowUI;
    private RectTransform pauseShareUI;

    private RectTransform gameOverUI;
    private RectTransform gameOverRewardAdsUI;
    private RectTransform gameOverRainbowUI;

    private RectTransform rainbowUI;
    private RectTransform rainbowRestartGameUI;
    private RectTransform rainbowGoHomeUI;
    private RectTransform rainbowStarUI;
    private RectTransform rainbowShareUI;
    private RectTransform rainbowHistoryhigh;
    private RectTransform rainbowCurrentScore;
    private RectTransform rainbowNameUI;
    private Text historyhigh;
    [HideInInspector]
    public Text currentScore;
    [HideInInspector]
    public Text inputHighText;

    private RectTransform rankUI;
    private RectTransform rankNameUI;
    private RectTransform inputUI;
    [HideInInspector]
    public RectTransform setInfo;
    private InputField inputName;
    private RectTransform inputButton;
    private RectTransform rankShareUI;
    private Text gameNums;
    private RectTransform rankShare;

    /// <summary>
    /// This class sets these flags to true when the best-score badge or the pause continue button
    /// finishes its tween; nothing here sets them back to false.
    /// </summary>
    public bool isEndShowStartUI;
    public bool isEndShowPauseUI;



    void Awake()
    {

        // Both handlers receive every update from the shared event and each picks out its own key.
        PlayerKernalData.evePlayerKernalData += DisplayHighScore;
        PlayerKernalData.evePlayerKernalData += DisplayRemainBricks;
        //Start
        menuUI = Canvas.transform.Find("MenuUI") as RectTransform;
        menuNameUI = Canvas.transform.Find("MenuUI/MenuNameUI") as RectTransform;
        menuStartUI = Canvas.transform.Find("MenuUI/MenuStartUI") as RectTransform;
        menuAudioUI = Canvas.transform.Find("MenuUI/MenuAudioUI") as RectTransform;
        menuAudio = Canvas.transform.Find("MenuUI/MenuAudioUI/MenuAudio") as RectTransform;
        menuUnAudio = Canvas.transform.Find("MenuUI/MenuAudioUI/MenuUnAudio") as RectTransform;
        menuRankUI = Canvas.transform.Find("MenuUI/MenuRankUI") as RectTransform;
        menuStartUIButton = Canvas.transform.Find("MenuUI/MenuStarUI").GetComponent<Button>();
        menuShareUI = Canvas.transform.Find("MenuUI/MenuShareUI") as RectTransform;
        menuBgImage = Canvas.transform.Find("MenuUI/MenuBgImage") as RectTransform;
        menuBestScoreImage = Canvas.transform.Find("MenuUI/MenuBestScoreImage") as RectTransform;
        // GetComponent throws if the path is missing, whereas the lookups that use `as
        // RectTransform` just leave the field null.
        menuHistoryhigh = Canvas.transform.Find("MenuUI/MenuBestScoreImage/MenuHistoryhigh").GetComponent<Text>();
        menuFadeImg = Canvas.transform.Find("MenuUI/MenuFadeImg") as RectTransform;
        //Play
        playUI = Canvas.transform.Find("PlayUI") as RectTransform;
        playUIRemainBricksScore = Canvas.transform.Find("PlayUI/PlayUIRemainBricksScore").GetComponent<Text>();
        playUIHighScore = Canvas.transform.Find("PlayUI/PlayUIHighScore").GetComponent<Text>();
        //Pause
        pauseUI = Canvas.transform.Find("PauseUI") as RectTransform;
        pauseContinueGameUI = Canvas.transform.Find("PauseUI/PauseContinueGameUI") as RectTransform;
        pauseRainbowUI = Canvas.transform.Find("PauseUI/PauseRainbowUI") as RectTransform;
        pauseShareUI = Canvas.transform.Find("PauseUI/PauseShareUI") as RectTransform;
        //GameOver
        gameOverUI = Canvas.transform.Find("GameOverUI") as RectTransform;
        gameOverRewardAdsUI = Canvas.transform.Find("GameOverUI/GameOverRewardAdsUI") as RectTransform;
        gameOverRainbowUI = Canvas.transform.Find("GameOverUI/GameOverRainbowUI") as RectTransform;
        //Rainbow
        rainbowUI = Canvas.transform.Find("RainbowUI") as RectTransform;
        rainbowRestartGameUI = Canvas.transform.Find("RainbowUI/Rainbow2/RainbowRestartGameUI") as RectTransform;
        rainbowGoHomeUI = Canvas.transform.Find("RainbowUI/Rainbow1/RainbowGoHomeUI") as RectTransform;
        rainbowStarUI = Canvas.transform.Find("RainbowUI/Rainbow1/RainbowStarUI") as RectTransform;
        rainbowShareUI = Canvas.transform.Find("RainbowUI/Rainbow1/RainbowShareUI") as RectTransform;
        rainbowHistoryhigh = Canvas.transform.Find("RainbowUI/Rainbow3/RainbowHistoryhigh") as RectTransform;
        rainbowCurrentScore = Canvas.transform.Find("RainbowUI/Rainbow3/RainbowCurrentScore") as RectTransform;
        rainbowNameUI = Canvas.transform.Find("RainbowUI/Rainbow3/RainbowNameUI") as RectTransform;
        historyhigh = Canvas.transform.Find("RainbowUI/Rainbow3/RainbowHistoryhigh/Historyhigh").GetComponent<Text>();
        currentScore = Canvas.transform.Find("RainbowUI/Rainbow3/RainbowCurrentScore/CurrentScore").GetComponent<Text>();
        //Rank
        rankUI = Canvas.transform.Find("RankUI") as RectTransform;      
        rankNameUI = Canvas.transform.Find("RankUI/RankNameUI") as RectTransform;
        inputUI = Canvas.transform.Find("RankUI/InputUI") as RectTransform;
        setInfo = Canvas.transform.Find("RankUI/RankUI/SetInfo") as RectTransform;
        inputName = Canvas.transform.Find("RankUI/InputUI/Input/InputField").GetComponent<InputField>();
        inputButton = Canvas.transform.Find("RankUI/InputUI/Input/InputButton") as RectTransform;
        inputHighText = Canvas.transform.Find("RankUI/InputUI/InputImage/InputHighText").GetComponent<Text>();
        rankShareUI = Canvas.transform.Find("RankUI/RankShareUI") as RectTransform;
        gameNums = Canvas.transform.Find("RankUI/RankShareUI/GameNums").GetComponent<Text>();
        rankShare = Canvas.transform.Find("RankUI/RankShareUI/RankShare") as RectTransform;
    }
    void Start()
    {
       
    }

    private void DisplayRemainBricks(KeyValueUpdate kv)
    {
        if (kv.Key.Equals("RemainBricks"))
        {
            playUIRemainBricksScore.text = kv.Value.ToString();
        }
    }
    private void DisplayHighScore(KeyValueUpdate kv)
    {
        if (kv.Key.Equals("HighScore"))
        {
            // The cast needs the value boxed as a float; "f1" keeps one decimal place, so 12.34
            // shows as 12.3.
            float num = (float)kv.Value;
            playUIHighScore.text = num.ToString("f1");
        }
    }

    /// <summary>
    /// After one second this bounces the start button between its current Y and -740, 2 seconds
    /// each way, forever; HideMenuUI stops it with DOKill.
    /// </summary>
    private IEnumerator StartUIMove()
    {
        TweenParams para = new TweenParams();
        para.SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(1f);
        menuStartUI.transform.DOLocalMoveY(-740, 2).SetAs(para);
    }

    //MenuUI
    public void ShowMenuUI()
    {
        UISetActive(menuUI, true);
        UISetActive(menuBgImage, true);
        // WaitForSeconds and the default tweens use scaled time, so the menu animates only while
        // Time.timeScale is above zero.
        StartCoroutine(ShowMenuBestScoreImage());
        StartCoroutine(ShowUIout());
    }
    private IEnumerator ShowUIout()
    {
        yield return new WaitForSeconds(0.2f);
        ShowUIInOutQuart(menuNameUI, new Vector3(0, 900, 0), 1.2f);
        // The slide-in takes 1 s, and the StartUIMove coroutine, started by name below, also waits
        // 1 s, so the bounce starts from -700 once the slide has ended.
        ShowUIInOutQuart(menuStartUI, new Vector3(0, -700, 0), 1);
        StartCoroutine("StartUIMove");
        ShowUIInOutQuart(menuAudioUI, new Vector3(-500, -1289, 0), 0.9f);
        ShowUIInOutQuart(menuRankUI, new Vector3(0, -1289, 0), 1f);
        ShowUIInOutQuart(menuShareUI, new Vector3(500, -1289, 0), 1.1f);
    }

    public void HideMenuUI()
    {
        HideMenu();
        menuStartUI.transform.DOKill();
        // Only when the 0.3 s scale-out completes is the button parked off screen and set back to
        // full scale for the next slide-in.
        menuStartUI.transform.DOScale(new Vector3(0, 0, 0), 0.3f).OnComplete(() =>
{
    HideStartUI();
});
    }
    private void HideStartUI()
    {
        menuStartUI.transform.localPosition = new Vector3(0, 3450, 0);
        menuStartUI.transform.localScale = new Vector3(1, 1, 1);
    }

    public void HideMenuNameUI()
    {
        UISetActive(menuNameUI, false);
    }
    public void ShowMenuNameUI()
    {
        UISetActive(menuNameUI, true);
    }

    /// <summary>
    /// Returns the menu parts to their off-screen start points so the next ShowUIout slides them
    /// in. menuStartUI is parked by HideStartUI instead, after its scale-out.
    /// </summary>
    private void HideMenu()
    {
      UISetActive(menuNameUI, false);
      UISetActive(menuAudioUI, false);
      UISetActive(menuRankUI, false);
      UISetActive(menuShareUI, false);
      UISetActive(menuBgImage, false);
      HideMenuBestScoreImage();

        //恢复原始位置
        menuNameUI.transform.localPosition = new Vector3(0, 4270, 0);
        menuAudioUI.transform.localPosition = new Vector3(-720, 2800, 0);
        menuRankUI.transform.localPosition = new Vector3(-240, 2800, 0);
        menuShareUI.transform.localPosition = new Vector3(720, 2800, 0);
       
    }

    private IEnumerator ShowMenuBestScoreImage()
    {
        yield return new WaitForSeconds(1f);
        ShowHistoryDataOfMenu();
        // Grows over 0.5 s from the zero scale that HideMenuBestScoreImage set.
        menuBestScoreImage.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
{
    this.isEndShowStartUI = true;     
});
    }
    private void HideMenuBestScoreImage()
    {
        menuBestScoreImage.localScale = new Vector3(0, 0, 0);
    }
    public void ShowHistoryDataOfMenu()
    {      
        if(menuHistoryhigh != null)
        {
            // Mathf.RoundToInt rounds halves to the even integer, so 12.5 shows as 12 and 13.5 as
            // 14.
            menuHistoryhigh.text = "最佳:" + Mathf.RoundToInt(RecordData.Instance.HistoryHighScore).ToString() + "m";
        }
    }
    public void ShowUnAudio()
    {      
        UISetActive(menuUnAudio, true);
    }
    public void HideUnAudio()
    {
      
        UISetActive(menuUnAudio, false);
    }

    //PlayUI
    public void ShowPlayUI()
    {   
        UISetActive(playUI, true);
    }
    public void HidePlayUI()
    {  
        UISetActive(playUI, false);
    }

    //PauseUI
    public void ShowPauseUI()
    {
        // With timeScale at 0, each tween needs SetUpdate(true) to run on unscaled time; otherwise
        // the buttons would never move.
        ctr.gameManager.isPause = true;
        Time.timeScale = 0;
        UISetActive(pauseUI, true);
        // The targets are 500 apart, and the continue button's 1.2 s tween is the longest; its
        // completion sets isEndShowPauseUI.
        pauseContinueGameUI.transform.DOLocalMove(new Vector3(0, -370, 0), 1.2f).SetUpdate(true).SetEase(Ease.InOutQuart).OnComplete(()=> 
        {
            this.isEndShowPauseUI = true;
        });
        pauseRainbowUI.transform.DOLocalMove(new Vector3(0, -870, 0), 1.1f).SetUpdate(true).SetEase(Ease.InOutQuart);
        pauseShareUI.transform.DOLocalMove(new Vector3(0, -1370, 0), 1f).SetUpdate(true).SetEase(Ease.InOutQuart);
    }
    public void HidePauseUI()
    {
        Time.timeScale = 1;
        ctr.gameManager.isPause = false;
        // Parked instantly at start heights that are also 500 apart, so the next ShowPauseUI
        // slides from the same places.
        pauseContinueGameUI.transform.localPosition = new Vector3(0, 2900, 0);
        pauseRainbowUI.transform.localPosition = new Vector3(0, 2400, 0);
        pauseShareUI.transform.localPosition = new Vector3(0, 1900, 0);
        UISetActive(pauseUI, false);
    }

    //GameOverUI
    public void ShowGameOverUI()
    {
        // Freezes the game and runs unscaled tweens in the same way as ShowPauseUI.
        ctr.gameManager.isPause = true;
        Time.timeScale = 0;
        UISetActive(gameOverUI, true);
        gameOverRewardAdsUI.transform.DOLocalMove(new Vector3(0, -370, 0), 1.2f).SetUpdate(true).SetEase(Ease.InOutQuart);
        gameOverRainbowUI.transform.DOLocalMove(new Vector3(0, -870, 0), 1f).SetUpdate(true).SetEase(Ease.InOutQuart);
    }
    public void HideAds()
    {
        print("消失广告了吗");
        // HideGameOverUI does not turn this button back on; RestoreAds does.
        UISetActive(gameOverRewardAdsUI, false);
    }  
    public void RestoreAds()
    {
        UISetActive(gameOverRewardAdsUI, true);    
    }

    public void HideGameOverUI()
    {
        Time.timeScale = 1;
        ctr.gameManager.isPause = false;
        UISetActive(gameOverUI, false);
        gameOverRewardAdsUI.transform.localPosition = new Vector3(0, 2900, 0);
        gameOverRainbowUI.transform.localPosition = new Vector3(0, 2400, 0);
    }

    //RainbowUI
    public void ShowRainbowUI()
    {
        UISetActive(rainbowUI, true);
        ShowHistoryOfRainbow();
        ctr.audioManager.PlaySpawnUI();
        // rainbowNameUI is not grown here; ShowRainbowAddNameUI shows it separately. These scale
        // tweens run on scaled time.
        ShowUIBig(rainbowShareUI, 0.7f);
        ShowUIBig(rainbowGoHomeUI, 0.7f);
        ShowUIBig(rainbowStarUI, 0.7f);
        ShowUIBig(rainbowHistoryhigh, 0.7f);
        ShowUIBig(rainbowCurrentScore, 0.7f);
        ShowUIBig(rainbowRestartGameUI, 0.7f);
    }
    public void ShowRainbowAddNameUI()
    {
        UISetActive(rainbowNameUI, true);
        ShowUIBig(rainbowNameUI, 0.7f);
    }
    public void HideRainbowUI()
    {
        UISetActive(rainbowUI, false);
        // Setting zero scale makes the next ShowRainbowUI bounce each element up from nothing.
        ShowUIBigToRestore(rainbowRestartGameUI);
        ShowUIBigToRestore(rainbowGoHomeUI);
        ShowUIBigToRestore(rainbowStarUI);
        ShowUIBigToRestore(rainbowHistoryhigh);
        ShowUIBigToRestore(rainbowCurrentScore);
        ShowUIBigToRestore(rainbowNameUI);
        ShowUIBigToRestore(rainbowShareUI);
    }
    public void ShowCurrentHighOfRainbow()
    {
       // Needs the proxy singleton to exist, because GetInstance returns null before it is
       // constructed and this line would then throw. The rounded score is also copied to the rank
       // input screen.
       currentScore.text = Mathf.RoundToInt(PlayerKernalDataProxy.GetInstance().HighScore).ToString();
       inputHighText.text = currentScore.text;
    }
    private void ShowHistoryOfRainbow()
    {
        historyhigh.text = Mathf.RoundToInt(RecordData.Instance.HistoryHighScore).ToString();
    }

    //RankUI
    public void ShowRankUIAddName()
    {
        // Turns the input panel and its button on and the name heading off. ShowNoRankUIAddName
        // does the reverse and leaves inputButton as it is.
        UISetActive(rankNameUI, false);
        UISetActive(inputUI, true);
        UISetActive(rankUI, true);
        UISetActive(inputButton, true);
        ShowPlayNums();
    }
    public void HideInputButton()
    {
        UISetActive(inputButton, false);
    }

    public void ShowNoRankUIAddName()
    {
        UISetActive(rankNameUI, true);
        UISetActive(inputUI, false);
        UISetActive(rankUI, true);
        ShowPlayNums();
    }

    public string RankUIAddName()
    {
       // The text is returned as typed, including when it is empty.
       return inputName.text;
    }

    public void ClearInputField()
    {
        inputName.text = "";
    }

    public void ShowPlayNums()
    {
        gameNums.text = RecordData.Instance.NumbersGame.ToString();
    }

    public void ShowRankUI()
    {
        UISetActive(rankUI, true);
    }
    public void HideRankUI()
    {
        UISetActive(rankUI, false);
    }
    //功能函数
    private void ShowUIBig(RectTransform re, float time)
    {
        re.transform.DOScale(new Vector3(1f, 1f, 1f), time).SetEase(Ease.OutBounce);
    }
    private void ShowUIBigToRestore(RectTransform re)
    {

        re.transform.localScale = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Activates the element before the move so the tween is visible; it runs on scaled time.
    /// </summary>
    private void ShowUIInOutQuart(RectTransform re, Vector3 ve, float time)
    {
        UISetActive(re,true);
        re.transform.DOLocalMove(ve, time).SetEase(Ease.InOutQuart);
    }
    private void UISetActive(RectTransform re,bool bo)
    {
        // activeInHierarchy also counts parents, so under an inactive parent a hide request is
        // skipped and the element keeps its own active flag, while a show request still calls
        // SetActive(true).
        if (re.gameObject.activeInHierarchy == !bo)
        {
            re.gameObject.SetActive(bo);
        }
    }
}
