// Tests of the mini-games (jobs M1-M13) and the rules they rest on, driven through the host.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so Dispose puts the shared
/// statics back even when a test fails midway.
/// </summary>
public class MiniGameTests : IDisposable
{
	/// <summary>
	/// Path prefixes: the in-game counters, the slots in the game-over body, and the game-over
	/// pop-up itself.
	/// </summary>
	const string ui = "Canvas/UI/TimerLifeBg/InterfaceBg/";
	const string body = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";
	const string gameOver = "Canvas/PopUps/PopUpGameOverPortrait";

	// A fresh player with the statics the mini-games share back at their defaults.
	static Host Fresh ()
	{
		Host host = new Host ();
		Defaults ();
		return host;
	}

	/// <summary>
	/// Re-applies the same defaults after each test, on top of the ones Fresh applies before it.
	/// </summary>
	public void Dispose () { Defaults (); }

	static void Defaults ()
	{
		// These are statics, so a scene load alone does not reset them. The defaults are:
		// purchases and ad flags off; first music track, sound and music on; bank and play seconds
		// zero; the manager's private static money zero; planets not rotating.
		GlobalVariables.doubleCoinsBought = GlobalVariables.removeAdsBought = GlobalVariables.nativeAdsAllowed = GlobalVariables.adDisplayed = false;
		GlobalVariables.chosenMiniGameMusic = SoundManager.soundOn = SoundManager.musicOn = 1;
		VariablesManager.money = VariablesManager.totalActiveSecondsInMiniGames = 0;
		ManagerStatic ("money", 0);
		PlanetHopPlanetScript.shouldRotate = false;
	}

	// The scene loaded and play started from tap-to-start.
	static Host Play (string scene)
	{
		Host host = Fresh ();
		host.Load (scene);
		// After tap-to-start, one frame runs so that the game's per-frame code has started before
		// any assert.
		host.Call ("Canvas", "MiniGameManager", "TapScreenToStart");
		host.Frame ();
		return host;
	}

