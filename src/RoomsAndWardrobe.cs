/*
 * Runs the room and wardrobe shops: browsing items one at a time per category, the red badges that
 * count reachable items not yet seen, and the level-up popup that lists items whose required level
 * was just reached. Browsing marks the shown item seen when it is reachable, then that shop's
 * counter method recounts, redraws its badges and stages each list's seen flags in PlayerPrefs as
 * a "#"-joined string before the browsing method saves them. Parrots take their own path, with
 * their own index walk, a shown child object and a single category badge. The level-up filling
 * keeps its slot counter and slot IDs in VariablesManager, so each call adds to what earlier calls
 * in the same level-up wrote.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {

	/// <summary>
	/// Set in Awake with no check for an earlier instance, so the last one awakened is kept.
	/// </summary>
	public static RoomsAndWardrobe Instance;

	// Level-up popup slots, and the icons they copy their sprites from
	public Transform icon1, icon2, icon3;
	public Text name1, name2, name3;
	/// <summary>
	/// Searched by child name, such as "IconChair" or "IconParrot", for the Image whose sprite a
	/// popup slot copies.
	/// </summary>
	public Transform references;

	// Filled by RoomsAndWardrobeInit
	[HideInInspector]
	public List<RoomsAndWardrobeInit.RoomItem> livingRoomChairs, livingRoomCarpets, livingRoomWallAccessories, livingRoomTV, livingRoomWallPatterns,
		kitchenFoodTrays, kitchenFridges, kitchenTableCloth, kitchenWallPatterns, fitnessEquipment, fitnessWeights, fitnessWallPatterns,
		bedroomLamps, bedroomShelves, bedroomBedSheets, bedroomWallPatterns;
	/// <summary>
	/// Parrots must be in the same order as the children of ParrotShop/Parrots, because
	/// NextInCategory_Parrots uses one index for both.
	/// </summary>
	[HideInInspector]
	public List<RoomsAndWardrobeInit.WardrobeItem> skinItems, eyesItems, clothesItems, headItems, parrots;

	/// <summary>
	/// The parrot child currently shown. NextInCategory_Parrots hides it through
	/// EnableDisableAppropriateParrot before taking the next one; it is null until the first parrot
	/// is shown.
	/// </summary>
	public GameObject tempParrotObject;
	/// <summary>
	/// Position in the open category or in the parrot list, and both browsers share it. The open
	/// methods set it to -1 so that a first step of 1 lands on index 0.
	/// </summary>
	public int tempIndex;
	/// <summary>
	/// Index into CategoryItems and categoryShop, set by OpenItemCategory and read by every later
	/// NextInCategory call.
	/// </summary>
	int openCategory;

	// Shop of each category index (as OpenUnlockedItemWithDelay passes them)
	static readonly int[] categoryShop = { 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 0 };
	/// <summary>
	/// Indexed by the shop numbers in categoryShop, 0 for living room through 4 for wardrobe, the
	/// same order as the switch in NextInCategory. Each name is also the path prefix of that shop's
	/// panel under this transform.
	/// </summary>
	static readonly string[] shopNames = { "LivingRoomShop", "KitchenShop", "FitnessShop", "BedroomShop", "WardrobeShop" };

	/// <summary>
	/// Unity runs Awake before any Start for objects active at scene load, so Instance is already
	/// set when other objects' Start methods run.
	/// </summary>
	void Awake () {
		Instance = this;
	}

	void Start () {
		// The item lists must already be filled by this point, because every counter reads their
		// Count and their entries.
		SetNumberOfUnseenItems ();
	}

	/// <summary>
	/// Every shop's badges: at the start, after a level-up has made new items reachable, and after an
	/// unlocked item is opened.
	/// </summary>
	public void SetNumberOfUnseenItems () {
		// Each call recounts one shop's lists, redraws its badges and stages its seen strings with
		// SetString. None of them calls PlayerPrefs.Save.
		SetNumberOfUnseenItems_LR ();
		SetNumberOfUnseenItems_KI ();
		SetNumberOfUnseenItems_FI ();
		SetNumberOfUnseenItems_BE ();
		SetNumberOfUnseenItems_WA ();
		// Parrots have only the category button badge, with no per-list badge.
		SetNumberOfUnseenItems_PA ();
	}

	/// <summary>
	/// Maps a category index to its list in the order categoryShop expects: 0-3 living room, 4-7
	/// kitchen, 8-10 fitness, 11-14 bedroom, 15-18 wardrobe, and the TV at 19. An index outside
	/// 0-19 throws IndexOutOfRangeException. Parrots have no index here.
	/// </summary>
	IReadOnlyList<RoomsAndWardrobeInit.WardrobeItem> CategoryItems (int index) {
		IReadOnlyList<RoomsAndWardrobeInit.WardrobeItem>[] categories = { livingRoomChairs, livingRoomCarpets, livingRoomWallAccessories, livingRoomWallPatterns,
			kitchenFoodTrays, kitchenFridges, kitchenTableCloth, kitchenWallPatterns, fitnessEquipment, fitnessWeights, fitnessWallPatterns,
			bedroomLamps, bedroomShelves, bedroomBedSheets, bedroomWallPatterns, skinItems, eyesItems, clothesItems, headItems, livingRoomTV };
		return categories[index];
	}

	/// <summary>
	/// Entry point for a category: it resets the walk so that the first item is shown.
	/// </summary>
	public void OpenItemCategory (int index) {
		openCategory = index;
		tempIndex = -1;
		// With four items this gives (-1 + 1 + 4) % 4 = 0, which is the first item.
		NextInCategory (1);
	}

	/// <summary>
	/// Shows the item step places on in the open category (wrapping round) and marks it seen once it is
	/// reachable at the current level; then refreshes that shop's badges.
	/// </summary>
	public void NextInCategory (int step) {
		// An empty list would make the modulo below divide by zero, so each browsed category needs
		// at least one item.
		IReadOnlyList<RoomsAndWardrobeInit.WardrobeItem> items = CategoryItems (openCategory);
		// Adding Count keeps a backward step from going negative. At index 0 of 5 items, step -1
		// gives (0 - 1 + 5) % 5 = 4. This holds only while tempIndex + step + Count stays
		// non-negative.
		tempIndex = (tempIndex + step + items.Count) % items.Count;
		int shop = categoryShop[openCategory];
		// Activates the shop's item panel, which holds the name label set on the next line.
		transform.Find (shopNames[shop] + "/Items").gameObject.SetActive (true);
		transform.Find (shopNames[shop] + "/Items/ItemName").GetComponent<Text> ().text = items[tempIndex].name;
		// An item above the player's level is shown but stays unseen. Once the level reaches it,
		// it is counted in the badge.
		if (items[tempIndex].requiredLevel <= VariablesManager.level)
			items[tempIndex].seen = 1;

		// Only the shop that owns the category is recounted, because the seen flag changed only
		// there.
		switch (shop) {
		case 0:
			SetNumberOfUnseenItems_LR ();
			break;
		case 1:
			SetNumberOfUnseenItems_KI ();
			break;
		case 2:
			SetNumberOfUnseenItems_FI ();
			break;
		case 3:
			SetNumberOfUnseenItems_BE ();
			break;
		case 4:
			SetNumberOfUnseenItems_WA ();
			break;
		}
		// Writes to disk the seen strings that the counter just staged with SetString.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Works like OpenItemCategory, but for the parrot list, which has its own panel and badge.
	/// </summary>
	public void OpenParrotsShop () {
		tempIndex = -1;
		NextInCategory_Parrots (1);
	}

	public void NextInCategory_Parrots (int step) {
		// Uses the same wrap as NextInCategory, so the parrot list must hold at least one entry.
		tempIndex = (tempIndex + step + parrots.Count) % parrots.Count;
		// This must run before tempParrotObject is reassigned, or the previous parrot would stay
		// active beside the new one.
		EnableDisableAppropriateParrot ();
		// Shows the child at the same index as the list entry, so the two orders must match.
		tempParrotObject = transform.Find ("ParrotShop/Parrots").GetChild (tempIndex).gameObject;
		tempParrotObject.SetActive (true);
		transform.Find ("ParrotShop/ParrotName").GetComponent<Text> ().text = parrots[tempIndex].name;
		// Follows the same rule as room items: a parrot above the current level stays unseen.
		if (parrots[tempIndex].requiredLevel <= VariablesManager.level)
			parrots[tempIndex].seen = 1;

		// Only the parrot badge can have changed.
		SetNumberOfUnseenItems_PA ();
		PlayerPrefs.Save ();
	}

	public void CloseLockedItemPopup () {
		SoundManager.Instance.Play_ButtonClick4 ();
		// Only starts the closing animation; the popup object stays active until
		// TurnOffLockedItemPopup runs.
		transform.Find ("PopUps/PopUpLockedItem").GetComponent<Animator> ().Play ("PopupDeparting");
	}

	public void TurnOffLockedItemPopup () {
		// Hides the popup at once, with no animation of its own.
		transform.Find ("PopUps/PopUpLockedItem").gameObject.SetActive (false);
	}

	/// <summary>
	/// The living room's five lists, as the other shops' counters: a badge per list, their total on the
	/// category button, and each list's seen string saved ("1" in place of the first item's flag).
	/// </summary>
	public void SetNumberOfUnseenItems_LR () {
		// Array positions tie each list to the badge name and PlayerPrefs key at the same index.
		// The TV is fourth here, although it is last in CategoryItems.
		List<RoomsAndWardrobeInit.RoomItem>[] lists = { livingRoomChairs, livingRoomCarpets, livingRoomWallAccessories, livingRoomTV, livingRoomWallPatterns };
		string[] badges = { "NewItemsChair", "NewItemsCarpet", "NewItemsWallAccessory", "NewItemsTV", "NewItemsWall" };
		string[] keys = { "LRCH_Seen", "LRCA_Seen", "LRWA_Seen", "LRTV_Seen", "LRWP_Seen" };
		// The total over all five lists, shown on the living room category button.
		int numberOfUnseenItems = 0;

		for (int l = 0; l < lists.Length; l++) {
			int numberOfUnseenItems2 = 0;
			// Item 0's flag is never appended: the string starts as "1" and the loop adds only
			// items with i > 0. Flags [0,1,0] are saved as "1#1#0", and an empty list saves just
			// "1".
			string seenArray = "1";
			for (int i = 0; i < lists[l].Count; i++) {
				// An item counts only if it is unseen and reachable. At level 3, with required
				// levels [1,2,5] and flags [0,1,0], only item 0 counts: item 1 is seen and item 2
				// needs level 5. Item 0 is counted from its real flag, even though its saved slot
				// reads "1".
				if (lists[l][i].seen == 0 && lists[l][i].requiredLevel <= VariablesManager.level)
					numberOfUnseenItems2++;
				if (i > 0)
					seenArray = seenArray + "#" + lists[l][i].seen;
			}
			transform.Find ("LivingRoomShop/" + badges[l] + "/NewItemsText").GetComponent<Text> ().text = numberOfUnseenItems2.ToString ();
			// A badge whose count is zero is hidden rather than showing 0.
			transform.Find ("LivingRoomShop/" + badges[l]).gameObject.SetActive (numberOfUnseenItems2 != 0);
			numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
			// Only staged here; it reaches disk on the next PlayerPrefs.Save or on a normal quit.
			PlayerPrefs.SetString (keys[l], seenArray);
		}

		// The per-list counts summed, so the category button shows the same number as its badges
		// added together.
		transform.Find ("ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText").GetComponent<Text> ().text = numberOfUnseenItems.ToString ();
		transform.Find ("ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle").gameObject.SetActive (numberOfUnseenItems != 0);
	}

	/// <summary>
	/// Counts the same way as the living room, written out once per list: food trays, fridges,
	/// tablecloths and wall patterns. Each list has its own badge under KitchenShop and its own
	/// key, and their sum goes on the kitchen button.
	/// </summary>
	public void SetNumberOfUnseenItems_KI () {
		
		int numberOfUnseenItems = 0, numberOfUnseenItems2=0;
		string seenArray;

		// Starts with "1" in item 0's place, as the living room strings do.
		seenArray="1";
		for(int i=0;i<kitchenFoodTrays.Count;i++){
			if(kitchenFoodTrays[i].seen==0){
				if(kitchenFoodTrays[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+kitchenFoodTrays[i].seen;
		}		
		
		// Sets the per-list badge text; the badge object is hidden just below when the count is
		// zero.
		transform.Find("KitchenShop/NewItemsFoodTray/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("KitchenShop/NewItemsFoodTray").gameObject.SetActive(false);
		}else{
			transform.Find("KitchenShop/NewItemsFoodTray").gameObject.SetActive(true);
		}

		PlayerPrefs.SetString("KIFT_Seen",seenArray);

		// The per-list count and string are reset before the next list, but the running total is
		// not.
		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<kitchenFridges.Count;i++){
			if(kitchenFridges[i].seen==0){
				if(kitchenFridges[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+kitchenFridges[i].seen;
		}		
		
		transform.Find("KitchenShop/NewItemsFridge/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("KitchenShop/NewItemsFridge").gameObject.SetActive(false);
		}else{
			transform.Find("KitchenShop/NewItemsFridge").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("KIFR_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<kitchenTableCloth.Count;i++){
			if(kitchenTableCloth[i].seen==0){
				if(kitchenTableCloth[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+kitchenTableCloth[i].seen;
		}		
		
		transform.Find("KitchenShop/NewItemsTableCloth/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("KitchenShop/NewItemsTableCloth").gameObject.SetActive(false);
		}else{
			transform.Find("KitchenShop/NewItemsTableCloth").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString ("KITC_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<kitchenWallPatterns.Count;i++){
			if(kitchenWallPatterns[i].seen==0){
				if(kitchenWallPatterns[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+kitchenWallPatterns[i].seen;
		}		
		
		transform.Find("KitchenShop/NewItemsWall/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("KitchenShop/NewItemsWall").gameObject.SetActive(false);
		}else{
			transform.Find("KitchenShop/NewItemsWall").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString ("KIWP_Seen",seenArray);
		
		// The kitchen total across its four lists.
		transform.Find("ShopCategories/AnimationHolder/ButtonKitchen/RedCircle/NewItemsText").GetComponent<Text>().text = numberOfUnseenItems.ToString();

		if (numberOfUnseenItems==0) {
			transform.Find("ShopCategories/AnimationHolder/ButtonKitchen/RedCircle").gameObject.SetActive(false);
		} else {
			transform.Find("ShopCategories/AnimationHolder/ButtonKitchen/RedCircle").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Handles three lists, equipment, weights and wall patterns, in the same way as
	/// SetNumberOfUnseenItems_KI, and sums them on the fitness button.
	/// </summary>
	public void SetNumberOfUnseenItems_FI () {
		
		int numberOfUnseenItems = 0, numberOfUnseenItems2=0;
		string seenArray;

		// As in the kitchen, "1" stands in for item 0's flag.
		seenArray="1";
		for(int i=0;i<fitnessEquipment.Count;i++){
			if(fitnessEquipment[i].seen==0){
				if(fitnessEquipment[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+fitnessEquipment[i].seen;
		}		
		
		transform.Find("FitnessShop/NewItemsEquipment/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("FitnessShop/NewItemsEquipment").gameObject.SetActive(false);
		}else{
			transform.Find("FitnessShop/NewItemsEquipment").gameObject.SetActive(true);
		}

		PlayerPrefs.SetString("FIEQ_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<fitnessWeights.Count;i++){
			if(fitnessWeights[i].seen==0){
				if(fitnessWeights[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+fitnessWeights[i].seen;
		}		
		
		transform.Find("FitnessShop/NewItemsWeights/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("FitnessShop/NewItemsWeights").gameObject.SetActive(false);
		}else{
			transform.Find("FitnessShop/NewItemsWeights").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("FIWE_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<fitnessWallPatterns.Count;i++){
			if(fitnessWallPatterns[i].seen==0){
				if(fitnessWallPatterns[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+fitnessWallPatterns[i].seen;
		}		
		
		transform.Find("FitnessShop/NewItemsWall/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("FitnessShop/NewItemsWall").gameObject.SetActive(false);
		}else{
			transform.Find("FitnessShop/NewItemsWall").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("FIWP_Seen",seenArray);
		
		// The fitness total across its three lists.
		transform.Find("ShopCategories/AnimationHolder/ButtonFitness/RedCircle/NewItemsText").GetComponent<Text>().text = numberOfUnseenItems.ToString();

		if (numberOfUnseenItems==0) {
			transform.Find("ShopCategories/AnimationHolder/ButtonFitness/RedCircle").gameObject.SetActive(false);
		} else {
			transform.Find("ShopCategories/AnimationHolder/ButtonFitness/RedCircle").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Handles four lists, lamps, shelves, bed sheets and wall patterns, with the kitchen's
	/// counting, and sums them on the bedroom button.
	/// </summary>
	public void SetNumberOfUnseenItems_BE () {
		
		int numberOfUnseenItems = 0, numberOfUnseenItems2=0;
		string seenArray;

		seenArray="1";
		for(int i=0;i<bedroomLamps.Count;i++){
			if(bedroomLamps[i].seen==0){
				if(bedroomLamps[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+bedroomLamps[i].seen;
		}		
		
		transform.Find("BedroomShop/NewItemsLamp/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("BedroomShop/NewItemsLamp").gameObject.SetActive(false);
		}else{
			transform.Find("BedroomShop/NewItemsLamp").gameObject.SetActive(true);
		}

		PlayerPrefs.SetString("BELA_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<bedroomShelves.Count;i++){
			if(bedroomShelves[i].seen==0){
				if(bedroomShelves[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+bedroomShelves[i].seen;
		}		
		
		transform.Find("BedroomShop/NewItemsShelf/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("BedroomShop/NewItemsShelf").gameObject.SetActive(false);
		}else{
			transform.Find("BedroomShop/NewItemsShelf").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("BESH_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<bedroomBedSheets.Count;i++){
			if(bedroomBedSheets[i].seen==0){
				if(bedroomBedSheets[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+bedroomBedSheets[i].seen;
		}		
		
		transform.Find("BedroomShop/NewItemsBedSheets/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("BedroomShop/NewItemsBedSheets").gameObject.SetActive(false);
		}else{
			transform.Find("BedroomShop/NewItemsBedSheets").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("BEBS_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<bedroomWallPatterns.Count;i++){
			if(bedroomWallPatterns[i].seen==0){
				if(bedroomWallPatterns[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+bedroomWallPatterns[i].seen;
		}		
		
		transform.Find("BedroomShop/NewItemsWall/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("BedroomShop/NewItemsWall").gameObject.SetActive(false);
		}else{
			transform.Find("BedroomShop/NewItemsWall").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("BEWP_Seen",seenArray);
		
		// The bedroom total across its four lists.
		transform.Find("ShopCategories/AnimationHolder/ButtonBedroom/RedCircle/NewItemsText").GetComponent<Text>().text = numberOfUnseenItems.ToString();

		if (numberOfUnseenItems==0) {
			transform.Find("ShopCategories/AnimationHolder/ButtonBedroom/RedCircle").gameObject.SetActive(false);
		} else {
			transform.Find("ShopCategories/AnimationHolder/ButtonBedroom/RedCircle").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Handles the skin, eyes, clothes and head lists and sums them on the wardrobe button. The
	/// skin and eyes strings start with "1", while the clothes and head strings start with item 0's
	/// own flag.
	/// </summary>
	public void SetNumberOfUnseenItems_WA () {
		
		int numberOfUnseenItems = 0, numberOfUnseenItems2=0;
		string seenArray;

		seenArray="1";
		for(int i=0;i<skinItems.Count;i++){
			if(skinItems[i].seen==0){
				if(skinItems[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+skinItems[i].seen;
		}		
		
		transform.Find("WardrobeShop/NewItemsSkin/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("WardrobeShop/NewItemsSkin").gameObject.SetActive(false);
		}else{
			transform.Find("WardrobeShop/NewItemsSkin").gameObject.SetActive(true);
		}

		PlayerPrefs.SetString("WASK_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		seenArray="1";
		for(int i=0;i<eyesItems.Count;i++){
			if(eyesItems[i].seen==0){
				if(eyesItems[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+eyesItems[i].seen;
		}		
		
		transform.Find("WardrobeShop/NewItemsEyes/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("WardrobeShop/NewItemsEyes").gameObject.SetActive(false);
		}else{
			transform.Find("WardrobeShop/NewItemsEyes").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("WAEY_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		// Starts from item 0's own flag, so flags [0,1] are saved as "0#1". clothesItems[0] is
		// read before the loop, so an empty list throws ArgumentOutOfRangeException here.
		seenArray=clothesItems[0].seen.ToString();
		for(int i=0;i<clothesItems.Count;i++){
			if(clothesItems[i].seen==0){
				if(clothesItems[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}
			
			if(i>0)
				seenArray=seenArray+"#"+clothesItems[i].seen;
		}		
		
		transform.Find("WardrobeShop/NewItemsClothes/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("WardrobeShop/NewItemsClothes").gameObject.SetActive(false);
		}else{
			transform.Find("WardrobeShop/NewItemsClothes").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("WACL_Seen",seenArray);

		numberOfUnseenItems2 = 0; 
		// Works as for clothes: item 0's real flag heads the string, and an empty head list throws
		// here.
		seenArray=headItems[0].seen.ToString();
		for(int i=0;i<headItems.Count;i++){
			if(headItems[i].seen==0){
				if(headItems[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}

			if(i>0)
				seenArray=seenArray+"#"+headItems[i].seen;
		}		
		
		transform.Find("WardrobeShop/NewItemsHead/NewItemsText").GetComponent<Text>().text =numberOfUnseenItems2.ToString();
		numberOfUnseenItems=numberOfUnseenItems+numberOfUnseenItems2;
		
		if(numberOfUnseenItems2==0){
			transform.Find("WardrobeShop/NewItemsHead").gameObject.SetActive(false);
		}else{
			transform.Find("WardrobeShop/NewItemsHead").gameObject.SetActive(true);
		}
		
		PlayerPrefs.SetString("WAHE_Seen",seenArray);

		// The wardrobe total across its four lists.
		transform.Find("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle/NewItemsText").GetComponent<Text>().text = numberOfUnseenItems.ToString();

		if (numberOfUnseenItems==0) {
			transform.Find("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle").gameObject.SetActive(false);
		} else {
			transform.Find("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle").gameObject.SetActive(true);
		}

	}
	
	/// <summary>
	/// Counts parrots the way the other shops count items, but with no per-list badge; the total
	/// goes straight to the parrot category button.
	/// </summary>
	public void SetNumberOfUnseenItems_PA () {
		
		int numberOfUnseenItems = 0, numberOfUnseenItems2=0;
		string seenArray;

		// Starts from parrot 0's own flag, so an empty parrot list throws
		// ArgumentOutOfRangeException here.
		seenArray=parrots[0].seen.ToString();
		for(int i=0;i<parrots.Count;i++){
			if(parrots[i].seen==0){
				if(parrots[i].requiredLevel<=VariablesManager.level){
					numberOfUnseenItems2++;
				}
			}
			
			if(i>0)
				seenArray=seenArray+"#"+parrots[i].seen;
		}
		
		// With only one list, the total equals that list's count.
		numberOfUnseenItems = numberOfUnseenItems + numberOfUnseenItems2;
		
		PlayerPrefs.SetString("PARR_Seen",seenArray);
		
		transform.Find("ShopCategories/AnimationHolder/ButtonParrot/RedCircle/NewItemsText").GetComponent<Text>().text = numberOfUnseenItems.ToString();

		if (numberOfUnseenItems==0) {
			transform.Find("ShopCategories/AnimationHolder/ButtonParrot/RedCircle").gameObject.SetActive(false);
		} else {
			transform.Find("ShopCategories/AnimationHolder/ButtonParrot/RedCircle").gameObject.SetActive(true);
		}
	}

	public void EnableDisableAppropriateParrot () {
		// Does nothing until a parrot has been shown, because tempParrotObject starts null.
		if (tempParrotObject!=null) tempParrotObject.SetActive (false);
	}

	/// <summary>
	/// This fills at most three level-up slots, (icon1,name1), (icon2,name2) and (icon3,name3),
	/// from items whose requiredLevel equals the current level exactly.
	/// VariablesManager.unlockedItemsSoFar picks the next slot and is incremented here and by
	/// FoodManager.CheckAndUnlockItems, which runs after this, so the caller is expected to reset
	/// it and clear name1/name2 before each level-up.
	/// </summary>
	public void CheckAndUnlockItems () {
		// Clears each slot's first child image. A slot turns it back on only for an item whose
		// purchased flag is set.
		icon1.GetChild(0).GetComponent<Image>().enabled=false;
		icon2.GetChild(0).GetComponent<Image>().enabled=false;
		icon3.GetChild(0).GetComponent<Image>().enabled=false;

		// Lists are checked in this fixed order, so earlier lists take free slots before later
		// ones, and parrots are checked last.
		CheckParticularRoomItem (livingRoomChairs, "IconChair");
		CheckParticularRoomItem (livingRoomCarpets, "IconCarpet");
		CheckParticularRoomItem (livingRoomWallAccessories, "IconPicture");
		CheckParticularRoomItem (livingRoomTV, "IconTV");
		// The third argument is stored as the category ID in place of the item's own category.
		// Lists called without it store list[i].category.ToString().
		CheckParticularRoomItem (livingRoomWallPatterns, "IconWall", "LivingRoomWallPatterns");
		
		CheckParticularRoomItem (kitchenFoodTrays, "IconFoodTray");
		CheckParticularRoomItem (kitchenFridges, "IconFridge");
		CheckParticularRoomItem (kitchenTableCloth, "IconTableCloth", "TableCloth");
		CheckParticularRoomItem (kitchenWallPatterns, "IconWall", "KitchenWallPatterns");
		
		CheckParticularRoomItem (fitnessEquipment, "IconEquipment");
		CheckParticularRoomItem (fitnessWeights, "IconWeights");
		CheckParticularRoomItem (fitnessWallPatterns, "IconWall", "FitnessWallPatterns");

		CheckParticularRoomItem (bedroomLamps, "IconLamp");
		// The shelves reuse the picture icon from references.
		CheckParticularRoomItem (bedroomShelves, "IconPicture");
		CheckParticularRoomItem (bedroomBedSheets, "IconBedSheets", "BedSheets");
		CheckParticularRoomItem (bedroomWallPatterns, "IconWall", "BedroomWallPatterns");

		CheckParticularWardrobeItem (skinItems, "IconSkin", "Skin");
		CheckParticularWardrobeItem (eyesItems, "IconEyes", "Eyes");
		CheckParticularWardrobeItem (clothesItems, "IconClothes", "Clothes");
		CheckParticularWardrobeItem (headItems, "IconHead", "Head");

		// Parrots are handled inline. An exact level match is required, and unlike room items, no
		// name is compared with the filled slots.
		for(int i=0;i<parrots.Count;i++){
			if(VariablesManager.level==parrots[i].requiredLevel){
				// The counter goes up even when all three slots are taken. A fourth match makes it
				// 4 and fills nothing.
				VariablesManager.unlockedItemsSoFar++;
				
				if(VariablesManager.unlockedItemsSoFar==1){
					if(parrots[i].purchased){
						icon1.GetChild(0).GetComponent<Image>().enabled=true;
					}
					// The sprite comes from the shared IconParrot reference, not from the parrot
					// entry.
					icon1.GetComponent<Image>().sprite = references.Find("IconParrot").GetComponent<Image>().sprite;
					name1.text = parrots[i].name;
					VariablesManager.unlockedItemID1= i;
					// Every parrot gets this fixed category ID, and the slot's item ID is the
					// parrot's index in the list.
					VariablesManager.categoryID1= "Parrot";

					// Every slot gets this same anchored position and 50 by 50 size, set relative
					// to that slot's own anchors.
					icon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f,3f);
					icon1.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);

				}else if(VariablesManager.unlockedItemsSoFar==2){
					if(parrots[i].purchased){
						icon2.GetChild(0).GetComponent<Image>().enabled=true;
					}
					icon2.GetComponent<Image>().sprite = references.Find("IconParrot").GetComponent<Image>().sprite;
					name2.text = parrots[i].name;
					VariablesManager.unlockedItemID2= i;
					VariablesManager.categoryID2= "Parrot";

					icon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f,3f);
					icon2.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);

				}else if(VariablesManager.unlockedItemsSoFar==3){
					if(parrots[i].purchased){
						icon3.GetChild(0).GetComponent<Image>().enabled=true;
					}
					icon3.GetComponent<Image>().sprite = references.Find("IconParrot").GetComponent<Image>().sprite;
					name3.text = parrots[i].name;
					VariablesManager.unlockedItemID3= i;
					VariablesManager.categoryID3= "Parrot";

					icon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f,3f);
					icon3.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);

				}
				// Only the first parrot at this level is taken. The break also ends the loop when
				// the counter has gone past 3.
				break;
			}
		}
	}

	/// <summary>
	/// Takes at most one item from the list: the first whose requiredLevel equals the current level
	/// and whose name is not already in slot 1 or 2. A skipped duplicate does not stop the loop, so
	/// a later matching item can still be taken.
	/// </summary>
	void CheckParticularRoomItem (List <RoomsAndWardrobeInit.RoomItem> list, string iconName, string category = "") {
		for(int i=0;i<list.Count;i++){
			if(VariablesManager.level==list[i].requiredLevel){
				// Only name1 and name2 are compared; a name already in slot 3 is not checked. For
				// example, if chair 2 matches but name1 already holds its name, chair 2 is
				// skipped, and chair 5, if it also matches, fills the next slot.
				if(!list[i].name.Equals(name1.text)){
					if(!list[i].name.Equals(name2.text)){
						// The value after this increment is the slot number, 1 to 3. From 4 on,
						// nothing is written.
						VariablesManager.unlockedItemsSoFar++;

						if(VariablesManager.unlockedItemsSoFar==1){
							if(list[i].purchased){
								icon1.GetChild(0).GetComponent<Image>().enabled=true;
							}
							icon1.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
							name1.text = list[i].name;
							// The index within this list; it identifies the item only together
							// with the category ID.
							VariablesManager.unlockedItemID1= i;

							// For example, kitchenTableCloth passes "TableCloth", so that string
							// is stored. livingRoomChairs passes no category, so the item's own
							// category is stored through ToString.
							if (category.Equals (""))
								VariablesManager.categoryID1= list[i].category.ToString();
							else VariablesManager.categoryID1= category;

							icon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f,3f);
							icon1.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);

						}else if(VariablesManager.unlockedItemsSoFar==2){
							if(list[i].purchased){
								icon2.GetChild(0).GetComponent<Image>().enabled=true;
							}
							icon2.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
							name2.text = list[i].name;
							VariablesManager.unlockedItemID2= i;

							if (category.Equals (""))
								VariablesManager.categoryID2= list[i].category.ToString();
							else VariablesManager.categoryID2= category;

							icon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f,3f);
							icon2.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);

						}else if(VariablesManager.unlockedItemsSoFar==3){
							if(list[i].purchased){
								icon3.GetChild(0).GetComponent<Image>().enabled=true;
							}
							icon3.GetComponent<Image>().sprite = references.Find (iconName).GetComponent<Image>().sprite;
							name3.text = list[i].name;
							VariablesManager.unlockedItemID3= i;

							if (category.Equals (""))
								VariablesManager.categoryID3= list[i].category.ToString();
							else VariablesManager.categoryID3= category;

							icon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f,3f);
							icon3.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);

						}
						// The break sits inside the name checks, so the loop ends only after an
						// item has been counted.
						break;
					}
				}
			}
		}
	}

}
