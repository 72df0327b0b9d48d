// The main scene's shops: RoomsAndWardrobe, RoomsAndWardrobeInit and FoodManager on the Canvas, and the objects the shop code finds.
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
	public static class MainSceneShops
	{
		/// <summary>
		/// Each row holds the shop screen first, then that screen's new-item badges. Loops over a
		/// row's badges start at 1.
		/// </summary>
		static readonly string[][] badges = {
			new[] { "LivingRoomShop", "NewItemsChair", "NewItemsCarpet", "NewItemsWallAccessory", "NewItemsTV", "NewItemsWall" },
			new[] { "KitchenShop", "NewItemsFoodTray", "NewItemsFridge", "NewItemsTableCloth", "NewItemsWall" },
			new[] { "FitnessShop", "NewItemsEquipment", "NewItemsWeights", "NewItemsWall" },
			new[] { "BedroomShop", "NewItemsLamp", "NewItemsShelf", "NewItemsBedSheets", "NewItemsWall" },
			new[] { "WardrobeShop", "NewItemsSkin", "NewItemsEyes", "NewItemsClothes", "NewItemsHead" },
		};
		/// <summary>
		/// One sprite per item category, each named after its icon and kept under the hidden
		/// ItemReferences.
		/// </summary>
		static readonly string[] icons = { "IconChair", "IconCarpet", "IconPicture", "IconTV", "IconWall", "IconFoodTray", "IconFridge", "IconTableCloth",
			"IconEquipment", "IconWeights", "IconLamp", "IconBedSheets", "IconSkin", "IconEyes", "IconClothes", "IconHead", "IconParrot", "IconFood" };

		public static void Build ()
		{
			// RoomsAndWardrobeInit reads RoomsAndWardrobe with GetComponent in Awake, so both must
			// sit on the same object.
			GameObject canvas = Scene.Obj ("Canvas", typeof (RoomsAndWardrobeInit), typeof (RoomsAndWardrobe), typeof (FoodManager));
			RoomsAndWardrobe rooms = canvas.GetComponent<RoomsAndWardrobe> ();

			foreach (string[] shop in badges)
				for (int i = 1; i < shop.Length; i++)
					Scene.Obj ("Canvas/" + shop[0] + "/" + shop[i] + "/NewItemsText", typeof (Text));
			// Each category button shows its own new-item count in a red circle.
			foreach (string button in new[] { "LivingRoom", "Kitchen", "Fitness", "Bedroom", "Wardrobe", "Parrot" })
				Scene.Obj ("Canvas/ShopCategories/AnimationHolder/Button" + button + "/RedCircle/NewItemsText", typeof (Text));
			// The five badge shops each get a hidden Items holder. The parrot shop is not in
			// badges and is built below.
			foreach (string[] shop in badges) {
				Scene.Off ("Canvas/" + shop[0] + "/Items");
				Scene.Obj ("Canvas/" + shop[0] + "/Items/ItemName", typeof (Text));
			}
			for (int i = 1; i <= 3; i++)
				Scene.Off ("Canvas/ParrotShop/Parrots/Parrot" + i);
			Scene.Obj ("Canvas/ParrotShop/ParrotName", typeof (Text));
			Scene.Off ("Canvas/PopUps/PopUpLockedItem", typeof (Animator));

			Transform[] slots = new Transform[3];
			Text[] names = new Text[3];
			// These are three level-up slots, Item1 to Item3, under the holder MainScene created.
			for (int i = 0; i < 3; i++) {
				string item = "Canvas/NewLevelHolder/AnimationHolder/Items/Item" + (i + 1);
				slots[i] = Scene.Obj (item + "/Icon", typeof (Image)).transform;
				Scene.Obj (item + "/Icon/Purchased", typeof (Image));
				names[i] = Scene.Add<Text> (item + "/Name");
			}
			rooms.icon1 = slots[0]; rooms.icon2 = slots[1]; rooms.icon3 = slots[2];
			rooms.name1 = names[0]; rooms.name2 = names[1]; rooms.name3 = names[2];
			// The reference icons live under a hidden holder.
			rooms.references = Scene.Off ("Canvas/ItemReferences").transform;
			foreach (string icon in icons)
				Scene.Add<Image> ("Canvas/ItemReferences/" + icon).sprite = new Sprite { name = icon };

			Scene.Obj ("Canvas/FoodShop/Categories");
			Scene.Off ("Canvas/FoodShop/BuyFood");
			Scene.Obj ("Canvas/FoodShop/BuyFood/CategoryName", typeof (Text));
			for (int i = 1; i <= 3; i++)
				Scene.Obj ("Canvas/FoodShop/BuyFood/Items/Item" + i, typeof (Text));
			Scene.Off ("Canvas/FoodShop/MakeYourOwnFood");
			Scene.Off ("Canvas/FoodShop/MakeYourOwnFood/PopUpTutorial");
			Scene.Off ("Canvas/FoodShop/GrowFood");

			FoodManager food = canvas.GetComponent<FoodManager> ();
			// Both food arrows start hidden.
			food.arrowLeft = Scene.Off ("Canvas/Interface/FoodArrowLeft", typeof (Image));
			food.arrowRight = Scene.Off ("Canvas/Interface/FoodArrowRight", typeof (Image));
			food.plates = new Transform[3];
			for (int i = 0; i < 3; i++) {
				// Each of the three kitchen plates has a Food child holding both a sprite and a
				// text.
				food.plates[i] = Scene.Obj ("Rooms/Kitchen/Plates/Plate" + (i + 1), typeof (SpriteRenderer)).transform;
				Scene.Obj ("Rooms/Kitchen/Plates/Plate" + (i + 1) + "/Food", typeof (SpriteRenderer), typeof (Text));
			}
		}
	}
}
