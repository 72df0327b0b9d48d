// Stand-in for the Unity engine: the UI components the scripts use (Text, Image, Button, EventSystem). Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		/// <summary>The UI object the player has selected; null when none.</summary>
		public GameObject currentSelectedGameObject;

		public static EventSystem current { get { return (EventSystem)Object.FindObjectOfType (typeof (EventSystem)); } }
	}
}
