using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mini-game canvas: shows the score, the highscore saved under the game's key, and the coins
/// of the run.
/// </summary>
public class CanvasInPenguins : MonoBehaviour
{
	public static CanvasInPenguins Instance;

	private string highscoreKey;
	private int highscore;

	void Awake ()
	{
		Instance = this;
	}

	public void CheckHighscore (string key)
	{
		highscoreKey = key;
		highscore = PlayerPrefs.GetInt (key);
		ShowValue ("Highscore", highscore);
	}

	public void SetScore (int score)
	{
		ShowValue ("Score", score);
		if (score > highscore) {
			highscore = score;
			PlayerPrefs.SetInt (highscoreKey, highscore);
			PlayerPrefs.Save ();
			ShowValue ("Highscore", highscore);
		}
	}

	// Coins stay a plain integer: FinalScore copies them and DoubleMoney parses the copy.
	public void SetCoins (int coins)
	{
		ShowValue ("Coins", coins);
		MiniGameManager.Instance.SetMoney (coins);
	}

	void ShowValue (string textName, int value)
	{
		transform.Find ("UI/TimerLifeBg/InterfaceBg/" + textName).GetComponent<Text> ().text = value.ToString ();
	}
}
