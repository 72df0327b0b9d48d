// The stick hero scene: the penguin on its first wall, the stick, the wall and diamond prefabs.
using UnityEngine;

namespace Scenes
{
	public static class StickHero
	{
		/// <summary>
		/// Builds the stick hero scene. It sets up the canvas with ButtonsScript and the camera
		/// that carries PenguinHeroScript, then creates the objects that script receives through
		/// its stick, penguin, wallPrefab and diamondPrefab fields.
		/// </summary>
		public static void Build ()
		{
			Sounds.Add (true);
			// ButtonsScript goes on the canvas so that its Awake sets ButtonsScript.Instance,
			// which the round uses to start and to score.
			MiniGameCanvas.Build ().AddComponent<ButtonsScript> ();
			PenguinHeroScript game = MiniGameCanvas.MainCamera (8, typeof (Animator), typeof (PenguinHeroScript)).GetComponent<PenguinHeroScript> ();

			GameObject wall = Scene.Obj ("Wall", typeof (SpriteRenderer));
			wall.transform.position = new Vector3 (-3.25f, -6, 0);
			wall.transform.localScale = new Vector3 (2, 6, 1);

			game.stick = Scene.Obj ("Stick", typeof (SpriteRenderer));
			game.stick.transform.position = new Vector3 (-2.3f, -3, 0);
			game.stick.transform.localScale = new Vector3 (0.1f, 0.002f, 1);

			// The penguin stands at the first wall's x (-3.25). Its PenguinHeroPlayerScript passes
			// each diamond it touches to the PenguinHeroScript on Camera.main.
			game.penguin = Scene.Obj ("Penguin", typeof (PolygonCollider2D), typeof (PenguinHeroPlayerScript));
			game.penguin.transform.position = new Vector3 (-3.25f, -2.5f, 0);
			Scene.Obj ("Penguin/PetHolder", typeof (Animator));
			Scene.Obj ("Penguin/PetHolder/AnimtionHolder/PetSideBody", typeof (SpriteRenderer));
			Scene.Obj ("Penguin/ParticleCollected", typeof (ParticleSystem));

			Scene.Obj ("CoinParticleHolder/AnimationHolder", typeof (Animator));

			game.wallPrefab = Scene.Prefab ("Wall", typeof (SpriteRenderer));
			// Walls made from this prefab start with the first wall's position and scale.
			game.wallPrefab.transform.position = wall.transform.position;
			game.wallPrefab.transform.localScale = wall.transform.localScale;
			game.diamondPrefab = Scene.Prefab ("Diamond", typeof (SpriteRenderer), typeof (CircleCollider2D));
			// The trigger is what lets the penguin's OnTriggerEnter2D see a diamond. Clones named
			// like "Diamond(Clone)" still pass its Contains("Diamond") check.
			game.diamondPrefab.GetComponent<CircleCollider2D> ().isTrigger = true;
			game.diamondPrefab.transform.position = new Vector3 (0, -3.4f, 0);
			game.diamondPrefab.transform.localScale = new Vector3 (0.4f, 0.4f, 1);
		}
	}
}
