/*
 * Plays the clips in order, starting at a random index and wrapping to the first clip after the
 * last. Each clip fades in from silence to the MusicVolume setting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] musics;
    private int currentMusicIndex;
    private float maxVolume;

    // Use this for initialization
    void Start()
    {
        UpdateVolumeFromPrefs();
        currentMusicIndex = UnityEngine.Random.Range(0,musics.Length) ;
        PlayCurrent();
    }

    // Update is called once per frame
    void Update()
    {
        if (!audioSource.isPlaying)
        {
            PlayNext();
        }
    }

    public void UpdateVolumeFromPrefs()
    {
        maxVolume = IUMobileSettings.MusicVolume;
        audioSource.volume = maxVolume;
    }

    /// <summary>
    /// Advances to the next clip, wrapping at the end: with three clips, index 2 becomes 3 and is
    /// reset to 0.
    /// </summary>
    private void PlayNext()
    {
        currentMusicIndex++;
        if (currentMusicIndex == musics.Length)
        {
            currentMusicIndex = 0;
        }
        PlayCurrent();
    }

    private void PlayCurrent()
    {
        audioSource.clip = musics[currentMusicIndex];
        audioSource.Play();
        // Stopping the previous fade keeps two fades from raising the volume at once.
        StopAllCoroutines();
        StartCoroutine(SmoothVolume(0.01f));
    }

    /// <summary>
    /// With maxVolume 1 and a step of 0.01 every 0.1 s, the fade takes 100 steps, about 10 seconds.
    /// If maxVolume is 0, the loop never runs and the volume stays at 0.
    /// </summary>
    private IEnumerator SmoothVolume(float volumeIncreaseSpeed = 0.01f)
    {
        audioSource.volume = 0;
        while (audioSource.volume < maxVolume)
        {
            audioSource.volume += volumeIncreaseSpeed;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
