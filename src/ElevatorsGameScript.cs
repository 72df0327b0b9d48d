using UnityEngine;

/// <summary>
/// Elevators mini-game (on Main Camera): the round's state that the player reads, its coins and its
/// pop-ups.
/// </summary>
public class ElevatorsGameScript : MonoBehaviour
{
	enum orientation
	{
		Portrait,
		Landscape
	};

	public GameObject player;

	// Elevators passed; the next one is "Elevator" + (score + 1).
	[HideInInspector]
	public int score;
	[HideInInspector]
	public bool didHitBlockade;
	[HideInInspector]
	public bool inCorrectLanding;
	[HideInInspector]
	public bool fallen;

	private int currentOrientation;
	private int coins;

	void Start ()
	{
		CanvasInPenguins.Instance.CheckHighscore ("Elevators_Highscore");
		currentOrientation = Camera.main.aspect < 1 ? (int)orientation.Portrait : (int)orientation.Landscape;
		MiniGameManager.Instance.StartMeasureTime ();
	}

	public void AddCoins (int amount)
	{
		coins += amount;
		CanvasInPenguins.Instance.SetCoins (coins);
	}

	public void PauseGame (int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4 ();

		int popUpListLength = GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects.Length / 2;

		GameObject.Find ("Canvas").GetComponent<MenuManager> ().ShowPopUpMenu (GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects [popUpListLength * currentOrientation + popUpMenuIndex]);

		MiniGameManager.Instance.StopMeasureTime ();
	}
}
