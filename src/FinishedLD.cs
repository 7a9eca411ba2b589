/*
 * Holds the finished-in-one-go leaderboard values; while the leaderboard service is not signed in
 * they come from a local flag that SetNewFinished sets to 1. Awake reads Config.MyGPSController,
 * so that link must already be set.
 */
using UnityEngine;

public class FinishedLD : MonoBehaviour {

	public int finishedLD_Finished;
	public int finishedLD_Player;

	void Awake() {
		Config.MyFinishedLD = this;
		RefreshFinished();
	}

	public void RefreshFinished() {
		//leaderboard not signed in: only this player is known
		if (!Config.MyGPSController.GPS_IsLogin()) {
			finishedLD_Player = 1;
			finishedLD_Finished = PlayerPrefs.GetInt("finished_inonego", 0);
		}
	}

	public void SetNewFinished() {
		PlayerPrefs.SetInt("finished_inonego", 1);
		PlayerPrefs.Save();
		GoogleAnalytics.Instance.LogEvent("Leaderboard", "Finished in one go", string.Empty, 1);
		RefreshFinished();
	}
}
