/*
 * The sale pop-up's buttons and packs; only pack saleIdx is shown.
 */
using UnityEngine;

public class SaleView : WindowView
{
    public GameObject closeBt;
    public GameObject buyBt;
    public GameObject[] packs;
}
