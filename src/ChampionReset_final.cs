/*
 * Confirmation popup for resetting championship data. No hides the popup, and Yes calls ResetData
 * on the championship window and then hides it.
 */
using UnityEngine;

public class ChampionReset_final : MonoBehaviour {
	public GameObject noBt;
	public GameObject yesBt;

	public void Start ()
	{
		UIEventListener.Get(noBt).onClick+=No;
		UIEventListener.Get(yesBt).onClick+=Yes;
	}
	
	public void No(GameObject go)
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public void Yes(GameObject go)
	{
		ChampionShipWin_final win=(ChampionShipWin_final)Singleton<UIManager>.Instance.GetWindowByName(WindowName.ChampionShipWin);
		win.ResetData();
		gameObject.SetActiveRecursively(false);
	}
}
