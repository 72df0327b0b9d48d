// Stand-in for the store billing: every purchase fails unpaid, and the mini-game shows its no-in-app pop-up.
using UnityEngine;

public class ZenvirixAndroidInApps
{
	static ZenvirixAndroidInApps instance;
	public static ZenvirixAndroidInApps Instance { get { return instance ?? (instance = new ZenvirixAndroidInApps ()); } }

	public void BuyInApp (string id)
	{
		Debug.Log ("Store: " + id + " not bought (unpaid)");
		if (MiniGameManager.Instance != null) MiniGameManager.Instance.ShowNoInappPopup ();
	}
}
