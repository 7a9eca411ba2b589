/*
 * Runs the checkpoint race and registers itself as Config.MySmash. Start calls ResetRace and then
 * RetryStartRace, and StartRaceTrigger later calls StartRace to begin timing. ResetRace places the
 * car at a checkpoint. GetCheckpoint saves the best checkpoint, best times and coins to
 * PlayerPrefs, then moves to the next checkpoint or wins at the last one. Update drains and
 * refills the nos gauge and advances the clock. Checkpoint numbers are 1-based while allCheckpoint
 * and allAddCP are 0-based, so checkpoint n uses index n-1.
 */
using UnityEngine;

public class MissionSmash : MonoBehaviour {
	
	[Header("CONFIG")]
	public CheckpointSmash[] allCheckpoint;
	public GameObject[] allAddCP;
	public SmashUI smashUI;
	public Animator animBarrier;
	public GameObject colisionStart;
	public AudioSource audioBonus;
	public AudioSource audioBackground;

	[Header("REALTIME")]
	public CheckpointSmash CurrentCheck;
	public CheckpointSmash LastCheck;
	public GameObject goAdditionalCurrentCheck;
	public float currentTime = 0f;
	public bool bestCp;
	public bool bestTime;
	public float timeEndCP = 0f;
	/// <summary>
	/// Respawn count for the current run; RetryStartRace adds one after each respawn and StartRace
	/// resets it.
	/// </summary>
	public int RS = 0;
	public bool ResetPlayerPref;
	public Config.PlayerControlEnum startPlayerControl;
	bool isUsingNos;
    public float SpeedUseNos = 1f;
	public float SpeedRecoveryNos = 1.5f;
	/// <summary>
	/// allCheckpoint must hold at least this many entries, and reaching this checkpoint number ends
	/// the race.
	/// </summary>
	public int TotalNumberCP = 20;
	
	
	[Header("BALANCE")]
	public int WatchGetReswpawn = 3;
	public int PenalityRespawn = 3;
	public int BonusTimeTime = 5;
	public float Nos = 1f;
	public bool InOneGO = true;
	
	
	[Header("DEBUG")]
	public int CPSpawnCarPos = 1;
    private CameraMove myCameraMove;

	
	void Awake()
	{
        InOneGO = true;
		RS = 0;
		Config.MySmash = this;
		
		// Deletes every saved key, including best times and coins, each time the scene wakes.
		if(ResetPlayerPref)
		{
			PlayerPrefs.DeleteAll();
		}

		if(Config.DEBUG)
		{
			Config.PlayerControl = startPlayerControl;
		}
		else
		{
			Config.PlayerControl = Config.PlayerControlEnum.Character;
		}
		
		int entry_musiccar = PlayerPrefs.GetInt("musiccar", 0);
		// 0 loads music0 and 2 to 5 load the matching clip; 1 skips loading and leaves the clip as
		// set. Out-of-range values are clamped.
		entry_musiccar = Mathf.Clamp(entry_musiccar, 0, 5);
        //0 default, 1 off, 2+ specifique
		if(entry_musiccar != 1)
		{
			audioBackground.clip = (AudioClip)Resources.Load("music/music"+entry_musiccar);
		}
	}
	
	
	void Start()
	{
        myCameraMove = Camera.main.GetComponent<CameraMove>();
		if(Config.DEBUG)
		{
			ResetRace(CPSpawnCarPos);
		}
		else
		{
			ResetRace(1);
		}
		RetryStartRace();
	}
	
	
	
