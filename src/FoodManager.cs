/*
 * Runs the food shop screens and the kitchen stock. foods is the single catalogue, and its order
 * decides which plate, buy-screen slot and unlock index each food gets. The category buttons call
 * OpenBuyFood, which fills the buy screen and sets ShopLocation to 2. CloseFoodShop reads
 * ShopLocation to step back one screen and keeps VariablesManager's escape location in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The food shop (categories, buy food, make your own food, grow food), the foods in stock on the
/// kitchen plates, and the foods a level unlocks.
/// </summary>
public class FoodManager : MonoBehaviour {

	public static FoodManager Instance;

	[System.Serializable]
	public class FoodItem {
		public string name, category;
		public int requiredLevel, amount;

		public FoodItem (string name, string category, int requiredLevel, int amount = 0) {
			this.name = name;
			this.category = category;
			this.requiredLevel = requiredLevel;
			this.amount = amount;
		}
	}

	public GameObject arrowLeft, arrowRight;
	public Transform[] plates;
	// 1 categories, 2 buy food, 5 make your own food, 6 grow food
	public int ShopLocation;
	public float cooldownForGrowFoodInstant;

	/// <summary>
	/// The starting stock is Burger 2, Plain Bagel 1, Apple 3 and Milk 2. Reordering this list
	/// moves foods between plates and buy slots and changes the indexes saved as unlockedItemID.
	/// </summary>
	public List<FoodItem> foods = new List<FoodItem> {
		new FoodItem ("Burger", "Fast Food", 1, 2), new FoodItem ("Pizza", "Fast Food", 2), new FoodItem ("Hot Dog", "Fast Food", 6),
		new FoodItem ("Plain Bagel", "Bagels", 1, 1), new FoodItem ("Sesame Bagel", "Bagels", 4),
		new FoodItem ("Apple", "Fruits", 1, 3), new FoodItem ("Banana", "Fruits", 5),
		new FoodItem ("Carrot", "Vegetables", 1), new FoodItem ("Broccoli", "Vegetables", 7),
		new FoodItem ("Cupcake", "Desserts", 3), new FoodItem ("Ice Cream", "Desserts", 8),
		new FoodItem ("Milk", "Drinks", 1, 2), new FoodItem ("Juice", "Drinks", 5),
		new FoodItem ("Birthday Cake", "Specials", 6), new FoodItem ("Sushi", "Specials", 9)
	};

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// One screen back: from a food screen to the categories, from the categories out of the shop.
	/// </summary>
	public void CloseFoodShop () {
		// Screens 2, 5 and 6 all return to the categories. Any other value, 1 included, closes the
		// whole shop and sets ShopLocation to 0.
		if (ShopLocation == 2 || ShopLocation == 5 || ShopLocation == 6) {
			transform.Find ("FoodShop/BuyFood").gameObject.SetActive (false);
			transform.Find ("FoodShop/MakeYourOwnFood").gameObject.SetActive (false);
			transform.Find ("FoodShop/GrowFood").gameObject.SetActive (false);
			transform.Find ("FoodShop/Categories").gameObject.SetActive (true);
			ShopLocation = 1;
			VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.FoodCategories;
		} else {
			transform.Find ("FoodShop").gameObject.SetActive (false);
			ShopLocation = 0;
			VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Default;
		}
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	public void CloseTutorialMakeYourOwnFood () {
		transform.Find ("FoodShop/MakeYourOwnFood/PopUpTutorial").gameObject.SetActive (false);
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.MakeYourOwnFood;
		SoundManager.Instance.Play_ButtonClick4 ();
	}

	/// <summary>
	/// The foods in stock go on the plates in list order; the arrows show when there are more than plates.
	/// </summary>
	public void SetFoodOnPlates () {
		// Take the starting list and three plates as an example. inStock is Burger, Plain Bagel,
		// Apple, Milk, so the plates read "Burger x2", "Plain Bagel x1" and "Apple x3". Milk is
		// left off, and both arrows show because 4 > 3.
		List<FoodItem> inStock = foods.FindAll (food => food.amount > 0);
		for (int i = 0; i < plates.Length; i++) {
			Transform food = plates[i].Find ("Food");
			food.gameObject.SetActive (i < inStock.Count);
			if (i < inStock.Count)
				food.GetComponent<Text> ().text = inStock[i].name + " x" + inStock[i].amount;
		}
		arrowLeft.SetActive (inStock.Count > plates.Length);
		arrowRight.SetActive (inStock.Count > plates.Length);
	}

	/// <summary>
	/// Foods unlocked at this level take the level-up slots left after RoomsAndWardrobe's items.
	/// </summary>
	public void CheckAndUnlockItems () {
		RoomsAndWardrobe rooms = RoomsAndWardrobe.Instance;
		Transform[] icons = { rooms.icon1, rooms.icon2, rooms.icon3 };
		Text[] names = { rooms.name1, rooms.name2, rooms.name3 };

		for (int i = 0; i < foods.Count; i++) {
			// Only an exact level match unlocks a food, so each food is announced at one level.
			// The counter rises before the slot check: at level 6 with two items already counted,
			// Hot Dog takes slot 2 and Birthday Cake reaches slot 3, so it is counted but not
			// shown.
			if (foods[i].requiredLevel == VariablesManager.level) {
				VariablesManager.unlockedItemsSoFar++;
				int slot = VariablesManager.unlockedItemsSoFar - 1;
				if (slot > 2)
					continue;
				icons[slot].GetComponent<Image> ().sprite = rooms.references.Find ("IconFood").GetComponent<Image> ().sprite;
				icons[slot].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-139.2f, 3f);
				icons[slot].GetComponent<RectTransform> ().sizeDelta = new Vector2 (50, 50);
				names[slot].text = foods[i].name;
				if (slot == 0) {
					// The saved ID is the food's index in foods, stored with its category.
					VariablesManager.unlockedItemID1 = i;
					VariablesManager.categoryID1 = foods[i].category;
				} else if (slot == 1) {
					VariablesManager.unlockedItemID2 = i;
					VariablesManager.categoryID2 = foods[i].category;
				} else {
					VariablesManager.unlockedItemID3 = i;
					VariablesManager.categoryID3 = foods[i].category;
				}
			}
		}
	}

	public void OpenFastFood () {
		OpenBuyFood ("Fast Food");
	}

	public void OpenBagels () {
		OpenBuyFood ("Bagels");
	}

	public void OpenFruits () {
		OpenBuyFood ("Fruits");
	}

	public void OpenVegetables () {
		OpenBuyFood ("Vegetables");
	}

	public void OpenDesserts () {
		OpenBuyFood ("Desserts");
	}

	public void OpenDrinks () {
		OpenBuyFood ("Drinks");
	}

	public void OpenSpecials () {
		OpenBuyFood ("Specials");
	}

	/// <summary>
	/// The buy-food screen with the category's foods in its slots.
	/// </summary>
	void OpenBuyFood (string category) {
		// FindAll keeps catalogue order. For "Fast Food" the first three slots read Burger, Pizza
		// and Hot Dog, and the rest are hidden. Foods beyond the number of slots are not shown.
		List<FoodItem> inCategory = foods.FindAll (food => food.category == category);
		Transform buyFood = transform.Find ("FoodShop/BuyFood");
		transform.Find ("FoodShop/Categories").gameObject.SetActive (false);
		buyFood.gameObject.SetActive (true);
		buyFood.Find ("CategoryName").GetComponent<Text> ().text = category;
		Transform items = buyFood.Find ("Items");
		for (int i = 0; i < items.childCount; i++) {
			items.GetChild (i).gameObject.SetActive (i < inCategory.Count);
			if (i < inCategory.Count)
				items.GetChild (i).GetComponent<Text> ().text = inCategory[i].name;
		}
		ShopLocation = 2;
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.BuyFood;
		SoundManager.Instance.Play_ButtonClick4 ();
	}
}
