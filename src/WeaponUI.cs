/*
 * Mirrors the holder's weapon state in a UI group, showing it with the weapon's fire icon while a
 * weapon is held, and forwards the fire button to the holder.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponUI : MonoBehaviour {
    public GUIGroup ui;
    public Image fireImage;

	WeaponHolder weaponHolder;

	private void Awake() {
		weaponHolder = FindObjectOfType<WeaponHolder>();
	}

	private void OnEnable() {
        // Visibility is resynced on enable because events raised while disabled are not received.
        ui.SetVisible(weaponHolder.IsWeaponShown);
        WeaponHolder.onWeaponChanged += WeaponHolder_onWeaponChanged;
    }

    private void OnDisable() {
        WeaponHolder.onWeaponChanged -= WeaponHolder_onWeaponChanged;
    }

    private void WeaponHolder_onWeaponChanged(Weapon gun) {
        if (gun != null) {
            ui.Show();
            fireImage.sprite = gun.fireIcon;

        } else {
            ui.Hide();
        }
    }

    public void OnFirePressed() {
        weaponHolder.Fire();
    }
}
