/*
 * When enabled, floats the attached Image up 50 units and fades it out over 1.5 seconds, then
 * deactivates it. Disabling starts a one-second tween back to full opacity for the next showing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class AddTextDisappear : MonoBehaviour
{

    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    private void Start()
    {

    }

    private void OnEnable()
    {
        MoveUP();
    }

    private void OnDisable()
    {
        image.DOFade(1, 1);
    }


    void Update()
    {

    }


    //向上移动
    public void MoveUP()
    {
        transform.DOMoveY(transform.position.y + 50, 1.5f);
        image.DOFade(0, 1.5f).OnComplete(() => { gameObject.SetActive(false); });

    }
}
