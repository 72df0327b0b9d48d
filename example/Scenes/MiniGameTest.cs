// The mini-game test scene: a canvas with the test script and its money text.
using UnityEngine.UI;

namespace Scenes
{
	public static class MiniGameTest
	{
		public static void Build ()
		{
			Sounds.Add (false);
			Scene.Obj ("Canvas", typeof (global::MiniGameTest));
			Scene.Obj ("Canvas/MoneyText", typeof (Text));
		}
	}
}
