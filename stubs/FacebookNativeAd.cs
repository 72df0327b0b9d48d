// Stand-in for the native ad component: it requests an ad (none ever arrives here) until loading is cancelled.
using UnityEngine;

public class FacebookNativeAd : MonoBehaviour
{
	public bool loading;

	public void LoadAd ()
	{
		loading = true;
		Debug.Log ("Native ad: loading " + name);
	}

	public void CancelLoading ()
	{
		loading = false;
		Debug.Log ("Native ad: cancelled " + name);
	}
}
