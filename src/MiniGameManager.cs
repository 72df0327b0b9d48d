/*
 * Runs the shared shell around each mini game scene. Awake picks the screen orientation from the
 * scene name and trims the canvas for purchases. Start then either plays the first-entry loading
 * animation and tutorial or shows the tap-to-start prompt, and both paths end by setting canPlay
 * and sending StartGame to the main camera. During play it times active seconds and holds a
 * pending coin amount that ExitMiniGame or a game over commits to the saved total. The static
 * fields opened, money and totalSeconds outlive scene reloads, so replays skip the tutorial until
 * LoadMainScene clears opened.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
public class MiniGameManager : MonoBehaviour 
{
	/// <summary>
	/// Whole seconds of the last timed stretch; only read inside StopMeasureTime.
	/// </summary>
	private static int totalSeconds;
	DateTime beginTime, stopTime;
	/// <summary>
	/// Coins earned in the current run but not yet added to VariablesManager.money; static, so it
	/// survives a scene reload, and only IncreaseMoney or SetMoney reset it.
	/// </summary>
	private static int money = 0;
	private bool measuring = false; //stoper
	/// <summary>
	/// Records on pause whether timing was running, so resume restarts it only in that case.
	/// </summary>
	private bool statusOnPause = false;
	/// <summary>
	/// Set by the first Start after entering from the main scene and cleared by LoadMainScene;
	/// while it stays true, a reload of the scene counts as a replay.
	/// </summary>
	private static bool opened = false;

	[HideInInspector]
	public short doubleCoinsVideoCheck = 1; //1 - ide checkiranje da li je video dostupan, 2 - video je dostupan pa se direktno uzima nagrada
	[HideInInspector]
	public bool canPlay;

	/// <summary>
	/// Read by other scripts; true only for the two scenes below that switch to LandscapeLeft.
	/// </summary>
	public static bool orientationIsLandscape;

	// Use this for initialization
	void Awake ()
	{
		// Scenes not listed keep the current orientation and leave orientationIsLandscape at its
		// previous value, since that field is static.
		switch(Application.loadedLevelName)
		{
		case "BasketballGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "ElevatorsGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "FruitGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "OwlGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "PlanetHopGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "ClimbTheTower":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "StickHero":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "FeedTheAnimal":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			orientationIsLandscape = true;
			break;
		case "WhackAMole":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "AnimalEvade":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		case "JumpThePenguinGameScreen":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			orientationIsLandscape = true;
			break;
		case "MemoryGame":
			Screen.orientation = ScreenOrientation.Portrait;
			orientationIsLandscape = false;
			break;
		}

		Transform canvas = GameObject.Find ("Canvas").transform;

		// Landscape needs width over height; if the camera still reports a portrait ratio it is
		// inverted, e.g. 0.5625 becomes about 1.778.
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			if (Camera.main.aspect < 1.0f) {
				Camera.main.aspect = 1.0f / Camera.main.aspect;
			}
		}
			
		SoundManagerMiniGames.Instance.Stop_GameOver();

		if (!GlobalVariables.adDisplayed) {
			// Delayed one second so that Start has already set opened; CheckMiniGamesMusic plays
			// music only while opened is true.
			Invoke ("CheckMiniGamesMusic", 1);
		}

		if (GlobalVariables.doubleCoinsBought) {
			// With double coins owned, the price is hidden and the watch-video button takes its
			// place; the button itself stays hidden until a video availability answer turns it on.
			canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").gameObject.SetActive (false);
			canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").localPosition = canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").localPosition;
		}
		canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive (false);

		if (GlobalVariables.removeAdsBought) {
			canvas.Find ("Banner").gameObject.SetActive (false);
			canvas.Find ("ZenvirixBanner").gameObject.SetActive (false);
			// Without the banner the timer bar moves to y = -119 and keeps its x.
			canvas.Find ("UI/TimerLifeBg").GetComponent<RectTransform>().anchoredPosition = new Vector2 (canvas.Find ("UI/TimerLifeBg").GetComponent<RectTransform>().anchoredPosition.x, -119);
		}

		if (!GlobalVariables.showZenvirixBanner) {
			canvas.Find ("ZenvirixBanner").gameObject.SetActive (false);
		}
	}

	void CheckMiniGamesMusic()
	{
		if (opened) {
			if (GlobalVariables.chosenMiniGameMusic == 1) {
				SoundManager.Instance.Play_GameplayMusicMiniGames1 ();
			} else {
				SoundManager.Instance.Play_GameplayMusicMiniGames2 ();
			}
		}		
	}

	void Start()
	{
		// First entry plays the departing loading animation and opens the tutorial half a second
		// later; later entries hide the loader and wait for a tap.
		if (!opened) {
			GameObject.Find ("Canvas").transform.Find ("GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator> ().Play ("LoadingGameplayDeparting");
			opened = true;
			GameObject.Find ("Canvas").transform.Find ("PopUpTutorial").gameObject.SetActive (true);
			Invoke ("OpenTutorial", 0.5f);
		} else {
			GameObject.Find ("Canvas").transform.Find ("GameLoadingHolderInMiniGames").gameObject.SetActive (false); 
			GameObject.Find ("Canvas").transform.Find ("TapScreenToStart").gameObject.SetActive (true); 
		}

		// When no price string has been set, the scene's own price text is left in place.
		if (!GlobalVariables.priceDoubleCoins.Equals (string.Empty)) {
			GameObject.Find ("Canvas").transform.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder/PriceSlot/Price").GetComponent<Text> ().text = GlobalVariables.priceDoubleCoins;
		}
	}

	/// <summary>
	/// Both branches act only when native ads are allowed, ads are not removed and NativeAdsHolder
	/// exists; showing activates the holder and then loads, hiding cancels the load before
	/// deactivating.
	/// </summary>
	public void ToggleNativeAd(bool status = true)
	{
		//gasi se kad izadje iz igrice, ali se ne upali kad se stopira iz neke druge, nema veze, nemoj nista da diras!
		if (status) {
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
				if (GameObject.Find ("Canvas").transform.Find ("NativeAdsHolder") != null) {
					GameObject canvas = GameObject.Find ("Canvas");
					canvas.transform.Find ("NativeAdsHolder").gameObject.SetActive (true);
					canvas.transform.Find ("NativeAdsHolder").GetComponent<FacebookNativeAd> ().LoadAd ();
				}
			}
		} else {
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
				if (GameObject.Find ("Canvas").transform.Find ("NativeAdsHolder") != null) {
					GameObject canvas = GameObject.Find ("Canvas");
					canvas.transform.Find ("NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
					canvas.transform.Find ("NativeAdsHolder").gameObject.SetActive (false);
				}
			}
		}
	}

	void OpenTutorial()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpTutorial").GetComponent<Animator> ().Play ("Open");
	}

	/// <summary>
	/// Copies the live coin, score and high score texts into the game-over popup as plain strings,
	/// with no parsing.
	/// </summary>
	public void FinalScore()
	{
		Transform bodyContent = GameObject.Find ("Canvas").transform.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		Transform uiContext = GameObject.Find ("Canvas").transform.Find ("UI/TimerLifeBg/InterfaceBg");

		//coins
		bodyContent.Find ("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text = uiContext.Find ("Coins").GetComponent<Text>().text; 
		//score
		bodyContent.Find ("ScoreFinalSlot/ScoreFinalSlotText").GetComponent<Text>().text = uiContext.Find ("Score").GetComponent<Text>().text; 
		//hiscore
		bodyContent.Find ("HiscoreFinalSlot/HiScoreFinalSlotText").GetComponent<Text>().text = uiContext.Find ("Highscore").GetComponent<Text>().text; 
	}
		

	public void StartMeasureTime()
	{
		measuring = true; //new
		beginTime = System.DateTime.Now;
	}

	public void StopMeasureTime()
	{
		// The measuring guard keeps a second call from adding the same stretch twice, e.g.
		// ExitMiniGame after a pause has already stopped the timer. The cast truncates, so 12.9 s
		// counts as 12.
		if (measuring) {
			measuring = false;
			stopTime = System.DateTime.Now;
			totalSeconds = (int)(stopTime - beginTime).TotalSeconds;
			VariablesManager.totalActiveSecondsInMiniGames += totalSeconds;
		}
	}

	public void AddMoney(int amount)
	{
		money += amount;
	}

	public void SetMoney(int amount)
	{
		money = amount;
	}

	/// <summary>
	/// Commits the pending coins to the total, saves it to PlayerPrefs at once and clears the
	/// pending amount, so a second call straight after adds nothing.
	/// </summary>
	public void IncreaseMoney()
	{
		VariablesManager.money += money;
		PlayerPrefs.SetInt ("Kinta", VariablesManager.money);
		PlayerPrefs.Save ();
		money = 0;
	}

	void OnApplicationPause(bool status)
	{
		// Backgrounding stops the timer so time away is not counted; returning restarts it only if
		// it was running when the app paused.
		if (status) {
			statusOnPause = measuring;
			StopMeasureTime ();
		}
		else {
			if (statusOnPause) {
				StartMeasureTime ();
			}
		}
	}

	public void ExitMiniGame()
	{
		// WaitForSeconds in LoadMainScene uses scaled time and would never finish if timeScale had
		// been left at 0.
		Time.timeScale = 1;
		StopMeasureTime ();
		IncreaseMoney ();
		//stopuj muzku
		if (GlobalVariables.chosenMiniGameMusic == 1) {
			SoundManager.Instance.Stop_GameplayMusicMiniGames1 ();
		} else {
			SoundManager.Instance.Stop_GameplayMusicMiniGames2 ();
		}
		StartCoroutine (LoadMainScene ());
	}

	IEnumerator LoadMainScene()
	{
		SoundManager.Instance.Play_DrinkPotion (); //zvuk
		// Cleared here so the next visit to a mini game counts as a first entry and shows the
		// tutorial again.
		opened = false;
		GameObject.Find ("Canvas").transform.Find ("GameLoadingHolderInMiniGames").gameObject.SetActive (true); //ovde upali zavesicu, pa ucitaj MAINSCENE,
		GameObject.Find ("Canvas/GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator> ().Play ("LoadingGameplayArriving");

		//popup s dole, sad je AD
		if (!GlobalVariables.removeAdsBought) {
			ZenvirixCMS.Instance.ShowInterstitial (3);
		}

		// The two-second wait lets the arriving animation cover the screen before the loading
		// scene replaces this one.
		yield return new WaitForSeconds (2);

		Application.LoadLevel ("LoadingAfterMiniGame");
	}

	public void CloseTutorial()
	{
		SoundManager.Instance.Play_ButtonClick4 (); 
		GameObject.Find ("Canvas").transform.Find ("PopUpTutorial").GetComponent<Animator> ().Play ("MainMenuClosed");
		// Both close controls are disabled so a second tap can't replay the close animation before
		// DisableTutorial runs 0.9 s later; the native ad is requested at 0.45 s, partway through.
		GameObject.Find ("Canvas").transform.Find ("PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Canvas").transform.Find ("PopUpTutorial/AnimationHolder/Body").GetComponent<Button> ().interactable = false;
		Invoke ("DisableTutorial", 0.9f); 

		StartCoroutine (ToggleNativeAdWithDelay ());
	}

	IEnumerator ToggleNativeAdWithDelay()
	{
		yield return new WaitForSeconds (0.45f);
		ToggleNativeAd ();
	}

	void DisableTutorial()
	{
		canPlay = true;
		// DontRequireReceiver makes this a no-op when the camera has no StartGame method.
		Camera.main.SendMessage ("StartGame", SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("Canvas").transform.Find ("PopUpTutorial").gameObject.SetActive (false);
	}

	public void ShowNoInappPopup()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpNoInapp").gameObject.SetActive (true);
		GameObject.Find ("Canvas").transform.Find ("PopUpNoInapp").GetComponent<Animator> ().Play ("Open");
	}

	public void CloseNoInappPopup()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpNoInapp").GetComponent<Animator> ().Play ("MainMenuClosed");
		// The 0.9 s delay lets the close animation play before the popup object is switched off.
		Invoke ("DisableNoInappPopup", 0.9f); 
	}

	public void DisableNoInappPopup()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpNoInapp").gameObject.SetActive (false);
	}

	public void ShowNoWatchVideoPopup()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpNoWatchVideo").gameObject.SetActive (true);
		GameObject.Find ("Canvas").transform.Find ("PopUpNoWatchVideo").GetComponent<Animator> ().Play ("Open");
	}

	public void CloseNoWatchVideoPopup()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpNoWatchVideo").GetComponent<Animator> ().Play ("MainMenuClosed");
		Invoke ("DisableNoWatchVideoPopup", 0.9f); 
	}

	public void DisableNoWatchVideoPopup()
	{
		GameObject.Find ("Canvas").transform.Find ("PopUpNoWatchVideo").gameObject.SetActive (false);
	}

	/// <summary>
	/// The analytics event carries the product ID and is sent as soon as the purchase call returns.
	/// </summary>
	public void BuyInApp(string ID)
	{
		ZenvirixAndroidInApps.Instance.BuyInApp (ID);
		GlobalVariables.FlurryEvent ("Inapp Events", "Inapp bought", ID);
	}

	public void ShowAd()
	{
	}

	void ShowAdWithDelay()
	{	
		if (!GlobalVariables.removeAdsBought) {
			ZenvirixCMS.Instance.ShowInterstitial (3);
		}
	}

	/// <summary>
	/// Starts play the same way as DisableTutorial, for replays where the tutorial is skipped, then
	/// shows the native ad.
	/// </summary>
	public void TapScreenToStart()
	{
		canPlay = true;
		Camera.main.SendMessage ("StartGame", SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("Canvas").transform.Find ("TapScreenToStart").gameObject.SetActive (false);

		ToggleNativeAd ();
	}

	public void WatchVideoForDoubleCoins()
	{
		// Mode 2 before the availability request means a positive answer plays the video at once
		// and a negative one shows the no-video popup.
		doubleCoinsVideoCheck = 2;
		ZenvirixCMS.Instance.IsVideoRewardAvailable (6);
	}

	/// <summary>
	/// status is the availability answer, and doubleCoinsVideoCheck picks the reaction. Mode 1, set
	/// at game over, only shows or hides the watch-video button; mode 2 plays the reward video or
	/// shows the no-video popup. Any other value does nothing.
	/// </summary>
	public void WatchVideoAvailability(bool status)
	{
		Transform canvas = GameObject.Find ("Canvas").transform;
		if (status) {
			if (doubleCoinsVideoCheck == 1) {
				canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive (true);
			} else if(doubleCoinsVideoCheck == 2) {
				ZenvirixCMS.Instance.ShowVideoReward (6);
			}
		} else {
			if (doubleCoinsVideoCheck == 1) {
				canvas.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive (false);
			} 
			else if(doubleCoinsVideoCheck == 2) {
				ShowNoWatchVideoPopup ();
			}
		}
	}

	public void DoubleMoney()
	{
		Transform bodyContent = GameObject.Find ("Canvas").transform.Find ("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		// Reads the earned coins back from the popup text; int.Parse throws if that text is not a
		// plain integer. The local money hides the static field, which is why the log names
		// MiniGameManager.money.
		int money = int.Parse(bodyContent.Find ("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text);
		Debug.Log ("current earned money: " + money + ", trenutno u money: " + MiniGameManager.money);

		// Commits the shown amount as pending coins; e.g. with 40 shown, 40 more goes to the saved
		// total and the slot then shows 80. When the run's coins were already committed at game
		// over, the total gain is 80, matching the display.
		MiniGameManager.Instance.SetMoney(money);
		MiniGameManager.Instance.IncreaseMoney ();

		bodyContent.Find ("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text = (money * 2).ToString();
		bodyContent.Find ("WatchVideoHolder").gameObject.SetActive (false);
	}

	private static MiniGameManager instance = null;
	/// <summary>
	/// Found lazily with FindObjectOfType and cached; returns null when no MiniGameManager is in
	/// the scene. A cached reference to a destroyed object compares equal to null, so after a scene
	/// load the new manager is looked up again.
	/// </summary>
	public static MiniGameManager Instance
	{
		get
		{
			if (instance == null) {
				instance = GameObject.FindObjectOfType (typeof(MiniGameManager)) as MiniGameManager;
			} 
			return instance;
		}
	}
}
