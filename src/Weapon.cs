/*
 * Drives one attack as two parallel coroutines. DoFire plays the fire sound, calls the subclass's
 * OnFire and blocks further shots for fireTime. DoHit waits timeToHit, then asks OnHit and plays
 * hitSound only if OnHit returns true. Subclasses supply only those two hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Weapon : MonoBehaviour {
	[Space]
    public float range = 1f;
    public int damage = 10;

	[Header("Audio")]
    public float timeToHit = 0.5f;
    public float fireTime = 1f;
    public float fireSoundVolume = 0.5f;
    public string id;
    public Sprite fireIcon;
    public AudioClip fireSound;
    public AudioClip hitSound;

    public bool IsFiring { get; private set; }

    protected AudioSource fireAudio;

	protected virtual void Awake() {
        fireAudio = CreateAudio();
    }

    protected virtual void OnDisable() {
        // A pending hit is cancelled, and the weapon is ready to fire on the next enable.
        StopAllCoroutines();
        IsFiring = false;
    }

    /// <summary>
    /// IsFiring is set inside DoFire before its first yield, so a second call in the same frame is
    /// already refused. With timeToHit 0.5 and fireTime 1, the hit resolves halfway and the next
    /// shot is accepted after one second.
    /// </summary>
    public void Fire() {
        if (!IsFiring) {
            StartCoroutine(DoFire());
            StartCoroutine(DoHit());
        }
    }

    /// <summary>
    /// A child object at the weapon's origin carries the source, so with spatialBlend 1 the sound
    /// is fully 3D and comes from the weapon.
    /// </summary>
    AudioSource CreateAudio() {
        GameObject audioObject = new GameObject("FireAudio");
        audioObject.transform.SetParent(transform);
        audioObject.transform.localPosition = Vector3.zero;
        audioObject.transform.localRotation = Quaternion.identity;

        fireAudio = audioObject.AddComponent<AudioSource>();
        fireAudio.clip = fireSound;
        fireAudio.minDistance = 0.5f;
        fireAudio.maxDistance = 5f;
        fireAudio.loop = false;
        fireAudio.playOnAwake = false;
        fireAudio.spatialBlend = 1f;
        fireAudio.volume = fireSoundVolume;

        return fireAudio;
    }

    IEnumerator DoFire() {
        IsFiring = true;
        fireAudio.PlayOneShot(fireSound);

        OnFire();

        yield return new WaitForSeconds(fireTime);

        IsFiring = false;
    }

    IEnumerator DoHit() {
        yield return new WaitForSeconds(timeToHit);

        if (OnHit()) {
            fireAudio.PlayOneShot(hitSound);
        }
    }

    protected abstract void OnFire();
    protected abstract bool OnHit();
}
