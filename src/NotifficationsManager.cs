/*
 * Schedules two local reminders through the Android activity: one from the 12-hour list, or from
 * the wake-up list if the pet is sleeping, and one from the 3-day list. The lists are static
 * arrays filled by Awake, so SetNottifications needs an Awake to have run first. Awake also clears
 * reminders left from a previous session, and RefreshMessages rebuilds the name-bearing texts
 * after a rename.
 */
using UnityEngine;

public class NotifficationsManager : MonoBehaviour 
{
	/// <summary>
	/// Default name until Awake loads a saved PetName.
	/// </summary>
	public static string petName = "Beagle";

	static int time1 = 43200; //12 hours
	static int time2 = 259200; //3 days
	static string[] texts12h;
	static string[] texts3d;
	static string[] textsAwake;

	void Awake()
	{
		if (PlayerPrefs.HasKey ("PetName")) {
			petName = PlayerPrefs.GetString ("PetName");
		}

		// The name is baked into these strings now, so a later rename needs RefreshMessages.
		texts12h = new string[8] {"Did you forget about your " + petName + "? Come play with me!",
			petName + " is hungry! Please feed me!",
			"I want to exercise!",
			"I'm so sleepy, turn off the light.",
			"It's been a long day, put me to nap.",
			"I want to eat some delicious food!",
			"I'm ready to lift some weights!",
			"I want to play with you, pleeease!"
		};
		texts3d = new string[3] {
			"Hello! Can you buy me some new furniture?",
			"Let's make some food or plant some seeds, it's fun!",
			"It's been too long, visit me please!"
		};
		textsAwake = new string[2] {
			"I'm fully refreshed, please turn on the light!",
			"Wake me up please, I'm ready to play!"
			};


		CancelNotiffications ();
	}

	// Reminders are set when the app goes to the background and cancelled when it comes back.
	void OnApplicationPause (bool paused)
	{
		if (paused) {
			SetNottifications (GlobalVariables.petIsSleeping);
		} else {
			CancelNotiffications ();
		}
	}

	public static void RefreshMessages()
	{
		// Rebuilds only the 12-hour list, the one that contains petName.
		texts12h = new string[8] {"Did you forget about your " + petName + "? Come play with me!",
			petName + " is hungry! Please feed me!",
			"I want to exercise!",
			"I'm so sleepy, turn off the light.",
			"It's been a long day, put me to nap.",
			"I want to eat some delicious food!",
			"I'm ready to lift some weights!",
			"I want to play with you, pleeease!"
		};
	}

	public static void SetNottifications(bool sleeping)
	{
		// texts12h is read even for a sleeping pet, so this throws if Awake has not filled the
		// arrays yet.
		Debug.Log ("TEGA: " + texts12h [0]);
		string notiffication1, notiffication2; 
		int r;
		if (sleeping)
		{
			// Random.Range with ints excludes the upper bound, so r is always a valid index, e.g.
			// 0 or 1 for the two wake-up texts.
			r = Random.Range(0,textsAwake.Length);
			notiffication1 = textsAwake [r];
		} else {
			r = Random.Range (0, texts12h.Length);
			notiffication1 = texts12h [r];
		}
		int r2 = Random.Range (0, texts3d.Length);
		notiffication2 = texts3d [r2];

		Debug.Log ("message 1 details: " + notiffication1 + " -> " + r + " ... length: " + notiffication1.Length);
		Debug.Log ("message 2 details: " + notiffication2 + " -> " + r2 + " ... length: " + notiffication2.Length);

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// These fixed IDs are the ones CancelNotiffications uses, so its calls reach these
				// two reminders; the delays are passed as seconds in string form.
				jo.Call("SendNotification", time1.ToString(), notiffication1, 11223310);
				jo.Call("SendNotification", time2.ToString(), notiffication2, 11223311);
			}
		}
	}

	/// <summary>
	/// Schedules one reminder under an ID the caller chooses; CancelNotiffication removes it by the
	/// same ID.
	/// </summary>
	public static void SetNottification(int time, string message, int ID)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("SendNotification", time.ToString(), message, ID);
			}
		}
	}

	public static void CancelNotiffications()
	{
		Debug.Log ("TREBA DA CANCELUJE NOTIFIKACIJE");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("CancelNotification", 11223310);
				jo.Call("CancelNotification", 11223311);
			}
		}
	}

	public static void CancelNotiffication(int ID)
	{
		Debug.Log ("TREBA DA CANCELUJE NOTIFIKACIJU sa ID: " + ID);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("CancelNotification", ID);
			}
		}
	}
}
