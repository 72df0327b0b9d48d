// The stick hero's penguin: hands each diamond it walks into to the game.
using UnityEngine;

public class PenguinHeroPlayerScript : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Contains("Diamond"))
			Camera.main.GetComponent<PenguinHeroScript>().CollectDiamond(other.gameObject);
	}
}
