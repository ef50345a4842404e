/*
 * Acts as the hub other scripts use to reach each other. In Awake it finds scene objects by child
 * path under FindManager and the manager and state components on its own GameObject, then hands
 * itself to View, PlantManager and AudioManager. Start creates the PlayerKernalDataProxy model
 * from the Inspector values, registers with RecordData and builds the state machine, so its public
 * fields are filled only after Awake runs.
 */
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/**********************************************
 * 
 *东西关系比较大的数据helper类:需要统一修改
 *
 * ********************************************/
public class Ctr : MonoBehaviour {

    public GameObject FindManager;
    public View view;

    //玩家最高记录
    public float initHighScore;

    //剩余方块
    public int remainBricks = 11;

    //方块在不同的父类
    [HideInInspector]
    public Transform brickClonePool;
    [HideInInspector]
    public Transform replaceBrickClonePool;
    [HideInInspector]
    public Transform brickTogether;

    //不同对象
    [HideInInspector]
    public Transform targetLine;
    [HideInInspector]
    public Transform plant;
    [HideInInspector]
    public Transform backGround;

    //摄像头
    [HideInInspector]
    public Camera backgroundCamera;
    [HideInInspector]
    public Camera backgroundCamera2;

    //背景彩虹
    [HideInInspector]
    public SpriteRenderer rainbowBackground;
    [HideInInspector]
    public SpriteRenderer rainbowBackground2;
    //管理器
    [HideInInspector]
    public GameManager gameManager;
    [HideInInspector]
    public AudioManager audioManager;
    [HideInInspector]
    public CameraManager cameraManager;
    [HideInInspector]
    public PlantManager plantManager;

    //状态
    [HideInInspector]
    public GameOverState gameOverState;
    [HideInInspector]
    public PlayState playState;


    //主相机
    [HideInInspector]
    public Camera mainCamera;

    //目标线文本的相关设置
    [HideInInspector]
    public TextMesh targetLineHighText;

    private FSMSystem fsm;

    // Use this for initialization
    void Awake()
    {
        //初始化父类
        mainCamera = Camera.main;
        // Each path is relative to FindManager. Renaming or moving a child makes Find return null,
        // and the GetComponent calls that follow then throw.
        brickClonePool = FindManager.transform.Find("BrickClonePool");
        brickTogether = FindManager.transform.Find("Plant/BrickTogether");
        replaceBrickClonePool = FindManager.transform.Find("ReplaceBrickClonePool");
        targetLine = FindManager.transform.Find("TargetLine");
        plant = FindManager.transform.Find("Plant");
        backgroundCamera=FindManager.transform.Find("Background/BackgroundCamera").GetComponent<Camera>();
        backgroundCamera2 = FindManager.transform.Find("Background2/BackgroundCamera2").GetComponent<Camera>();
        rainbowBackground= FindManager.transform.Find("Background/rainbowBackground").GetComponent<SpriteRenderer>();
        rainbowBackground2 = FindManager.transform.Find("Background2/rainbowBackground2").GetComponent<SpriteRenderer>();

        gameManager = GetComponent<GameManager>();
        audioManager = GetComponent<AudioManager>();
        cameraManager = GetComponent<CameraManager>();
        plantManager = FindManager.transform.Find("Plant").GetComponent<PlantManager>();
        gameOverState = GetComponent<GameOverState>();
        playState = GetComponent<PlayState>();
        backGround = FindManager.transform.Find("TargetLine/BackGround");
        targetLineHighText = FindManager.transform.Find("TargetLine/BackGround/TargetLineHigh").GetComponent<TextMesh>();
        // Calls these three make through ctr, such as the mute icon updates, depend on these
        // assignments.
        view.ctr = this;
        plantManager.ctr = this;
        audioManager.ctr = this;       
    }
    void Start()
    {

        //数据中心
        new PlayerKernalDataProxy(initHighScore,remainBricks);

        //初始化数据
        PlayerKernalDataProxy.GetInstance().InitAllOriginalValues();

        RecordData.Instance.ctr = this;

        BeginFSM();

    }


    private void BeginFSM()
    {
        fsm = new FSMSystem();
        // Every FSMState on this object or its children is added with this Ctr, and the ManuState
        // among them becomes the starting state. If there is no ManuState, null is passed to
        // SetCurrentState.
        foreach (FSMState fsmState in GetComponentsInChildren<FSMState>())
        {
            fsm.AddState(fsmState,this);
        }

        var init = GetComponentInChildren<ManuState>();
        fsm.SetCurrentState(init);

    }
}
