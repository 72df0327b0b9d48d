/*
 * Plays the mini-games' effects, reached through Instance, which Awake sets. Every Play method
 * goes through PlaySound, which is gated by SoundManager's static soundOn. That way one setting
 * mutes both managers, and no SoundManager object has to exist. Stop_ExtendStick and Stop_GameOver
 * ignore the setting and stop their sound at once.
 */
using UnityEngine;

/// <summary>
/// Plays the mini-games' own sounds while SoundManager.soundOn is on.
/// </summary>
public class SoundManagerMiniGames : MonoBehaviour
{
	public static SoundManagerMiniGames Instance;

	public AudioSource blocksHit, bombHit, coinCollect, collectScoreBoost, collectShield, extendStick, foodCollect;
	public AudioSource gameOver, jumpPlanet, landPlanet, nextPlatform, starCollect;

	void Awake ()
	{
		Instance = this;
	}

	void PlaySound (AudioSource sound)
	{
		// soundOn must be exactly 1; any other value counts as off.
		if (SoundManager.soundOn == 1)
			sound.Play ();
	}

	public void Play_BlocksHit ()
	{
		PlaySound (blocksHit);
	}

	public void Play_BombHit ()
	{
		PlaySound (bombHit);
	}

	public void Play_CoinCollect ()
	{
		PlaySound (coinCollect);
	}

	public void Play_CollectScoreBoost ()
	{
		PlaySound (collectScoreBoost);
	}

	public void Play_CollectShield ()
	{
		PlaySound (collectShield);
	}

	public void Play_ExtendStick ()
	{
		PlaySound (extendStick);
	}

	public void Stop_ExtendStick ()
	{
		extendStick.Stop ();
	}

	public void Play_FoodCollect ()
	{
		PlaySound (foodCollect);
	}

	public void Play_GameOver ()
	{
		PlaySound (gameOver);
	}

	public void Stop_GameOver ()
	{
		gameOver.Stop ();
	}

	public void Play_JumpPlanet ()
	{
		PlaySound (jumpPlanet);
	}

	public void Play_LandPlanet ()
	{
		PlaySound (landPlanet);
	}

	public void Play_NextPlatform ()
	{
		PlaySound (nextPlatform);
	}

	public void Play_StarCollect ()
	{
		PlaySound (starCollect);
	}
}
