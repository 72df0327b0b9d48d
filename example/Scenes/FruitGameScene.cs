// The fruit game scene: the pet with its bag and shield, the basket, and one pickup of each kind to catch.
using UnityEngine;

namespace Scenes
{
	public static class FruitGameScene
	{
		public static void Build ()
		{
			Sounds.Add (true);
			MiniGameCanvas.Build ();
			// The canvas is built before the camera, which carries FruitGameScript.
			MiniGameCanvas.MainCamera (5, typeof (FruitGameScript));

			MonkeyScript monkey = Scene.Add<MonkeyScript> ("Monkey");
			Scene.Obj ("Monkey", typeof (Rigidbody2D), typeof (CircleCollider2D));
			Scene.Obj ("Monkey/Shield");
			Scene.Obj ("Monkey/AnimationHolder", typeof (Animator));
			Scene.Obj ("Monkey/ParticleCollected", typeof (ParticleSystem));
			Scene.Obj ("Monkey/ParticleExplosion", typeof (ParticleSystem));
			monkey.BagHalfFull = Scene.Add<SpriteRenderer> ("Monkey/Bag/BagHalfFull");
			monkey.BagFull = Scene.Add<SpriteRenderer> ("Monkey/Bag/BagFull");
			// Both bag sprites start disabled.
			monkey.BagHalfFull.enabled = monkey.BagFull.enabled = false;

			Scene.Obj ("Basket", typeof (BoxCollider2D));
			// Each pickup gets a trigger collider, so catching it raises trigger events rather
			// than a physical collision.
			foreach (string pickup in new[] { "AppleCollect", "BananaStackCollect", "WatermelonWholeCollect", "BombDamage",
				"Bonus1K", "Bonus2K", "Bonus4K", "Bonus8K", "BonusShield", "BonusFrenzy" })
				Scene.Add<CircleCollider2D> ("Pickups/" + pickup).isTrigger = true;
		}
	}
}
