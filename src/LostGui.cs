/*
 * Drives the end-of-run dialog for a failed run (type 0) and a finished run (type 1). showLost
 * schedules ShowLostDialog after a delay. ShowLostDialog asks the parent ManageDialog to show the
 * panel, fills texts and toggles panels from the shared Config state, and logs analytics. On a win
 * it also counts finished runs in PlayerPrefs and submits a best time. While the type is 1, Update
 * mirrors the leaderboard message and login state onto the buttons.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LostGui : MonoBehaviour {
	
	//
	// VARIABLES
	//
	public Text textTime;
	public Text textCP;
	public Text textRespawnCP;
	public Text textLeaderboard;
	public Text textNBRespawn;
	public Text textNBRespawnWatch;
	public Text textLeaderboardMsg;
	public GameObject goNewRecordTime;
	public GameObject goNewRecordCP;
	public GameObject goWin;
	public GameObject goLost;
	public GameObject goBuy;
	public GameObject goWinReward;
	public GameObject goTitleWin;
	public GameObject goTitleLost;
	public GameObject goInOneGo;
	public GameObject goLeaderboardHighScore;
	public GameObject goImageAdd;
	public AudioSource audioWin;
	public AudioSource audioLost;
	public AudioSource audioCoins;
	public GameObject animCoins;
	public GameObject animRespawnCoins;
	public Image imgLeaderboardHighscore;
	public Button btLeaderboardHighscore;
	public Button btLeaderboardShow;
	public Button btAchivementShow;
	public Button btRespawn;
	public GameObject goSpecialReward;
	public GameObject goSpecialCar;
	public GameObject goSpecialTexture;
	public Text specialTextNext;

	private AdmobController admobController;
	private int Type;
	public AudioSource audioClic;
	/// <summary>
	/// Grey and blue tints for the highscore button image; Update compares the image colour with
	/// colorBlue to tell whether the button was re-enabled.
	/// </summary>
	private Color colorGris = new Color (58f/255f, 58f/255f, 58f/255f, 210f/255f);
	private Color colorBlue = new Color (33f/255f, 126f/255f, 221f/255f, 210f/255f);


	//
	// UNITY
	//

	void Start () {
		admobController = Config.MyAdmob;
	}

	//
	// FUNC
	//

	public void showLost(bool yes,int type){
		               
		// Stored for the delayed ShowLostDialog and for Update, which both branch on it.
		Type = type;
        
		if(yes){
			
			if (type == 0) {
				audioLost.Play ();

				float waittime = 3f;
				// One-shot flag set by the pause menu's retry: the dialog opens at once and the
				// flag is cleared, so the next loss waits the usual 3 seconds.
				if (Config.LostDirectShow) {
					Config.LostDirectShow = false;
                    waittime = 0f;
				}
				Invoke ("ShowLostDialog", waittime);
			} else {
				Invoke ("ShowLostDialog", 3f);
				// The coin animation starts one second after the dialog appears.
				Invoke ("AddCoins", 4f);

			}
		}else{
			// Hiding goes straight to ManageDialog with no delay.
			GetComponentInParent<ManageDialog>().showLost(false);
		}
	}

	void ShowLostDialog(){
		GetComponentInParent<ManageDialog>().showLost(true);
		goInOneGo.SetActive (false);

		goSpecialReward.SetActive (false);

		if (Type == 0) {
			GoogleAnalytics.Instance.LogEvent ("Course Failed", "CP " + Config.MySmash.CurrentCheck.CP, string.Empty, 0);

			//Check if is it a DNF
			if (Config.MySmash.CurrentCheck.CP > 1) {
				// Past the first checkpoint the lost panel shows; at CP 1 or below the win panel
				// is shown instead.
				goLost.SetActive (true);
				goWin.SetActive(false);
			} else {
				goLost.SetActive (false);
				goWin.SetActive(true);
			}

			goWinReward.SetActive (false);
			goBuy.SetActive (false);
			btRespawn.interactable = true;

			goTitleWin.SetActive(false);
			goTitleLost.SetActive(true);

			textRespawnCP.text = "CP " + Config.MySmash.CurrentCheck.CP.ToString ();
			// Unlimited respawns display INFINITY instead of the star count; CallbackRewardFinish
			// and onHideBuy make the same choice.
			if (Config.UNLIMITEDRESPAWN) {
				textNBRespawn.text = "INFINITY";
			} else {
				textNBRespawn.text = Config.STARS.ToString ();
			}
			textNBRespawnWatch.text = "x" + Config.MySmash.WatchGetReswpawn.ToString ();

			textCP.text = Config.MySmash.CurrentCheck.CP.ToString () +"/"+Config.MySmash.TotalNumberCP;
			goLeaderboardHighScore.SetActive (false);
		} else {
			
			//play sound win
			audioWin.Play();

			// Only a run finished without a retry updates the one-go counter and shows the badge.
			if (Config.MySmash.InOneGO) {
				Config.MyFinishedLD.SetNewFinished ();
				goInOneGo.SetActive (true);
				GoogleAnalytics.Instance.LogEvent ("Course Won", "In one go", string.Empty, 0);

			}else{
				GoogleAnalytics.Instance.LogEvent ("Course Won", "With retry", string.Empty, 0);
			}

			// finishedrun counts wins across sessions; it drives the reward sequence below and is
			// written to disk by the PlayerPrefs.Save at the end.
			int nb = PlayerPrefs.GetInt ("finishedrun", 0);
			nb++;
			PlayerPrefs.SetInt ("finishedrun", nb);

			//special reward  1-> car 2-> texture 3 -> car 4-> texture

			goSpecialCar.SetActive (false);
			goSpecialTexture.SetActive (false);
			specialTextNext.text = "";

			// From the fifth win on, nb matches no branch, so the reward panel stays hidden as set
			// earlier; the fourth win leaves the next-reward text empty.
			if (nb == 1) {
				goSpecialReward.SetActive (true);
				goSpecialCar.SetActive (true);
				specialTextNext.text = "Next reward : Texture";

			} else if (nb == 2) {
				goSpecialReward.SetActive (true);
				goSpecialTexture.SetActive (true);
				specialTextNext.text = "Next reward : Car";
			} else if (nb == 3) {
				goSpecialReward.SetActive (true);
				goSpecialCar.SetActive (true);
				specialTextNext.text = "Next reward : Texture";
			} else if (nb == 4) {
				goSpecialReward.SetActive (true);
				goSpecialTexture.SetActive (true);
				
			}

			goWin.SetActive(true);
			goLost.SetActive (false);

			goTitleWin.SetActive(true);
			goTitleLost.SetActive(false);

			goWinReward.SetActive (true);
			goBuy.SetActive (false);
			btRespawn.interactable = true;

			textCP.text = Config.MySmash.CurrentCheck.CP.ToString () +"/"+Config.MySmash.TotalNumberCP;

			goLeaderboardHighScore.SetActive (false);

			//Submit score
			Config.MyGPSController.GPS_Msg = "";
			// The message was cleared just above, so Update shows only replies to this submission;
			// the submit runs only for a new best time.
			if(Config.MySmash.bestTime){
				goLeaderboardHighScore.SetActive (true);
				// Whether logged in or not, the button is greyed and a login-and-submit call is
				// made; Update turns it back on if a failure message arrives.
				if (Config.MyGPSController.GPS_IsLogin ()) {
					ActiveHighscoreBT (false);
					Config.MyGPSController.GPS_LoginAndSubmitScore (Config.MySmash.currentTime);
				} else {
					ActiveHighscoreBT (false);
					Config.MyGPSController.GPS_LoginAndSubmitScore (Config.MySmash.currentTime);
				}
			}
		}

		textTime.text = Utils.FormatSeconds(Config.MySmash.currentTime,35);
		goNewRecordCP.SetActive (Config.MySmash.bestCp);
		goNewRecordTime.SetActive (Config.MySmash.bestTime);

		// Shown on both outcomes, built from the finished and player counts held by
		// Config.MyFinishedLD.
		textLeaderboard.text = "Only <color=orange>" + Utils.FormatSpaceNumber(Config.MyFinishedLD.finishedLD_Finished) + " / " + Utils.FormatSpaceNumber(Config.MyFinishedLD.finishedLD_Player) + "</color> players\n<size=22>have finished the game without falling!</size>";

		// Flushes the finishedrun counter and any other pending PlayerPrefs changes.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// true re-enables the button in blue and schedules ResetLDMsg, so after 2 seconds the failure
	/// text falls back to the prompt; false greys and disables it.
	/// </summary>
	void ActiveHighscoreBT(bool yes){
		if (yes) {
			Invoke ("ResetLDMsg", 2f);
			goImageAdd.SetActive (true);
			imgLeaderboardHighscore.color = colorBlue;
			btLeaderboardHighscore.interactable = true;
		} else {
			goImageAdd.SetActive (false);
			imgLeaderboardHighscore.color = colorGris;
			btLeaderboardHighscore.interactable = false;
		}
	}

	void ResetLDMsg () {
		Config.MyGPSController.GPS_Msg = "";
	}

	void Update () {
		// Only a won run shows leaderboard text; the message is polled every frame.
		if (Type == 1) {
			//LEADERBOARD SCORE
			if (Config.MyGPSController.GPS_Msg != "") {
				textLeaderboardMsg.text = Config.MyGPSController.GPS_Msg;
				// Only these two exact strings count as failures; other messages are shown but
				// leave the button disabled.
				if (Config.MyGPSController.GPS_Msg == "Submission Error" || Config.MyGPSController.GPS_Msg == "Authentication Failed") {
					ActiveHighscoreBT (true);
				}
			} else {
				textLeaderboardMsg.text = "Click here to submit score";
			}
		}


		// The colour doubles as the enabled flag: only a blue button follows the login state, so a
		// grey one stays disabled.
		if (imgLeaderboardHighscore.color == colorBlue) {
			btLeaderboardHighscore.interactable = !Config.MyGPSController.GPS_IsLoging;
		}

		btLeaderboardShow.interactable = !Config.MyGPSController.GPS_IsLoging;
		btAchivementShow.interactable = !Config.MyGPSController.GPS_IsLoging;
	}

	//BTS
	public void onClick_Home(){
		SceneManager.LoadScene("Garage");
	}

	/// <summary>
	/// Hides the dialog first; RetryMission gets 1 here, while onClick_UseRespawn passes the
	/// current checkpoint.
	/// </summary>
	public void onClick_Retry(){
		Config.MyAudioClic.Play ();
		showLost (false,0);
		Config.myMissionManager.RetryMission(1);

	}

	public void onClick_WatchVideo(){
		goBuy.SetActive (false);
		btRespawn.interactable = true;
	}

	/// <summary>
	/// Reward callback: grants WatchGetReswpawn extra stars, saves them under "stars" and refreshes
	/// the shown count.
	/// </summary>
	public void CallbackRewardFinish(){
		AddRespawnCoins ();
		Config.STARS += Config.MySmash.WatchGetReswpawn;

		PlayerPrefs.SetInt ("stars", Config.STARS);
		PlayerPrefs.Save ();
		if (Config.UNLIMITEDRESPAWN) {
			textNBRespawn.text = "INFINITY";
		} else {
			textNBRespawn.text = Config.STARS.ToString ();
		}
		if (Config.myToast) {
			Config.myToast.showToast ("You have got <color=orange>" + Config.MySmash.WatchGetReswpawn.ToString () + " Respawns </color>!"); 
		}
	}

	public void onClick_UseRespawn(){
		Config.MyAudioClic.Play ();
		Config.myMissionManager.RetryMission(Config.MySmash.CurrentCheck.CP);
	}

	public void OnClickBuy(){
		Config.MyAudioClic.Play ();
		Config.MyManageDialog.OnClickShowBuy(true);
	}

	public void onClick_Leaderboard(){
		Config.MyAudioClic.Play ();
		// Stops the pending message reset so the current leaderboard text stays while the service
		// UI opens.
		CancelInvoke ("ResetLDMsg");
		Config.MyGPSController.GPS_ShowLD ();
	}
	
	public void onClick_Achivement(){
		Config.MyAudioClic.Play ();
		CancelInvoke ("ResetLDMsg");
		Config.MyGPSController.GPS_ShowAchivement ();
	}

	/// <summary>
	/// Manual retry after a failed submission: greys the button again, then resubmits the current
	/// time.
	/// </summary>
	public void onClick_HisgscoreBT(){
		Config.MyAudioClic.Play ();
        ActiveHighscoreBT(false);
		CancelInvoke ("ResetLDMsg");
		Config.MyGPSController.GPS_LoginAndSubmitScore (Config.MySmash.currentTime);

	}

	/// <summary>
	/// Called by ManageDialog when the buy dialog closes; the respawn UI refreshes only if the
	/// player now has stars or unlimited respawns.
	/// </summary>
	public void onHideBuy(){
		if (Config.STARS > 0 || Config.UNLIMITEDRESPAWN) {
			AddRespawnCoins ();
			goBuy.SetActive (false);
			btRespawn.interactable = true;
			if (Config.UNLIMITEDRESPAWN) {
				textNBRespawn.text = "INFINITY";
			} else {
				textNBRespawn.text = Config.STARS.ToString ();
			}
		}
	}

	void ShowInt(){

		if (admobController != null) {
			if (Config.nbMissionJouer % Config.PubHz == 0) {
				bool isLoaded = admobController.showInterstitial ();
				if (isLoaded) {
					Config.nbMissionJouer++;
				}
			} else {
				Config.nbMissionJouer++;
			}
		}
	}

	/// <summary>
	/// Three coin animations, 0.4 s apart, each parented to the lost panel.
	/// </summary>
	void AddCoins(){
		audioCoins.Play ();
		Invoke ("LaunchCoinAnim", 0f);
		Invoke ("LaunchCoinAnim", 0.4f);
		Invoke ("LaunchCoinAnim", 0.8f);
	}

	void LaunchCoinAnim(){
		Instantiate(animCoins, Config.MyManageDialog.LostUI.transform);
	}

	/// <summary>
	/// Two respawn coin animations, 0.6 s apart.
	/// </summary>
	void AddRespawnCoins(){
		audioCoins.Play ();
		Invoke ("LaunchRespawnCoinAnim", 0f);
		Invoke ("LaunchRespawnCoinAnim", 0.6f);
	}

	void LaunchRespawnCoinAnim(){
		Instantiate(animRespawnCoins, Config.MyManageDialog.LostUI.transform);
	}

}
