using UnityEngine;
using UnityEngine.UI;

public class WeaponUI : MonoBehaviour {
    public GUIGroup ui;
    public Image fireImage;

	WeaponHolder weapon;

	private void Awake() {
		weapon = FindObjectOfType<WeaponHolder>();
	}

	private void OnEnable() {
        // Syncs with the current state because changes made while disabled were not heard.
        ui.SetVisible(weapon.IsWeaponShown);
        WeaponHolder.onWeaponChanged += GunHolder_onGunChanged;
    }

    private void OnDisable() {
        WeaponHolder.onWeaponChanged -= GunHolder_onGunChanged;
    }

    private void GunHolder_onGunChanged(Weapon gun) {
        if (gun != null) {
            ui.Show();
            fireImage.sprite = gun.fireIcon;

        } else {
            ui.Hide();
        }
    }

    public void OnFirePressed() {
        weapon.Fire();
    }
}
