/*
 * Minimal mini game: forces landscape, AddSomeMoney shows a random 5–99 coin reward, and
 * ExitMiniGame credits it unsaved before loading MainScene.
 */
using UnityEngine;
using UnityEngine.UI;
public class MiniGameTest : MonoBehaviour 
{
	private int money;

	// Use this for initialization
	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void AddSomeMoney()
	{
		// Replaces rather than adds, so only the last roll is credited.
		money = Random.Range (5, 100);
		GameObject.Find ("MoneyText").GetComponent<Text> ().text = "Money given: " + money;
	}

	public void ExitMiniGame()
	{
		VariablesManager.money += money;
		Application.LoadLevel ("MainScene");
	}
}
