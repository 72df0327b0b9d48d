/*
 * Scores the fruit mini-game. Every fruit adds to the score, and fruit put into the bag also
 * raises multiplier. AddBonusScore cashes the bag in at one coin per fruit and empties it. Run as
 * a coroutine, FruitFrenzy doubles the points of bagged fruit for five seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fruit mini-game (on Main Camera): scores the fruit, fills the bag and cashes it in as coins.
/// </summary>
public class FruitGameScript : MonoBehaviour
{
	enum orientation
	{
		Portrait,
		Landscape
	};

	[HideInInspector]
	public bool canPlay = true;
	// Fruits in the bag since it was last cashed in.
	[HideInInspector]
	public int multiplier;

	private int currentOrientation;
	private int score;
	private int coins;
	private bool frenzy;

	void Start ()
	{
		CanvasInPenguins.Instance.CheckHighscore ("FruitGame_Highscore");
		currentOrientation = Camera.main.aspect < 1 ? (int)orientation.Portrait : (int)orientation.Landscape;
		MiniGameManager.Instance.StartMeasureTime ();
	}

	public void AddScore (int amount, bool intoBag)
	{
		if (intoBag) {
			// Only bagged fruit is doubled and counted. For example, a bagged fruit worth 3 during
			// a frenzy adds 6 to the score and 1 to multiplier.
			multiplier++;
			if (frenzy)
				amount *= 2;
		}
		score += amount;
		CanvasInPenguins.Instance.SetScore (score);
	}

	public IEnumerator FruitFrenzy ()
	{
		frenzy = true;
		yield return new WaitForSeconds (5);
		frenzy = false;
	}

	public void AddBonusScore ()
	{
		coins += multiplier;
		multiplier = 0;
		CanvasInPenguins.Instance.SetCoins (coins);
	}

	public void PauseGame (int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		canPlay = false;

		// disabledObjects lists the portrait pop-ups first, then the landscape ones, with
		// orientation taken once at Start. With 6 entries, landscape (1) and index 2 gives 3*1+2 =
		// 5.
		int popUpListLength = GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects.Length / 2;

		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpMenu (GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects [popUpListLength * currentOrientation + popUpMenuIndex]);

		MiniGameManager.Instance.StopMeasureTime ();
	}
}
