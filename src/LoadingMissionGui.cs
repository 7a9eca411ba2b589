/*
 * Runs the loading panel shown before a mission. showLoadingMission(true) pauses audio, shows an
 * ad and fills the panel's texts from PlayerPrefs and Config. It then resets the timers and
 * enables this component. Update animates the LOADING label until 3.8 seconds pass or Config.NOADS
 * is set, then swaps the loading button for the go button and disables itself.
 * showLoadingMission(false) resumes audio, hides the ad and calls ShowInt, which shows an
 * interstitial once every Config.PubHz missions, counted in Config.nbMissionJouer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMissionGui : MonoBehaviour {

	public Text textBestTime;
	public Text textBestCP;
	public Text textCoins;
	public Text textRespawn;
	public Text textLeaderboard;
	public Text txtInOneGO;
	public Text txtWorldRank;
	public Text txtTips;
	public Text Loading;
	public GameObject BtGo;
	public GameObject BtLoading;
	/// <summary>
	/// Seconds since the panel was shown; at 3.8 the go button replaces the loading button.
	/// </summary>
	float countLoading = 0;
	float countLoadingLabel = 0;
	/// <summary>
	/// Cycles 0 to 5, advancing one step each time countLoadingLabel passes 0.2 seconds.
	/// </summary>
	int StepLoadingLabel = 0;

	private AdmobController admobController;

	void Awake()
	{
		admobController = Config.MyAdmob;
	}

	void Update()
	{
		countLoading += Time.deltaTime;
		countLoadingLabel += Time.deltaTime;

		// Steps 0 to 5 give 0, 1, 2, 3, 2, 1 dots, so the dots grow and then shrink over about 1.2
		// seconds.
		if(countLoadingLabel > 0.2f)
		{
			countLoadingLabel = 0;
			if(StepLoadingLabel == 0)
			{
				Loading.text = "LOADING";
			}
			else if(StepLoadingLabel == 1)
			{
				Loading.text = "LOADING.";
			}
			else if(StepLoadingLabel == 2)
			{
				Loading.text = "LOADING..";
			}
			else if(StepLoadingLabel == 3)
			{
				Loading.text = "LOADING...";
			}
			else if(StepLoadingLabel == 4)
			{
				Loading.text = "LOADING..";
			}
			else if(StepLoadingLabel == 5)
			{
				Loading.text = "LOADING.";
			}
			StepLoadingLabel ++;
			if(StepLoadingLabel > 5)
			{
				StepLoadingLabel = 0;
			}
		}
		// Disabling the component stops Update, so the buttons are swapped only once per showing.
		if(countLoading >= 3.8f || Config.NOADS)
		{
			this.enabled = false;
			BtGo.SetActive(true);
			BtLoading.SetActive(false);
		}
	}

	public void showLoadingMission(bool yes)
	{
		//freeze audio
		GetComponentInParent<ManageDialog>().showLoadingMission(yes);
		// AudioListener.pause mutes all game audio while the panel is up and resumes it when the
		// panel is hidden.
		AudioListener.pause = yes;
		if(yes)
		{
			if(admobController != null)
			{
				admobController.showAd();
			}

			// Both labels start hidden and are shown below only when the best checkpoint entry is
			// 13 and the matching PlayerPrefs values are set.
			txtInOneGO.gameObject.SetActive(false);
			txtWorldRank.gameObject.SetActive(false);

			if(PlayerPrefs.GetInt("finished_inonego", 0) == 1)
			{
				txtTips.text = "<color=lime>CONGRATULATION !</color> <color=white>You have finished the course <color=orange>WITHOUT FALLING</color></color>";
			}

			//get bestcp
			int bestCPEntry = PlayerPrefs.GetInt("bestcp", 0);
			//not played
			if(bestCPEntry == 0)
			{
				textBestTime.text = "--:--.<size=35>--</size>";
				textBestCP.text = "0/"+Config.MySmash.TotalNumberCP;
			}
			else if(bestCPEntry == 13)
			{
				if(PlayerPrefs.GetInt("finished_inonego", 0) == 1)
				{
					txtInOneGO.gameObject.SetActive(true);
				}


				if(PlayerPrefs.GetInt("gps_rank", 0) > 0)
				{
					txtWorldRank.gameObject.SetActive(true);
					txtWorldRank.text = "RANK #"+PlayerPrefs.GetInt("gps_rank", 0);
				}

				float timeOfTheBestRace;
				float gpsHighScore = PlayerPrefs.GetFloat("gps_highscore", 0);
				float localHighScore = PlayerPrefs.GetFloat("cp"+bestCPEntry+"-time",0);

				// A gps_highscore under 30 seconds, including the default 0, is ignored in favour
				// of the local time; otherwise the lower time wins, e.g. 95.2 and 97.0 show 95.2.
				if(gpsHighScore < 30)
				{
					timeOfTheBestRace = localHighScore;
				}
				else
				{
					timeOfTheBestRace = Mathf.Min(gpsHighScore, localHighScore);
				}
				//text
				textBestTime.text = Utils.FormatSeconds(timeOfTheBestRace,35);
				textBestCP.text = bestCPEntry+"/"+Config.MySmash.TotalNumberCP;
			}
			else
			{
				float BestTimeCP = PlayerPrefs.GetFloat("cp"+bestCPEntry+"-time",0);
				//text
				textBestTime.text = Utils.FormatSeconds(BestTimeCP,35);
				textBestCP.text = bestCPEntry+"/"+Config.MySmash.TotalNumberCP;
			}

			//coins
			textCoins.text = Utils.FormatSpaceNumber(Config.COINS);
			
			//respaws
			if(Config.UNLIMITEDRESPAWN)
			{
				textRespawn.text = "INFINITY";
			}
			else
			{
				textRespawn.text = Utils.FormatSpaceNumber(Config.STARS);
			}
			
			//leaderboard
			textLeaderboard.text = "Only <color=orange>"+Utils.FormatSpaceNumber(Config.MyFinishedLD.finishedLD_Finished)+" / "+Utils.FormatSpaceNumber(Config.MyFinishedLD.finishedLD_Player)+"</color> players\n<size=20>have finished the game without falling!</size>";
			
			
			countLoading = 0;

			// In debug the timer jumps to 999, so the next Update shows the go button at once.
			if(Config.DEBUG)
			{
				countLoading = 999;
			}
			
			countLoadingLabel = 0;
			StepLoadingLabel = 0;
			BtGo.SetActive(false);
			BtLoading.SetActive(true);
			this.enabled = true;
		}
		else
		{
			IAS_Manager.RefreshBanners(0, 1, false);
			if(admobController != null)
			{
				admobController.hideAd();
			}
            ShowInt();
		}
	}

	/// <summary>
	/// Shows an interstitial only when Config.nbMissionJouer is a multiple of Config.PubHz, and
	/// advances the counter there only if showInterstitial returns true, so a missing ad is retried
	/// next time. With PubHz 3, counts 1 and 2 just advance and count 3 tries the ad. Nothing
	/// happens when admobController is null.
	/// </summary>
	void ShowInt()
	{
		if(admobController != null)
		{
			//show interstitial
			if(Config.nbMissionJouer % Config.PubHz == 0)
			{
				bool ISReady = admobController.showInterstitial();
				if(ISReady)
				{
					Config.nbMissionJouer ++;
				}
			}
			else
			{
				Config.nbMissionJouer ++;
			}
		}
    }
}
