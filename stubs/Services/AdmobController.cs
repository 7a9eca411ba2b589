// A plain stand-in for the ad service: no ad is ever loaded, so nothing is shown.
using UnityEngine;

public class AdmobController : MonoBehaviour {

	void Awake() {
		Config.MyAdmob = this;
	}

	public void showAd() {
		Debug.Log("ads: no banner loaded");
	}

	public void hideAd() {
	}

	public bool showInterstitial() {
		return false;
	}
}
