// The planet hop scene: the player above the first planet, the side walls, a scrolling background and the prefabs.
using UnityEngine;

namespace Scenes
{
	public static class PlanetHopGameScene
	{
		public static void Build ()
		{
			Sounds.Add (true);
			MiniGameCanvas.Build ();
			PlanetHopGameScript game = MiniGameCanvas.MainCamera (5, typeof (PlanetHopGameScript)).GetComponent<PlanetHopGameScript> ();

			// The first planet is centred at (0, -2) at scale 2, and the player starts above it at
			// (0, -0.5).
			Scene.Obj ("Planet", typeof (SpriteRenderer), typeof (CircleCollider2D), typeof (PlanetHopPlanetScript)).transform.position = new Vector3 (0, -2, 0);
			Scene.Obj ("Planet").transform.localScale = new Vector3 (2, 2, 1);

			game.player = Scene.Obj ("Player", typeof (Rigidbody2D), typeof (CircleCollider2D), typeof (PlanetHopPlayerScript));
			game.player.transform.position = new Vector3 (0, -0.5f, 0);
			game.playerScript = game.player.GetComponent<PlanetHopPlayerScript> ();
			Scene.Obj ("Player/PlayerInner/SmokeLanding", typeof (ParticleSystem));
			Scene.Obj ("Player/PlayerInner/SmokeLanding/Smoke2", typeof (ParticleSystem));
			// PlanetDistance sits half a unit below the player's centre.
			Scene.Obj ("Player/PlanetDistance").transform.localPosition = new Vector3 (0, -0.5f, 0);

			// The side walls are triggers at x = -4 and x = 4.
			Trigger (Scene.Obj ("LeftWall")).transform.position = new Vector3 (-4, 0, 0);
			Trigger (Scene.Obj ("RightWall")).transform.position = new Vector3 (4, 0, 0);

			// The background scrolls vertically over three tiles at y = 0, 10 and 20. They sit at
			// z = 5, behind the z = 0 objects.
			ScrollingScript background = Scene.Add<ScrollingScript> ("Background");
			background.isHorizontal = false;
			for (int i = 0; i < 3; i++) {
				GameObject tile = Scene.Obj ("Background/Tile" + i, typeof (SpriteRenderer));
				tile.transform.position = new Vector3 (0, 10 * i, 5);
				tile.transform.localScale = new Vector3 (6, 10, 1);
			}

			game.planetPrefabs = new[] { Planet ("Planet1"), Planet ("Planet2") };
			game.blackHolePrefab = Scene.Prefab ("BlackHole", typeof (SpriteRenderer), typeof (PlanetHopPlanetScript));
			game.starPrefab = Trigger (Scene.Prefab ("Star", typeof (SpriteRenderer)));
			game.coinPrefab = Trigger (Scene.Prefab ("Coin", typeof (SpriteRenderer)));
			game.coinPrefab.GetComponent<SpriteRenderer> ().sprite = new Sprite { name = "Coin" };
			// The coin prefab is half size, with a sprite named Coin.
			game.coinPrefab.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
			game.circularStarHolderPrefab = Scene.Prefab ("CircularStarHolder", typeof (PlanetHopPlanetScript));
			// The circular holder prefab gets eight trigger stars, Star0 to Star7, as children.
			for (int i = 0; i < 8; i++)
				Trigger (Scene.Obj (game.circularStarHolderPrefab, "Star" + i, typeof (SpriteRenderer)));
		}

		/// <summary>A planet prefab, with the limit on the way to it that turns the player.</summary>
		static GameObject Planet (string name)
		{
			// Limit is 1.5 local units below the centre, which is 3 world units at the planet's
			// scale of 2.
			GameObject planet = Scene.Prefab (name, typeof (SpriteRenderer), typeof (CircleCollider2D), typeof (PlanetHopPlanetScript));
			planet.transform.localScale = new Vector3 (2, 2, 1);
			Trigger (Scene.Obj (planet, "Limit")).transform.localPosition = new Vector3 (0, -1.5f, 0);
			return planet;
		}

		static GameObject Trigger (GameObject go)
		{
			// This always adds a new collider rather than reusing one already on the object.
			go.AddComponent<CircleCollider2D> ().isTrigger = true;
			return go;
		}
	}
}
