/*
 * Moves this object sideways by dragging. Each frame while the game isn't paused, touch input is
 * checked. Unless the touch is over UI, MouseMove shifts the object by the change in the pointer's
 * world X since the last frame, clamped to the camera's visible half-width. isFirstMove resets the
 * drag anchor when a new press starts, when a second finger touches or when the touch lands on UI,
 * so movement restarts from the finger rather than jumping. A GameManager event slides the object
 * off screen when a rainbow is made.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class PlantManager : MonoBehaviour
{
    [HideInInspector]
    public float moveSpeed = 1f;
    private Vector3 currentPosition;
    private float currentTouchPositionX;
    private float lastTouchPositionX;
    private float moveDistance;
    private bool isFirstMove = true;
    public MeshRenderer meshrenderer;
    public Ctr ctr;
    private void Awake()
    {
        // The handler is hooked up in Awake, so it is in place before any Start code raises the
        // event.
        GameManager.eveMakeRainbow += MakeRainbowPlantMove;
        // The child Cube's renderer is cached here so MakeRainbowPlantMove can hide it.
        meshrenderer = transform.Find("Cube").GetComponent<MeshRenderer>();
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!ctr.gameManager.isPause)
        {
            IsOverUi_Android();
        }
    }
    private void FixedUpdate()
    {

    }
    //鼠标移动角色
    void IsOverUI_Windows()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            //鼠标移动角色
            MouseMove();
        }
    }

    public void IsOverUi_Android()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // Passing the fingerId tests the touch itself, not the mouse pointer. A touch
                    // on UI resets the anchor, so the next drag on the playfield starts fresh.
                    if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        isFirstMove = true;
                        return;
                    }
                    //鼠标移动角色
                    MouseMove();
                }
            }
        }
    }



    void MouseMove()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isFirstMove = true;
        }
        if (Input.GetMouseButton(0))
        {
            // With two or more fingers down, movement pauses and the anchor resets, so movement
            // restarts from a fresh anchor after the extra finger lifts.
            if (Input.touchCount > 1)
            {
                isFirstMove = true;
                return;
            }
            if (isFirstMove)
            {
                // On the first frame of a drag the anchor equals the current X, so moveDistance is
                // 0 and the object doesn't jump to the finger.
                lastTouchPositionX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                isFirstMove = false;
            }
            currentPosition = transform.position;
            currentTouchPositionX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            // Relative movement: with last X 1.0 and current X 1.5, the object moves right by 0.5
            // world units.
            moveDistance = currentTouchPositionX - lastTouchPositionX;
            transform.position = currentPosition + Vector3.right * moveDistance;
            // Clamps X to plus or minus the half-width in world units, for example
            // orthographicSize 5 and aspect 0.5625 give ±2.8125. Y and Z are forced to 0.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect), 0, 0);
            lastTouchPositionX = currentTouchPositionX;
        }
    }


    /// <summary>
    /// Tweens X toward the touch point over 0.5 seconds instead of following the finger exactly.
    /// </summary>
    void TouchMove()
    {
        if (Input.GetMouseButton(0))
        {

            //判断一下点击执行移动命令
            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                transform.DOMoveX(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, 0.5f).SetEase(Ease.OutQuart);//查看官方文档Ease这个类
            }

            //判断一下移动强制改变位置
            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                transform.DOMoveX(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, 0.5f).SetEase(Ease.OutQuart);

            }
        }
    }

    //解决植物DoTween问题
    public void MakeRainbowPlantMove(bool bo)
    {
        if (bo)
        {
            meshrenderer.enabled = false;
            // Hides the mesh and tweens X to one unit past the right screen edge over 1 second.
            // When the tween completes, the object is placed at (2, -4, 0).
            transform.DOMoveX(ctr.mainCamera.orthographicSize * ctr.mainCamera.aspect + 1, 1).OnComplete(() =>
            {
                transform.position = new Vector3(2, -4, 0);
            });
        }
    }

}
