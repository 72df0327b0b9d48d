// The elevators scene: the player, two elevators with their blockades and landing parts, a diamond and the walls.
using UnityEngine;

namespace Scenes
{
	public static class ElevatorsGameScene
	{
		public static void Build ()
		{
			Sounds.Add (true);
			MiniGameCanvas.Build ();
			ElevatorsGameScript game = MiniGameCanvas.MainCamera (5, typeof (ElevatorsGameScript)).GetComponent<ElevatorsGameScript> ();

			game.player = Scene.Obj ("Player", typeof (PlayerScript), typeof (Rigidbody2D), typeof (CircleCollider2D));
			Scene.Obj ("Player/ParticleCollected", typeof (ParticleSystem));
			for (int i = 1; i <= 2; i++) {
				Scene.Obj ("Elevator" + i + "/Blockade", typeof (BoxCollider2D));
				Scene.Obj ("Elevator" + i + "/LandingPart", typeof (BoxCollider2D));
			}
			Scene.Obj ("Diamond", typeof (SpriteRenderer), typeof (CircleCollider2D)).tag = "Collectable";
			Scene.Add<BoxCollider2D> ("TopWall").isTrigger = true;
			Scene.Add<BoxCollider2D> ("BottomWall").isTrigger = true;
		}
	}
}
