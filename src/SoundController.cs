/*
 * Plays one clip at a time on this object's AudioSource, chosen by index, replacing whatever clip
 * was playing.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public AudioClip[] sounds;
    public AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayAudio(int clipIndex)
    {
        audioSource.clip = sounds[clipIndex];
        audioSource.Play();
    }
}
