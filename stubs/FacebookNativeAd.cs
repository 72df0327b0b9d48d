// Stand-in for the native ad component: it requests an ad (none ever arrives here) until loading is cancelled.
using UnityEngine;

public class FacebookNativeAd : MonoBehaviour
{
	public void LoadAd ()
	{
		Debug.Log ("Native ad: loading " + name);
	}

	public void CancelLoading ()
	{
		Debug.Log ("Native ad: cancelled " + name);
	}
}
