/*
 * Plays, stops or one-shots the clip on the AudioSource of the same object; each call does nothing
 * when the cached source is missing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Horn : MonoBehaviour
{
    public AudioSource source { get; private set; }

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void Play()
    {
        if (source)
        {
            source.Play();
        }
    }

    public void Stop()
    {
        if (source)
        {
            source.Stop();
        }
    }

    public void PlayOnShot()
    {
        if (source)
        {
            // PlayOneShot layers the clip over any current playback instead of restarting the
            // source.
            source.PlayOneShot(source.clip);
        }
    }
}
