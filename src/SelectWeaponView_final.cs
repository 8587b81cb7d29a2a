/*
 * Holds the weapon window's widgets; the window fills weaponItems.
 */
using UnityEngine;

public class SelectWeaponView_final : WindowView
{
    public GameObject closeBt;
    public Transform firstItem;
    internal WeaponItem_final[] weaponItems;
}
