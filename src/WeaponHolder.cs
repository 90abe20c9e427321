/*
 * Shows at most one weapon taken from its children and announces each show or hide through a
 * static event. On hide the event carries null, which WeaponUI treats as a signal to hide its
 * group.
 */
using UnityEngine;

public class WeaponHolder : MonoBehaviour {
	public delegate void WeaponDelegate(Weapon gun);
	public static event WeaponDelegate onWeaponChanged;

    public Weapon weapon { get; private set; }
    public bool IsWeaponShown { get => weapon != null; }

    WeaponUI ui;

	private void Awake() {
        // Every child weapon starts inactive, so nothing is shown until ShowGun is called.
        foreach (var gun in GetComponentsInChildren<Weapon>()) {
            gun.gameObject.SetActive(false);
        }

        ui = FindObjectOfType<WeaponUI>();
	}

    private void OnEnable() {
        if (IsWeaponShown)
            ui.ui.Show();
    }

    private void OnDisable() {
        if (IsWeaponShown)
            ui.ui.Hide();
    }

    public void ShowGun() {
        if (IsWeaponShown)
            return;

        // Passing true lets the search find a Weapon child even though Awake deactivated it.
        weapon = GetComponentInChildren<Weapon>(true);
        weapon.gameObject.SetActive(true);

        if (onWeaponChanged != null)
            onWeaponChanged(weapon);
    }

    public void HideWeapon() {
        if (!IsWeaponShown)
            return;

        weapon.gameObject.SetActive(false);
        weapon = null;

        if (onWeaponChanged != null)
            onWeaponChanged(weapon);
    }

    public void Fire() {
        if (weapon)
            weapon.Fire();
    }
}
