/*
 * Holds the shop's close and restore buttons plus paired small tab, big tab and content objects
 * per tab.
 */
using UnityEngine;

public class ShopWinView_final : WindowView {
	
	public GameObject closeBt;
    public GameObject restoreBtn;
	public GameObject[] smallTab;
	public GameObject[] bigTab;
	public GameObject[] tabContent;
}
