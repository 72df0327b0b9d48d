/*
 * Closes the get-coins screen from its button, returns the escape button to the default location
 * and plays the click.
 */
using UnityEngine;

/// <summary>
/// The get-coins screen (Canvas/GetCoins).
/// </summary>
public class GetCoins : MonoBehaviour {

	public void CloseGetCoins ()
	{
		gameObject.SetActive (false);
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Default;
		SoundManager.Instance.Play_ButtonClick4 ();
	}
}
