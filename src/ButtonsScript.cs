/*
 * Keeps the stick hero round's score and coins and passes each change to CanvasInPenguins, which
 * also reports the coins to MiniGameManager. InitializeGame must run as a coroutine: it zeroes
 * both counters, waits one frame, then sets canPlay and starts MiniGameManager's timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// The stick hero's canvas: starts the round and keeps its score and coins.
/// </summary>
public class ButtonsScript : MonoBehaviour
{
	public static ButtonsScript Instance;

	[HideInInspector]
	public bool canPlay;
	[HideInInspector]
	public GameObject mouseDownObject;

	private int score;
	private int coins;

	void Awake ()
	{
		Instance = this;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
			mouseDownObject = EventSystem.current.currentSelectedGameObject;
		if (Input.GetMouseButtonUp (0))
			mouseDownObject = null;
	}

	public IEnumerator InitializeGame ()
	{
		score = 0;
		coins = 0;
		CanvasInPenguins.Instance.SetScore (score);
		CanvasInPenguins.Instance.SetCoins (coins);
		yield return null;
		canPlay = true;
		MiniGameManager.Instance.StartMeasureTime ();
	}

	public void AddCoins (int amount)
	{
		coins += amount;
		CanvasInPenguins.Instance.SetCoins (coins);
	}

	public void AddScore (int amount)
	{
		score += amount;
		CanvasInPenguins.Instance.SetScore (score);
	}
}