	/// <summary>
	/// Puts the race at 1-based checkpoint spawnCP. It hides every checkpoint's objects, then shows
	/// the current one and keeps the previous one's persistent objects. A spawnCP above 1 is a
	/// respawn and adds PenalityRespawn seconds, e.g. 3 turns 42.0 into 45.0. A spawnCP of 1 closes
	/// the barrier and returns to the pre-start step 0.
	/// </summary>
	public void ResetRace(int spawnCP)
	{
		//hideAll
		for(int i = 0; i < TotalNumberCP; i++)
		{
			allCheckpoint[i].ActiveHideObject(false);
		}
		
		//hideAll
		for(int i = 0; i < TotalNumberCP; i++)
		{
			allCheckpoint[i].ActiveHideObjectPersistOneMoreCP(false);
		}
		
		if(spawnCP > 1)
		{
			InOneGO = false;
			Config.MissionStep = 1;
			
			currentTime += PenalityRespawn;
			smashUI.SetTime(currentTime);
			
			smashUI.SetPenality("RESPAWN\n+"+PenalityRespawn+"sec", Color.red);
		}
		else
		{
			InOneGO = true;
			CloseBarrier();
			Config.MissionStep = 0;
		}
		
		Config.MyPlayer.ResetAndRepare();
		
		smashUI.SetDisableMission();
		smashUI.SetCoins(Config.COINS);
		smashUI.CancelInvoke();
		
		// Drops pending OpenBarrier or AddCoins calls so they don't fire into the reset race.
		CancelInvoke();
		
		CurrentCheck = allCheckpoint[spawnCP-1];
		if(spawnCP > 1)
		{
			LastCheck = allCheckpoint[spawnCP-2];
		}
		else
		{
			LastCheck = null;
		}
		CurrentCheck.SetActive(true);
		CurrentCheck.ActiveHideObject(true);
		CurrentCheck.ActiveHideObjectPersistOneMoreCP(true);
		
		if(LastCheck)
		{
			LastCheck.ActiveHideObjectPersistOneMoreCP(true);
		}
		
		
		if(goAdditionalCurrentCheck)
		{
			Destroy(goAdditionalCurrentCheck);
		}
		
		if(Config.DEBUG)
		{
			if(GameObject.Find("addCP"+CurrentCheck.CP))
			{
				DestroyImmediate(GameObject.Find("addCP"+CurrentCheck.CP));
			}
		}
		
		// The previous copy was destroyed above, so only one set of extra objects exists at a
		// time.
		goAdditionalCurrentCheck = Instantiate(allAddCP[CurrentCheck.CP-1]);

		Config.myMissionManager.SpawnCarCP(CurrentCheck.Spawn);
		// A MaxSpeed of 0 or less restores the default speed; a limit below 210 also shows the
		// speed-change notice.
		if(CurrentCheck.MaxSpeed > 0)
		{
			Config.MyPlayer.SetCustomMaxspeed(CurrentCheck.MaxSpeed);
			if(CurrentCheck.MaxSpeed < 210)
			{
				smashUI.ChangeSpeed();
			}
		}
		else
		{
			Config.MyPlayer.SetDefaultMaxspeed();
		}

		// A NoNos checkpoint starts with an empty gauge; others start full.
		if(CurrentCheck.NoNos)
		{
			Nos = 0;
			smashUI.SetNosFill(Nos);
		}
		else
		{
			Nos = 1;
			smashUI.SetNosFill(Nos);
		}
		
		smashUI.SetCPNoNos(CurrentCheck.NoNos);
		
		smashUI.SetCP(CurrentCheck.CP);
		smashUI.SetTime(currentTime);
		
		// Replaces the character with the one chosen by char-id, clamped to 0..4. It is placed at
		// the car's interaction collider and turned 35 degrees from the car's heading.
		if(Config.MyCharacterGO)
		{
			DestroyImmediate(Config.MyCharacterGO);
		}
		Vector3 posBesideCar = Config.MyPlayer.interactionCar.interactionStartCollider.transform.position;
		
		
		
		//character
		int entry_character = PlayerPrefs.GetInt("char-id",0);
		entry_character = Mathf.Clamp(entry_character, 0, 4);		
		
		GameObject myCharacter = (GameObject)Instantiate(Resources.Load("character/Character"+entry_character), posBesideCar, Quaternion.identity);
		myCharacter.name = "Character";
		
		myCharacter.transform.eulerAngles = new Vector3(0, Config.MyPlayer.transform.eulerAngles.y+35, 0);
        
	}
	
	
	/// <summary>
	/// The clock starts at -4, and SetTime shows negative times as zero. The barrier opens after 3
	/// seconds.
	/// </summary>
	public void StartRace()
	{
		Config.MissionStep = 1;
		currentTime = -4;
		InOneGO = true;
		RS = 0;
		
		smashUI.StartRace();
		Invoke("OpenBarrier", 3);
        
		GoogleAnalytics.Instance.LogScreen("Ingame");

		audioBackground.Play();
	}
	
	
	/// <summary>
	/// After a respawn it counts another retry, shows the mission UI and restarts the music. Both
	/// paths force the character into the car and hide controls for 2 seconds by setting
	/// Config.Step to 7, then to 5.
	/// </summary>
	public void RetryStartRace()
	{
		Config.MyManageDialog.ResetStatusInterractCar();
		if(!InOneGO)
		{
			//change UI for retry
			smashUI.SetEnableMission();
			RS += 1;
			smashUI.SetInOneGo(RS);
            Config.MyCharacter.interaction.ForceGetInCar = true;
			HideControl();
			Invoke("ShowControl", 2f);

			audioBackground.Play();
		}
		else
		{
			smashUI.SetInOneGo(0);
            Config.MyCharacter.interaction.ForceGetInCar = true;
			HideControl();
			Invoke("ShowControl", 2f);
		}
        myCameraMove.ChangeControlFocus(Config.PlayerControlEnum.Character, true);
	}
	
	
	void ShowControl()
	{
		Config.Step = 5;
	}
	
	
	void HideControl()
	{
		Config.AllControl.SetActive(false);
		Config.Step = 7;
	}
	
	
	/// <summary>
	/// Records use CurrentCheck.CP while the end test and the next index use check.CP, so the two
	/// must match. A time is saved when no best exists (stored 0) or when it beats the stored best.
	/// Past the last checkpoint the player gets 3 stars and the mission is won. Otherwise
	/// allCheckpoint[check.CP] is the next checkpoint, because the indices are 0-based.
	/// </summary>
	public void GetCheckpoint(CheckpointSmash check)
	{
		//count the best time and save it to PlayerPrefs
		bestCp = false;
		bestTime = false;
		int bestcpEntry = PlayerPrefs.GetInt("bestcp", 0);
		if(CurrentCheck.CP > bestcpEntry)
		{
			bestCp = true;
			PlayerPrefs.SetInt("bestcp", CurrentCheck.CP);
		}
		timeEndCP = currentTime;
		float BestTimeCP = PlayerPrefs.GetFloat("cp"+CurrentCheck.CP+"-time",0);
		if(currentTime < BestTimeCP || BestTimeCP == 0)
		{
			bestTime = true;
			PlayerPrefs.SetFloat("cp"+CurrentCheck.CP+"-time",currentTime);
		}
		//coins
		int addCoins = CurrentCheck.Coins;
		Config.COINS += addCoins;
		PlayerPrefs.SetInt("coins", Config.COINS);
		
		
		
		if(check.CP >= TotalNumberCP)
		{
			//add stars
			Config.STARS += 3;
			PlayerPrefs.SetInt("stars", Config.STARS);

			audioBackground.Stop();
			Config.myMissionManager.WinMission();
        }
		else
		{
			//earnCoins
			smashUI.SetCoinsEarn(Config.COINS-addCoins, addCoins);
			Invoke("AddCoins", 3f);
			
			float deltaTime;
			// The delta compares against the earlier best: 50.5 now against 52.0 stored gives
			// -1.5. With no stored best it is 0.
			if(BestTimeCP == 0)
			{
				deltaTime = 0;
			}
			else
			{
				deltaTime = currentTime - BestTimeCP;
			}
			smashUI.ShowCheckpointTime(currentTime, deltaTime);
			
			
			// Refills the gauge after a NoNos checkpoint; the next checkpoint's NoNos flag can
			// empty it again below.
			if(CurrentCheck.NoNos)
			{
				Nos = 1;
				smashUI.SetNosFill(Nos);
			}
		


			//hide last check
			CurrentCheck.ActiveHideObject(false);
			
			
			// Only the checkpoint two back loses its persistent objects; the one just passed keeps
			// them as the new LastCheck.
			if(LastCheck)
			{
				LastCheck.ActiveHideObjectPersistOneMoreCP(false);
			}
			
			
			LastCheck = CurrentCheck;
			CurrentCheck = allCheckpoint[check.CP];
			CurrentCheck.SetActive(true);
			CurrentCheck.ActiveHideObject(true);
			CurrentCheck.ActiveHideObjectPersistOneMoreCP(true);
			smashUI.SetCP(CurrentCheck.CP);
			
			
			if(goAdditionalCurrentCheck)
			{
				Destroy(goAdditionalCurrentCheck);
			}
			
			goAdditionalCurrentCheck = Instantiate(allAddCP[CurrentCheck.CP-1]);
			
			if(CurrentCheck.MaxSpeed > 0)
			{
				Config.MyPlayer.SetCustomMaxspeed(CurrentCheck.MaxSpeed);
				if(CurrentCheck.MaxSpeed < 210)
				{
					smashUI.ChangeSpeed();
				}
			}
			else
			{
				Config.MyPlayer.SetDefaultMaxspeed();
			}

			if(CurrentCheck.NoNos)
			{
				Nos = 0;
				smashUI.SetNosFill(Nos);
			}
			
			smashUI.SetCPNoNos(CurrentCheck.NoNos);
			
		}
		PlayerPrefs.Save();
	}
	
	
	void Update()
	{
		// Nos and the clock advance only while the mission runs and Config.Step is 1, so the
		// periods with hidden controls don't count.
		if(Config.MissionStep != 1 || Config.Step != 1)
		{
			return;
		}

		// Nos starts only above 0.8 throttle, but it keeps running at any throttle until the
		// player stops requesting it.
		if(Config.MyPlayer.wantToUseNos && Config.MyPlayer.RCCController._gasInput > 0.8f)
		{
			isUsingNos = true;
		}
		else if(!Config.MyPlayer.wantToUseNos)
		{
			isUsingNos = false;
		}
		
		//CP speed without nos cannot use nos
		if(CurrentCheck.NoNos)
		{
			Nos = 0;
		}
		
		//use nos
		if(isUsingNos)
		{
			// At the default rate of 1, a full gauge lasts one second; at empty the car's nos
			// speed is switched off.
			Nos -= Time.deltaTime*SpeedUseNos;
			//no more
			if(Nos <= 0)
			{
				Nos = 0;
				
				Config.MyPlayer.SetNosSpeed(false);
			}
			//UI
			smashUI.SetNosFill(Nos);
		}
		else
		{
			//recovery nos
			if(Nos < 1)
			{
				// The gauge refills only while grounded; at the default rate of 1.5 an empty gauge
				// fills in about 0.67 seconds.
				if(Config.MyPlayer.isGrounded)
				{
					Nos += Time.deltaTime*SpeedRecoveryNos;
					if(Nos > 1)
					{
						Nos = 1;
					}
					
					//UI
					if(CurrentCheck.NoNos)
					{
						smashUI.SetNosFill(0);
					}
					else
					{
						smashUI.SetNosFill(Nos);
					}
				}
			}
		}
		currentTime += Time.deltaTime;
		smashUI.SetTime(currentTime);
	}
	

	void OpenBarrier()
	{
        animBarrier.SetBool("Open", true);
		colisionStart.SetActive(false);
	}
	
	void CloseBarrier()
	{
        animBarrier.SetBool("Open", false);
		colisionStart.SetActive(true);
	}
	
	void AddCoins()
	{
		smashUI.AddCoins();
	}
	
	
	public void GetBonusTime()
	{
		//loose time
		audioBonus.Play();
		// With BonusTimeTime 5, a clock at 40.0 drops to 35.0.
		currentTime -= BonusTimeTime;
		smashUI.SetPenality("BONUS\n-"+BonusTimeTime+"sec", Color.green);
	}
	
	public void GetBonusNos()
	{
		audioBonus.Play();
		Nos = 1f;
		smashUI.SetNosFill(Nos);
		smashUI.SetBonusNos();
		// Turns nos speed back on if the player is still requesting nos.
		if(Config.MyPlayer.wantToUseNos)
		{
			Config.MyPlayer.SetNosSpeed(true);
		}
	}
	
}
