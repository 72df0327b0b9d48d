// The main scene: the pet in its rooms, the interface with its needs, level and money, the screens and pop-ups.
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
	public static class MainScene
	{
		public static void Build ()
		{
			// Orthographic size 5, with no extra components on the camera.
			GameObject camera = MiniGameCanvas.MainCamera (5);
			// The Dark overlay exists but its renderer starts disabled.
			Scene.Obj ("Main Camera/Dark", typeof (SpriteRenderer)).GetComponent<Renderer> ().enabled = false;
			Scene.Off ("Main Camera/GestureBlocker");

			VariablesManager vm = Scene.Add<VariablesManager> ("Canvas");
			Scene.Obj ("NotifficationsManager", typeof (NotifficationsManager));

			// The pet, its message cloud and its neck
			GameObject pet = Scene.Obj ("Pet", typeof (Animator), typeof (Gestures));
			// RequestFoodOrFitness runs as a state behaviour on the pet's animator.
			pet.GetComponent<Animator> ().AddBehaviour (new RequestFoodOrFitness ());
			Scene.Obj ("Pet/MessageHolder/AnimationHolder", typeof (Animator));
			Scene.Off ("Pet/MessageHolder/AnimationHolder/Hungry");
			Scene.Off ("Pet/MessageHolder/AnimationHolder/Exercise");
			pet.GetComponent<Gestures> ().neck = Scene.Obj ("Pet/Neck");

			// The rooms, side by side
			Scene.Obj ("Rooms/LivingRoom/Console", typeof (Collider));
			Scene.Obj ("Rooms/Fitness/Threadmill", typeof (Animator));
			Scene.Obj ("Rooms/Fitness/Weights", typeof (Animator));
			// The parrot starts hidden and gets its model animator under Holder/Model.
			GameObject parrot = Scene.Off ("Parrot");
			Scene.Obj (parrot, "Holder/Model", typeof (Animator));

			vm.pet = pet.transform;
			vm.transformCamera = camera.transform;
			vm.livingRoom = Scene.Obj ("Rooms/LivingRoom").transform;
			vm.sleepParticle = Scene.Off ("SleepParticle", typeof (ParticleSystem));
			vm.activeParrot = parrot;
			vm.parrotStand = Scene.Obj ("ParrotStand");
			// Where camera, pet, neck and parrot go in each room (the rooms stand 20 apart)
			string[] rooms = { "LivingRoom", "Kitchen", "Fitness", "Bedroom", "RecordingRoom", "Wardrobe" };
			// Field names are kind plus room, such as petPositionKitchen.
			string[] kinds = { "cameraPosition", "petPosition", "neckPosition", "parrotPosition", "parrotStandPosition" };
			Vector3[] offsets = { new Vector3 (0, 0, -10), new Vector3 (0, -2, 0), new Vector3 (0, -1, 0), new Vector3 (3, 1, 0), new Vector3 (3, 0, 0) };
			// Only combinations VariablesManager declares are set. Kitchen's petPosition is (20,
			// -2, 0) and Fitness's cameraPosition is (40, 0, -10).
			for (int i = 0; i < rooms.Length; i++)
				for (int k = 0; k < kinds.Length; k++)
					if (typeof (VariablesManager).GetField (kinds[k] + rooms[i]) != null)
						Scene.Set (vm, kinds[k] + rooms[i], new Vector3 (20 * i, 0, 0) + offsets[k]);
			// This must follow the loop, which is what sets petPositionLivingRoom.
			pet.transform.position = vm.petPositionLivingRoom;
			// All four needs start at 80.
			vm.happiness = vm.hunger = vm.fitness = vm.sleepiness = 80;

			// The interface: needs, level, money, room buttons
			string[] needs = { "Happiness", "Hunger", "Fitness", "Sleepiness" };
			// Buttons are numbered from 1 in needs order, Button1_Happiness to Button4_Sleepiness.
			// Fields are named fill and percent plus the need.
			for (int i = 0; i < needs.Length; i++) {
				string button = "Canvas/Interface/Button" + (i + 1) + "_" + needs[i];
				Scene.Set (vm, "fill" + needs[i], Scene.Add<Image> (button + "/Fill"));
				Scene.Set (vm, "percent" + needs[i], Scene.Add<Text> (button + "/Percent"));
				Scene.Obj (button + "/RedOverlay", typeof (Image), typeof (Animator));
			}
			vm.expFill = Scene.Add<Image> ("Canvas/Interface/Level/Fill");
			vm.expText = Scene.Add<Text> ("Canvas/Interface/Level/Text");
			Scene.Obj ("Canvas/Interface/Money/Text", typeof (Text));
			vm.selector = (RectTransform)Scene.Obj ("Canvas/Interface/Selector").transform;
			Scene.Obj ("Canvas/Interface/SpecificBtnsBg");
			Scene.Off ("Canvas/Interface/Button4-1_LightOnOff");
			Scene.Obj ("Canvas/Interface/Button4-1_LightOnOff/ButtonLightOn", typeof (Image));
			// The light-off image starts disabled, so the light-on image shows.
			Scene.Obj ("Canvas/Interface/Button4-1_LightOnOff/ButtonLightOff", typeof (Image)).GetComponent<Image> ().enabled = false;
			Scene.Off ("Canvas/Interface/Button4-2_DrinkPotion");
			vm.btn_RecRoom = Scene.Add<Image> ("Canvas/Interface/ButtonRecordingRoom");

			// The shop button, swapping its images
			ShopButtonChangeImage shopButton = Scene.Add<ShopButtonChangeImage> ("Canvas/ButtonShop");
			// Three sprites, named for the shop each image shows: food, wardrobe, parrot.
			shopButton.images = new[] { new Sprite { name = "ShopFood" }, new Sprite { name = "ShopWardrobe" }, new Sprite { name = "ShopParrot" } };
			Scene.Obj ("Canvas/ButtonShop/ShopImage", typeof (Image), typeof (Animator));

			// Screens, all hidden
			foreach (string screen in new[] { "ShopCategories", "LivingRoomShop", "KitchenShop", "FitnessShop", "BedroomShop", "WardrobeShop", "ParrotShop", "FoodShop", "GameRoom", "SpecialAnimationsBlocker" })
				Scene.Off ("Canvas/" + screen);
			// InsufficientEnergy sits inside GameRoom, which is already hidden.
			Scene.Off ("Canvas/GameRoom/InsufficientEnergy", typeof (Animator));
			Scene.Off ("Canvas/GetCoins", typeof (GetCoins));
			Scene.Off ("Canvas/RecordingRoom");
			// The open and close sprites carry names so the two can be told apart.
			Scene.Obj ("Canvas/RecordingRoom/ButtonReferences/OpenRecRoom", typeof (Image)).GetComponent<Image> ().sprite = new Sprite { name = "OpenRecRoom" };
			Scene.Obj ("Canvas/RecordingRoom/ButtonReferences/CloseRecRoom", typeof (Image)).GetComponent<Image> ().sprite = new Sprite { name = "CloseRecRoom" };
			Scene.Obj ("Canvas/ZenvirixBanner");
			Scene.Off ("Canvas/Banner", typeof (DefaultBanner));
			Scene.Off ("Canvas/SleepingPetNativeAds");
			Scene.Obj ("Canvas/SleepingPetNativeAds/NativeAdsHolder", typeof (FacebookNativeAd));

			// Pop-ups, all hidden
			foreach (string popup in new[] { "PopUpCustomMessage", "PopUpCrossPromotionOfferWall", "PopUpInterstitial", "PopUpRate", "PopUpTutorialLivingRoom", "PopUpTutorialKitchen", "PopUpTutorialFitness" })
				Scene.Off ("Canvas/PopUps/" + popup, typeof (Animator));
			// The custom message has two TextHeader texts, one in the header and one in the
			// content.
			Scene.Obj ("Canvas/PopUps/PopUpCustomMessage/AnimationHolder/Body/HeaderHolder1/TextHeader", typeof (Text));
			Scene.Obj ("Canvas/PopUps/PopUpCustomMessage/AnimationHolder/Body/ContentHolder/TextBG/TextHeader", typeof (Text));

			// The level-up pop-up
			Scene.Off ("Canvas/NewLevelHolder", typeof (Animator));
			Scene.Obj ("Canvas/NewLevelHolder/AnimationHolder/LevelNumber/LevelText", typeof (Text));
			Scene.Obj ("Canvas/NewLevelHolder/AnimationHolder/CoinsHolder/CoinsText", typeof (Text));
			Scene.Obj ("Canvas/NewLevelHolder/AnimationHolder/NoItems");
			foreach (string item in new[] { "Item1", "Item2", "Item3" })
				Scene.Obj ("Canvas/NewLevelHolder/AnimationHolder/Items/" + item);
			Scene.Obj ("Canvas/NewLevelHolder/AnimationHolder/NativeAdsHolder", typeof (FacebookNativeAd));

			// Settings and the gestures tutorial
			Scene.Off ("Canvas/Settings", typeof (Animator));
			Scene.Obj ("Canvas/Settings/AnimationHolder/ButtonExitSettings");
			Scene.Obj ("Canvas/Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check", typeof (Image));
			Scene.Obj ("Canvas/Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check", typeof (Image));
			Scene.Obj ("Canvas/Settings/AnimationHolder/PopupBg/FieldPetName/Text", typeof (Text));
			Scene.Off ("Canvas/PopUpTutorialGestures", typeof (Animator));
			string petHolder = "Canvas/PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder";
			Scene.Obj (petHolder + "/CuddleHolder/AnimationHolder", typeof (Animator));
			Scene.Obj (petHolder + "/CuddleHolder", typeof (Animator));
			// gestureScreen is the tickle holder, which starts hidden.
			vm.gestureScreen = Scene.Off (petHolder + "/TickleHolder").transform;

			Sounds.Add (false);
			// Shops come last. They add children under screens and level-up items created above.
			MainSceneShops.Build ();
		}
	}
}
