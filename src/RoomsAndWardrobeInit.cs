/*
 * Builds the catalogue of room furniture, wardrobe items and parrots during Awake, and stores each
 * list on the RoomsAndWardrobe component of the same object. Room tags every item in a list with
 * its category. Load then marks the first item as owned and seen and reads the other items' seen
 * flags from the list's PlayerPrefs key. The saved flags follow list order, so inserting an item
 * shifts every later flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop items of the rooms, the wardrobe and the parrots: fills RoomsAndWardrobe's lists in
/// Awake, with the seen flags saved by its counters.
/// </summary>
public class RoomsAndWardrobeInit : MonoBehaviour {

	[System.Serializable]
	public class WardrobeItem {
		public string name;
		public int requiredLevel;
		public bool purchased;
		public int seen;

		public WardrobeItem (string name, int requiredLevel) {
			this.name = name;
			this.requiredLevel = requiredLevel;
		}
	}

	[System.Serializable]
	public class RoomItem : WardrobeItem {
		public string category;

		public RoomItem (string name, int requiredLevel) : base (name, requiredLevel) {
		}
	}

	void Awake () {
		// This needs a RoomsAndWardrobe on the same object; without one, the first assignment
		// throws and no list is set.
		RoomsAndWardrobe rooms = GetComponent<RoomsAndWardrobe> ();

		rooms.livingRoomChairs = Room ("LRCH_Seen", "Chairs", new RoomItem ("Wooden Chair", 1), new RoomItem ("Armchair", 2), new RoomItem ("Rocking Chair", 6));
		rooms.livingRoomCarpets = Room ("LRCA_Seen", "Carpets", new RoomItem ("Round Rug", 1), new RoomItem ("Striped Carpet", 3), new RoomItem ("Persian Carpet", 8));
		rooms.livingRoomWallAccessories = Room ("LRWA_Seen", "WallAccessories", new RoomItem ("Clock", 1), new RoomItem ("Painting", 3), new RoomItem ("Mirror", 9));
		rooms.livingRoomTV = Room ("LRTV_Seen", "TV", new RoomItem ("Old TV", 1), new RoomItem ("Flat TV", 4));
		rooms.livingRoomWallPatterns = Room ("LRWP_Seen", "LivingRoomWallPatterns", new RoomItem ("Plain Wall", 1), new RoomItem ("Stripes", 4), new RoomItem ("Flowers", 10));

		rooms.kitchenFoodTrays = Room ("KIFT_Seen", "FoodTray", new RoomItem ("White Tray", 1), new RoomItem ("Wooden Tray", 9));
		rooms.kitchenFridges = Room ("KIFR_Seen", "Fridge", new RoomItem ("Small Fridge", 1), new RoomItem ("Retro Fridge", 2), new RoomItem ("Double Fridge", 8));
		rooms.kitchenTableCloth = Room ("KITC_Seen", "TableCloth", new RoomItem ("Plain Cloth", 1), new RoomItem ("Checked Cloth", 10));
		rooms.kitchenWallPatterns = Room ("KIWP_Seen", "KitchenWallPatterns", new RoomItem ("Tiles", 1), new RoomItem ("Bricks", 6));

		rooms.fitnessEquipment = Room ("FIEQ_Seen", "Equipment", new RoomItem ("Treadmill", 1), new RoomItem ("Bike", 7));
		rooms.fitnessWeights = Room ("FIWE_Seen", "Weights", new RoomItem ("Light Weights", 1), new RoomItem ("Kettlebell", 4), new RoomItem ("Barbell", 11));
		rooms.fitnessWallPatterns = Room ("FIWP_Seen", "FitnessWallPatterns", new RoomItem ("Gym Wall", 1), new RoomItem ("Neon Wall", 12));

		rooms.bedroomLamps = Room ("BELA_Seen", "Lamps", new RoomItem ("Desk Lamp", 1), new RoomItem ("Lava Lamp", 5), new RoomItem ("Star Lamp", 11));
		rooms.bedroomShelves = Room ("BESH_Seen", "Shelves", new RoomItem ("Book Shelf", 1), new RoomItem ("Painting", 3), new RoomItem ("Toy Shelf", 12));
		rooms.bedroomBedSheets = Room ("BEBS_Seen", "BedSheets", new RoomItem ("White Sheets", 1), new RoomItem ("Dotted Sheets", 7));
		rooms.bedroomWallPatterns = Room ("BEWP_Seen", "BedroomWallPatterns", new RoomItem ("Night Sky", 1), new RoomItem ("Clouds", 13));

		rooms.skinItems = Load ("WASK_Seen", new List<WardrobeItem> { new WardrobeItem ("Classic", 1), new WardrobeItem ("Tiger", 9) });
		rooms.eyesItems = Load ("WAEY_Seen", new List<WardrobeItem> { new WardrobeItem ("Round Eyes", 1), new WardrobeItem ("Sleepy Eyes", 5) });
		rooms.clothesItems = Load ("WACL_Seen", new List<WardrobeItem> { new WardrobeItem ("T-Shirt", 1), new WardrobeItem ("Hoodie", 3), new WardrobeItem ("Tuxedo", 13) });
		rooms.headItems = Load ("WAHE_Seen", new List<WardrobeItem> { new WardrobeItem ("Cap", 1), new WardrobeItem ("Crown", 7) });
		rooms.parrots = Load ("PARR_Seen", new List<WardrobeItem> { new WardrobeItem ("Polly", 1), new WardrobeItem ("Kiwi", 3), new WardrobeItem ("Mango", 10) });
	}

	static List<RoomItem> Room (string key, string category, params RoomItem[] items) {
		foreach (RoomItem item in items)
			item.category = category;
		return Load (key, new List<RoomItem> (items));
	}

	/// <summary>
	/// The first item is owned and seen. The saved string holds one '#'-separated seen flag per item in
	/// list order (the counters write "1" for the first where it is always seen).
	/// </summary>
	static List<T> Load<T> (string key, List<T> items) where T : WardrobeItem {
		items[0].purchased = true;
		items[0].seen = 1;
		// A missing key gives "1", which splits into one field, so only the first item is seen. A
		// saved "1#0#1" for three items gives seen 1, 0, 1; field 0 is never read because the
		// first item is set above. Every later field must be an integer, and there can be no more
		// fields than items.
		string[] seen = PlayerPrefs.GetString (key, "1").Split ('#');
		for (int i = 1; i < seen.Length; i++)
			items[i].seen = int.Parse (seen[i]);
		return items;
	}
}
