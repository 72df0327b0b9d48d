// Puts the sound managers into the scene being built, each AudioSource field on a child of its name.
using System.Reflection;
using UnityEngine;

namespace Scenes
{
	public static class Sounds
	{
		public static void Add (bool miniGames)
		{
			Sources (Scene.Add<SoundManager> ("SoundManager"));
			if (miniGames)
				Sources (Scene.Add<SoundManagerMiniGames> ("SoundManagerMiniGames"));
		}

		static void Sources (Component manager)
		{
			foreach (FieldInfo field in manager.GetType ().GetFields ())
				if (field.FieldType == typeof (AudioSource))
					field.SetValue (manager, Scene.Add<AudioSource> (manager.name + "/" + field.Name));
		}
	}
}
