/*
 * Shares a screenshot. A click plays a sound and starts a coroutine that waits for the frame to
 * finish rendering, captures the screen into a texture, writes it as a PNG in the temporary cache
 * and hands the file to NativeShare.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ShareButton : MonoBehaviour
{
    public Ctr ctr;

    private void Awake()
    {
        ctr = GameObject.FindGameObjectWithTag("Ctr").GetComponent<Ctr>();
    }
    public void ClickShare()
    {
        ctr.audioManager.PlayOnClickUI();
        StartCoroutine(TakeSSAndShare());
    }


    private IEnumerator TakeSSAndShare()
    {
        // ReadPixels must run after rendering ends, or it captures an unfinished frame.
        yield return new WaitForEndOfFrame();

        // RGB24 without mipmaps, so the image has no alpha channel.
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // The same file name is used on every share, so each capture overwrites the last.
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);

        // Adds the PNG file along with fixed subject and text, then opens the share sheet.
        new NativeShare().AddFile(filePath)
            .SetSubject("Subject goes here").SetText("Hello world!")
            .Share();
    }
}
