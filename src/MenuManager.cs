using UnityEngine;

/// <summary>
/// The mini-game canvas's pop-up menus: portrait ones in the first half of disabledObjects,
/// landscape ones in the second.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public GameObject[] disabledObjects;

	public void ShowPopUpMenu (GameObject popUp)
	{
		popUp.SetActive (true);
	}

	public void ClosePopUpMenu (GameObject popUp)
	{
		popUp.SetActive (false);
	}
}
