/*
 * Mirrors the opened state of the required InteractiveCarPart: while enabled it listens to that
 * component's interaction event and, each time an interaction ends, copies its IsOpened and raises
 * onOpenStateChanged.
 */
using UnityEngine;

[RequireComponent (typeof (InteractiveCarPart))]
public class CarPart : MonoBehaviour {
    public delegate void StateDelegate(CarPart part, bool isOpened);

    public CarPartType type;

    private InteractiveCarPart interactive;

    public bool IsOpened {
        get;
        protected set;
    }

    public event StateDelegate onOpenStateChanged;

    void Awake() {
        interactive = GetComponent<InteractiveCarPart>();
    }
    
    void OnEnable() {
        interactive.onInteractionStateChanged += Interactive_onInteractionStateChanged;
    }

    void OnDisable() {
        interactive.onInteractionStateChanged -= Interactive_onInteractionStateChanged;
    }

    void Interactive_onInteractionStateChanged(bool isOnInteraction) {
        // Reports with true mark an interaction still in progress and are ignored.
        if (!isOnInteraction) {
            IsOpened = interactive.IsOpened;

            if (onOpenStateChanged != null) {
                onOpenStateChanged(this, IsOpened);
            }
        }
    }
}
