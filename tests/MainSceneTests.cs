// Tests of the main scene: start, rooms, needs, sleep, level-ups, Escape and the banner, settings, screens, reminders.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests
{
	/// <summary>
	/// Reads the VariablesManager singleton afresh on each use rather than holding it in a field.
	/// </summary>
	static VariablesManager VM { get { return VariablesManager.Instance; } }

	/// <summary>
	/// Writes the saved progress string, the tutorial flag and 100 coins into PlayerPrefs and
	/// resets the shared statics, all before loading MainScene, since the scene reads them on start
	/// (P1 shows this). The defaults give level 1 with 0 of 100 experience and the tutorial
	/// finished. Statics outlive a scene load and tests run in one process, so clearing them keeps
	/// one test's sleep, ad, sound or banner state out of the next.
	/// </summary>
	static Host Start (string level = "1_0_100", int tutorial = 1)
	{
		Host host = new Host ();
		PlayerPrefs.SetString ("AllForLevel", level);
		PlayerPrefs.SetInt ("TutorialFinished", tutorial);
		PlayerPrefs.SetInt ("Kinta", 100);
		GlobalVariables.petIsSleeping = GlobalVariables.nativeAdsAllowed = GlobalVariables.removeAdsBought = GlobalVariables.showZenvirixBanner = false;
		SoundManager.soundOn = SoundManager.musicOn = 1;
		VariablesManager.unlockedItemsSoFar = 0;
		DefaultBanner.previousIndex = -1;
		host.Load ("MainScene");
		return host;
	}

	/// <summary>
	/// Sends the named method, with an optional string argument, to the VariablesManager on the
	/// Canvas object.
	/// </summary>
	static void Call (Host host, string method, string arg = null) { host.Call ("Canvas", "VariablesManager", method, arg); }
	static string Text (string path) { return Host.Get<Text> (path).text; }
	static bool On (string path) { return Host.Find (path).activeSelf; }
	/// <summary>
	/// Name of the state last played on the Animator at that path; the overlay checks below expect
	/// an empty string for an overlay that was left alone.
	/// </summary>
	static string State (string path) { return Host.Get<Animator> (path).state; }

	/// <summary>
	/// The saved string 3_40_250 comes back as level 3 with a level bar of 40 / 250 = 0.16. SoundOn
	/// 0 clears the sound tick while MusicOn 1 keeps the music tick, and the pet starts in the
	/// living room, room 1.
	/// </summary>
	[Fact]
	public void P1_StartLoadsAndShowsTheSavedPlayer ()
	{
		Host host = new Host ();
		PlayerPrefs.SetInt ("Kinta", 250);
		PlayerPrefs.SetString ("AllForLevel", "3_40_250");
		PlayerPrefs.SetInt ("SoundOn", 0);
		PlayerPrefs.SetInt ("MusicOn", 1);
		PlayerPrefs.SetString ("PetName", "Rex");
		PlayerPrefs.SetInt ("TutorialFinished", 1);
		host.Load ("MainScene");

		Assert.Equal ("250", Text ("Interface/Money/Text"));
		Assert.Equal ("3", Text ("Interface/Level/Text"));
		Assert.Equal (0.16f, Host.Get<Image> ("Interface/Level/Fill").fillAmount, 3);
		Assert.Equal (0, SoundManager.soundOn);
		Assert.False (Host.Get<Image> ("FieldSoundONOFF/Check").enabled);
		Assert.True (Host.Get<Image> ("FieldMusicInGames/Check").enabled);
		Assert.Equal ("Rex", Text ("Settings/AnimationHolder/PopupBg/FieldPetName/Text"));
		Assert.Equal (1, VM.lastActiveRoomID);
		Assert.Equal (VM.petPositionLivingRoom, VM.pet.position);

		// After just over two seconds the first need check has run, and both percentages read 79.
		host.Wait (2.1f);
		Assert.Equal ("79%", Text ("Interface/Button1_Happiness/Percent"));
		Assert.Equal ("79%", Text ("Interface/Button4_Sleepiness/Percent"));
	}

	[Fact]
	public void P2_RoomsAndTheFirstTutorial ()
	{
		// With TutorialFinished 0 the living-room tutorial pop-up shows at start.
		Host host = Start (tutorial: 0);
		Assert.True (On ("PopUps/PopUpTutorialLivingRoom"));
		// Opening and at once closing the recording room while the tutorial is up must leave
		// gestures enabled.
		Call (host, "OpenRecordingRoom");
		Call (host, "OpenRecordingRoom");
		Assert.True (Gestures.Instance.gesturesEnabled);
		Call (host, "EnterKitchen");
		Assert.True (On ("PopUps/PopUpTutorialKitchen"));
		// While the kitchen tutorial is open the room id reads 0. CloseTutorial saves the flag,
		// and only then sets room 2 and moves the camera to the kitchen.
		Assert.Equal (0, VM.lastActiveRoomID);

		Call (host, "CloseTutorial");
		Assert.Equal (1, PlayerPrefs.GetInt ("TutorialFinished"));
		Assert.Equal (2, VM.lastActiveRoomID);
		Assert.Equal (VM.cameraPositionKitchen, Camera.main.transform.position);

		// The bedroom shows its light and potion buttons and hides the shared specific-button
		// background; the living room reverses both.
		Call (host, "EnterBedroom");
		Assert.Equal (VM.petPositionBedroom, VM.pet.position);
		Assert.True (On ("Interface/Button4-1_LightOnOff"));
		Assert.True (On ("Interface/Button4-2_DrinkPotion"));
		Assert.False (On ("Interface/SpecificBtnsBg"));
		Call (host, "EnterLivingRoom");
		Assert.False (On ("Interface/Button4-1_LightOnOff"));
		Assert.True (On ("Interface/SpecificBtnsBg"));

		// OpenRecordingRoom toggles. The first call shows the room and moves the pet there; the
		// second hides it and puts the pet back on the living-room spot.
		Call (host, "OpenRecordingRoom");
		Assert.True (On ("Canvas/RecordingRoom"));
		Assert.Equal (VM.petPositionRecordingRoom, VM.pet.position);
		Call (host, "OpenRecordingRoom");
		Assert.False (On ("Canvas/RecordingRoom"));
		Assert.Equal (VM.petPositionLivingRoom, VM.pet.position);
	}

	[Fact]
	public void P3_NeedsDropWithOverlayAndSadness ()
	{
		// Happiness set to 30 loses one point at the two-second check. At 29 the happiness overlay
		// turns red and the pet goes sad, while hunger, left at its start value, plays nothing on
		// its overlay.
		Host host = Start ();
		VM.happiness = 30;
		host.Wait (2);
		Assert.Equal ("29%", Text ("Interface/Button1_Happiness/Percent"));
		Assert.Equal (0.79f, VM.fillHappiness.fillAmount, 3);
		Assert.Equal ("WhiteOverlayToRed", State ("Button1_Happiness/RedOverlay"));
		Assert.True (Gestures.Instance.animator.GetBool ("Sad"));
		Assert.Equal ("", State ("Button2_Hunger/RedOverlay"));
	}

	[Fact]
	public void P4_LightOffPutsThePetToSleepAndLightOnOrLeavingWakesIt ()
	{
		Host host = Start ();
		// Native ads are allowed so that the sleeping-pet ad holder can appear once the light is
		// off.
		GlobalVariables.nativeAdsAllowed = true;
		Call (host, "EnterBedroom");
		VM.sleepiness = 50;
		// Turning the light off in the bedroom puts the pet to sleep, with the dark overlay, sleep
		// particles and native ad. While asleep, sleepiness rose from 50 to 53 in just over three
		// seconds; once awake it fell from 53 to 52 in just over two.
		Call (host, "LightOnOff");
		Assert.True (GlobalVariables.petIsSleeping);
		Assert.True (Host.Get<Renderer> ("Dark").enabled);
		Assert.True (On ("SleepParticle"));
		Assert.True (On ("Canvas/SleepingPetNativeAds"));
		host.Wait (3.05f);
		Assert.Equal (53, VM.sleepiness);

		Call (host, "LightOnOff");
		Assert.False (GlobalVariables.petIsSleeping);
		Assert.Equal (1, VM.lightON);
		Assert.False (Host.Get<Renderer> ("Dark").enabled);
		Assert.False (On ("Canvas/SleepingPetNativeAds"));
		host.Wait (2.05f);
		Assert.Equal (52, VM.sleepiness);

		// Turning the light off again and then leaving the bedroom must wake the pet, stop the
		// particles and return the animator to Idle.
		Call (host, "LightOnOff");
		Call (host, "EnterKitchen");
		Assert.False (GlobalVariables.petIsSleeping);
		Assert.False (On ("SleepParticle"));
		Assert.Equal ("Idle", Gestures.Instance.animator.state);
	}

	[Fact]
	public void P5_ANeedyPetSaysSoAndGesturesComeBack ()
	{
		Host host = Start ();
		// Left to drop, hunger and sleepiness pass their limits after about 100 s; the check repeats till then.
		host.Wait (112);
		// Which need trips first is not fixed, so the asserts branch. A hungry pet shows the
		// hunger message and blocks gestures; a sleepy one shows no message and keeps gestures.
		// The exercise message stays hidden either way.
		bool hungry = Gestures.Instance.animator.state == "Hungry";
		Assert.True (hungry || Gestures.Instance.animator.state == "Sleepy");
		Assert.Equal (hungry, On ("MessageHolder/AnimationHolder/Hungry"));
		Assert.False (On ("MessageHolder/AnimationHolder/Exercise"));
		Assert.Equal (hungry, VM.messageShown);
		Assert.Equal (!hungry, Gestures.Instance.gesturesEnabled);

		// Playing Idle on the animator re-enables gestures by itself, with no call to the manager.
		Gestures.Instance.animator.Play ("Idle");
		Assert.True (Gestures.Instance.gesturesEnabled);
	}

	[Fact]
	public void P6_ExperienceLevelsUpPaysAndSaves ()
	{
		Host host = Start ();
		// At 1_0_100, 150 experience fills level 1 (100) and carries 50 into level 2, whose need
		// is 200. So the save reads 2_50_200, the bar 50 / 200 = 0.25 and the coins 100 + 60 =
		// 160. The level-up pop-up becomes the Escape target.
		Call (host, "UpdateExp", "150");
		host.Wait (3);
		Assert.Equal (2, VariablesManager.level);
		Assert.Equal ("2_50_200", PlayerPrefs.GetString ("AllForLevel"));
		Assert.Equal (160, PlayerPrefs.GetInt ("Kinta"));
		Assert.Equal ("160", Text ("Interface/Money/Text"));
		Assert.True (On ("Canvas/NewLevelHolder"));
		Assert.Equal ("2", Text ("LevelNumber/LevelText"));
		Assert.Equal ("+60", Text ("CoinsHolder/CoinsText"));
		Assert.Equal (0.25f, VM.expFill.fillAmount, 3);
		Assert.Equal (VariablesManager.location.LevelUpPopup, VM.currentLocationForEscapeButton);

		// Closing the pop-up plays its departing state and takes the gesture blocker away.
		Call (host, "CloseNewLevelPopup");
		Assert.Equal ("PopupLevelUpDeparting", State ("Canvas/NewLevelHolder"));
		Assert.False (On ("GestureBlocker"));
	}

	[Fact]
	public void P9_EscapeClosesTheTopLayerThenQuits ()
	{
		Host host = Start ();
		Call (host, "OpenShopCategories");
		// Opening a shop from the categories hides the categories. So one Escape closes the shop,
		// and the next finds nothing open and quits.
		Call (host, "OpenKitchenShop");
		Assert.False (On ("Canvas/ShopCategories"));
		host.Key (KeyCode.Escape);
		Assert.False (On ("Canvas/KitchenShop"));
		Assert.False (Application.quitCalled);
		host.Key (KeyCode.Escape);
		Assert.True (Application.quitCalled);
	}

	[Fact]
	public void P10_TheBannerClosesEveryLayer ()
	{
		Host host = Start ();
		// Wardrobe, settings and the gestures tutorial are stacked three deep. One banner call
		// closes all of them, leaves the wardrobe flag off, sets Escape back to Default and resets
		// the banner index to -1.
		Call (host, "OpenWardrobe");
		Assert.False (Gestures.Instance.gesturesEnabled);
		Call (host, "OpenSettings", "1");
		Call (host, "Settings_OpenGesturesTutorial");
		Call (host, "CloseLocationFromBanner");
		Assert.Equal ("PopupDeparting", State ("Canvas/PopUpTutorialGestures"));
		Assert.Equal ("SettingsDeparting", State ("Canvas/Settings"));
		Assert.False (On ("Canvas/WardrobeShop"));
		Assert.False (VM.wardrobeEntered);
		Assert.Equal (VariablesManager.location.Default, VM.currentLocationForEscapeButton);
		Assert.Equal (-1, DefaultBanner.previousIndex);
	}

	[Fact]
	public void P11_SettingsSoundMusicNameAndGesturesTutorial ()
	{
		Host host = Start ();
		// The argument 1 opens settings and 0 closes them.
		Call (host, "OpenSettings", "1");
		Assert.True (On ("Canvas/Settings"));
		// Each toggle saves at once, and a second sound call turns sound back on.
		Call (host, "Settings_SoundOnOff");
		Call (host, "Settings_MusicInMiniGames");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundOn"));
		Assert.Equal (0, PlayerPrefs.GetInt ("MusicOn"));
		Assert.False (Host.Get<Image> ("FieldSoundONOFF/Check").enabled);
		Call (host, "Settings_SoundOnOff");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundOn"));

		// The typed name is saved, shown in the field and copied to the notification manager.
		// Pausing then builds a reminder text that names the pet.
		Call (host, "Settings_ChangePetName");
		host.Type ("Rex");
		Assert.Equal ("Rex", PlayerPrefs.GetString ("PetName"));
		Assert.Equal ("Rex", Text ("FieldPetName/Text"));
		Assert.Equal ("Rex", NotifficationsManager.petName);
		host.Pause ();
		Assert.Contains ("Did you forget about your Rex?", string.Join ("|", Debug.messages));

		// Escape over the gestures tutorial closes only that pop-up and hands Escape back to
		// settings. Closing settings then brings the level text back.
		Call (host, "Settings_OpenGesturesTutorial");
		Assert.Equal ("PopupArriving", State ("Canvas/PopUpTutorialGestures"));
		host.Key (KeyCode.Escape);
		Assert.Equal ("PopupDeparting", State ("Canvas/PopUpTutorialGestures"));
		Assert.Equal (VariablesManager.location.Settings, VM.currentLocationForEscapeButton);
		Call (host, "OpenSettings", "0");
		Assert.Equal ("SettingsDeparting", State ("Canvas/Settings"));
		Assert.True (On ("Interface/Level/Text"));
	}

	[Fact]
	public void P12_ScreensOpenAndClose ()
	{
		Host host = Start ();
		Call (host, "OpenShopCategories");
		Assert.True (On ("Canvas/ShopCategories"));
		// A second OpenShopCategories closes the categories and resets Escape to Default.
		Call (host, "OpenShopCategories");
		Assert.False (On ("Canvas/ShopCategories"));
		Assert.Equal (VariablesManager.location.Default, VM.currentLocationForEscapeButton);

		// The method names are built from each shop's name, so all five shops must keep the
		// Open<name>Shop and Close<name>Shop pattern.
		foreach (string shop in new[] { "LivingRoom", "Kitchen", "Fitness", "Bedroom", "Parrot" }) {
			Call (host, "Open" + shop + "Shop");
			Assert.True (On ("Canvas/" + shop + "Shop"));
			Call (host, "Close" + shop + "Shop");
			Assert.False (On ("Canvas/" + shop + "Shop"));
		}

		Call (host, "ShowNoVideoAvailable");
		Assert.Equal ("Video not available", Text ("HeaderHolder1/TextHeader"));
		// The Zenvirix banner flag was cleared in Start, so the default banner is the one shown.
		Call (host, "CheckBannerExistence");
		Assert.True (On ("Canvas/Banner"));
		Assert.False (On ("Canvas/ZenvirixBanner"));

		Call (host, "ShowMiniGamesRoom");
		Assert.Equal (VariablesManager.location.GameRoom, VM.currentLocationForEscapeButton);
		host.Key (KeyCode.Escape);
		Assert.False (On ("Canvas/GameRoom"));
		Call (host, "ShowMiniGamesRoom");
		// The level name changes only on a later frame, so one Frame runs before the check.
		Call (host, "PlayMiniGame", "FruitGameScene");
		host.Frame ();
		Assert.Equal ("FruitGameScene", Application.loadedLevelName);
	}

	[Fact]
	public void P13_RemindersOnPauseAndCancelledOnResume ()
	{
		Host host = Start ();
		// Pausing schedules two reminders, one with a 43200-second delay, and resuming cancels
		// both. With the pet asleep, the reminder under key 11223310 carries one of two wake-up
		// texts.
		host.Pause ();
		Assert.Equal (2, AndroidActivity.reminders.Count);
		Assert.Contains ("SendNotification(43200, ", string.Join ("|", AndroidActivity.calls));
		host.Resume ();
		Assert.Empty (AndroidActivity.reminders);

		GlobalVariables.petIsSleeping = true;
		host.Pause ();
		Assert.Contains (AndroidActivity.reminders[11223310], new[] { "I'm fully refreshed, please turn on the light!", "Wake me up please, I'm ready to play!" });

		// SetNottification takes delay, text and id; CancelNotiffication removes the reminder by
		// that id.
		NotifficationsManager.SetNottification (60, "Hi", 5);
		Assert.Equal ("Hi", AndroidActivity.reminders[5]);
		NotifficationsManager.CancelNotiffication (5);
		Assert.False (AndroidActivity.reminders.ContainsKey (5));
	}

	[Fact]
	public void P14_TheShopButtonSwapsItsImageEveryTwoSeconds ()
	{
		Host host = Start ();
		// The image starts as food. At 2.2 s it has swapped to the wardrobe image and played its
		// scale state, and four seconds later it shows food again.
		Image image = Host.Get<Image> ("ButtonShop/ShopImage");
		Assert.Equal ("ShopFood", image.sprite.name);
		host.Wait (2.2f);
		Assert.Equal ("ShopImageScale", State ("ButtonShop/ShopImage"));
		Assert.Equal ("ShopWardrobe", image.sprite.name);
		host.Wait (4);
		Assert.Equal ("ShopFood", image.sprite.name);
	}

	[Fact]
	public void LevelUps_SeveralAtOnceAndTheSavedString ()
	{
		Host host = Start ("1_0_100");
		// At 1_0_100, 400 experience works out as follows: 100 ends level 1, then 200 of the
		// remaining 300 end level 2, and 100 carries into level 3, whose need is 350. That gives
		// 3_100_350 and coins 100 + 60 + 65. Another 30 stays inside level 3, giving 3_130_350.
		Call (host, "UpdateExp", "400");
		host.Wait (4);
		Assert.Equal (3, VariablesManager.level);
		Assert.Equal ("3_100_350", PlayerPrefs.GetString ("AllForLevel"));
		Assert.Equal (100 + 60 + 65, VariablesManager.money);

		Call (host, "UpdateExp", "30");
		host.Wait (2);
		Assert.Equal ("3_130_350", PlayerPrefs.GetString ("AllForLevel"));
		Assert.Equal ("3", Text ("Interface/Level/Text"));
	}

	[Fact]
	public void LevelUpSlots_ShowTheItemsOfEachLevelUp ()
	{
		Host host = Start ("10_0_100");
		// Level 11 then unlocks one item, level 12 two.
		Host.Get<RoomsAndWardrobe> ("Canvas").bedroomLamps[2].requiredLevel = 20;
		// At 10_0_100, 100 experience is exactly one level-up, and its pop-up shows one item slot.
		// After closing it, 650 more reaches level 12, whose pop-up shows two slots.
		Call (host, "UpdateExp", "100");
		host.Wait (2);
		Assert.True (On ("AnimationHolder/Items/Item1"));
		Assert.False (On ("AnimationHolder/Items/Item2"));
		Call (host, "CloseNewLevelPopup");
		Call (host, "UpdateExp", "650");
		host.Wait (3);
		Assert.Equal (12, VariablesManager.level);
		Assert.True (On ("AnimationHolder/Items/Item2"));
		Assert.False (On ("AnimationHolder/Items/Item3"));
	}

	[Fact]
	public void Escape_ReturnsToDefaultFromSettingsOverAShop ()
	{
		Host host = Start ();
		// Settings opened over a shop: the first Escape closes settings and makes the shop the
		// Escape target, and the second closes the shop without quitting.
		Call (host, "OpenKitchenShop");
		Call (host, "OpenSettings", "1");
		host.Key (KeyCode.Escape);
		Assert.Equal (VariablesManager.location.KitchenShop, VM.currentLocationForEscapeButton);
		host.Key (KeyCode.Escape);
		Assert.False (On ("Canvas/KitchenShop"));
		Assert.False (Application.quitCalled);
	}

	[Fact]
	public void NeedLimits_OnlyBelowTheLimitCounts ()
	{
		Host host = Start ();
		// After one drop hunger stands at its limit and fitness just below.
		VM.hunger = VM.limitForHunger + 1;
		VM.fitness = VM.limitForFitness;
		// One check period is awaited. A need sitting exactly at its limit is not needy: only
		// fitness plays NeedExercise, shows its message and reddens its overlay.
		VM.hungerDropRate = VM.fitnessDropRate = 100;
		host.Wait (VM.checkConditionDelayTime);
		Assert.Equal (VM.limitForHunger, VM.hunger);
		Assert.Equal ("NeedExercise", Gestures.Instance.animator.state);
		Assert.True (On ("MessageHolder/AnimationHolder/Exercise"));
		Assert.Equal ("", State ("Button2_Hunger/RedOverlay"));
		Assert.Equal ("WhiteOverlayToRed", State ("Button3_Fitness/RedOverlay"));
	}

	[Fact]
	public void PetName_AnEmptyNameKeepsTheOldOne ()
	{
		Host host = Start ();
		// An empty typed name keeps the default Beagle in the manager and the field, and writes no
		// PetName key.
		Call (host, "Settings_ChangePetName");
		host.Type ("");
		Assert.Equal ("Beagle", VM.petName);
		Assert.Equal ("Beagle", Text ("FieldPetName/Text"));
		Assert.False (PlayerPrefs.HasKey ("PetName"));
	}
}
