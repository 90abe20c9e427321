/*
 * Plays a playlist on the object's AudioSource, and each interaction toggles between pausing and
 * resuming. Playback advances through a chain of PlayNext coroutines, each waiting for the current
 * clip to end, then starting the next one, in order or at random, and scheduling another.
 * playingTime counts seconds of actual playback so a resume waits only for the rest of the clip;
 * pausing or disabling stops the pending chain.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : InteractiveObject
{
    [Space]
    public bool randomize = false;

    private AudioSource source;

    [Space] public AudioClip[] playlist = new AudioClip[0];
    public float duration = 0.5f;

    private int index;
    private float lastChangeTime;
    private float playingTime;

    private float clipStartedTime;

    public bool IsPlaying => source.isPlaying;

    private void Awake()
    {
        // Starting at -1 makes the first sequential step land on index 0.
        index = -1;
        source = GetComponent<AudioSource>();
    }

    public override void StartInteraction()
    {
        if (IsPlaying)
        {
            Pause();
        }
        else
        {
            Play();
        }

        base.StartInteraction();
    }

    private void Play()
    {
        if (source.clip)
        {
            source.Play();
            // On resume the wait covers only what is left, so a 180 s clip paused after 60 s moves
            // on 120 s later.
            StartCoroutine(PlayNext(source.clip.length - playingTime));
        }
        else
        {
            // With no clip assigned yet, the first playlist track starts at once.
            StartCoroutine(PlayNext(0));
        }


        // A zero delay lets PlayNext start a clip before returning, so IsPlaying is already true
        // unless the playlist is empty.
        GlobalEvents.OnCarMusic(this, IsPlaying);
    }

    private void Pause()
    {
        // Dropping the pending coroutine keeps the next track from starting while paused.
        StopAllCoroutines();
        source.Pause();

        GlobalEvents.OnCarMusic(this, IsPlaying);
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void Update()
    {
        if (IsPlaying)
        {
            playingTime += Time.deltaTime;
        }
    }

    private IEnumerator PlayNext(float delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        if (playlist.Length > 0)
        {
            // Sequential mode wraps with modulo, so with 3 tracks the indices run 0, 1, 2, 0.
            index = randomize ? NextRandomIndex(index) : (index + 1) % playlist.Length;

            source.clip = playlist[index];
            source.Play();

            playingTime = 0;
            clipStartedTime = Time.realtimeSinceStartup;

            // Each clip schedules its successor, so the chain continues until Pause or OnDisable
            // stops all coroutines.
            StartCoroutine(PlayNext(source.clip.length));
        }
    }

    private int NextRandomIndex(int current)
    {
        // With a single track the loop below could never find a different index, so 0 is returned
        // directly.
        if (playlist.Length == 1)
        {
            return 0;
        }

        var res = current;

        // Rerolls until the result differs from current, so no track plays twice in a row; with
        // current at -1 the first roll is always accepted.
        while (res == current)
        {
            res = Random.Range(0, playlist.Length);
        }

        return res;
    }

    public override bool IsAvailable()
    {
        return true;
    }
}
