/*
 * Collectible trigger that is picked up when a collider on a mask layer enters it. Static items
 * store a picked-up flag in PlayerPrefs and are deactivated on later loads. Non-static items only
 * raise their events and call OnPickup.
 */
using UnityEngine;

public abstract class WorldPickupItem : ColliderTrigger {
	public delegate void ItemDelegate(WorldPickupItem item);
	public event ItemDelegate onItemPickedUp;

    [Space]
    public bool isStatic;
    public string id;

	[Header("Pickup item")]
    public LayerMask mask;

    public bool IsPickedUp {
        // For id "coin" the key is "coin_picked_up". Non-static items always read false and ignore
        // writes.
        get => isStatic ? PlayerPrefs.GetInt(string.Format("{0}_picked_up", id), 0) == 1 : false;
        set { 
            if (isStatic)
                PlayerPrefs.SetInt(string.Format("{0}_picked_up", id), value ? 1 : 0);
        }
    }

	private void Awake() {
        gameObject.SetActive(!IsPickedUp);
	}

    public void Pickup() {
        IsPickedUp = true;

        if (isStatic)
            GlobalEvents.OnWorldItemPickedUp(this);

        if (onItemPickedUp != null)
            onItemPickedUp(this);

        OnPickup();

        if (isStatic)
            gameObject.SetActive(false);
    }

    protected override void OnTriggerEnter(Collider c) {
        base.OnTriggerEnter(c);

        if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer)) {
            Pickup();
        }
    }

    public abstract void OnPickup();
}
