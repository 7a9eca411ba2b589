/*
 * Ends or restarts a mission: losing or winning sets Step 8 or 9, hides the controls and opens the
 * lost/won dialog, and retrying resets the race at the given checkpoint.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

	void Awake() {
		Config.myMissionManager = this;
	}

	public void SpawnCarCP(Transform spawn) {
		Config.MyPlayer.transform.position = spawn.position;
		Config.MyPlayer.transform.rotation = spawn.rotation;
	}

	public void LostMission() {
		Config.Step = 8;
		Config.AllControl.SetActive(false);
		Config.MyManageDialog.myLostGui.showLost(true, 0);
	}

	public void WinMission() {
		Config.Step = 9;
		Config.AllControl.SetActive(false);
		Config.MyManageDialog.myLostGui.showLost(true, 1);
	}

	public void RetryMission(int cp) {
		// From checkpoint 2 on, a respawn costs one star unless respawns are unlimited, and at 0
		// stars the buy offer replaces the retry; checkpoint 1 or below reloads the mission
		// instead.
		if (cp > 1) {
			if (!Config.UNLIMITEDRESPAWN) {
				if (Config.STARS <= 0) {
					//no respawn left: offer to buy
					Config.MyManageDialog.myLostGui.goBuy.SetActive(true);
					Config.MyManageDialog.myLostGui.btRespawn.interactable = false;
					return;
				}
				Config.STARS--;
				PlayerPrefs.SetInt("stars", Config.STARS);
				PlayerPrefs.Save();
			}
			Config.MyManageDialog.myLostGui.showLost(false, 0);
		} else {
			Config.MyManageDialog.myLoadingGui.showLoadingMission(true);
		}
		Config.MySmash.ResetRace(cp);
		Config.MySmash.RetryStartRace();
	}
}