	static void ManagerStatic (string field, object value)
	{
		// Writes a private static field of MiniGameManager by reflection; a misspelt name makes
		// GetField return null and SetValue throw.
		typeof (MiniGameManager).GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, value);
	}

	static void Set (object target, string field, object value)
	{
		// Looks the field up on the object's runtime type, so private fields declared only in a
		// base class are not found.
		target.GetType ().GetField (field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (target, value);
	}

	static void Manager (Host host, string method, string arg = null) { host.Call ("Canvas", "MiniGameManager", method, arg); }
	static MiniGameManager manager { get { return Host.Get<MiniGameManager> ("Canvas"); } }
	static string Text (string path) { return Host.Get<Text> (path).text; }
	static bool On (string path) { return Host.Find (path).activeSelf; }
	static string State (string path) { return Host.Get<Animator> (path).state; }
	static AudioSource Sound (string path) { return Host.Get<AudioSource> (path); }

	// The fruit game's pet catches a new pickup of that name.
	static void Catch (Host host, string pickup)
	{
		// The pickup is created as a trigger collider under Pickups and entered by the Monkey; the
		// following frame lets the game act on it.
		Scene.Add<CircleCollider2D> ("Pickups/" + pickup).isTrigger = true;
		host.Enter ("Monkey", "Pickups/" + pickup);
		host.Frame ();
	}

	// Stick hero: holds until the stick would reach x, lets go, and waits for the walk (and slide or fall) to end.
	static void Reach (Host host, float x)
	{
		// Growth count = round((x − stick x − 0.002) / 0.035); for example, a target 0.352 right
		// of the stick gives 10. The loop runs one frame fewer than that count between Press and
		// Release, and three seconds cover the walk and any slide or fall.
		int growths = (int)Math.Round ((x - Host.Find ("Stick").transform.position.x - 0.002f) / 0.035f);
		host.Press ();
		for (int i = growths; i > 1; i--) host.Frame ();
		host.Release ();
		host.Wait (3);
	}

	[Fact]
	public void M1_EnteringPlaysTheCurtainAndTutorialFirstThenTapToStart ()
	{
		Host host = Fresh ();
		// Clearing the private opened flag makes this load show the loading curtain and then,
		// after half a second, the tutorial. The second load below shows tap-to-start instead.
		ManagerStatic ("opened", false);
		// With both purchases owned, the price holder and both banners stay hidden and the video
		// button takes the price holder's place. The scene also forces portrait over the landscape
		// set here and places the timer bar at y −119.
		GlobalVariables.doubleCoinsBought = GlobalVariables.removeAdsBought = true;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		host.Load ("PlanetHopGameScene");
		Assert.Equal (ScreenOrientation.Portrait, Screen.orientation);
		Assert.False (On (body + "PriceHolder") || On ("Canvas/Banner") || On ("Canvas/ZenvirixBanner"));
		Assert.True (Host.Find (body + "WatchVideoHolder").transform.localPosition == Host.Find (body + "PriceHolder").transform.localPosition);
		Assert.Equal (-119, Host.Get<RectTransform> ("Canvas/UI/TimerLifeBg").anchoredPosition.y);
		Assert.Equal ("LoadingGameplayDeparting", State ("Canvas/GameLoadingHolderInMiniGames/AnimationHolder"));
		host.Wait (0.5f);
		Assert.Equal ("Open", State ("Canvas/PopUpTutorial"));
		// Closing the tutorial enables play and planet rotation within a second.
		Manager (host, "CloseTutorial");
		host.Wait (1);
		Assert.True (manager.canPlay && PlanetHopPlanetScript.shouldRotate && !On ("Canvas/PopUpTutorial"));

		host.Load ("PlanetHopGameScene");
		Assert.True (On ("Canvas/TapScreenToStart") && !On ("Canvas/GameLoadingHolderInMiniGames") && !manager.canPlay);
		Manager (host, "TapScreenToStart");
		Assert.True (manager.canPlay && !On ("Canvas/TapScreenToStart"));
	}

	[Fact]
	public void M2_IncreaseMoneyBanksTheRunsCoinsAndZeroesThem ()
	{
		Host host = Play ("ElevatorsGameScene");
		VariablesManager.money = 10;
		host.Enter ("Player", "Diamond");
		// IncreaseMoney twice banks only once: 10 plus the one diamond gives 11, both in memory
		// and under Kinta.
		Manager (host, "IncreaseMoney");
		Manager (host, "IncreaseMoney");
		Assert.Equal (11, VariablesManager.money);
		Assert.Equal (11, PlayerPrefs.GetInt ("Kinta"));
	}

	[Fact]
	public void ExitBanksTheRunOnce ()
	{
		Host host = Play ("ElevatorsGameScene");
		host.Enter ("Player", "Diamond");
		// Exit banks the diamond. A fresh load then ends a coinless run at the top wall, which
		// leaves the bank at 1.
		Manager (host, "ExitMiniGame");
		Assert.Equal (1, VariablesManager.money);
		host.Load ("ElevatorsGameScene");
		host.Enter ("Player", "TopWall");
		Assert.Equal (1, VariablesManager.money);
		Assert.Equal (1, PlayerPrefs.GetInt ("Kinta"));
	}

	[Fact]
	public void M3_PlayTimeAddsWholeSecondsOnce ()
	{
		Host host = Play ("FruitGameScene");
		// beginTime is set 3.5 s back, and pausing adds whole seconds only, 3. After resume it is
		// set 2.5 s back; pausing the game and then calling StopMeasureTime add 2 between them,
		// once, for 3 + 2 = 5.
		Set (manager, "beginTime", DateTime.Now.AddSeconds (-3.5));
		host.Pause ();
		Assert.Equal (3, VariablesManager.totalActiveSecondsInMiniGames);
		host.Resume ();
		Set (manager, "beginTime", DateTime.Now.AddSeconds (-2.5));
		host.Call ("Main Camera", "FruitGameScript", "PauseGame", "0");
		Manager (host, "StopMeasureTime");
		Assert.Equal (5, VariablesManager.totalActiveSecondsInMiniGames);
		Assert.True (On ("Canvas/PopUps/PopUpPausePortrait"));
	}

	[Fact]
	public void M4_GameOverCopiesTheRunAndShowsTheVideoButton ()
	{
		Host host = Play ("FruitGameScene");
		// An apple scores 10 and the basket turns it into one coin. With a video made available,
		// the bomb ends the run; 1.6 s later the pop-up shows the video button and copies the
		// run's coins, score and high score. The coin is banked and play stops.
		Catch (host, "AppleCollect");
		host.Hit ("Monkey", "Basket");
		ZenvirixCMS.Instance.videoAvailable = true;
		Catch (host, "BombDamage");
		host.Wait (1.6f);
		Assert.True (On (gameOver) && On (body + "WatchVideoHolder") && Sound ("SoundManagerMiniGames/gameOver").isPlaying);
		Assert.Equal ("1", Text (body + "CoinsFinalSlot/CoinsFinalSlotText"));
		Assert.Equal ("10", Text (body + "ScoreFinalSlot/ScoreFinalSlotText"));
		Assert.Equal ("10", Text (body + "HiscoreFinalSlot/HiScoreFinalSlotText"));
		Assert.Equal (1, VariablesManager.money);
		Assert.False (manager.canPlay);
	}

	[Fact]
	public void M5_ARewardedVideoDoublesTheCoinsElseSaysNone ()
	{
		Host host = Play ("ElevatorsGameScene");
		host.Enter ("Player", "Diamond");
		host.Enter ("Player", "TopWall");
		Manager (host, "WatchVideoForDoubleCoins");
		Assert.True (On ("Canvas/PopUpNoWatchVideo"));
		Manager (host, "CloseNoWatchVideoPopup");
		host.Wait (1);
		Assert.False (On ("Canvas/PopUpNoWatchVideo"));

		ZenvirixCMS.Instance.videoAvailable = true;
		Manager (host, "WatchVideoForDoubleCoins");
		Assert.Equal ("2", Text (body + "CoinsFinalSlot/CoinsFinalSlotText"));
		Assert.Equal (2, VariablesManager.money);
		Assert.False (On (body + "WatchVideoHolder"));
	}

	[Fact]
	public void M6_ExitStopsTheGameAndReturnsToThePetWithTheCoins ()
	{
		Host host = Play ("ElevatorsGameScene");
		host.Wait (1);
		// Music plays during the run, and no interstitial is requested before exit.
		Assert.True (Sound ("SoundManager/gameplayMusicMiniGames1").isPlaying);
		host.Enter ("Player", "Diamond");
		Assert.DoesNotContain ("Ads: interstitial 3", Debug.messages);
		// A time scale of 0 must be restored to 1 by exit. Exit also banks the coin, stops the
		// music, brings in the loading curtain and requests interstitial 3. 2.1 s later MainScene
		// is loaded with the bank still at 1.
		Time.timeScale = 0;
		Manager (host, "ExitMiniGame");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, VariablesManager.money);
		Assert.False (Sound ("SoundManager/gameplayMusicMiniGames1").isPlaying);
		Assert.True (On ("Canvas/GameLoadingHolderInMiniGames"));
		Assert.Equal ("LoadingGameplayArriving", State ("Canvas/GameLoadingHolderInMiniGames/AnimationHolder"));
		Assert.Contains ("Ads: interstitial 3", Debug.messages);
		host.Wait (2.1f);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.Equal (1, VariablesManager.money);
	}

	[Fact]
	public void M7_PurchasesAreRefusedUnpaidAndNativeAdsToggle ()
	{
		Host host = Play ("FruitGameScene");
		Manager (host, "BuyInApp", "doublecoins");
		Assert.Contains ("Analytics: Inapp Events Inapp bought=doublecoins", Debug.messages);
		Assert.True (On ("Canvas/PopUpNoInapp"));
		Manager (host, "CloseNoInappPopup");
		host.Wait (1);
		Assert.False (On ("Canvas/PopUpNoInapp"));

		// With native ads allowed, the string argument shows or hides the holder, and the last log
		// line records the load or the cancel.
		GlobalVariables.nativeAdsAllowed = true;
		Manager (host, "ToggleNativeAd", "true");
		Assert.True (On ("Canvas/NativeAdsHolder"));
		Assert.Equal ("Native ad: loading NativeAdsHolder", Debug.messages[^1]);
		Manager (host, "ToggleNativeAd", "false");
		Assert.False (On ("Canvas/NativeAdsHolder"));
		Assert.Equal ("Native ad: cancelled NativeAdsHolder", Debug.messages[^1]);
	}

	[Fact]
	public void M8_FruitScoresBonusesFrenzyBasketAndBomb ()
	{
		Host host = Play ("FruitGameScene");
		// The catches before and after the five-second wait total 9080. The basket then shows 4
		// coins. The bomb plays the death state and stops play at once, while the game-over pop-up
		// waits 1.6 s and the 4 coins are banked.
		Catch (host, "AppleCollect");
		Catch (host, "BananaStackCollect");
		Catch (host, "Bonus1K");
		Catch (host, "Bonus8K");
		Catch (host, "BonusFrenzy");
		Catch (host, "WatermelonWholeCollect");
		host.Wait (5);
		Catch (host, "AppleCollect");
		Assert.Equal ("9080", Text (ui + "Score"));
		host.Hit ("Monkey", "Basket");
		Assert.Equal ("4", Text (ui + "Coins"));
		Catch (host, "BombDamage");
		Assert.Equal ("FruitGamePetDeath", State ("Monkey/AnimationHolder"));
		Assert.False (Host.Get<FruitGameScript> ("Main Camera").canPlay);
		host.Wait (1.6f);
		Assert.True (On (gameOver));
		Assert.Equal (4, VariablesManager.money);
	}

	[Fact]
	public void BagShowsHalfFromOneFruitAndFullAboveTen ()
	{
		Host host = Play ("FruitGameScene");
		SpriteRenderer half = Host.Get<SpriteRenderer> ("Monkey/Bag/BagHalfFull"), full = Host.Get<SpriteRenderer> ("Monkey/Bag/BagFull");
		// One to ten apples show the half bag and the eleventh shows the full one. The basket
		// empties the bag, and the next apple starts over at half.
		for (int i = 0; i < 10; i++) {
			Catch (host, "AppleCollect");
			Assert.True (half.enabled && !full.enabled);
		}
		Catch (host, "AppleCollect");
		Assert.True (full.enabled && !half.enabled);
		host.Hit ("Monkey", "Basket");
		Assert.False (half.enabled || full.enabled);
		Catch (host, "AppleCollect");
		Assert.True (half.enabled && !full.enabled);
	}

	[Fact]
	public void TheShieldTakesOneBomb ()
	{
		Host host = Play ("FruitGameScene");
		Assert.False (On ("Monkey/Shield"));
		// The shield pickup shows the shield; one bomb removes it and play goes on.
		Catch (host, "BonusShield");
		Assert.True (On ("Monkey/Shield"));
		Catch (host, "BombDamage");
		Assert.False (On ("Monkey/Shield"));
		Assert.True (Host.Get<FruitGameScript> ("Main Camera").canPlay);
	}

	[Fact]
	public void HighscoreIsKeptUntilBeaten ()
	{
		Host host = Play ("FruitGameScene");
		// A banana stack plus an apple make 30. That high score survives the reload, and a new
		// run's 10 doesn't overwrite it, either on screen or under FruitGame_Highscore.
		Catch (host, "BananaStackCollect");
		Catch (host, "AppleCollect");
		Assert.Equal ("30", Text (ui + "Highscore"));
		host.Load ("FruitGameScene");
		Assert.Equal ("30", Text (ui + "Highscore"));
		Catch (host, "AppleCollect");
		Assert.Equal ("10", Text (ui + "Score"));
		Assert.Equal ("30", Text (ui + "Highscore"));
		Assert.Equal (30, PlayerPrefs.GetInt ("FruitGame_Highscore"));
	}

	[Fact]
	public void M9_ElevatorsBlockadeLandingDiamondAndWall ()
	{
		Host host = Play ("ElevatorsGameScene");
		ElevatorsGameScript game = Host.Get<ElevatorsGameScript> ("Main Camera");
		Rigidbody2D player = Host.Get<Rigidbody2D> ("Player");
		// Of the two blockades, only Elevator1's sets the hit flag here. Landing makes the player
		// kinematic only once inCorrectLanding is set.
		host.Hit ("Player", "Elevator2/Blockade");
		Assert.False (game.didHitBlockade);
		host.Hit ("Player", "Elevator1/Blockade");
		Assert.True (game.didHitBlockade);
		host.Hit ("Player", "Elevator1/LandingPart");
		Assert.False (player.isKinematic);
		game.inCorrectLanding = true;
		host.Hit ("Player", "Elevator1/LandingPart");
		Assert.True (player.isKinematic);

		// With double coins bought, the diamond entered twice in one frame shows 2 coins, is
		// destroyed and plays the player's particles. The bottom wall then ends the run and banks
		// the 2.
		GlobalVariables.doubleCoinsBought = true;
		host.Enter ("Player", "Diamond");
		host.Enter ("Player", "Diamond");
		host.Frame ();
		Assert.Equal ("2", Text (ui + "Coins"));
		Assert.True (Host.Find ("Diamond") == null && Host.Get<ParticleSystem> ("Player/ParticleCollected").isPlaying);
		host.Enter ("Player", "BottomWall");
		Assert.True (On (gameOver));
		Assert.Equal (2, VariablesManager.money);
	}

	[Fact]
	public void WallsEndTheElevatorsRoundOnce ()
	{
		Host host = Play ("ElevatorsGameScene");
		// The first wall plays the game-over sound and shows the pop-up. After the sound is
		// stopped, a diamond and the other wall neither replay it nor change the final coin slot,
		// which keeps its 0, while the bank reads 1.
		host.Enter ("Player", "TopWall");
		AudioSource over = Sound ("SoundManagerMiniGames/gameOver");
		Assert.True (over.isPlaying && On (gameOver));
		over.Stop ();
		host.Enter ("Player", "Diamond");
		host.Enter ("Player", "BottomWall");
		Assert.False (over.isPlaying);
		Assert.Equal ("0", Text (body + "CoinsFinalSlot/CoinsFinalSlotText"));
		Assert.Equal (1, VariablesManager.money);
	}

	[Fact]
	public void M10_StickHeroLandsCollectsADiamondThenFalls ()
	{
		Host host = Play ("StickHero");
		PenguinHeroScript game = Host.Get<PenguinHeroScript> ("Main Camera");
		// nextDiamond is set to the private wall counter + 1, so a diamond spawns along with the
		// next wall.
		Set (game, "nextDiamond", (int)typeof (PenguinHeroScript).GetField ("wallCounter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (game) + 1);
		float cameraX = Camera.main.transform.position.x;
		// Aiming at lastWallX − lastWallSize / 2 lands the penguin: score and coins become 1, the
		// camera moves right, and the stick is reset to length 0.002 and upright.
		Reach (host, game.lastWallX - game.lastWallSize / 2);
		Assert.Equal ("1", Text (ui + "Score"));
		Assert.Equal ("1", Text (ui + "Coins"));
		Assert.True (Camera.main.transform.position.x > cameraX);
		Transform stick = Host.Find ("Stick").transform;
		Assert.True (stick.localScale.y == 0.002f && stick.rotation.eulerAngles.z == 0);

		GameObject diamond = Host.Find ("Diamond(Clone)");
		// The spawned diamond lies between previousWallX and lastWallX − lastWallSize; collecting
		// it makes 2 coins.
		Assert.InRange (diamond.transform.position.x, game.previousWallX, game.lastWallX - game.lastWallSize);
		host.Enter ("Penguin", "Diamond(Clone)");
		host.Frame ();
		Assert.Equal ("2", Text (ui + "Coins"));
		Assert.True (diamond == null && Host.Get<ParticleSystem> ("Penguin/ParticleCollected").isPlaying);

		// A stick one unit short of lastWallX − lastWallSize drops the penguin within 0.15 of the
		// stick's end. The round ends with score 1, 2 coins banked and a high score of 1 saved.
		float tip = game.lastWallX - game.lastWallSize - 1;
		Reach (host, tip);
		Assert.InRange (Host.Find ("Penguin").transform.position.x, tip - 0.15f, tip + 0.15f);
		Assert.True (On (gameOver) && Sound ("SoundManagerMiniGames/gameOver").isPlaying && !ButtonsScript.Instance.canPlay);
		Assert.Equal ("1", Text (body + "ScoreFinalSlot/ScoreFinalSlotText"));
		Assert.Equal (2, VariablesManager.money);
		Assert.Equal (1, PlayerPrefs.GetInt ("StickHero_Highscore"));
	}

	[Fact]
	public void TheStickMustEndOnTheNextWall ()
	{
		Host host = Play ("StickHero");
		PenguinHeroScript game = Host.Get<PenguinHeroScript> ("Main Camera");
		// A stick ending 0.04 past lastWallX ends the round without scoring.
		Reach (host, game.lastWallX + 0.04f);
		Assert.True (On (gameOver));
		Assert.Equal ("0", Text (ui + "Score"));
	}

	[Fact]
	public void M11_PlanetHopLandsScoresAndFollows ()
	{
		Host host = Play ("PlanetHopGameScene");
		PlanetHopGameScript game = Host.Get<PlanetHopGameScript> ("Main Camera");
		Transform player = Host.Find ("Player").transform, planet = Host.Find ("Planet").transform;
		Assert.NotEqual (0, planet.rotation.eulerAngles.z);
		// Landing parents the player to the rotating planet, makes it kinematic, and spawns a star
		// holder or a black hole.
		host.Hit ("Player", "Planet");
		Assert.True (player.parent == planet && Host.Get<Rigidbody2D> ("Player").isKinematic);
		Assert.True (Host.Find ("CircularStarHolder(Clone)") != null || Host.Find ("BlackHole(Clone)") != null);
		Transform next = game.playerScript.nextPlanet;

		// A tap frees the player from the planet and gives it physics again.
		host.Tap ();
		Assert.True (player.parent == null && !Host.Get<Rigidbody2D> ("Player").isKinematic);
		// Placed 1.5 below the next planet, the player lands on it when it is hit. That planet
		// becomes current and a new next planet is chosen; landing itself scores 0. Half a second
		// later the camera's y lies between 90 % of (next y + 3.36) and next y + 3.36.
		host.Move ("Player", next.position.x, next.position.y - 1.5f);
		host.Hit ("Player", next.name);
		Assert.True (player.parent == next && game.currentPlanet == next.gameObject && game.playerScript.nextPlanet != next);
		Assert.Equal ("0", Text (ui + "Score"));
		host.Wait (0.5f);
		Assert.InRange (Camera.main.transform.position.y, 0.9f * (next.position.y + 3.36f), next.position.y + 3.36f);

		// A star adds 20 to the score and a coin adds 1 to the coins.
		UnityEngine.Object.Instantiate (game.starPrefab, player.position, Quaternion.identity);
		UnityEngine.Object.Instantiate (game.coinPrefab, player.position, Quaternion.identity);
		host.Enter ("Player", "Star(Clone)");
		host.Enter ("Player", "Coin(Clone)");
		Assert.Equal ("20", Text (ui + "Score"));
		Assert.Equal ("1", Text (ui + "Coins"));

		// With the player upright, entering the next planet's Limit hides the Limit within half a
		// second and turns the player.
		player.rotation = Quaternion.identity;
		host.Enter ("Player", game.playerScript.nextPlanet.name + "/Limit");
		host.Wait (0.5f);
		Assert.False (On (game.playerScript.nextPlanet.name + "/Limit"));
		Assert.NotEqual (0, player.rotation.eulerAngles.z);

		// Pause and resume toggle the portrait pop-up and play. With the private orientation set
		// to 1, pause uses the landscape pop-up instead.
		host.Call ("Main Camera", "PlanetHopGameScript", "PauseGame", "0");
		Assert.True (On ("Canvas/PopUps/PopUpPausePortrait") && !game.canPlay);
		host.Call ("Main Camera", "PlanetHopGameScript", "ResumeGame", "0");
		Assert.True (!On ("Canvas/PopUps/PopUpPausePortrait") && game.canPlay);
		Set (game, "currentOrientation", 1);
		host.Call ("Main Camera", "PlanetHopGameScript", "PauseGame", "0");
		Assert.True (On ("Canvas/PopUps/PopUpPauseLandscape") && !On ("Canvas/PopUps/PopUpPausePortrait"));

		// LoadLevel takes effect one frame later.
		host.Call ("Main Camera", "PlanetHopGameScript", "LoadLevel", "FruitGameScene");
		host.Frame ();
		Assert.Equal ("FruitGameScene", Application.loadedLevelName);
	}

	[Fact]
	public void ReturningToTheSamePlanetEndsTheRoundOnlyLate ()
	{
		Host host = Play ("PlanetHopGameScene");
		// After landing and tapping off, hitting the same planet 0.3 s later does nothing. At 0.6
		// s the hit ends the round, with the player kinematic and the sound playing. On a fresh
		// round, the left wall ends it too.
		host.Hit ("Player", "Planet");
		host.Tap ();
		host.Wait (0.3f);
		host.Hit ("Player", "Planet");
		Assert.False (On (gameOver));
		host.Wait (0.3f);
		host.Hit ("Player", "Planet");
		Assert.True (On (gameOver) && Host.Get<Rigidbody2D> ("Player").isKinematic && Sound ("SoundManagerMiniGames/gameOver").isPlaying);

		host = Play ("PlanetHopGameScene");
		host.Enter ("Player", "LeftWall");
		Assert.True (On (gameOver));
	}

	[Fact]
	public void M12_MiniGameTestGivesMoneyAndReturns ()
	{
		Host host = Fresh ();
		// Starting from 40 saved coins, the scene forces landscape and AddSomeMoney shows a gift
		// between 5 and 99. Exiting reaches MainScene within 0.1 s, and its money text reads 40 +
		// that gift.
		PlayerPrefs.SetInt ("Kinta", 40);
		host.Load ("MiniGameTest");
		Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
		host.Call ("Canvas", "MiniGameTest", "AddSomeMoney");
		int given = int.Parse (Text ("Canvas/MoneyText").Replace ("Money given: ", ""));
		Assert.InRange (given, 5, 99);
		host.Call ("Canvas", "MiniGameTest", "ExitMiniGame");
		host.Wait (0.1f);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.Equal ((40 + given).ToString (), Text ("Canvas/Interface/Money/Text"));
	}

	[Fact]
	public void M13_TheBackgroundWrapsAsTheCameraClimbs ()
	{
		Host host = Play ("PlanetHopGameScene");
		// With the camera at y 20 the tile at 0 is moved up to 30; with the camera back at 5 it
		// returns to 0, so wrapping works in both directions.
		Transform tile = Host.Find ("Background/Tile0").transform;
		host.Move ("Main Camera", 0, 20);
		host.Frame ();
		Assert.Equal (30, tile.position.y, 3);
		host.Move ("Main Camera", 0, 5);
		host.Frame ();
		Assert.Equal (0, tile.position.y, 3);
	}

	[Fact]
	public void HorizontalTilesWrapEitherWayWhateverTheirOrder ()
	{
		Host host = Play ("PlanetHopGameScene");
		// Three tiles, 10 wide, are made out of position order (10, 0, 20) before the
		// ScrollingScript is added, so the wrapping cannot lean on child order. With the camera at
		// x 20, Tile0 moves to 29.9; with the camera back at 5, it returns to 0.
		foreach (float x in new[] { 10f, 0f, 20f }) {
			Transform t = Scene.Obj ("Strip/Tile" + x, typeof (SpriteRenderer)).transform;
			t.position = new Vector3 (x, 0, 0);
			t.localScale = new Vector3 (10, 10, 1);
		}
		Scene.Obj ("Strip", typeof (ScrollingScript));
		host.Frame ();
		Assert.Equal (20, Host.Find ("Strip/Tile20").transform.position.x, 3);
		host.Move ("Main Camera", 20, 0);
		host.Frame ();
		Assert.Equal (29.9f, Host.Find ("Strip/Tile0").transform.position.x, 3);
		host.Move ("Main Camera", 5, 0);
		host.Frame ();
		Assert.Equal (0, Host.Find ("Strip/Tile0").transform.position.x, 3);
	}
}
