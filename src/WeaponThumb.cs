/*
 * Thumb button that switches a weapon between its scene object and the WeaponHolder: a press shows
 * the holder's gun and hides the scene weapon, and the next press reverses that.
 */
using UnityEngine;

public class WeaponThumb : ButtonThumb 
{
    public Weapon weapon;
    
    private WeaponHolder weaponHolder;

    public bool IsWeaponPickedUp => !weapon.isActiveAndEnabled;

    protected override void Awake()
    {
        base.Awake();

        weaponHolder = FindObjectOfType<WeaponHolder>();
    }

    public override void OnInteract()
    {
        base.OnInteract();

        // While the scene weapon is active and the holder is already showing a weapon, the press
        // does nothing.
        if (!IsWeaponPickedUp && weaponHolder.IsWeaponShown)
        {
            return;
        }

        if (!weaponHolder.IsWeaponShown)
        {
            weaponHolder.ShowGun();
        }
        else
        {
            weaponHolder.HideWeapon();
        }

        // The scene weapon is left active exactly when the holder shows nothing.
        weapon.gameObject.SetActive(!weaponHolder.IsWeaponShown);
    }
}
