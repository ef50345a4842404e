/*
 * Plays looping music and one-shot effects through the first two AudioSource components on this
 * object. Index 0 carries music and index 1 carries effects, and each effect call replaces the
 * clip still playing there. The mute toggle disables every AudioSource once the click sound has
 * finished, re-enables them on the next press, and updates the view's mute icon through ctr, which
 * Ctr assigns in its Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AudioManager : MonoBehaviour
{
    public AudioClip audMenuMusic;
    public AudioClip audPlayMusic;
    public AudioClip audBrickStatic;
    public AudioClip audAddScore;
    public AudioClip audOnClickUI;
    public AudioClip audSpawnUI;

    private AudioSource audBackground;
    private AudioSource audAudioEffect;

    public AudioSource[] audioSource;

    [HideInInspector]
    public Ctr ctr;

    private void Awake()
    {
        // Needs at least two AudioSource components, and their order from GetComponents decides
        // which one is music and which is effects.
        audioSource = GetComponents<AudioSource>();
        audBackground = audioSource[0];
        audAudioEffect = audioSource[1];
    }


    private bool isOpenAllAudio = true;

    public void OnClickCloseAllAudio()
    {
        if (isOpenAllAudio)
        {
            StartCoroutine(CloseAllAudio());
        }
        else
        {
            ctr.view.HideUnAudio();
            for (int i = 0; i < audioSource.Length; i++)
            {
                audioSource[i].enabled = true;
            }
            isOpenAllAudio = true;
        }
    }

    private IEnumerator CloseAllAudio()
    {
        PlayOnClickUI();
        ctr.view.ShowUnAudio();
        // Waits for the click clip's length so the click can finish before the sources are
        // disabled.
        yield return new WaitForSeconds(audOnClickUI.length);
        for (int i = 0; i < audioSource.Length; i++)
        {
            audioSource[i].enabled = false;
        }
        isOpenAllAudio = false;
    }

    public void PlaySpawnUI()
    {
        playAudio(1, audSpawnUI);
    }

    //播放游戏前菜单音乐
    public void PlayMenuMusic()
    {
        audioSource[0].clip = audMenuMusic;
        audioSource[0].loop = true;
        audioSource[0].volume = 1;
        audioSource[0].Play();
    }

    public void PlayPlayMusic()
    {
        audioSource[0].clip = audPlayMusic;
        audioSource[0].loop = true;
        audioSource[0].volume = 1;
        audioSource[0].Play();
    }

    public void StopPlayMusic()
    {
        // Fades the music to 0 over 3 seconds, then switches to menu music, whose play call sets
        // volume back to 1.
        audioSource[0].DOFade(0, 3).OnComplete(() => { PlayMenuMusic(); });
    }


    public void PlayBrickStatic()
    {
        playAudio(0.6f, audBrickStatic);
    }

    public void PlayOnClickUI()
    {
        playAudio(0.5f, audOnClickUI);
    }

    public void PlayAddScore()
    {
        playAudio(0.8f, audAddScore);
    }
    //播放音效
    private void playAudio(float volume, AudioClip aud)
    {
        audioSource[1].volume = volume;
        audioSource[1].clip = aud;
        audioSource[1].Play();
    }
}
