/*
 * Announces newly unlocked wardrobe items in up to three icon-and-name slots.
 * CheckParticularWardrobeItem scans one item list for the first item whose required level equals
 * the current level and bumps the shared VariablesManager.unlockedItemsSoFar counter. That counter
 * picks the slot to fill, so repeated calls over different lists fill slots 1, 2 and 3 in call
 * order. Each filled slot also stores the item's list index and category string in
 * VariablesManager, so other code can find the item again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {
    
    /// <summary>
    /// Item groups for rooms, the wardrobe and parrots; Default comes first, with value 0.
    /// </summary>
    [HideInInspector]
    public enum Category
    {
        Default,
        LivingRoom_Chairs,
        LivingRoom_Carpets,
        LivingRoom_WallAccessories,
        LivingRoom_WallPatterns,
        LivingRoom_TV,
        Kitchen_FoodTrays,
        Kitchen_Fridges,
        Kitchen_TableCloth,
        Kitchen_WallPatterns,
        Fitness_Equipment,
        Fitness_Weights,
        Fitness_WallPatterns,
        Bedroom_Lamps,
        Bedroom_Shelves,
        Bedroom_BedSheets,
        Bedroom_WallPatterns,
        Wardrobe_Head,
        Wardrobe_Eyes,
        Wardrobe_Skin,
        Wardrobe_Clothes,
        Parrots
    }


    /// <summary>
    /// Only the first item matching the level counts per list: if indices 2 and 5 both match, only
    /// index 2 is shown.
    /// </summary>
    private void CheckParticularWardrobeItem(List<RoomsAndWardrobeInit.WardrobeItem> list, string iconName, string category) {
        for (int i = 0; i < list.Count; i++) {
            // Exact equality, so items whose level was reached earlier are not announced again.
            if (VariablesManager.level == list[i].requiredLevel) {
                VariablesManager.unlockedItemsSoFar++;
                // The counter is not reset here, so a fourth match across calls raises it to 4,
                // matches no branch, and fills no slot.
                if (VariablesManager.unlockedItemsSoFar == 1) { //1st Icon
                    // The first child's image is shown only for items already purchased.
                    if (list[i].purchased) {
                        icon1.GetChild(0).GetComponent<Image>().enabled = true;
                    }
                    // The sprite comes from a child of references found by iconName; if no child
                    // has that name, Find returns null and this line throws.
                    icon1.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name1.text = list[i].name;
                    // i is the index within this list, so it identifies the item only together
                    // with categoryID1.
                    VariablesManager.unlockedItemID1 = i;
                    VariablesManager.categoryID1 = category;
                    // All three slots get the same position and size, relative to their own
                    // parents.
                    icon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon1.GetComponent<RectTransform>().sizeDelta = new Vector2(50f, 50f);
                } else if (VariablesManager.unlockedItemsSoFar == 2) { //2nd Icon
                    if (list[i].purchased) {
                        icon2.GetChild(0).GetComponent<Image>().enabled = true;
                    }
                    icon2.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name2.text = list[i].name;
                    VariablesManager.unlockedItemID2 = i;
                    VariablesManager.categoryID2 = category;
                    icon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon2.GetComponent<RectTransform>().sizeDelta = new Vector2(50f, 50f);
                } else if (VariablesManager.unlockedItemsSoFar == 3) { //3rd Icon
                    if (list[i].purchased) {
                        icon3.GetChild(0).GetComponent<Image>().enabled = true;
                    }
                    icon3.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name3.text = list[i].name;
                    VariablesManager.unlockedItemID3 = i;
                    VariablesManager.categoryID3 = category;
                    icon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon3.GetComponent<RectTransform>().sizeDelta = new Vector2(50f, 50f);
                }
                // Stops after the first match, so each call raises the counter by at most one.
                break;
            }
        }
    }
}
