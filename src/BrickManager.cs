/*
 * Drives one falling brick. FixedUpdate watches its height and vertical speed to decide when it
 * has come to rest. It then freezes the body, records the stack height in the
 * PlayerKernalDataProxy model, may show the reward label, reparents the brick under the stack and
 * checks whether bricks ran out. Bricks falling fast are destroyed. Every brick listens to
 * GameManager.eveMakeRainbow: true turns each kept brick into a LineRenderer streak tweened to an
 * end point, and false ends the streak and destroys the brick.
 */
using DG.Tweening;
using UnityEngine;

public class BrickManager : MonoBehaviour {

    [HideInInspector]
    public Rigidbody2D ri2D;
    public bool isbrickStatic = false;
    public bool isDrawingRainbow = false;
    public bool isDrawing = false;
    public bool isfirst = true;
    private Vector3[] rainbowPoints = new Vector3[2];
    private float rotationArc;
    private int brickNum;
    private float staticHigh;
    private float currentPositionY;
    private float lastPositionY;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float rainbowStartPosY;
    private float increaseHigh;
    private float randomTime;

    public bool isDestroy = true;
    public Ctr ctr;
    public MeshRenderer meshRenderer;
    private LineRenderer lineRenderer;

    public int BrickNum
    {
        get { return brickNum; }
        set { brickNum = value; }
    }
    private void Awake()
    {

        // MakeRainbow acts only on true and DestroyRainbow only on false. Both are static
        // subscriptions, so OnDestroy must remove them.
        GameManager.eveMakeRainbow += MakeRainbow;
        GameManager.eveMakeRainbow += DestroyRainbow;
        ri2D = GetComponent<Rigidbody2D>();
        meshRenderer = GetComponent<MeshRenderer>();
        lineRenderer = GetComponent<LineRenderer>();
    }
    // Use this for initialization
    void Start()
    {

    }
    private void OnDestroy()
    {
        GameManager.eveMakeRainbow -= MakeRainbow;
        GameManager.eveMakeRainbow -= DestroyRainbow;
    }
    void FixedUpdate()
    {

        if (!ctr.gameManager.isPause)
        {
            if (!isbrickStatic)
            {
                // Skips the first physics step. A freshly spawned brick has zero vertical speed
                // and sits above lastPositionY's default of 0, so the rest test would freeze it at
                // once.
                if (isfirst)
                {
                    isfirst = false;
                    return;
                }
                // The brick counts as at rest when it has not dropped since the last step and its
                // vertical speed is under 0.000001. For example, a lastY of 2.40, a current y of
                // 2.40 and a speed of 0 freeze it.
                currentPositionY = transform.position.y;

                //水平当前高度大于之前高度时
                if (currentPositionY >= lastPositionY && Mathf.Abs(ri2D.velocity.y) < 0.000001f)
                {
                    //让方块静止
                    BrickStatic();
                    // Clearing InstanceBrick lets GameManager.Update spawn the next brick.
                    ctr.gameManager.InstanceBrick = null;
                    isbrickStatic = true;
                }
                lastPositionY = currentPositionY;

                //删除掉在屏幕下方的方块
                if (ri2D.velocity.y <= -10)
                {
                    // A brick falling at 10 units per second or faster counts as lost, and with no
                    // bricks remaining its loss also ends the game.
                    if (Model.PlayerKernalDataProxy.GetInstance().CurrentRemainBricks() == 0)
                    {
                        ctr.gameManager.isStartGame = false;
                        Destroy(gameObject);
                        ctr.playState.EnterGameOver();
                    }
                    Destroy(gameObject);
                }
            }

            //绘制彩虹
            if (isDrawing)
            {
                if (isDrawingRainbow)
                {
                    // Each physics step, the streak runs from x 0, 1.25 below rainbowStartPosY, to
                    // the brick's current tweened position.
                    rainbowPoints[0] = new Vector3(0, rainbowStartPosY - 1.25f, 0);
                    rainbowPoints[1] = transform.position;
                    lineRenderer.SetPositions(rainbowPoints);
                }
                else
                {
                    // Reached once DestroyRainbow has cleared isDrawingRainbow on a later unpaused
                    // step.
                    Destroy(gameObject);
                }

            }
        }
    }
    /// <summary>
    /// 屏幕中间显示欢呼后销毁彩虹
    /// </summary>
    /// <param name="bo"></param>
    private void DestroyRainbow(bool bo)
    {
        if (!bo)
        {
            isDrawingRainbow = bo;
        }
    }

