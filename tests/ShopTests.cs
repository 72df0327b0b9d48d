// Tests of the shops: unlocked items, new-item badges and seen flags, the shop screens and the food shop.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Start builds a Host over the given file, or none, and writes the prefs before loading
	/// MainScene, so the scene reads them as it loads. The extra prefs are key/value pairs, so
	/// their count must be even: one extra string would index past the array's end.
	/// </summary>
	static Host Start (string level, string file = null, params string[] prefs)
	{
		Host host = new Host (file);
		PlayerPrefs.SetString ("AllForLevel", level);
		PlayerPrefs.SetInt ("TutorialFinished", 1);
		for (int i = 0; i < prefs.Length; i += 2)
			PlayerPrefs.SetString (prefs[i], prefs[i + 1]);
		// These are statics, which outlive a single test in the same process, so without the reset
		// an earlier test's unlocked-item count and banner index would carry into this one.
		VariablesManager.unlockedItemsSoFar = 0;
		DefaultBanner.previousIndex = -1;
		host.Load ("MainScene");
		return host;
	}

	/// <summary>
	/// Every helper call goes to the object at "Canvas" and names the component and method as
	/// strings. The argument travels as a string, or null when left out.
	/// </summary>
	static void Call (Host host, string component, string method, string arg = null) { host.Call ("Canvas", component, method, arg); }
	static string Text (string path) { return Host.Get<Text> (path).text; }
	static bool On (string path) { return Host.Find (path).activeSelf; }
	/// <summary>
	/// Reads the name labels of the three level-up slots, Item1 to Item3, in that order.
	/// </summary>
	static string[] Names () { return new[] { 1, 2, 3 }.Select (i => Text ("NewLevelHolder/AnimationHolder/Items/Item" + i + "/Name")).ToArray (); }

	[Fact]
	public void ShopOpenUnlockedItem_OpensItsShopAtTheItem ()
	{
		Host host = Start ("1_90_100");
		Call (host, "VariablesManager", "UpdateExp", "20");
		host.Wait (2);
		Assert.Equal (new[] { "Armchair", "Retro Fridge", "Pizza" }, Names ());

		// Slots are numbered from 1. Opening slot 2 clears the kitchen badge, but the living-room
		// badge still counts 1 for the armchair that has not been viewed.
		Call (host, "VariablesManager", "OpenUnlockedItem", "2");
		host.Wait (0.5f);
		Assert.True (On ("Canvas/KitchenShop"));
		Assert.Equal ("Retro Fridge", Text ("KitchenShop/Items/ItemName"));
		Assert.False (On ("ButtonKitchen/RedCircle"));
		Assert.Equal ("1", Text ("ButtonLivingRoom/RedCircle/NewItemsText"));
		Assert.False (On ("Canvas/NewLevelHolder"));

		// Pizza, in slot 3, is a food, so it opens the food shop at its category and closes the
		// kitchen shop.
		Call (host, "VariablesManager", "OpenUnlockedItem", "3");
		host.Wait (0.5f);
		Assert.False (On ("Canvas/KitchenShop"));
		Assert.True (On ("FoodShop/BuyFood"));
		Assert.Equal ("Fast Food", Text ("BuyFood/CategoryName"));
	}

	[Fact]
	public void ShopBadges_CountNewItemsAndViewingMarksThemSeenForGood ()
	{
		// The same temp file is passed to the second Start, so the seen flags must survive a
		// reload. It is deleted only after that Start has loaded it.
		string file = Path.GetTempFileName ();
		Host host = Start ("1_0_100", file);
		Call (host, "VariablesManager", "UpdateExp", "300");
		host.Wait (4);
		Call (host, "VariablesManager", "CloseNewLevelPopup");
		// After 300 exp the living room counts 3 new items: one carpet and none among the TVs.
		Assert.Equal ("3", Text ("ButtonLivingRoom/RedCircle/NewItemsText"));
		Assert.Equal ("1", Text ("LivingRoomShop/NewItemsCarpet/NewItemsText"));
		Assert.False (On ("LivingRoomShop/NewItemsTV"));

		Call (host, "VariablesManager", "OpenLivingRoomShop");
		Call (host, "RoomsAndWardrobe", "OpenItemCategory", "1");
		// Stepping onto Striped Carpet marks it seen: the living-room count drops from 3 to 2 and
		// the carpet badge hides.
		Call (host, "RoomsAndWardrobe", "NextInCategory", "1");
		Assert.Equal ("Striped Carpet", Text ("LivingRoomShop/Items/ItemName"));
		Assert.Equal ("2", Text ("ButtonLivingRoom/RedCircle/NewItemsText"));
		Assert.False (On ("LivingRoomShop/NewItemsCarpet"));

		Start ("3_0_250", file);
		File.Delete (file);
		Assert.Equal ("2", Text ("ButtonLivingRoom/RedCircle/NewItemsText"));
		Assert.False (On ("LivingRoomShop/NewItemsCarpet"));
	}

	[Fact]
	public void ShopScreens_CategoriesParrotsFoodShopAndPlates ()
	{
		Host host = Start ("3_0_250");
		Call (host, "VariablesManager", "OpenShopCategories");
		Assert.True (On ("Canvas/ShopCategories"));
		Assert.Equal ("1", Text ("ButtonParrot/RedCircle/NewItemsText"));

		Call (host, "VariablesManager", "OpenParrotShop");
		Call (host, "RoomsAndWardrobe", "OpenParrotsShop");
		Assert.Equal ("Polly", Text ("ParrotShop/ParrotName"));
		// A step of +1 moves from Polly to Kiwi and swaps the shown model from Parrot1 to Parrot2.
		// Viewing Kiwi also clears the parrot badge.
		Call (host, "RoomsAndWardrobe", "NextInCategory_Parrots", "1");
		Assert.Equal ("Kiwi", Text ("ParrotShop/ParrotName"));
		Assert.False (On ("Parrots/Parrot1"));
		Assert.True (On ("Parrots/Parrot2"));
		Assert.False (On ("ButtonParrot/RedCircle"));
		// A step of -2 from Kiwi goes back past the first parrot and lands on Mango, so the index
		// wraps around.
		Call (host, "RoomsAndWardrobe", "NextInCategory_Parrots", "-2");
		Assert.Equal ("Mango", Text ("ParrotShop/ParrotName"));
		Assert.False (On ("Parrots/Parrot2"));

		Call (host, "VariablesManager", "OpenFoodShop");
		Assert.True (On ("FoodShop/Categories"));
		Call (host, "FoodManager", "OpenFruits");
		Assert.False (On ("FoodShop/Categories"));
		Assert.Equal ("Fruits", Text ("BuyFood/CategoryName"));
		Assert.Equal ("Apple", Text ("BuyFood/Items/Item1"));
		Assert.Equal ("Banana", Text ("BuyFood/Items/Item2"));
		// Fruits holds two items, so the third slot is hidden.
		Assert.False (On ("BuyFood/Items/Item3"));
		// With the location at BuyFood, Escape steps back to the categories, as the last test
		// checks.
		Assert.Equal (VariablesManager.location.BuyFood, VariablesManager.Instance.currentLocationForEscapeButton);

		Call (host, "VariablesManager", "EnterKitchen");
		Assert.Equal ("Burger x2", Text ("Plate1/Food"));
		Assert.Equal ("Apple x3", Text ("Plate3/Food"));
		Assert.True (On ("Interface/FoodArrowRight"));
	}

	[Fact]
	public void ShopUnseenItems_CountOnlyOnceReachable ()
	{
		Host host = Start ("2_0_200");
		Assert.False (On ("ButtonParrot/RedCircle"));
		Call (host, "RoomsAndWardrobe", "OpenParrotsShop");
		Call (host, "RoomsAndWardrobe", "NextInCategory_Parrots", "1");
		Assert.Equal ("Kiwi", Text ("ParrotShop/ParrotName"));
		// Viewing Kiwi at level 2 stores this flag string, yet the badge stayed off.
		Assert.Equal ("1#0#0", PlayerPrefs.GetString ("PARR_Seen"));

		// The level changes without Start, so PARR_Seen is kept; at 3_0_250 one parrot counts as
		// new.
		PlayerPrefs.SetString ("AllForLevel", "3_0_250");
		host.Load ("MainScene");
		Assert.Equal ("1", Text ("ButtonParrot/RedCircle/NewItemsText"));
	}

	[Fact]
	public void ShopSeenStrings_ReadBackInBothFormats ()
	{
		// The clothes' string carries the first item's own flag.
		Start ("13_0_5000", null, "WACL_Seen", "0#0#1");
		// Seeded with "0#0#1", the clothes badge counts 1 and the string is written back as
		// "1#0#1".
		Assert.Equal ("1", Text ("WardrobeShop/NewItemsClothes/NewItemsText"));
		Assert.Equal ("1#0#1", PlayerPrefs.GetString ("WACL_Seen"));
	}

	[Fact]
	public void ShopLevelUp_MoreThanThreeItemsAndDuplicateNames ()
	{
		// Level 3 unlocks a carpet, a painting in the living room and again among the bedroom shelves,
		// a hoodie, a parrot and a cupcake: the second painting takes no slot, the last two find none left.
		Host host = Start ("2_190_200");
		Call (host, "VariablesManager", "UpdateExp", "20");
		host.Wait (2);
		Assert.Equal (new[] { "Striped Carpet", "Painting", "Hoodie" }, Names ());
		// The third slot holds the hoodie and shows the clothes icon.
		Assert.True (On ("AnimationHolder/Items/Item3"));
		Assert.Equal ("IconClothes", Host.Get<Image> ("Item3/Icon").sprite.name);
	}

	[Fact]
	public void ShopFoodShop_StepsBackToDefault ()
	{
		Host host = Start ("1_0_100");
		VariablesManager vm = VariablesManager.Instance;
		Call (host, "VariablesManager", "OpenFoodShop");
		Call (host, "FoodManager", "OpenDrinks");
		// Each Escape goes back one level: from the food items to the categories, then out of the
		// food shop. Only at Default does it quit.
		host.Key (KeyCode.Escape);
		Assert.True (On ("FoodShop/Categories"));
		Assert.False (On ("FoodShop/BuyFood"));
		Assert.Equal (VariablesManager.location.FoodCategories, vm.currentLocationForEscapeButton);
		host.Key (KeyCode.Escape);
		Assert.False (On ("Canvas/FoodShop"));
		Assert.False (Application.quitCalled);
		host.Key (KeyCode.Escape);
		Assert.True (Application.quitCalled);

		// The banner walks out of make-your-own-food all the way.
		Call (host, "VariablesManager", "OpenFoodShop");
		// The make-your-own-food screen and its location are set by hand so the banner has that
		// state to close.
		Host.Find ("FoodShop/Categories").SetActive (false);
		Host.Find ("FoodShop/MakeYourOwnFood").SetActive (true);
		vm.currentLocationForEscapeButton = VariablesManager.location.MakeYourOwnFood;
		Call (host, "VariablesManager", "CloseLocationFromBanner");
		Assert.False (On ("Canvas/FoodShop"));
		Assert.False (On ("FoodShop/MakeYourOwnFood"));
		Assert.Equal (VariablesManager.location.Default, vm.currentLocationForEscapeButton);

		// A special unlocked at a level-up opens the specials.
		VariablesManager.categoryID1 = "Specials";
		Call (host, "VariablesManager", "OpenUnlockedItem", "1");
		host.Wait (0.5f);
		Assert.Equal ("Specials", Text ("BuyFood/CategoryName"));
	}
}
