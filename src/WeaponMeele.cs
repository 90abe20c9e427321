/*
 * Melee weapon that fires an Animator trigger on fire. On hit, it casts a ray of length range
 * along its forward axis against the mask layers and strikes only the nearest collider.
 */
using System.Linq;
using UnityEngine;

public class WeaponMeele : Weapon {
    [Space]
    public LayerMask mask;

	[Header("Animation")]
    public string fireTriggerName = "fire"; 

    private Animator animator;

	protected override void Awake() {
        base.Awake();

        animator = GetComponentInChildren<Animator>();
	}

    protected override void OnFire() {
        // Resetting first clears a trigger still pending from an earlier shot before it is set
        // again.
        animator.ResetTrigger(fireTriggerName);
        animator.SetTrigger(fireTriggerName);
    }

    protected override bool OnHit() {
        var hit = false;

        // Hits are taken nearest first, and the nearest collider ends the search, so a wall
        // shields what stands behind it.
        foreach (RaycastHit hitInfo in Physics.RaycastAll(
                transform.position,
                transform.forward, 
                range,
                mask
        ).OrderBy(h => h.distance)) { 
            // Any collider counts as a hit, Hittable or not, so the hit sound also plays on plain
            // geometry.
            hit = true;

            var hittable = hitInfo.collider.GetComponent<Hittable>();
            if (hittable != null) {
                hittable.Hit(this, gameObject);
            }
            return hit;
        }

        return hit;
    }
}
