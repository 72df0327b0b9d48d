using UnityEngine;

/// <summary>
/// The stick hero's penguin: hands each diamond it walks into to the game.
/// </summary>
public class PenguinHeroPlayerScript : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Contains("Diamond"))
			Camera.main.GetComponent<PenguinHeroScript>().CollectDiamond(other.gameObject);
	}
}
