using UnityEngine;

public class Brokable : MonoBehaviour, Hittable {
    public delegate void BrokenDelegate(Brokable broken, bool isBroken);

    /// <summary>
    /// Container for fragments in broken state.
    /// </summary>
    public Transform fragmentsContainer;
    /// <summary>
    /// Sound when barrel glass gets broken.
    /// </summary>
    public AudioClip clip;
    /// <summary>
    /// The audio source for broken sound.
    /// </summary>
    public AudioSource audio;
    
    private BrokenFragment[] fragments = new BrokenFragment[0];

    public bool IsBroken {
        get;
        private set;
    }

    /// <summary>
    /// Occurs when destructable object hitted by something.
    /// </summary>
    public event BrokenDelegate onBrokenStateChanged;
    
    protected virtual void Awake() {
        if (!fragmentsContainer) {
            // Without a container, fragments are searched under this object itself and moved
            // beside it, so hiding the intact object leaves them shown.
            fragmentsContainer = transform;
        }

        fragments = fragmentsContainer.GetComponentsInChildren<BrokenFragment>(true);
        if (fragmentsContainer == transform) {
            foreach (BrokenFragment fragment in fragments) {
                fragment.transform.SetParent(transform.parent);
            }
        }
        IsBroken = false;
    }

    protected virtual void OnEnable() {
        // Re-enabling always restores the intact state without raising onBrokenStateChanged. Only
        // Reset and Hit raise it.
        IsBroken = false;
        UpdateBrokable();
    }

    protected virtual void OnDisable() {
        
    }

    /// <summary>
    /// Resets destructable to it`s default state.
    /// </summary>
    public virtual void Reset() {
        IsBroken = false;
        UpdateBrokable();

        if (onBrokenStateChanged != null) {
            onBrokenStateChanged(this, IsBroken);
        }
    }
    
    /// <summary>
    /// This function is called when destructable object gets hitted by something.
    /// </summary>
    /// <param name="weapon">Weapon.</param>
    /// <param name="hitter">Who hit.</param>
    public virtual void Hit(Weapon weapon, GameObject hitter) {
        // Disabled props ignore hits. Because breaking deactivates this object, a broken prop
        // ignores further hits until it is re-enabled.
        if (!enabled) return;

        IsBroken = true;

        if (audio) {
            // Moves the shared source to the prop so the sound plays from where it broke.
            audio.transform.position = transform.position;
            audio.PlayOneShot(clip);
        }

        // Visuals update before the event fires, so listeners see the new state already applied.
        UpdateBrokable();

        if (onBrokenStateChanged != null) {
            onBrokenStateChanged(this, IsBroken);
        }
    }
    
    protected virtual void UpdateBrokable() {
        // The intact object and its fragments are always in opposite active states.
        gameObject.SetActive(!IsBroken);

        foreach (BrokenFragment fragment in fragments) {
            fragment.gameObject.SetActive (IsBroken);
        }
    }
}
