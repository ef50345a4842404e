/*
 * Exits the app on a double press of Escape. Each press shows the tip panel and counts up, and a
 * second press within two seconds quits. A coroutine resets the count and fades the panel out
 * after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class QuitCheck : MonoBehaviour
{
    public Text tipTextBox;
    public Image quiteGameUI;
    string tip = "再按一次退出游戏";

    int escapeTimes = 0;

    private void Start()
    {
        quiteGameUI.gameObject.SetActive(false);
    }
    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            tipTextBox.text = tip;
            quiteGameUI.gameObject.SetActive(true);
            quiteGameUI.DOFade(1, 1f);

            escapeTimes++;
            // Each press starts its own reset coroutine, so the count returns to 0 two seconds
            // after the first press, whatever happens in between.
            StartCoroutine("resetTimes");
            // Only a second press inside that two-second window reaches Quit.
            if (escapeTimes > 1)
            {
                Application.Quit();
            }

        }

    }


    IEnumerator resetTimes()
    {

        yield return new WaitForSeconds(2);
        escapeTimes = 0;
        // The panel is deactivated only after its one-second fade-out ends.
        quiteGameUI.DOFade(0, 1f).OnComplete(() =>
        {
            quiteGameUI.gameObject.SetActive(false);
        });




    }
}
