// A plain stand-in for the leaderboard and sign-in service: sign-in is always refused.
using UnityEngine;

public class GPSController : MonoBehaviour {

	public string GPS_Msg = "";
	public bool GPS_IsLoging;

	void Awake() {
		Config.MyGPSController = this;
	}

	public bool GPS_IsLogin() {
		return false;
	}

	public void GPS_GetRank() {
	}

	public void GPS_ShowLD() {
		SignIn();
	}

	public void GPS_ShowAchivement() {
		SignIn();
	}

	public void GPS_LoginAndSubmitScore(float score) {
		SignIn();
	}

	void SignIn() {
		Debug.Log("sign-in: refused");
		GPS_IsLoging = false;
		GPS_Msg = "Authentication Failed";
	}
}
