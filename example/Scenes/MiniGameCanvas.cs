// The canvas every mini-game scene shares: MiniGameManager's pop-ups and curtain, the score texts and the menus.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Scenes
{
	public static class MiniGameCanvas
	{
		/// <summary>
		/// This path prefix ends with '/' so slot names are appended directly.
		/// </summary>
		const string bodyContent = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";

		/// <summary>Portrait pop-ups first, then landscape: pause, menu, game over (MenuManager.disabledObjects).</summary>
		static readonly string[] popUps = { "PopUpPausePortrait", "PopUpMenuPortrait", "PopUpGameOverPortrait",
			"PopUpPauseLandscape", "PopUpMenuLandscape", "PopUpGameOverLandscape" };

		public static GameObject Build ()
		{
			Scene.Obj ("EventSystem", typeof (EventSystem));
			foreach (string slot in new[] { "PriceHolder/PriceSlot/Price", "CoinsFinalSlot/CoinsFinalSlotText", "ScoreFinalSlot/ScoreFinalSlotText", "HiscoreFinalSlot/HiScoreFinalSlotText" })
				Scene.Obj (bodyContent + slot, typeof (Text));
			// The price and video holders sit at the same height, 200 apart.
			Scene.Obj (bodyContent + "PriceHolder").transform.localPosition = new Vector3 (-100, -150, 0);
			Scene.Obj (bodyContent + "WatchVideoHolder").transform.localPosition = new Vector3 (100, -150, 0);
			// The coin, score and highscore texts start at "0".
			foreach (string text in new[] { "Coins", "Score", "Highscore" })
				Scene.Add<Text> ("Canvas/UI/TimerLifeBg/InterfaceBg/" + text).text = "0";
			Scene.Obj ("Canvas/Banner");
			Scene.Obj ("Canvas/ZenvirixBanner");
			Scene.Obj ("Canvas/GameLoadingHolderInMiniGames/AnimationHolder", typeof (Animator));
			Scene.Obj ("Canvas/PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose", typeof (Button));
			Scene.Obj ("Canvas/PopUpTutorial/AnimationHolder/Body", typeof (Button));
			foreach (string hidden in new[] { "PopUpTutorial", "PopUpNoInapp", "PopUpNoWatchVideo" })
				Scene.Off ("Canvas/" + hidden, typeof (Animator));
			Scene.Off ("Canvas/TapScreenToStart");
			Scene.Off ("Canvas/NativeAdsHolder", typeof (FacebookNativeAd));

			// menus keep popUps order, so disabledObjects is read as orientation * 3 + menu.
			// Landscape game over gives 1 * 3 + 2 = 5.
			GameObject[] menus = new GameObject[popUps.Length];
			for (int i = 0; i < popUps.Length; i++)
				menus[i] = Scene.Off ("Canvas/PopUps/" + popUps[i]);
			// The managers go on the Canvas only after all pop-ups exist, and the menu list is
			// handed over at once.
			GameObject canvas = Scene.Obj ("Canvas", typeof (MiniGameManager), typeof (CanvasInPenguins), typeof (MenuManager));
			canvas.GetComponent<MenuManager> ().disabledObjects = menus;
			// The Canvas is returned so a scene can add more, as StickHero adds ButtonsScript.
			return canvas;
		}

		/// <summary>The camera tagged MainCamera at (0, 0, -10), with the game's script on it.</summary>
		public static GameObject MainCamera (float orthographicSize, params System.Type[] components)
		{
			// Camera goes on first, so the lookup below finds one whatever components are passed.
			Scene.Obj ("Main Camera", typeof (Camera));
			GameObject camera = Scene.Obj ("Main Camera", components);
			// The tag is what makes Camera.main return this camera, which FruitGameScript reads
			// for the aspect.
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3 (0, 0, -10);
			camera.GetComponent<Camera> ().orthographicSize = orthographicSize;
			return camera;
		}
	}
}