    /// <summary>
    /// 绘制彩虹
    /// </summary>
    /// <param name="bo"></param>
    private void MakeRainbow(bool bo)
    {

        if (bo)
        {

            // isDestroy comes from JudgeIsIncreaseHighScore; bricks marked so vanish instead of
            // forming rainbow streaks.
            if (isDestroy)
            {
                Destroy(gameObject);
                return;
            }
            meshRenderer.enabled = false;
            isDrawing = bo;
            isDrawingRainbow = bo;

            //对终点位置进行设置
            endPosition.y = ctr.mainCamera.orthographicSize * 2 - 0.1f;
            // endPosition.x comes from JudgeIsIncreaseHighScore in SetHighScore and is shifted
            // left by the camera half-width, orthographicSize × aspect.
            endPosition.x = endPosition.x - ctr.mainCamera.orthographicSize * ctr.mainCamera.aspect;
            endPosition = new Vector3(endPosition.x, endPosition.y, 0);

            //对起始位置坐读
            startPosition = new Vector3(0, rainbowStartPosY - 1.25f, 0);

            //计算夹角
            float angle = AtanOfTwoPoint(endPosition, startPosition);

            //随机移动时长
            randomTime = Random.Range(1f, 3.5f);
            transform.DOMove(endPosition, randomTime).SetEase(Ease.OutCubic);

            //两端宽度
            lineRenderer.startWidth = increaseHigh * Mathf.Cos(angle);
            // The widths split increaseHigh by the angle. At angle 0 the start width is
            // increaseHigh and the end width is 0; at π/4 both are about 0.707 × increaseHigh.
            lineRenderer.endWidth = increaseHigh * Mathf.Cos(Mathf.PI / 2 - angle);

            //显示当前的彩虹
            lineRenderer.material = meshRenderer.material;


            //计算绘制的坐标位置
            lineRenderer.positionCount = 2;
        }
    }

    /// <summary>
    /// 计算两点连线与水平线的夹角
    /// </summary>
    /// <param name="va"></param>
    /// <param name="vb"></param>
    /// <returns></returns>
    private float AtanOfTwoPoint(Vector3 va, Vector3 vb)
    {

        // Returns radians from the horizontal, and the absolute x difference makes the sign follow
        // only the y difference. For example, va (-4, 9.9) and vb (0, 3.75) give atan(6.15 / 4) ≈
        // 0.994. Equal x values divide by zero, giving ±π/2, or NaN when the y values are also
        // equal.
        float tempY = va.y - vb.y;

        float tempX = Mathf.Abs(va.x - vb.x);

        return Mathf.Atan(tempY / tempX);
    }

    /// <summary>
    /// 方块静止
    /// </summary>
    private void BrickStatic()
    {

        // The body is frozen and the height recorded before the reward label, reparenting and
        // game-over check.
        TakeBrickStatic();
        SetHighScore();

        //飘出增加的方块
        if (ctr.gameManager.isAddDisappearText)
        {
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            ctr.gameManager.AddDisappearText(screenPoint);
        }

        ToParent();
        JudgeGameOver();
    }

    /// <summary>
    /// 判断游戏结束
    /// </summary>
    private void JudgeGameOver()
    {
        if (Model.PlayerKernalDataProxy.GetInstance().CurrentRemainBricks() <= 0)
        {
            ctr.gameManager.isStartGame = false;
            ctr.playState.EnterGameOver();
        }

    }


    private void ToParent()
    {
        // brickTogether lies under Plant, so resting bricks follow Plant when it moves.
        transform.parent = ctr.brickTogether;
    }

    /// <summary>
    /// 改变数据
    /// </summary>
    private void SetHighScore()
    {

        //剩余方块存在的高度
        float brickRemainHigh = Model.PlayerKernalDataProxy.GetInstance().RecordStaticBrickHigh(brickNum, RecordRotationArc());

        //当前方块原本的高度
        float currentHigh = transform.position.y;

        
        // Adds the model's value for this shape and rounded rotation to the brick's y.
        // JudgeIsIncreaseHighScore then fills isDestroy, increaseHigh, rainbowStartPosY and
        // endPosition.x, which MakeRainbow uses.
        staticHigh = brickRemainHigh + currentHigh;
        Model.PlayerKernalDataProxy.GetInstance().JudgeIsIncreaseHighScore(staticHigh,out isDestroy, out increaseHigh, out rainbowStartPosY,out endPosition.x);


    }
    /// <summary>
    /// 方块静止
    /// </summary>
    private void TakeBrickStatic()
    {
        ri2D.bodyType = RigidbodyType2D.Static;
        ctr.audioManager.PlayBrickStatic();
    }

    /// <summary>
    /// 记录转角
    /// </summary>
    /// <returns></returns>
    private float RecordRotationArc()
    {
        // Rounds the z rotation to whole degrees before converting, so 89.6° becomes 90°, about
        // 1.571 rad.
        rotationArc = Mathf.Deg2Rad * Mathf.RoundToInt(transform.eulerAngles.z);
        return rotationArc;
    }
}
