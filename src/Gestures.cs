using UnityEngine;

/// <summary>
/// The pet's gestures (on the pet): its animator, the neck it is dragged by, and the need message
/// cloud.
/// </summary>
public class Gestures : MonoBehaviour {

	public static Gestures Instance;

	public Animator animator;
	public bool gesturesEnabled = true;
	public GameObject neck;
	public Vector3 tempNeckPosition;
	public float bottomNeckLimit;
	public bool petFollowControls, initiateNeckDrag;

	void Awake () {
		Instance = this;
		animator = GetComponent<Animator> ();
	}

	//need 1 hungry, 2 wants exercise; RequestFoodOrFitness turns the gestures on again when the state ends
	public void ShowNeedMessage (int need)
	{
		Transform cloud = transform.Find ("MessageHolder/AnimationHolder");
		cloud.Find ("Hungry").gameObject.SetActive (need == 1);
		cloud.Find ("Exercise").gameObject.SetActive (need == 2);
		cloud.GetComponent<Animator> ().Play ("CloudMessageArriving");
		VariablesManager.Instance.messageShown = true;
		gesturesEnabled = false;
	}

	public void NoTickle ()
	{
		animator.SetBool ("Tickle", false);
	}

	//Food taken from the plates goes back at once (only the kitchen shows them)
	public void ReturnFoodInstant ()
	{
		if (VariablesManager.Instance.lastActiveRoomID == 2) {
			FoodManager.Instance.SetFoodOnPlates ();
		}
	}
}
