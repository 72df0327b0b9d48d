// The loading screen after a mini-game: it leads on to the main scene.
using UnityEngine;

namespace Scenes
{
	public static class LoadingAfterMiniGame
	{
		public static void Build ()
		{
			Scene.Obj ("Canvas/LoadingHolder");
			Sounds.Add (false);
			// Loads at the end of this scene's first frame, as the loading scene's script does.
			Application.LoadLevel ("MainScene");
		}
	}
}
