using UnityEngine;

/// <summary>
/// The banner; previousIndex names the screen it opened (0, 3 food shop, 1 wardrobe, 2 recording
/// room), -1 none.
/// </summary>
public class DefaultBanner : MonoBehaviour {

	public static int previousIndex = -1;
}
