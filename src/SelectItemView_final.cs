/*
 * Holds the boost window's widgets; the window fills weaponItems at runtime.
 */
using UnityEngine;

public class SelectItemView_final : WindowView
{
    public GameObject closeBt;
    public GameObject videoBtn;
    public Transform firstItem;
    internal BoostItem_final[] weaponItems;
}
