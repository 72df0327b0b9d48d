/*
 * Handles the player pet in the fruit game. Trigger object names decide whether contact scores,
 * hurts or grants a bonus, and every touched trigger object is then destroyed. Score and
 * multiplier live in the FruitGameScript on the main camera; the bag sprites mirror the multiplier
 * until a basket collision banks it through AddBonusScore. A hit without a shield kills the pet,
 * and 1.5 s later GameOver closes the run through MiniGameManager.
 */
using UnityEngine;
using System;
public class MonkeyScript : MonoBehaviour 
{
	FruitGameScript gameScript;
	Animator animator;
	ParticleSystem collect;
	public SpriteRenderer BagHalfFull, BagFull;

	// Use this for initialization
	void Start () 
	{
		// The shield starts off; while it is active it absorbs one Damage hit and is used up.
		transform.Find ("Shield").gameObject.SetActive (false);
		animator = transform.Find ("AnimationHolder").GetComponent<Animator> ();
		collect = transform.Find ("ParticleCollected").GetComponent<ParticleSystem> ();
		gameScript = GameObject.Find ("Main Camera").GetComponent<FruitGameScript> ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Contains ("Collect")) {
			// BananaStack and WatermelonWhole are worth 20, other Collect items 10.
			if (other.name.Contains ("BananaStack") || other.name.Contains ("WatermelonWhole")) {
				gameScript.AddScore (20, true);
			} else {
				gameScript.AddScore (10, true);
			}
			collect.Play ();
			SoundManagerMiniGames.Instance.Play_FoodCollect ();

			// The bag shows full above multiplier 10 and half full from 1 to 10; at 0 or below the
			// sprites stay as they are.
			if (gameScript.multiplier > 10) {
				BagFull.enabled = true;
				BagHalfFull.enabled = false;
			} else if (gameScript.multiplier > 0) {
				BagFull.enabled = false;
				BagHalfFull.enabled = true;
			}
		}
		if (other.name.Contains ("Damage")) 
		{
			if (transform.Find ("Shield").gameObject.activeSelf) {
				transform.Find ("Shield").gameObject.SetActive (false);
			} else {
				MiniGameManager.Instance.IncreaseMoney ();
				animator.Play ("FruitGamePetDeath");
				transform.Find ("ParticleExplosion").GetComponent<ParticleSystem> ().Play ();
				gameScript.canPlay = false;
				// A kinematic body and a disabled collider stop further movement and triggers
				// during the death animation.
				transform.GetComponent<Rigidbody2D> ().isKinematic = true;
				transform.GetComponent<Collider2D> ().enabled = false;
				Invoke ("GameOver", 1.5f);
			}
			SoundManagerMiniGames.Instance.Play_BombHit ();
		}
		if(other.name.Contains("Bonus"))
		{
			if (other.name.Contains ("1K")) {
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost ();
				// Bonus scores pass false, unlike Collect items.
				gameScript.AddScore (1000, false);
			} else if (other.name.Contains ("2K")) {
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost ();
				gameScript.AddScore (2000, false);
			} else if (other.name.Contains ("4K")) {
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost ();
				gameScript.AddScore (4000, false);
			} else if (other.name.Contains ("8K")) {
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost ();
				gameScript.AddScore (8000, false);
			} else if (other.name.Contains ("Shield")) {
				SoundManagerMiniGames.Instance.Play_CollectShield ();
				gameObject.transform.Find ("Shield").gameObject.SetActive (true);
			} else if (other.name.Contains ("Frenzy")) {
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost ();
				StartCoroutine (gameScript.FruitFrenzy ());
			}
		}
		// Runs for every trigger, including names that match none of the cases above.
		Destroy (other.gameObject);
	}

	private void GameOver()
	{
		MiniGameManager.Instance.ToggleNativeAd (false);
		// Mode 1 makes the availability answer only show or hide the watch-video button.
		MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
		ZenvirixCMS.Instance.IsVideoRewardAvailable (6);
		//stopuj muzku
		if (GlobalVariables.chosenMiniGameMusic == 1) {
			SoundManager.Instance.Stop_GameplayMusicMiniGames1 ();
		} else {
			SoundManager.Instance.Stop_GameplayMusicMiniGames2 ();
		}
		SoundManagerMiniGames.Instance.Play_GameOver ();
		MiniGameManager.Instance.FinalScore ();
		if (!GlobalVariables.removeAdsBought) {
			MiniGameManager.Instance.ShowAd ();
		}
		// The call at death already cleared the pending amount, so this adds only coins counted
		// since then.
		MiniGameManager.Instance.IncreaseMoney ();
		gameScript.PauseGame (2);
		MiniGameManager.Instance.canPlay = false;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.collider.name.Contains ("Basket")) {
			BagFull.enabled = false;
			BagHalfFull.enabled = false;
			gameScript.AddBonusScore ();
		}
	}
}
