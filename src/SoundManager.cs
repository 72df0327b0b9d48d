/*
 * Plays the pet game's effects and the two mini-game music tracks, reached through Instance, which
 * Awake sets. Effects go through PlaySound, which plays them only while soundOn is 1; the music
 * methods check musicOn instead. The Stop methods check neither flag, so a sound can still be
 * stopped after its setting is turned off.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds and the mini-game music; sounds only while soundOn, music only while
/// musicOn.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	/// <summary>
	/// Both flags are static ints compared with 1, so any other value counts as off.
	/// SoundManagerMiniGames reads soundOn as well.
	/// </summary>
	public static int soundOn = 1;
	public static int musicOn = 1;

	public AudioSource buttonClick4, drinkPotion, earnMoney, popupOpen, levelUp, petSnoring;
	public AudioSource gameplayMusicMiniGames1, gameplayMusicMiniGames2;

	void Awake ()
	{
		Instance = this;
	}

	void PlaySound (AudioSource sound)
	{
		if (soundOn == 1)
			sound.Play ();
	}

	public void Play_ButtonClick4 ()
	{
		PlaySound (buttonClick4);
	}

	public void Play_DrinkPotion ()
	{
		PlaySound (drinkPotion);
	}

	public void Play_EarnMoney ()
	{
		PlaySound (earnMoney);
	}

	public void Play_PopupOpen ()
	{
		PlaySound (popupOpen);
	}

	public void Play_LevelUp ()
	{
		PlaySound (levelUp);
	}

	public void Play_PetSnoring ()
	{
		PlaySound (petSnoring);
	}

	public void Stop_PetSnoring ()
	{
		petSnoring.Stop ();
	}

	public void Play_GameplayMusicMiniGames1 ()
	{
		if (musicOn == 1)
			gameplayMusicMiniGames1.Play ();
	}

	public void Stop_GameplayMusicMiniGames1 ()
	{
		gameplayMusicMiniGames1.Stop ();
	}

	public void Play_GameplayMusicMiniGames2 ()
	{
		if (musicOn == 1)
			gameplayMusicMiniGames2.Play ();
	}

	public void Stop_GameplayMusicMiniGames2 ()
	{
		gameplayMusicMiniGames2.Stop ();
	}
}
