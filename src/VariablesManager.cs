/*
 * Acts as the central hub of the pet game's main scene: it holds the saved progress, the pet's
 * four needs, and the navigation among rooms, shops and popups. Awake and LoadMoney read
 * PlayerPrefs, Start draws the interface and starts one drop coroutine per need, then enters the
 * living room. The need coroutines, and the sleep refill that replaces the sleepiness drop while
 * the light is off, all write the same need fields and their bars. Every open, close and room
 * method writes currentLocationForEscapeButton, which CloseLocation (Escape) and
 * CloseLocationFromBanner read to decide what to close next. Static fields hold values that must
 * outlive a scene load into a mini-game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the live component, so other scripts reach this scene's manager through
	/// VariablesManager.Instance.
	/// </summary>
	public static VariablesManager Instance;

	/// <summary>
	/// Static, so money and level keep their values while a mini-game scene is loaded and the main
	/// scene is loaded again; level starts at 1 before Awake replaces it.
	/// </summary>
	public static int money, level = 1, unlockedItemsSoFar, unlockedItemID1, unlockedItemID2, unlockedItemID3;
	public static string categoryID1, categoryID2, categoryID3;
	public static int totalActiveSecondsInMiniGames;

	/// <summary>
	/// Each value names a screen or popup that Escape can close; CloseLocation maps every value to
	/// its close action, and Default means nothing is open, so Escape quits.
	/// </summary>
	public enum location {
		Default, ShopCategories, Settings, RecordingRoom, GameRoom, GetCoins, FoodCategories, BuyFood, MakeYourOwnFood, GrowFood,
		LivingRoomShop, KitchenShop, FitnessShop, BedroomShop, Wardrobe, ParrotsShop, OfferWall, InsufficientEnergyPopup,
		LevelUpPopup, GesturesTutorial, MakeFoodTutorial, LockedItemPopup, Interstitial, Rate, GameRoomFromGetCoins
	}
	/// <summary>
	/// currentLocation… decides what the next Escape or banner close does; previousLocation… is put
	/// back when a popup opened over another screen (Settings, OfferWall, LevelUpPopup,
	/// Interstitial, Rate) closes.
	/// </summary>
	public location currentLocationForEscapeButton, previousLocationForEscapeButton;

	//Pet's needs, 0-100
	public int happiness = 100, hunger = 100, fitness = 100, sleepiness = 100;
	/// <summary>
	/// A need below its limit turns its bar's overlay red; for happiness it also sets the pet's Sad
	/// animator flag.
	/// </summary>
	public int limitForHappiness = 30, limitForHunger = 30, limitForFitness = 30, limitForSleepiness = 30;
	/// <summary>
	/// Seconds between one-point drops: at 2 s a full bar of 100 empties in about 200 s.
	/// </summary>
	public float happinessDropRate = 2f, hungerDropRate = 2f, fitnessDropRate = 2f, sleepinessDropRate = 2f;
	/// <summary>
	/// Read only at the top of each drop loop, so a flag set during a wait still lets one more
	/// point drop.
	/// </summary>
	public bool stopHappinessDrop, stopHungerDrop, stopFitnessDrop, stopSleepinessDrop;
	/// <summary>
	/// Fill amounts run 0 to 1 and mirror the 0 to 100 needs at 0.01 per point.
	/// </summary>
	public Image fillHappiness, fillHunger, fillFitness, fillSleepiness;
	public Text percentHappiness, percentHunger, percentFitness, percentSleepiness;

	/// <summary>
	/// lightON is 1 for on and 0 for off; lastActiveRoomID is 0 until a room is entered, then 1
	/// living room, 2 kitchen, 3 fitness, 4 bedroom; tutorialFinished counts as done at 1 or more.
	/// </summary>
	public int lightON = 1, tutorialFinished, treasureRewardCheck, gesturesTutorialIndex = 1, lastActiveRoomID;
	public bool wardrobeEntered, recordingRoomOpened, parrotNoSounds, messageShown, unlockedItemOpened, atLeastOneParrotBought;
	/// <summary>
	/// Experience toward the next level; Start shows currentExp / expNeeded as the fill.
	/// </summary>
	public int currentExp, expNeeded = 100;
	public Image expFill;
	public Text expText;
	public float checkConditionDelayTime = 5f;
	public string petName = "Beagle";
	/// <summary>
	/// Read by WaitForKeyboard, which expects it to be assigned before it starts.
	/// </summary>
	public TouchScreenKeyboard keyboard;

	//Scene references
	public Transform pet, transformCamera, livingRoom, gestureScreen;
	/// <summary>
	/// Moved by each Enter method to that room's fixed anchored position.
	/// </summary>
	public RectTransform selector;
	public GameObject sleepParticle, activeParrot, parrotStand;
	public Image btn_RecRoom;

	//Positions per room
	public Vector3 cameraPositionLivingRoom, cameraPositionKitchen, cameraPositionFitness, cameraPositionBedroom, cameraPositionRecordingRoom;
	public Vector3 petPositionLivingRoom, petPositionKitchen, petPositionFitness, petPositionBedroom, petPositionRecordingRoom;
	/// <summary>
	/// Used by GetNeckPosWithDelay, where room 5 selects the wardrobe value.
	/// </summary>
	public Vector3 neckPositionLivingRoom, neckPositionKitchen, neckPositionFitness, neckPositionBedroom, neckPositionWardrobe;
	public Vector3 parrotPositionLivingRoom, parrotPositionKitchen, parrotPositionFitness, parrotPositionBedroom;
	public Vector3 parrotStandPositionLivingRoom, parrotStandPositionFitness;

	/// <summary>
	/// Indexed with roomID - 1, so only room IDs 1 to 3 have a tutorial popup.
	/// </summary>
	static string[] tutorialPopups = {"PopUpTutorialLivingRoom", "PopUpTutorialKitchen", "PopUpTutorialFitness"};
	/// <summary>
	/// Set by OpenTutorial and read by CloseTutorial to pick which popup to close and which room to
	/// enter.
	/// </summary>
	int tutorialRoomID;

	void Awake ()
	{
		// Assigned first, before any parsing that could throw, so Instance is set even if the
		// saved data is bad.
		Instance = this;
		// "AllForLevel" is "level_currentExp_expNeeded", as IncreaseExp saves it; a new player is level 1 with 0 of 100.
		string[] levelParameters = PlayerPrefs.GetString ("AllForLevel", "1_0_100").Split ('_');
		// int.Parse throws on a part that isn't a number, and a saved string with fewer than three
		// parts makes the indexing throw, so the saved format must stay exactly three numbers.
		level = int.Parse (levelParameters [0]);
		currentExp = int.Parse (levelParameters [1]);
		expNeeded = int.Parse (levelParameters [2]);
		// The current SoundManager values serve as defaults, so with no saved setting they stay as
		// they are.
		SoundManager.soundOn = PlayerPrefs.GetInt ("SoundOn", SoundManager.soundOn);
		SoundManager.musicOn = PlayerPrefs.GetInt ("MusicOn", SoundManager.musicOn);
		petName = PlayerPrefs.GetString ("PetName", petName);
		tutorialFinished = PlayerPrefs.GetInt ("TutorialFinished", 0);
	}

	/// <summary>
	/// Saved money is read once a start of the program, so a later load of the main scene keeps the
	/// coins a mini-game added in the meantime.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void LoadMoney ()
	{
		// Without the key, money keeps its static default of 0.
		if (PlayerPrefs.HasKey ("Kinta")) {
			money = PlayerPrefs.GetInt ("Kinta");
		}
	}

	/// <summary>
	/// Runs after every Awake, so level, exp, petName and the sound flags are already loaded when
	/// drawn here.
	/// </summary>
	void Start ()
	{
		transform.Find ("Interface/Money/Text").GetComponent<Text> ().text = money.ToString ();
		expText.text = level.ToString ();
		// Both casts avoid integer division: 40 of 100 gives 0.4 here, where int division would
		// give 0.
		expFill.fillAmount = (float)currentExp / (float)expNeeded;
		ShowNeed (fillHappiness, percentHappiness, happiness);
		ShowNeed (fillHunger, percentHunger, hunger);
		ShowNeed (fillFitness, percentFitness, fitness);
		ShowNeed (fillSleepiness, percentSleepiness, sleepiness);
		transform.Find ("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image> ().enabled = SoundManager.soundOn == 1;
		transform.Find ("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image> ().enabled = SoundManager.musicOn == 1;
		transform.Find ("Settings/AnimationHolder/PopupBg/FieldPetName/Text").GetComponent<Text> ().text = petName;

		// Started by name, so StopCoroutine ("DecreaseHunger") and the sleepiness refill can stop them.
		StartCoroutine ("DecreaseHappiness");
		StartCoroutine ("DecreaseHunger");
		StartCoroutine ("DecreaseFitness");
		StartCoroutine ("DecreaseSleepiness");

		// lastActiveRoomID is still 0, so EnterLivingRoom passes its same-room check; if no
		// tutorial has been closed it opens the living-room tutorial instead.
		EnterLivingRoom ();
		CheckConditions ();
	}

	/// <summary>
	/// Sets the bar and label from an absolute value: 75 gives a fill of 0.75 and the text "75%".
	/// </summary>
	private void ShowNeed (Image fill, Text percent, int value)
	{
		fill.fillAmount = 0.01f * value;
		percent.text = value.ToString () + "%";
	}

	/// <summary>
	/// A negative amount spends coins; the total is saved and flushed on every change so it
	/// survives a quit or a scene change.
	/// </summary>
	public void UpdateMoney (int amount)
	{
		money += amount;
		PlayerPrefs.SetInt ("Kinta", money);
		PlayerPrefs.Save ();
		transform.Find ("Interface/Money/Text").GetComponent<Text> ().text = money.ToString ();
	}

	//Handling button functionality
	private IEnumerator PlayMiniGamesClickedWithDelay()
	{
		yield return new WaitForSeconds(0.25f);
		ShowMiniGamesRoom ();
		currentLocationForEscapeButton = location.GameRoomFromGetCoins;
		DefaultBanner.previousIndex = -1;

		this.transform.Find ("GetCoins").gameObject.SetActive (false);
	}

	private void CloseGetCoinsWithDelay()
	{
		this.transform.Find ("GetCoins").GetComponent<GetCoins> ().CloseGetCoins ();
	}

	/// <summary>
	/// Fills the shared custom-message popup's header and body, then shows it with the same
	/// arriving animation and sound as other popups.
	/// </summary>
	public void ShowNoVideoAvailable()
	{
		this.transform.Find ("PopUps/PopUpCustomMessage/AnimationHolder/Body/HeaderHolder1/TextHeader").GetComponent<Text> ().text = "Video not available";
		this.transform.Find ("PopUps/PopUpCustomMessage/AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text> ().text = "Video is not available at the moment.\nThank you for understanding.";

		this.transform.Find ("PopUps/PopUpCustomMessage").gameObject.SetActive (true);
		this.transform.Find ("PopUps/PopUpCustomMessage").GetComponent<Animator> ().Play ("PopupArriving");
		SoundManager.Instance.Play_PopupOpen ();
	}

	/// <summary>
	/// Acts only when the flag is false; otherwise the banners are left as they are.
	/// </summary>
	public void CheckBannerExistence()
	{
		// When the Zenvirix banner is disabled the standard banner takes its place.
		if (!GlobalVariables.showZenvirixBanner) {

			if (this.transform.Find ("ZenvirixBanner").gameObject.activeSelf) {
				this.transform.Find ("ZenvirixBanner").gameObject.SetActive (false);
			}

			this.transform.Find ("Banner").gameObject.SetActive(true);
		}
	}

	//Handling escape button functionality @PC
	void Update () {
		// In Unity, KeyCode.Escape also reports the Android back button, so this serves both.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			CloseLocation ();
		}
	}		

	/// <summary>
	/// Closes the topmost open screen or popup and records where the next Escape goes; cases that
	/// don't set the location leave that to the close method they call, which for the mini-games
	/// room is CloseScreen setting Default.
	/// </summary>
	public void CloseLocation()
	{
		switch(currentLocationForEscapeButton)
		{
		case location.Default:
			// Escape with nothing open quits the application.
			Application.Quit ();
			break;
		case location.ShopCategories:
			OpenShopCategories ();
			currentLocationForEscapeButton = location.Default;
			break;
		// Goes back to the screen Settings was opened from, kept in
		// previousLocationForEscapeButton.
		case location.Settings:
			OpenSettings (0);
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.RecordingRoom:
			CloseRecordingRoom ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.GameRoom:
			CloseMiniGamesRoom ();
			break;
		case location.GetCoins:
			this.transform.Find ("GetCoins").GetComponent<GetCoins> ().CloseGetCoins ();
			break;
		case location.FoodCategories:
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.BuyFood:
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.MakeYourOwnFood:
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.GrowFood:
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.LivingRoomShop:
			CloseLivingRoomShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.KitchenShop:
			CloseKitchenShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.FitnessShop:
			CloseFitnessShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.BedroomShop:
			CloseBedroomShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.Wardrobe:
			CloseWardrobeShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.ParrotsShop:
			CloseParrotShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.OfferWall:
			ClosePopup ("PopUpCrossPromotionOfferWall");
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.InsufficientEnergyPopup:
			CloseNoEnergyPopup ();
			currentLocationForEscapeButton = location.GameRoom;
			break;
		case location.LevelUpPopup:
			CloseNewLevelPopup ();
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.GesturesTutorial:
			Settings_CloseGesturesTutorial ();
			currentLocationForEscapeButton = location.Settings;
			break;
		case location.MakeFoodTutorial:
			FoodManager.Instance.CloseTutorialMakeYourOwnFood ();
			currentLocationForEscapeButton = location.MakeYourOwnFood;
			break;
		// Returns Escape to the first active shop checked, in this order: living room, kitchen,
		// fitness, bedroom, wardrobe, parrot; if none is active the location stays
		// LockedItemPopup.
		case location.LockedItemPopup:
			RoomsAndWardrobe.Instance.CloseLockedItemPopup ();
			if (this.transform.Find ("LivingRoomShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.LivingRoomShop;
			}
			else if (this.transform.Find ("KitchenShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.KitchenShop;
			}
			else if (this.transform.Find ("FitnessShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.FitnessShop;
			}
			else if (this.transform.Find ("BedroomShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.BedroomShop;
			}
			else if (this.transform.Find ("WardrobeShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.Wardrobe;
			}
			else if (this.transform.Find ("ParrotShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.ParrotsShop;
			}
			break;
		case location.Interstitial:
			ClosePopup ("PopUpInterstitial");
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.Rate:
			ClosePopup ("PopUpRate");
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;

		case location.GameRoomFromGetCoins:
			CloseMiniGamesRoom ();
			break;
		}
	}

	/// <summary>
	/// Unlike CloseLocation it has no Default case, so it never quits, and it calls itself until
	/// the location reaches Default, closing one layer per call: Settings opened from the
	/// living-room shop closes Settings first, then the shop.
	/// </summary>
	public void CloseLocationFromBanner()
	{
		switch(currentLocationForEscapeButton)
		{
		case location.ShopCategories:
			OpenShopCategories ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.Settings:
			OpenSettings (0);
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.RecordingRoom:
			CloseRecordingRoom ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.GameRoom:
			CloseMiniGamesRoom ();
			break;
		case location.GetCoins:
			this.transform.Find ("GetCoins").GetComponent<GetCoins> ().CloseGetCoins ();
			break;
		case location.FoodCategories:
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.BuyFood:
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.MakeYourOwnFood:
			// ShopLocation is set before CloseFoodShop so that call runs with the banner's value
			// rather than the one in use.
			FoodManager.Instance.ShopLocation = 5;
			FoodManager.Instance.CloseFoodShop ();
			break;
		case location.GrowFood:
			FoodManager.Instance.ShopLocation = 6;
			FoodManager.Instance.CloseFoodShop ();
			DefaultBanner.previousIndex = -1;
			break;
		case location.LivingRoomShop:
			CloseLivingRoomShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.KitchenShop:
			CloseKitchenShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.FitnessShop:
			CloseFitnessShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.BedroomShop:
			CloseBedroomShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.Wardrobe:
			CloseWardrobeShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.ParrotsShop:
			CloseParrotShop ();
			currentLocationForEscapeButton = location.Default;
			break;
		case location.OfferWall:
			ClosePopup ("PopUpCrossPromotionOfferWall");
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.InsufficientEnergyPopup:
			CloseNoEnergyPopup ();
			// The banner path also deactivates the energy popup at once instead of leaving it to
			// the departing animation.
			this.transform.Find ("GameRoom/InsufficientEnergy").gameObject.SetActive (false);
			currentLocationForEscapeButton = location.GameRoom;
			break;
		case location.LevelUpPopup:
			CloseNewLevelPopup ();
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.GesturesTutorial:
			Settings_CloseGesturesTutorial ();
			currentLocationForEscapeButton = location.Settings;
			break;
		case location.MakeFoodTutorial:
			FoodManager.Instance.CloseTutorialMakeYourOwnFood ();
			currentLocationForEscapeButton = location.MakeYourOwnFood;
			break;
		case location.LockedItemPopup:
			RoomsAndWardrobe.Instance.CloseLockedItemPopup ();
			// Besides the animated close, the banner path also runs TurnOffLockedItemPopup.
			RoomsAndWardrobe.Instance.TurnOffLockedItemPopup ();
			if (this.transform.Find ("LivingRoomShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.LivingRoomShop;
			}
			else if (this.transform.Find ("KitchenShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.KitchenShop;
			}
			else if (this.transform.Find ("FitnessShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.FitnessShop;
			}
			else if (this.transform.Find ("BedroomShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.BedroomShop;
			}
			else if (this.transform.Find ("WardrobeShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.Wardrobe;
			}
			else if (this.transform.Find ("ParrotShop").gameObject.activeSelf) {
				currentLocationForEscapeButton = location.ParrotsShop;
			}
			break;
		case location.Interstitial:
			ClosePopup ("PopUpInterstitial");
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;
		case location.Rate:
			ClosePopup ("PopUpRate");
			currentLocationForEscapeButton = previousLocationForEscapeButton;
			break;

		case location.GameRoomFromGetCoins:
			CloseMiniGamesRoom ();
			break;
		}

		// Recursion stops only once a case has set the location to Default.
		if (currentLocationForEscapeButton != location.Default) {
			CloseLocationFromBanner ();
		} else {
			// At Default, the mini-games room is hidden and DefaultBanner.previousIndex picks what
			// else to close: 1 is set by OpenWardrobe, and 0 and 3 both close the food shop.
			if (this.transform.Find ("GameRoom").gameObject.activeSelf) {
				this.transform.Find ("GameRoom").gameObject.SetActive (false);
			}
			switch (DefaultBanner.previousIndex) {
			case 0:
				FoodManager.Instance.CloseFoodShop ();
				DefaultBanner.previousIndex = -1;
				FoodManager.Instance.cooldownForGrowFoodInstant = 0f;
				break;
			case 1:
				CloseWardrobeShop ();
				break;
			case 2:
				CloseRecordingRoom ();
				break;
			case 3:
				FoodManager.Instance.CloseFoodShop ();
				break;
			default:
				FoodManager.Instance.cooldownForGrowFoodInstant = 0f;
				break;
			}
		}
	}

	//Parrot sleeping @Start
	private void ParrotSleepingOnStart()
	{
		// Needs both an active parrot and a child model, since the animator sits two levels down
		// at child 0 of child 0.
		if (activeParrot.activeSelf && activeParrot.transform.childCount > 0) {
			activeParrot.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("ParrotSleeping", 0, 0);
		}
	}

	//Pet's interface: Parameter drop, Gestures, TryAgain
	private IEnumerator DecreaseHappiness()
	{
		while (!stopHappinessDrop && happiness > 0) {
			if (happiness < limitForHappiness) {
				if(fillHappiness.transform.parent.Find ("RedOverlay").GetComponent<Image> ().color == Color.white)
				{
					fillHappiness.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("WhiteOverlayToRed");
				}
				if (!Gestures.Instance.animator.GetBool ("Sad")) {
					Gestures.Instance.animator.SetBool ("Sad", true);
				}
			}

			yield return new WaitForSeconds (happinessDropRate);
			// The fill drops relative to its current value, so it tracks happiness only if
			// ShowNeed synced it first, as Start does.
			fillHappiness.fillAmount -= 0.01f;
			happiness -= 1;
			percentHappiness.text = happiness.ToString () + "%";
		}
		// The loop stops at 0, so this clamp matters only when happiness was already negative
		// before the loop.
		if (happiness < 0) {
			happiness = 0;
			percentHappiness.text = happiness.ToString () + "%";
		}
	}

	/// <summary>
	/// Same pattern as DecreaseHappiness without the Sad flag; it is stopped by name while a larger
	/// hunger drop is animated.
	/// </summary>
	private IEnumerator DecreaseHunger()
	{
		while (!stopHungerDrop && hunger > 0) {
			if (hunger < limitForHunger) {
				if(fillHunger.transform.parent.Find ("RedOverlay").GetComponent<Image> ().color == Color.white)
				{
					fillHunger.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("WhiteOverlayToRed");
				}
			}

			yield return new WaitForSeconds (hungerDropRate);
			fillHunger.fillAmount -= 0.01f;
			hunger -= 1;
			percentHunger.text = hunger.ToString () + "%";
		}

		if (hunger < 0) {
			hunger = 0;
			percentHunger.text = hunger.ToString () + "%";
		}
	}

	/// <summary>
	/// Drops hunger by amount at once, clamped at 0, then counts the bar down one point per frame;
	/// for hunger 40 and amount 15 the field becomes 25 at once and the bar shows 39 down to 25
	/// over 15 frames.
	/// </summary>
	private IEnumerator DecreaseHungerAffectedByFitness(int amount)
	{
		//StopDecreaseHunger
		StopCoroutine("DecreaseHunger");

		int tempHunger = hunger;
		hunger = Mathf.Max (hunger - amount, 0);

		while (tempHunger > hunger) {
			// Compares the displayed count, not the new hunger, so the overlay turns red only when
			// the bar passes below the limit.
			if (tempHunger < limitForHunger) {
				if(fillHunger.transform.parent.Find ("RedOverlay").GetComponent<Image> ().color == Color.white)
				{
					fillHunger.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("WhiteOverlayToRed");
				}
			}
			tempHunger -= 1;
			fillHunger.fillAmount = 0.01f * tempHunger;
			percentHunger.text = tempHunger.ToString () + "%";
			// Unity treats a yielded value that isn't a wait instruction as one frame, so the bar
			// moves one point per frame.
			yield return Time.deltaTime;
		}
		// Restarted by name so later StopCoroutine ("DecreaseHunger") calls can find it.
		StartCoroutine ("DecreaseHunger");
	}

	/// <summary>
	/// Same pattern as DecreaseHunger, for fitness.
	/// </summary>
	private IEnumerator DecreaseFitness()
	{
		while (!stopFitnessDrop && fitness > 0) {
			if (fitness < limitForFitness) {
				if(fillFitness.transform.parent.Find ("RedOverlay").GetComponent<Image> ().color == Color.white)
				{
					fillFitness.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("WhiteOverlayToRed");
				}
			}

			yield return new WaitForSeconds (fitnessDropRate);
			fillFitness.fillAmount -= 0.01f;
			fitness -= 1;
			percentFitness.text = fitness.ToString () + "%";
		}

		if (fitness < 0) {
			fitness = 0;
			percentFitness.text = fitness.ToString () + "%";
		}
	}

	/// <summary>
	/// Same pattern for sleepiness; FillSleepiness stops it while the pet sleeps, and
	/// StopFillSleepiness restarts it.
	/// </summary>
	private IEnumerator DecreaseSleepiness()
	{
		while (!stopSleepinessDrop && sleepiness > 0) {
			if (sleepiness < limitForSleepiness) {
				if(fillSleepiness.transform.parent.Find ("RedOverlay").GetComponent<Image> ().color == Color.white)
				{
					fillSleepiness.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("WhiteOverlayToRed");
				}
			}

			yield return new WaitForSeconds (sleepinessDropRate);
			fillSleepiness.fillAmount -= 0.01f;
			sleepiness -= 1;
			percentSleepiness.text = sleepiness.ToString () + "%";
		}

		if (sleepiness < 0) {
			sleepiness = 0;
			percentSleepiness.text = sleepiness.ToString () + "%";
		}
	}

	/// <summary>
	/// Works on its own copies of value and stopParameter, so it changes only the given bar and
	/// text, and it compares against limitForHappiness whichever need it is given.
	/// </summary>
	private IEnumerator DecreaseParameter(Image parameter, Text valueText, int value, float droprate, bool stopParameter)
	{
		while (!stopParameter && value > 0) {
			if (value < limitForHappiness) {
				parameter.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("WhiteOverlayToRed");
			}

			yield return new WaitForSeconds (droprate);
			parameter.fillAmount -= 0.01f;
			value -= 1;
			valueText.text = value.ToString () + "%";
		}

		if (value < 0) {
			value = 0;
			valueText.text = value.ToString () + "%";
		}
	}

	//Turn on light when tries to feed, drink or excercise
	private void CheckAndTurnOnLight()
	{
		if (lightON == 0) {
			Gestures.Instance.animator.Play ("Idle");
			lightON = 1;
			GlobalVariables.petIsSleeping = false;
			// Swaps the sleep refill back to the normal sleepiness drop.
			StopFillSleepiness ();

			this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image> ().enabled = true;
			this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image> ().enabled = false;
			Camera.main.transform.Find ("Dark").GetComponent<Renderer> ().enabled = false;
			EnableDisableSleepParticle(false);
		}
	}

	/// <summary>
	/// Waits until the end of the frame so the default case reads the neck after this frame's pet
	/// move and idle animation have applied.
	/// </summary>
	public IEnumerator GetNeckPosWithDelay(int roomID)
	{
		yield return new WaitForEndOfFrame ();

		switch (roomID) {
		case 1:
			Gestures.Instance.tempNeckPosition = neckPositionLivingRoom;
			break;
		case 2:
			Gestures.Instance.tempNeckPosition = neckPositionKitchen;
			break;
		case 3:
			Gestures.Instance.tempNeckPosition = neckPositionFitness;
			break;
		case 4:
			Gestures.Instance.tempNeckPosition = neckPositionBedroom;
			break;
		case 5:
			Gestures.Instance.tempNeckPosition = neckPositionWardrobe;
			break;
		default:
			Gestures.Instance.tempNeckPosition = Gestures.Instance.neck.transform.position;
			break;
		}
		// The chosen neck height becomes the lowest point gestures may move the neck to.
		Gestures.Instance.bottomNeckLimit = Gestures.Instance.tempNeckPosition.y;
	}

	//Navigational Methods
	public void EnterLivingRoom() {
		if (lastActiveRoomID != 1) {
			if (tutorialFinished >= 1) {
				// Coming from the bedroom, or from no room, hides the light and drink buttons and,
				// if the pet is asleep, runs the same wake-up as CheckAndTurnOnLight plus
				// cancelling the sleeping-pet ad.
				if(lastActiveRoomID == 4 || lastActiveRoomID == 0)
				{
					this.transform.Find ("Interface/Button4-1_LightOnOff").gameObject.SetActive (false);	//ButtonLightOnOFF
					this.transform.Find ("Interface/Button4-2_DrinkPotion").gameObject.SetActive (false);	//ButtonDrink
					
					if (lightON == 0) {
						Gestures.Instance.animator.Play ("Idle");

						lightON = 1;
						GlobalVariables.petIsSleeping = false;
						if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
							this.transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
							this.transform.Find ("SleepingPetNativeAds").gameObject.SetActive (false);
						}
						this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image> ().enabled = true;
						this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image> ().enabled = false;
						Camera.main.transform.Find ("Dark").GetComponent<Renderer> ().enabled = false;
						StopFillSleepiness ();
						EnableDisableSleepParticle(false);
						if (activeParrot.activeSelf) {
							activeParrot.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("ParrotIdleGame");
						}
					}					
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (true);
				}
				else if(lastActiveRoomID == 2 || lastActiveRoomID == 0)
				{
					FoodManager.Instance.arrowLeft.SetActive(false);
					FoodManager.Instance.arrowRight.SetActive(false);
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (true);
				}
				else if(lastActiveRoomID == 3 || lastActiveRoomID == 0)
				{
					CheckThreadmillAndWeightStatus ();
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (true);
				}
				// Guarantees the living-room buttons are shown whichever branch ran above.
				if (!this.transform.Find ("Interface/SpecificBtnsBg").gameObject.activeSelf) {
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (true);
				}

				if (messageShown) {
					pet.Find ("MessageHolder/AnimationHolder").GetComponent<Animator> ().Play ("CloudMessageDefault");
				}
				//pet transitions
				Gestures.Instance.animator.Play ("Idle", 0, 0);
				Gestures.Instance.gesturesEnabled = true;
				Camera.main.transform.position = cameraPositionLivingRoom;
				pet.localScale = Vector3.one;
				pet.position = petPositionLivingRoom;
				StartCoroutine (GetNeckPosWithDelay(1));
				lastActiveRoomID = 1;
				// Each room has its own selector x (living room -143, kitchen 7, fitness 156,
				// bedroom 305) at the same y.
				selector.anchoredPosition = new Vector2 (-143f, -571f);
				// Parrot positions are touched only after a parrot is bought; with the parrot
				// hidden the stand is parked at (100, 100, 100) instead.
				if (atLeastOneParrotBought) {
					activeParrot.transform.position = parrotPositionLivingRoom;
					if (activeParrot.activeSelf){
						parrotStand.transform.position = parrotStandPositionLivingRoom;
					}
					else{
						parrotStand.transform.position = new Vector3 (100, 100, 100);
					}
				}
				treasureRewardCheck = 1;
				ZenvirixCMS.Instance.IsVideoRewardAvailable (5);
			} else {
				OpenLivingRoomTutorial ();
			}
		}
	}

	/// <summary>
	/// Same steps as EnterLivingRoom with kitchen values, but it hides the living-room buttons and
	/// refreshes the food on the plates.
	/// </summary>
	public void EnterKitchen() {
		if (lastActiveRoomID != 2) {
			if (tutorialFinished >= 1) {
				if(lastActiveRoomID == 4 || lastActiveRoomID == 0)
				{
					this.transform.Find ("Interface/Button4-1_LightOnOff").gameObject.SetActive (false);
					this.transform.Find ("Interface/Button4-2_DrinkPotion").gameObject.SetActive (false);
					if (lightON == 0) {
						Gestures.Instance.animator.Play ("Idle");
						lightON = 1;
						GlobalVariables.petIsSleeping = false;
						if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
							this.transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
							this.transform.Find ("SleepingPetNativeAds").gameObject.SetActive (false);
						}
						this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image> ().enabled = true;
						this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image> ().enabled = false;
						Camera.main.transform.Find ("Dark").GetComponent<Renderer> ().enabled = false;
						StopFillSleepiness ();
						EnableDisableSleepParticle(false);
						if (activeParrot.activeSelf) {
							activeParrot.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("ParrotIdleGame");
						}
					}
				}
				else if(lastActiveRoomID == 3 || lastActiveRoomID == 0)
				{
					CheckThreadmillAndWeightStatus ();
				}
				else if(lastActiveRoomID == 1)
				{
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (false);
				}
				// Ensures the living-room buttons are hidden whichever room was left.
				if (this.transform.Find ("Interface/SpecificBtnsBg").gameObject.activeSelf) {
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (false);
				}

				FoodManager.Instance.SetFoodOnPlates();
				
				if (messageShown) {
					pet.Find ("MessageHolder/AnimationHolder").GetComponent<Animator> ().Play ("CloudMessageDefault");
				}
				//pet transitions
				Gestures.Instance.animator.Play ("Idle", 0, 0);
				Gestures.Instance.gesturesEnabled = true;
				Camera.main.transform.position = cameraPositionKitchen;
				pet.localScale = Vector3.one;
				pet.position = petPositionKitchen;
				StartCoroutine (GetNeckPosWithDelay(2));
				lastActiveRoomID = 2;
				selector.anchoredPosition = new Vector2 (7f, -571f);
				if (atLeastOneParrotBought) {
					activeParrot.transform.position = parrotPositionKitchen;
				}
			} else {
				OpenKitchenTutorial ();
			}
		}
	}

	/// <summary>
	/// Same steps as EnterKitchen with fitness values, also placing the parrot stand the way the
	/// living room does.
	/// </summary>
	public void EnterFitness() {
		if (lastActiveRoomID != 3) {
			if (tutorialFinished >= 1) {
				if(lastActiveRoomID == 4 || lastActiveRoomID == 0)
				{
					this.transform.Find ("Interface/Button4-1_LightOnOff").gameObject.SetActive (false);
					this.transform.Find ("Interface/Button4-2_DrinkPotion").gameObject.SetActive (false);
					if (lightON == 0) {
						Gestures.Instance.animator.Play ("Idle");
						lightON = 1;
						GlobalVariables.petIsSleeping = false;
						if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
							this.transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
							this.transform.Find ("SleepingPetNativeAds").gameObject.SetActive (false);
						}
						this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image> ().enabled = true;
						this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image> ().enabled = false;
						Camera.main.transform.Find ("Dark").GetComponent<Renderer> ().enabled = false;
						StopFillSleepiness ();
						EnableDisableSleepParticle(false);
						if (activeParrot.activeSelf) {
							activeParrot.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("ParrotIdleGame");
						}
					}
				}
				else if(lastActiveRoomID == 2 || lastActiveRoomID == 0)
				{
					FoodManager.Instance.arrowLeft.SetActive(false);
					FoodManager.Instance.arrowRight.SetActive(false);
				}
				else if(lastActiveRoomID == 1)
				{
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (false);
				}
				if (this.transform.Find ("Interface/SpecificBtnsBg").gameObject.activeSelf) {
					this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (false);
				}
				
				if (messageShown) {
					pet.Find ("MessageHolder/AnimationHolder").GetComponent<Animator> ().Play ("CloudMessageDefault");
				}
				//pet transitions
				Gestures.Instance.animator.Play ("Idle", 0, 0);
				Gestures.Instance.gesturesEnabled = true;
				Camera.main.transform.position = cameraPositionFitness;
				pet.localScale = Vector3.one;
				pet.position = petPositionFitness;
				StartCoroutine (GetNeckPosWithDelay(3));
				lastActiveRoomID = 3;
				selector.anchoredPosition = new Vector2 (156f, -571f);
				if (atLeastOneParrotBought) {
					activeParrot.transform.position = parrotPositionFitness;
					if (activeParrot.activeSelf){
						parrotStand.transform.position = parrotStandPositionFitness;
					}
					else{
						parrotStand.transform.position = new Vector3 (100, 100, 100);
					}
				}
			} else {
				OpenFitnessTutorial ();
			}
		}
	}

	/// <summary>
	/// Unlike the other rooms, an unfinished tutorial makes this do nothing instead of opening a
	/// tutorial; the light and drink buttons are shown only here.
	/// </summary>
	public void EnterBedroom() {
		if (lastActiveRoomID != 4 && tutorialFinished >= 1) {
			if (lastActiveRoomID == 2 || lastActiveRoomID == 0) {
				FoodManager.Instance.arrowLeft.SetActive(false);
				FoodManager.Instance.arrowRight.SetActive(false);
			}
			if (lastActiveRoomID == 3 || lastActiveRoomID == 0) {
				CheckThreadmillAndWeightStatus ();
			}
			this.transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (false);
			this.transform.Find ("Interface/Button4-1_LightOnOff").gameObject.SetActive (true);
			this.transform.Find ("Interface/Button4-2_DrinkPotion").gameObject.SetActive (true);

			if (messageShown) {
				pet.Find ("MessageHolder/AnimationHolder").GetComponent<Animator> ().Play ("CloudMessageDefault");
			}
			//pet transitions
			Gestures.Instance.animator.Play ("Idle", 0, 0);
			Gestures.Instance.gesturesEnabled = true;
			Camera.main.transform.position = cameraPositionBedroom;
			pet.localScale = Vector3.one;
			pet.position = petPositionBedroom;
			StartCoroutine (GetNeckPosWithDelay(4));
			lastActiveRoomID = 4;
			selector.anchoredPosition = new Vector2 (305f, -571f);
			if (atLeastOneParrotBought) {
				activeParrot.transform.position = parrotPositionBedroom;
			}
		}
	}

	//Bedroom light button: light off puts the pet to sleep, light on wakes it
	public void LightOnOff ()
	{
		if (lightON == 1) {
			lightON = 0;
			// petIsSleeping is set before ToggleSleepingPetNativeAd (true) because that method
			// shows the ad only while the flag is true.
			GlobalVariables.petIsSleeping = true;
			Gestures.Instance.gesturesEnabled = false;
			Gestures.Instance.animator.Play ("Sleeping");

			this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image> ().enabled = false;
			this.transform.Find ("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image> ().enabled = true;
			Camera.main.transform.Find ("Dark").GetComponent<Renderer> ().enabled = true;
			EnableDisableSleepParticle (true);
			ParrotSleepingOnStart ();
			ToggleSleepingPetNativeAd (true);
			// Started by name so StopFillSleepiness can stop it.
			StartCoroutine ("FillSleepiness");
		} else {
			CheckAndTurnOnLight ();
			ToggleSleepingPetNativeAd (false);
			Gestures.Instance.gesturesEnabled = true;
		}
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	// While the pet sleeps, sleepiness refills one point a second instead of dropping.
	private IEnumerator FillSleepiness ()
	{
		StopCoroutine ("DecreaseSleepiness");
		// Runs from the current value up to 100: from 70 it takes 30 seconds. The drop stays
		// stopped after 100 until StopFillSleepiness runs.
		while (sleepiness < 100) {
			yield return new WaitForSeconds (1f);
			sleepiness += 1;
			ShowNeed (fillSleepiness, percentSleepiness, sleepiness);
		}
	}

	/// <summary>
	/// Stops the drop before starting it so only one sleepiness drop runs, even if one was already
	/// going.
	/// </summary>
	public void StopFillSleepiness ()
	{
		StopCoroutine ("FillSleepiness");
		StopCoroutine ("DecreaseSleepiness");
		StartCoroutine ("DecreaseSleepiness");
	}

	/// <summary>
	/// Does nothing when native ads aren't allowed or ad removal was bought; hiding happens only if
	/// the ad holder is active, and loading is cancelled before it is deactivated.
	/// </summary>
	public void ToggleSleepingPetNativeAd (bool show)
	{
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
			if (show && GlobalVariables.petIsSleeping) {
				transform.Find ("SleepingPetNativeAds").gameObject.SetActive (true);
				transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().LoadAd ();
			} else if (!show && transform.Find ("SleepingPetNativeAds").gameObject.activeSelf) {
				transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
				transform.Find ("SleepingPetNativeAds").gameObject.SetActive (false);
			}
		}
	}

	//The treadmill and the weights stop when the pet leaves the fitness room
	public void CheckThreadmillAndWeightStatus ()
	{
		foreach (string equipment in new string[] {"Rooms/Fitness/Threadmill", "Rooms/Fitness/Weights"}) {
			Animator animator = GameObject.Find (equipment).GetComponent<Animator> ();
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Idle")) {
				animator.Play ("Idle");
			}
		}
	}

	/// <summary>
	/// Polls once per frame until the on-screen keyboard reports done.
	/// </summary>
	IEnumerator WaitForKeyboard ()
	{
		while (!keyboard.done) {
			yield return null;
		}
		// An empty name keeps the old one.
		if (keyboard.text != "") {
			petName = keyboard.text;
			PlayerPrefs.SetString ("PetName", petName);
			PlayerPrefs.Save ();
			transform.Find ("Settings/AnimationHolder/PopupBg/FieldPetName/Text").GetComponent<Text> ().text = petName;
			// The notifications use the pet's name, so they are refreshed after the change.
			NotifficationsManager.petName = petName;
			NotifficationsManager.RefreshMessages ();
		}
	}

	//Tutorials: until one is closed, a room button opens its room's tutorial
	public void OpenLivingRoomTutorial ()
	{
		OpenTutorial (1);
	}

	public void OpenKitchenTutorial ()
	{
		OpenTutorial (2);
	}

	public void OpenFitnessTutorial ()
	{
		OpenTutorial (3);
	}

	/// <summary>
	/// roomID must be 1 to 3, matching the tutorialPopups order.
	/// </summary>
	private void OpenTutorial (int roomID)
	{
		tutorialRoomID = roomID;
		OpenPopup (transform.Find ("PopUps/" + tutorialPopups [roomID - 1]));
	}

	/// <summary>
	/// Expects OpenTutorial to have run, since tutorialRoomID starts at 0 and the popup index is
	/// tutorialRoomID - 1.
	/// </summary>
	public void CloseTutorial ()
	{
		// Saved before the room is entered, otherwise EnterLivingRoom, EnterKitchen and
		// EnterFitness would open the tutorial again; one flag covers all rooms.
		tutorialFinished = 1;
		PlayerPrefs.SetInt ("TutorialFinished", tutorialFinished);
		PlayerPrefs.Save ();
		ClosePopup (tutorialPopups [tutorialRoomID - 1]);
		switch (tutorialRoomID) {
		case 1:
			EnterLivingRoom ();
			break;
		case 2:
			EnterKitchen ();
			break;
		case 3:
			EnterFitness ();
			break;
		}
	}

	private void OpenPopup (Transform popup)
	{
		popup.gameObject.SetActive (true);
		popup.GetComponent<Animator> ().Play ("PopupArriving");
		SoundManager.Instance.Play_PopupOpen ();
	}

	/// <summary>
	/// Plays only the departing animation and leaves the object active.
	/// </summary>
	public void ClosePopup (string popupName)
	{
		transform.Find ("PopUps/" + popupName).GetComponent<Animator> ().Play ("PopupDeparting");
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	public void CloseNoEnergyPopup ()
	{
		transform.Find ("GameRoom/InsufficientEnergy").GetComponent<Animator> ().Play ("PopupDeparting");
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	//Screens: each opens in place of the shop categories and sets where Escape goes; closing goes back to Default
	private void OpenScreen (string screen, location screenLocation)
	{
		// ShopCategories is hidden first so the screen opens in its place.
		transform.Find ("ShopCategories").gameObject.SetActive (false);
		transform.Find (screen).gameObject.SetActive (true);
		currentLocationForEscapeButton = screenLocation;
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	private void CloseScreen (string screen)
	{
		transform.Find (screen).gameObject.SetActive (false);
		// Always resets to Default, even when the screen was opened from somewhere other than the
		// top level.
		currentLocationForEscapeButton = location.Default;
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	/// <summary>
	/// Toggles the categories panel, so CloseLocation calls this same method to close it.
	/// </summary>
	public void OpenShopCategories ()
	{
		GameObject categories = transform.Find ("ShopCategories").gameObject;
		categories.SetActive (!categories.activeSelf);
		currentLocationForEscapeButton = categories.activeSelf ? location.ShopCategories : location.Default;
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	public void OpenLivingRoomShop ()
	{
		OpenScreen ("LivingRoomShop", location.LivingRoomShop);
	}

	public void CloseLivingRoomShop ()
	{
		CloseScreen ("LivingRoomShop");
	}

	public void OpenKitchenShop ()
	{
		OpenScreen ("KitchenShop", location.KitchenShop);
	}

	public void CloseKitchenShop ()
	{
		CloseScreen ("KitchenShop");
	}

	public void OpenFitnessShop ()
	{
		OpenScreen ("FitnessShop", location.FitnessShop);
	}

	public void CloseFitnessShop ()
	{
		CloseScreen ("FitnessShop");
	}

	public void OpenBedroomShop ()
	{
		OpenScreen ("BedroomShop", location.BedroomShop);
	}

	public void CloseBedroomShop ()
	{
		CloseScreen ("BedroomShop");
	}

	public void OpenParrotShop ()
	{
		OpenScreen ("ParrotShop", location.ParrotsShop);
	}

	public void CloseParrotShop ()
	{
		CloseScreen ("ParrotShop");
	}

	public void ShowMiniGamesRoom ()
	{
		OpenScreen ("GameRoom", location.GameRoom);
	}

	public void CloseMiniGamesRoom ()
	{
		CloseScreen ("GameRoom");
	}

	// No gestures in the wardrobe (wardrobeEntered); index 1 marks the wardrobe for the banner.
	public void OpenWardrobe ()
	{
		wardrobeEntered = true;
		Gestures.Instance.gesturesEnabled = false;
		OpenScreen ("WardrobeShop", location.Wardrobe);
		DefaultBanner.previousIndex = 1;
	}

	public void CloseWardrobeShop ()
	{
		wardrobeEntered = false;
		Gestures.Instance.gesturesEnabled = true;
		CloseScreen ("WardrobeShop");
		DefaultBanner.previousIndex = -1;
	}

	public void OpenFoodShop ()
	{
		OpenScreen ("FoodShop", location.FoodCategories);
		// Set after the screen opens so FoodManager knows the food shop was entered at its first
		// level.
		FoodManager.Instance.ShopLocation = 1;
	}

	//The mini-games room's game buttons: each passes its scene's name
	public void PlayMiniGame (string sceneName)
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		// The static money and level survive the scene change; Awake reads level again when the
		// main scene returns.
		Application.LoadLevel (sceneName);
	}
}
