/*
 * Handles the pet game's recording-room view, experience and level-up flow, the level-up popup and
 * jumps to unlocked items, periodic checks of the pet's needs, and the settings toggles. UpdateExp
 * starts the IncreaseExp coroutine, which animates the experience bar and calls UnlockItems once
 * per level gained; UnlockItems shows the popup, which CloseNewLevelPopup or OpenUnlockedItem
 * later dismisses. Level, currentExp and expNeeded are saved together under the "AllForLevel"
 * PlayerPrefs key as "level_currentExp_expNeeded". currentLocationForEscapeButton and
 * previousLocationForEscapeButton are updated as popups open. CloseRecordingRoom reads
 * lastActiveRoomID to return to the room that was active before the recording room opened.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public partial class VariablesManager : MonoBehaviour
{
	public void OpenRecordingRoom ()
	{
		// Works as a toggle for the same button: the first call opens the room, and a call while
		// it is open goes to CloseRecordingRoom instead.
		if (!recordingRoomOpened) {
			CheckAndTurnOnLight ();
			parrotNoSounds = true;
			wardrobeEntered = true;
			CheckThreadmillAndWeightStatus ();

			//disable gestures
			Gestures.Instance.gesturesEnabled = false;
			// Gestures are switched off before the recording idle animation is played, and
			// CloseRecordingRoom switches them back on and plays "Idle".
			Gestures.Instance.animator.Play ("IdleRecording");

			//Open Recording room
			recordingRoomOpened = true;
			transform.Find ("RecordingRoom").gameObject.SetActive (true);
			// The camera and the pet are both moved to fixed recording-room positions.
			transformCamera.position = cameraPositionRecordingRoom;
			pet.position = petPositionRecordingRoom;
			transform.Find ("Interface/SpecificBtnsBg").gameObject.SetActive (false);
			transform.Find ("ButtonShop").gameObject.SetActive (false);
			transform.Find ("Interface/Button1_Happiness").gameObject.SetActive (false);
			transform.Find ("Interface/Button2_Hunger").gameObject.SetActive (false);
			transform.Find ("Interface/Button3_Fitness").gameObject.SetActive (false);
			transform.Find ("Interface/Button4_Sleepiness").gameObject.SetActive (false);
			transform.Find ("Interface/Selector").gameObject.SetActive (false);
			// Only controls belonging to the previous room are hidden here: room 2 hides the food
			// arrows, and room 4 hides the light and potion buttons and the sleeping-pet native
			// ad.
			if (lastActiveRoomID == 2) {
				FoodManager.Instance.arrowLeft.SetActive (false);
				FoodManager.Instance.arrowRight.SetActive (false);
			} else if (lastActiveRoomID == 4) {
				transform.Find ("Interface/Button4-1_LightOnOff").gameObject.SetActive (false);
				transform.Find ("Interface/Button4-2_DrinkPotion").gameObject.SetActive (false);

				// The ad panel is touched only when native ads are allowed and not removed by
				// purchase; loading is cancelled before the panel is deactivated.
				if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
					if (transform.Find ("SleepingPetNativeAds").gameObject.activeSelf) {
						transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
						transform.Find ("SleepingPetNativeAds").gameObject.SetActive (false);
					}
				}
			}
			// The room button's sprite is copied from a reference Image under RecordingRoom;
			// CloseRecordingRoom copies the matching "OpenRecRoom" sprite back.
			btn_RecRoom.sprite = transform.Find ("RecordingRoom/ButtonReferences/CloseRecRoom").GetComponent<Image> ().sprite;
			SoundManager.Instance.Play_ButtonClick4 ();
			currentLocationForEscapeButton = location.RecordingRoom;

			// A message cloud that is already showing is reset to its default animation state.
			if (messageShown) {
				pet.Find ("MessageHolder/AnimationHolder").GetComponent<Animator> ().Play ("CloudMessageDefault");
			}
			// Set to 2 while the room is open and reset to -1 by CloseRecordingRoom.
			DefaultBanner.previousIndex = 2;
			// Any exception from the Android bridge is caught and logged, so the room still opens
			// when the call cannot be made.
			try {
				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						jo.Call ("checkPermissionAndRun");
					}
				}
			} catch {
				Debug.Log ("Error Contacting Android - RequestPermission! ");
			}
		} else{
			CloseRecordingRoom ();
		}
	}

	/// <summary>
	/// Has no guard of its own, so it resets the flags and re-shows the interface even when the
	/// room was not open.
	/// </summary>
	public void CloseRecordingRoom ()
	{
		parrotNoSounds = false;
		wardrobeEntered = false;
		Gestures.Instance.gesturesEnabled = true;

		//Close Recording Room
		recordingRoomOpened = false;
		transform.Find ("RecordingRoom").gameObject.SetActive (false);
		Gestures.Instance.animator.Play ("Idle");
		SoundManager.Instance.Play_ButtonClick4 ();
		transform.Find ("ButtonShop").gameObject.SetActive (true);
		transform.Find ("Interface/Button1_Happiness").gameObject.SetActive (true);
		transform.Find ("Interface/Button2_Hunger").gameObject.SetActive (true);
		transform.Find ("Interface/Button3_Fitness").gameObject.SetActive (true);
		transform.Find ("Interface/Button4_Sleepiness").gameObject.SetActive (true);
		transform.Find ("Interface/Selector").gameObject.SetActive (true);

		// Each case clears lastActiveRoomID before calling the matching Enter method. Values other
		// than 1 to 4, including 0, re-enter no room.
		switch (lastActiveRoomID) {
		case 1:
			lastActiveRoomID = 0;
			EnterLivingRoom ();
			break;
		case 2:
			lastActiveRoomID = 0;
			EnterKitchen ();
			break;
		case 3:
			lastActiveRoomID = 0;
			EnterFitness ();
			break;
		case 4:
			lastActiveRoomID = 0;
			EnterBedroom ();
			break;
		}
		btn_RecRoom.sprite = transform.Find ("RecordingRoom/ButtonReferences/OpenRecRoom").GetComponent<Image> ().sprite;
		// Runs after the stat buttons are reactivated so that the red overlays are replayed on
		// them.
		CheckInterfaceButtonsStatus ();
		DefaultBanner.previousIndex = -1;
	}

	/// <summary>
	/// For each of the four stats below its limit, plays the red-only overlay animation. Stats at
	/// or above their limit are left as they are.
	/// </summary>
	private void CheckInterfaceButtonsStatus ()
	{
		if (happiness < limitForHappiness) {
			fillHappiness.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("RedOverlayOnlyRed");
		}
		if (hunger < limitForHunger) {
			fillHunger.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("RedOverlayOnlyRed");
		}
		if (fitness < limitForFitness) {
			fillFitness.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("RedOverlayOnlyRed");
		}
		if (sleepiness < limitForSleepiness) {
			fillSleepiness.transform.parent.Find ("RedOverlay").GetComponent<Animator> ().Play ("RedOverlayOnlyRed");
		}
	}

	/// <summary>
	/// Starts the animation coroutine and returns at once; the experience values change when the
	/// coroutine runs.
	/// </summary>
	public void UpdateExp (int amount)
	{
		StartCoroutine (IncreaseExp (amount));
	}

	/// <summary>
	/// First simulates the level-ups on copies to count them, then animates the bar. Example: level
	/// 1, currentExp 80, expNeeded 100, amount 150 gives currentExp 230. The loop gives tempLevel
	/// 2, tempExp 130, tempExpNeeded 100 + 2*50 = 200, and NoOfLevels 1.
	/// </summary>
	IEnumerator IncreaseExp (int amount)
	{
		// Holds the old experience as a float so the bar can move in fractional steps from the old
		// value to the new one.
		float tempCurrentExp = currentExp;
		currentExp += amount;
		int NoOfLevels = 0;

		int tempExp = currentExp;
		int tempExpNeeded = expNeeded;
		int tempLevel = level;
		while (tempExp >= tempExpNeeded) {
			tempLevel++;
			tempExp -= tempExpNeeded;
			tempExpNeeded += tempLevel * 50;
			NoOfLevels++;
		}

		// Waits one frame before any bar animation begins.
		yield return null;
		if (NoOfLevels == 0) {
			// With no level-up, the bar grows by expNeeded per second, so a full bar takes one
			// second. The final exact fill is set after the loop because the last step can
			// overshoot.
			while (tempCurrentExp <= currentExp) {
				expFill.fillAmount = tempCurrentExp / expNeeded;
				tempCurrentExp += expNeeded * Time.deltaTime;
				yield return null;
			}
			expText.text = level.ToString ();
			expFill.fillAmount = (float)currentExp / (float)expNeeded;

			// The saved string joins the three values with underscores, for example level 3,
			// currentExp 40 and expNeeded 250 give "3_40_250".
			string levelParameters = level + "_" + currentExp + "_" + expNeeded;
			PlayerPrefs.SetString ("AllForLevel", levelParameters);
			PlayerPrefs.Save ();
		} else {
			// Animates one bar per level gained. Continuing the example, the bar fills to 100,
			// level becomes 2, currentExp becomes 130 and expNeeded becomes 200. After the last
			// level the bar animates from 0 to 130 and ends at 130/200 = 0.65.
			while (NoOfLevels > 0) {
				while (tempCurrentExp < currentExp) {
					expFill.fillAmount = tempCurrentExp / expNeeded;
					tempCurrentExp += expNeeded * Time.deltaTime;
					// When the animated value reaches the current requirement, the bar restarts
					// from 0. Level and expNeeded then advance with the same level*50 rule the
					// counting loop used.
					if (tempCurrentExp >= expNeeded) {
						expFill.fillAmount = 0;
						tempCurrentExp = 0;
						level++;
						currentExp -= expNeeded;
						expNeeded = expNeeded + (level * 50);
						expText.text = level.ToString ();
						// Runs once per level gained, and the new values are saved right after
						// each level-up.
						UnlockItems ();
						string levelParameters = level + "_" + currentExp + "_" + expNeeded;
						PlayerPrefs.SetString ("AllForLevel", levelParameters);
						PlayerPrefs.Save ();
					}
					yield return null;
				}
				NoOfLevels--;
				expFill.fillAmount = (float)currentExp / (float)expNeeded;
			}
		}
	}

	/// <summary>
	/// Shows the level-up popup and pays a coin reward of 50 + level*5, for example 60 coins on
	/// reaching level 2.
	/// </summary>
	private void UnlockItems ()
	{
		Gestures.Instance.ReturnFoodInstant ();
		int rewardAmount = 50 + level * 5;
		UpdateMoney (rewardAmount);
		Transform holder = transform.Find ("NewLevelHolder");
		holder.Find ("AnimationHolder/LevelNumber/LevelText").GetComponent<Text> ().text = level.ToString ();
		holder.Find ("AnimationHolder/CoinsHolder/CoinsText").GetComponent<Text> ().text = "+" + rewardAmount.ToString ();

		//Check for unlocked items
		RoomsAndWardrobe.Instance.CheckAndUnlockItems ();
		FoodManager.Instance.CheckAndUnlockItems ();
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems ();

		// Item1 stays shown through the Items group. A count of 1 hides Item2 and Item3, 2 hides
		// only Item3, and 3 or more shows all three. A count of 0 shows the NoItems panel instead.
		if (unlockedItemsSoFar > 0) {
			holder.Find ("AnimationHolder/NoItems").gameObject.SetActive (false);
			holder.Find ("AnimationHolder/Items").gameObject.SetActive (true);
			if (unlockedItemsSoFar < 2) {
				holder.Find ("AnimationHolder/Items/Item2").gameObject.SetActive (false);
				holder.Find ("AnimationHolder/Items/Item3").gameObject.SetActive (false);
			} else if (unlockedItemsSoFar < 3) {
				holder.Find ("AnimationHolder/Items/Item2").gameObject.SetActive (true);
				holder.Find ("AnimationHolder/Items/Item3").gameObject.SetActive (false);
			} else if (unlockedItemsSoFar > 2) {
				holder.Find ("AnimationHolder/Items/Item2").gameObject.SetActive (true);
				holder.Find ("AnimationHolder/Items/Item3").gameObject.SetActive (true);
			}
		} else {
			holder.Find ("AnimationHolder/Items").gameObject.SetActive (false);
			holder.Find ("AnimationHolder/NoItems").gameObject.SetActive (true);
		}

		//Open popup
		holder.gameObject.SetActive (true);
		holder.GetComponent<Animator> ().Play ("PopupLevelUpArrival");
		// The gesture blocker stays on until CloseNewLevelPopup or OpenUnlockedItemWithDelay turns
		// it off.
		transformCamera.Find ("GestureBlocker").gameObject.SetActive (true);
		unlockedItemsSoFar = 0;
		SoundManager.Instance.Play_LevelUp ();
		// Stores the current escape location before pointing escape at the popup.
		previousLocationForEscapeButton = currentLocationForEscapeButton;
		currentLocationForEscapeButton = location.LevelUpPopup;

		// The sleeping-pet ad is hidden and the popup's own ad is loaded. CloseNewLevelPopup may
		// bring the sleeping-pet ad back.
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
			//Sleeping pet
			if (transform.Find ("SleepingPetNativeAds").gameObject.activeSelf) {
				transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
				transform.Find ("SleepingPetNativeAds").gameObject.SetActive (false);
			}

			//Level up pop up AD
			transform.Find ("NewLevelHolder/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd> ().LoadAd ();
		}

		// Sends the new level as an analytics event.
		GlobalVariables.FlurryEvent ("LevelUp Events", "Level", level.ToString ());
	}

	public void CloseNewLevelPopup ()
	{
		//Close Ad Holder
		if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
			transform.Find ("NewLevelHolder/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();

			//Sleeping pet
			Debug.Log ("PET IZ SLEEPING: " + GlobalVariables.petIsSleeping + ", room ID: " + lastActiveRoomID);
			// The sleeping-pet ad comes back only if the pet is asleep and the popup was not left
			// through an unlocked item. That flag is cleared here, and only inside the ads branch.
			if (GlobalVariables.petIsSleeping && !unlockedItemOpened) {
				transform.Find ("SleepingPetNativeAds").gameObject.SetActive (true);
				transform.Find ("SleepingPetNativeAds/NativeAdsHolder").GetComponent<FacebookNativeAd> ().LoadAd ();
			}

			if (unlockedItemOpened) {
				unlockedItemOpened = false;
			}
		}
		// The popup is dismissed by its departing animation here, not by deactivating the object.
		transform.Find ("NewLevelHolder").GetComponent<Animator> ().Play ("PopupLevelUpDeparting");
		SoundManager.Instance.Play_ButtonClick4 ();
		transformCamera.Find ("GestureBlocker").gameObject.SetActive (false);

		// Reaching level 2 sets treasureRewardCheck to 1 and queries the video reward with
		// argument 5.
		if (level == 2) {
			//Treasure reward 
			treasureRewardCheck = 1;
			ZenvirixCMS.Instance.IsVideoRewardAvailable (5);
		}
	}

	/// <summary>
	/// The flag is set at once so that CloseNewLevelPopup skips the sleeping-pet ad. The jump
	/// itself starts after a short delay.
	/// </summary>
	public void OpenUnlockedItem (int button)
	{
		unlockedItemOpened = true;
		StartCoroutine (OpenUnlockedItemWithDelay (button));
	}

	IEnumerator OpenUnlockedItemWithDelay (int button)
	{
		// Waits a quarter of a second before any room or shop is switched.
		yield return new WaitForSeconds (0.25f);

		if (transform.Find ("GameRoom").gameObject.activeSelf) {
			// Closes the mini-games room first if it is open.
			CloseMiniGamesRoom ();
		}

		//Open its location/category and show the item
		int tempID = 0;
		string tempCategory = string.Empty;
		// Button 1, 2 or 3 picks the matching stored item ID and category. Any other value leaves
		// the ID at 0 and the category empty, which matches no case, but the popup is still closed
		// at the end.
		if (button == 1) {
			tempID = unlockedItemID1;
			tempCategory = categoryID1;
		} else if (button == 2) {
			tempID = unlockedItemID2;
			tempCategory = categoryID2;
		} else if (button == 3) {
			tempID = unlockedItemID3;
			tempCategory = categoryID3;
		}

		// Only the first open shop in this order is closed before the target shop is opened.
		if (transform.Find ("LivingRoomShop").gameObject.activeSelf) {
			CloseLivingRoomShop ();
		} else if (transform.Find ("KitchenShop").gameObject.activeSelf) {
			CloseKitchenShop ();
		} else if (transform.Find ("FitnessShop").gameObject.activeSelf) {
			CloseFitnessShop ();
		} else if (transform.Find ("BedroomShop").gameObject.activeSelf) {
			CloseBedroomShop ();
		} else if (transform.Find ("WardrobeShop").gameObject.activeSelf) {
			CloseWardrobeShop ();
		} else if (transform.Find ("ParrotShop").gameObject.activeSelf) {
			CloseParrotShop ();
		}

		// Each furniture or wardrobe category opens its shop and its category index, then sets
		// tempIndex to the item ID minus one before NextInCategory(1). For example, item 4 gives
		// tempIndex 3.
		switch (tempCategory) {
		case "Chairs":
			OpenLivingRoomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (0);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Carpets":
			OpenLivingRoomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (1);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "WallAccessories":
			OpenLivingRoomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (2);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "LivingRoomWallPatterns":
			OpenLivingRoomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (3);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "TV":
			OpenLivingRoomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (19);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "FoodTray":
			OpenKitchenShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (4);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Fridge":
			OpenKitchenShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (5);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "TableCloth":
			OpenKitchenShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (6);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "KitchenWallPatterns":
			OpenKitchenShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (7);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Equipment":
			OpenFitnessShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (8);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Weights":
			OpenFitnessShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (9);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "FitnessWallPatterns":
			OpenFitnessShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (10);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Lamps":
			OpenBedroomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (11);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Shelves":
			OpenBedroomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (12);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "BedSheets":
			OpenBedroomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (13);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "BedroomWallPatterns":
			OpenBedroomShop ();
			RoomsAndWardrobe.Instance.OpenItemCategory (14);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Skin":
			// Wardrobe categories also switch gestures off before the wardrobe opens.
			Gestures.Instance.gesturesEnabled = false;
			OpenWardrobe ();
			RoomsAndWardrobe.Instance.OpenItemCategory (15);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Eyes":
			Gestures.Instance.gesturesEnabled = false;
			OpenWardrobe ();
			RoomsAndWardrobe.Instance.OpenItemCategory (16);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Clothes":
			Gestures.Instance.gesturesEnabled = false;
			OpenWardrobe ();
			RoomsAndWardrobe.Instance.OpenItemCategory (17);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		case "Head":
			Gestures.Instance.gesturesEnabled = false;
			OpenWardrobe ();
			RoomsAndWardrobe.Instance.OpenItemCategory (18);
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory (1);
			break;
		// Parrots use their own shop opener and step method in place of OpenItemCategory and
		// NextInCategory.
		case "Parrot":
			OpenParrotShop ();
			RoomsAndWardrobe.Instance.OpenParrotsShop ();
			RoomsAndWardrobe.Instance.tempIndex = tempID - 1;
			RoomsAndWardrobe.Instance.NextInCategory_Parrots (1);
			break;
		// Food categories only open the matching food tab, and the item ID is not used.
		case "Fast Food":
			OpenFoodShop ();
			FoodManager.Instance.OpenFastFood ();
			break;
		case "Bagels":
			OpenFoodShop ();
			FoodManager.Instance.OpenBagels ();
			break;
		case "Fruits":
			OpenFoodShop ();
			FoodManager.Instance.OpenFruits ();
			break;
		case "Vegetables":
			OpenFoodShop ();
			FoodManager.Instance.OpenVegetables ();
			break;
		case "Desserts":
			OpenFoodShop ();
			FoodManager.Instance.OpenDesserts ();
			break;
		case "Drinks":
			OpenFoodShop ();
			FoodManager.Instance.OpenDrinks ();
			break;
		case "Specials":
			OpenFoodShop ();
			FoodManager.Instance.OpenSpecials ();
			break;
		}

		// The unseen-item counts are refreshed after any jump.
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems ();

		if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought){
			transform.Find ("NewLevelHolder/AnimationHolder/NativeAdsHolder").GetComponent<FacebookNativeAd> ().CancelLoading ();
		}

		// Here the popup is deactivated at once, with no departing animation, and its gesture
		// blocker is removed.
		transform.Find ("NewLevelHolder").gameObject.SetActive (false);
		SoundManager.Instance.Play_ButtonClick4 ();
		transformCamera.Find ("GestureBlocker").gameObject.SetActive (false);
	}

	public void CheckConditions ()
	{
		// Checks the pet's needs every checkConditionDelayTime. The call cancels itself once it
		// fires a need animation.
		InvokeRepeating ("CheckForConditionsWithDelay", checkConditionDelayTime, checkConditionDelayTime);
	}

	private void CheckForConditionsWithDelay ()
	{
		// Runs only while the pet's base layer is in Idle or Sad and the pet is neither following
		// controls nor being neck-dragged. Otherwise the check waits for the next repeat.
		if (Gestures.Instance.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Idle") || Gestures.Instance.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Sad")) {
			if (!Gestures.Instance.petFollowControls && !Gestures.Instance.initiateNeckDrag) {
				// Hunger is checked before sleepiness, and sleepiness before fitness. If both
				// hunger and sleepiness are low, Random.Range(0, 100) returns 0 to 99, so 70 to 99
				// (30%) gives Sleepy and 0 to 69 (70%) gives Hungry.
				if (hunger < limitForHunger) {
					if (sleepiness < limitForSleepiness) {
						int randNo = UnityEngine.Random.Range (0, 100);
						if (randNo >= 70) {
							Gestures.Instance.animator.SetTrigger ("Sleepy");
							// Every trigger cancels the repeating check, so CheckConditions must
							// be called again to resume it. If no need is low, the check keeps
							// repeating.
							CancelInvoke ("CheckForConditionsWithDelay");
						} else {
							Gestures.Instance.animator.SetTrigger ("Hungry");
							CancelInvoke ("CheckForConditionsWithDelay");
						}
					} else {
						Gestures.Instance.animator.SetTrigger ("Hungry");
						CancelInvoke ("CheckForConditionsWithDelay");
					}
				} else if (sleepiness < limitForSleepiness) {
					Gestures.Instance.animator.SetTrigger ("Sleepy");
					CancelInvoke ("CheckForConditionsWithDelay");
				} else if (fitness < limitForFitness) {
					Gestures.Instance.animator.SetTrigger ("NeedExercise");
					CancelInvoke ("CheckForConditionsWithDelay");
					// Only the exercise need also calls NoTickle.
					Gestures.Instance.NoTickle ();
				}
			}
		}
	}

	public void OpenSettings (int type)
	{
		// A type of 1 opens the settings, and any other value closes them. Closing plays the
		// departing animation and leaves the object active.
		if (type == 1) {
			// Opening stores the current escape location. Closing does not set it back here.
			previousLocationForEscapeButton = currentLocationForEscapeButton;
			currentLocationForEscapeButton = location.Settings;
			transform.Find ("Settings").gameObject.SetActive (true);
			transformCamera.Find ("GestureBlocker").gameObject.SetActive (true);
			transform.Find ("Interface/Level/Text").gameObject.SetActive (false);
			transform.Find ("Settings/AnimationHolder/ButtonExitSettings").gameObject.SetActive (true);

			SoundManager.Instance.Play_ButtonClick4 ();
			// The sleeping-pet ad is hidden while settings are open and shown again on close.
			ToggleSleepingPetNativeAd (false);
		} else {
			transform.Find ("Settings").GetComponent<Animator> ().Play ("SettingsDeparting");
			transformCamera.Find ("GestureBlocker").gameObject.SetActive (false);
			transform.Find ("Interface/Level/Text").gameObject.SetActive (true);
			transform.Find ("Settings/AnimationHolder/ButtonExitSettings").gameObject.SetActive (false);

			SoundManager.Instance.Play_ButtonClick4 ();

			ToggleSleepingPetNativeAd (true);
		}
	}

	public void BlockOrUnblockCanvasButtons (bool condition)
	{
		// True disables the console's collider and shows the full-screen blocker, and false
		// reverses both.
		livingRoom.Find ("Console").GetComponent<Collider> ().enabled = !condition;
		transform.Find ("SpecialAnimationsBlocker").gameObject.SetActive (condition);
	}

	public void EnableDisableSleepParticle (bool setting)
	{
		// True always starts snoring and shows the particle. False does something only while the
		// particle is active, so repeated false calls stop the snoring once.
		if (setting) {
			SoundManager.Instance.Play_PetSnoring ();
			sleepParticle.SetActive (setting);
		} else if (sleepParticle.activeSelf) {
			SoundManager.Instance.Stop_PetSnoring ();
			sleepParticle.SetActive (setting);
			// When the sleep ends, the first grandchild's Animator of the active parrot, if
			// present, is put back to its game idle state.
			if (activeParrot && (activeParrot.transform.childCount > 0)) {
				activeParrot.transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("ParrotIdleGame");
			}
		}
	}

	public void Settings_ChangePetName ()
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		// Opens the on-screen keyboard filled with the current pet name. WaitForKeyboard is
		// started right after to wait for the keyboard's result.
		keyboard = TouchScreenKeyboard.Open (petName, TouchScreenKeyboardType.NamePhonePad, false, true, false, false, "Name your pet");
		StartCoroutine (WaitForKeyboard ());

	}

	public void Settings_SoundOnOff ()
	{
		// Any value other than 1 counts as off and is switched to 1. The click sound plays only in
		// the branch that turns sound on, before soundOn is set.
		if (SoundManager.soundOn == 1) {
			SoundManager.soundOn = 0;
			transform.Find ("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image> ().enabled = false;
		} else {
			SoundManager.Instance.Play_ButtonClick4 ();
			SoundManager.soundOn = 1;
			transform.Find ("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image> ().enabled = true;
		}
		// The new value is saved under "SoundOn".
		PlayerPrefs.SetInt ("SoundOn", SoundManager.soundOn);
		PlayerPrefs.Save ();
	}

	public void Settings_MusicInMiniGames ()
	{
		// Same toggle as sound, but the click plays in both branches after the change, and the
		// value is saved under "MusicOn".
		if (SoundManager.musicOn == 1) {
			SoundManager.musicOn = 0;
			transform.Find ("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image> ().enabled = false;
		} else {
			SoundManager.musicOn = 1;
			transform.Find ("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image> ().enabled = true;
		}
		SoundManager.Instance.Play_ButtonClick4 ();
		PlayerPrefs.SetInt ("MusicOn", SoundManager.musicOn);
		PlayerPrefs.Save ();
	}

	public void Settings_OpenGesturesTutorial ()
	{
		// Sets the escape target without saving the previous location.
		currentLocationForEscapeButton = location.GesturesTutorial;
		SoundManager.Instance.Play_ButtonClick4 ();
		// If the tutorial was left on a page other than the first, the gesture screen is hidden
		// and the cuddle holder shown again before the index returns to 1.
		if (gesturesTutorialIndex != 1) {
			gestureScreen.gameObject.SetActive (false);
			transform.Find ("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder").gameObject.SetActive (true);
		}
		gesturesTutorialIndex = 1;
		transform.Find ("PopUpTutorialGestures").gameObject.SetActive (true);
		transform.Find ("PopUpTutorialGestures").GetComponent<Animator> ().Play ("PopupArriving");
		transform.Find ("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder").GetComponent<Animator> ().Play ("TutorialGestureFromLeft");
		// Passing normalized time 0 restarts the hand animation from its first frame on every
		// opening.
		transform.Find ("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder/AnimationHolder").GetComponent<Animator> ().Play ("TutorialCuddleHand", 0, 0f);
	}

	public void Settings_CloseGesturesTutorial ()
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		// Only the departing animation is played. Nothing here deactivates the popup or changes
		// the escape location.
		transform.Find ("PopUpTutorialGestures").GetComponent<Animator> ().Play ("PopupDeparting");
	}
}
