/*
 * Listens for HighScore updates from PlayerKernalData. When the score rises above the last value
 * seen, it widens the orthographic camera, raises it by half the increase and shifts the target
 * line left. CameraRestore resets the camera and these tracking values.
 */
using DG.Tweening;
using Model;
using UnityEngine;

public class CameraManager : MonoBehaviour {
    private Ctr ctr;
    private Camera mainCamera;
    [HideInInspector]
    public float OriginalCameraSize;


    private float currentHighScore;
    private float lastHighScore = 1.1f;

    private float targetLineOfX;
    
    private void Awake()
    {

        PlayerKernalData.evePlayerKernalData += CameraMove;
        ctr = GetComponent<Ctr>();
        mainCamera = Camera.main;
        OriginalCameraSize = mainCamera.orthographicSize;
    }


    // Use this for initialization
    void Start () {

        targetLineOfX = -OriginalCameraSize * mainCamera.aspect;
    }
	/// <summary>
    /// 根据最高记录的高度缩放屏幕
    /// </summary>
    /// <param name="increaseHigh"></param>
    public void ZoomIn(float increaseHigh)
    {
        // Raising the size and the y by the same half-increase keeps the view's bottom edge, y −
        // size, in place.
        float targetSize = mainCamera.orthographicSize + increaseHigh*0.5f;
        float originalPosY = mainCamera.transform.position.y;
        mainCamera.DOOrthoSize(targetSize, 0.5f);
        mainCamera.transform.DOMoveY(originalPosY + increaseHigh * 0.5f, 0.5f);

    }

    /// <summary>
    /// 数据监听
    /// </summary>
    /// <param name="kv"></param>
    private void CameraMove(KeyValueUpdate kv)
    {
        if (kv.Key.Equals("HighScore"))
        {
            currentHighScore = (float)kv.Value;
            
            // lastHighScore starts at 1.1, so a first HighScore of 3 zooms by 1.9 and moves the
            // target line left by 0.95 × aspect.
            float increase = currentHighScore - lastHighScore;
            if (increase > 0)
            {
                ZoomIn(increase);

                lastHighScore = currentHighScore;            

                //摄像头根据彩虹来横坐标缩放
                targetLineOfX -= increase * ctr.mainCamera.aspect*0.5f;
                ctr.gameManager.MoveTargetLineOfX(targetLineOfX);

            }
        }
    }
    /// <summary>
    /// 摄像头复原
    /// </summary>
    public void CameraRestore()
    {

        mainCamera.transform.DOMoveY(3, 0.5f);
        mainCamera.DOOrthoSize(OriginalCameraSize, 0.5f);

        currentHighScore = 0;
        lastHighScore = 1.1f;

        targetLineOfX = -OriginalCameraSize * mainCamera.aspect;

    }
}
