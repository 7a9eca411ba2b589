using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GarageSmash : MonoBehaviour {
	[Header("CUSTOM")]
	public CarInfoSmash[] allCars;
	public Material materialPlate;
	public Texture[] texturePlates;
	public Texture[] textureEffects;
	public Texture[] allBodyTextures;

	[Header("DIALOG")]
	public GameObject CanvasInterract;
	public GameObject CanvasCustomize;
	public GameObject CanvasCustomTire;
	public GameObject CanvasCustomPaint;
	public GameObject CanvasCustomPlate;
	public GameObject CanvasCustomMusic;
	public GameObject CanvasLoading;
	public GameObject CanvasCharacter;
	public GameObject CanvasMenu;
	public DailyBonus CanvasDailyBonus;

	[Header("CAMERA")]
	public Transform CustomArmature;
	public Vector3 CustumView_Paint = new Vector3(0f, 135f, 0f);
	public Button viewMoveTireBT;
	public Button viewMovePlateBT;
	public Button viewMovePaintBT;
	public Button viewMoveMusicBT;
	public Transform CustumView_Tire;
	public Transform CustumView_TireLook;
	public Transform CustumView_Plate;
	public Transform CustumView_PlateLook;
	public Transform CustumView_Music;
	public Transform CustumView_MusicLook;
	public AudioSource audioViewMove;
	public Transform CustumView_Character;
	public Transform CustumView_CharacterLook;

	[Header("BUY")]
	public Text textCoins;
	public Text textRespawn;
	public GameObject CanvasBuy;
	public Text textToast;
	public AudioSource audioIAP;

	[Header("CAR PLAY")]
	public GameObject CanvasCarReady;
	public GameObject CanvasCarLockedPrice;
	public GameObject CanvasCarLockedTime;
	public GameObject CanvasCarLockedRun;
	public Text txtTimeUnlock;
	public Text txtCarLockedPrice;
	public Text txtCarLockedRun;
	
	[Header("DIVERS")]
	public GameObject FPS;
	public PaintMenu myPainter;
	public Button btLeaderboard;
	
	[Header("LOADING")]
	public GameObject BtGo;
	public GameObject BtLoading;
	public GameObject BtHome;
	public GameObject BtPleasewait;
	public Text txtLoading;
	public Text textLDBestTime;
	public Text textLDBestCP;
	public Text textLDCoins;
	public Text textLDRespawn;
	public Text textLDLeaderboard;
	public Text txtLDInOneGO;
	public Text txtLDWorldRank;
	public Text txtTips;

	[Header("REALTIME")]
	public bool buyActive;
	public string Step;
	public string StepCustom;
	public string StepCharacter;
	public CarInfoSmash currentCar;
	public AudioSource audioClic;
	public double TimeFirstLaunch;

	private Transform thisTransform;	
	private Vector3 viewStartPos;
	private Vector3 viewCharPos;
	private Quaternion viewStartRot;
	private Quaternion viewCharRot;
	private float countViewMove = Mathf.PI;
	private float SpeedCamMove = 4.5f;
	private Vector3 normalCam;
	private float distanceCustomCar = 4.8f;
	private Quaternion currentRotation;
	private Vector3 backwardUp;
	private Vector3 rotateView = new Vector3(0, 45, 0);
	private Vector2 minAngle = new Vector2(-10, 15);
	private float previousX;
	private float previousY;
	private bool leftClick = false;
	private float TOUCH_SCALE_FACTOR = 0.1f;
	private float countToast = 0;
	private double TimeNow;
	private double TimeLeft;
	private bool CalculUnlockTime = false;
	private float tmpCountSec;
	private static AsyncOperation loadingLevel;
	private int StepLoading = 0;
	private float countWait2Sec = 0;
	private int StepLoadingLabel = 0;
	private float countLoadingLabel = 0;
	private AdmobController admobController;
	private bool showAdmobNow = false;

	private void Awake() {
		Config.MyGarage = this;
		//initialize admob controller
		admobController = Config.MyAdmob;
		//desactivate or not FPS text
		FPS.SetActive (Config.DEBUG);
		//link to my audio source on this
		audioClic = Config.MyAudioClic;
		//get this transfrom in cache
		thisTransform = transform;
		//init toast
		textToast.transform.parent.gameObject.SetActive (false);
		//Load character
		InstanceCharacter ();
		//desactivate controller
		transform.GetComponent <CameraMove> ().ChangeControlFocus (Config.PlayerControlEnum.Character, true);
		//init UI
		SelectUI ("None");
		SelectCustomUI ("None", false);
		SelectCharacterUI ("None");
		//init plate
		ChangePlate (PlayerPrefs.GetInt ("plate", 0));
		//compute camera up/back vector
		backwardUp = new Vector3(0f, Mathf.Sin(15f * Mathf.PI / 180), -1f);
		backwardUp.Normalize();
		//get time of first launch
		string strTime = PlayerPrefs.GetString ("secfirstlaunch", "0");
		TimeFirstLaunch = double.Parse (strTime);
		if (TimeFirstLaunch == 0) {
			TimeSpan t = DateTime.UtcNow - new DateTime (2015, 1, 1);
			TimeFirstLaunch = t.TotalSeconds;
			PlayerPrefs.SetString ("secfirstlaunch", TimeFirstLaunch.ToString ());
			PlayerPrefs.Save ();
		}
		//refreh ironsource banners
		IAS_Manager.RefreshBanners (0, 2, false, null);
		//hide painter
		myPainter.myTexturePainter.gameObject.SetActive(false);
		showAdmobNow = false;
		StepLoading = 0;
		CanvasCharacter.GetComponent<CharacterMenu> ().animDoor.SetTrigger ("CloseDoor");
		CanvasCharacter.GetComponent<CharacterMenu> ().audioDoor.PlayDelayed (0.5f);
	}	

	private void Start() {
		//logscreen
		GoogleAnalytics.Instance.LogScreen("Garage");
		//refresh coins
		RefreshCoins();
		bool interstitialShown = ShowInterstitial();
		//refresh finished leaderboard infos
		Config.MyFinishedLD.RefreshFinished();
		if (interstitialShown) {
			//wait a bit longer while the interstitial plays
			Invoke("ShowDailyBonus", 1.5f);
		} else {
			Invoke("ShowDailyBonus", 1.0f);
		}
		//check infos from leaderboard
		Config.MyGPSController.GPS_GetRank ();
	}

	void ShowDailyBonus() {
		//check if there is a new daily bonus
		CanvasDailyBonus.HaveToShowDailyBonus ();
	}

	void OnEnable() {
		//if mute all -> off
		AudioListener.pause = false;
		//active music
		PlayMusicBackground (true);
	}

	void PlayMusicBackground(bool yes) {
		if (yes) {
			//resume
			GetComponent<AudioSource> ().time = Config.AudioTime;
			if (!GetComponent<AudioSource> ().isPlaying && !Config.muteMusic) {
				GetComponent<AudioSource> ().Play ();
			}
		} else {
			//pause
			Config.AudioTime = GetComponent<AudioSource> ().time;
			GetComponent<AudioSource> ().Stop ();
		}
	}

	void OnApplicationPause(bool isPause) {
		//if mute all is requiered
		if (!isPause && Config.muteAll) {
			//mute off
			AudioListener.pause = true;
		}
	}

	public void ChangePlate(int plate) {
		//change plane texture
		plate = Mathf.Clamp(plate, 0, 7);
		materialPlate.mainTexture = texturePlates[plate];
	}

	public void RefreshCoins() {
		//refesh user square
		textCoins.text = Utils.FormatSpaceNumber(Config.COINS);
		if (Config.UNLIMITEDRESPAWN) {
			textRespawn.text = "INFINITY";
		} else {
			textRespawn.text = Utils.FormatSpaceNumber(Config.STARS);
		}
	}

	public void showToast(string msg) {
		countToast = 4f;
		textToast.text = msg;
		textToast.transform.parent.gameObject.SetActive (true);
	}
	
	void InstanceCharacter() {
		Config.Step = 5;
		Vector3 spawn;
		float yaw;
		if (Config.MyCharacterGO) {
			//folowing old character
			spawn = Config.MyCharacter.transform.position;
			yaw = Config.MyCharacter.transform.eulerAngles.y;
			//destroy old character
			DestroyImmediate(Config.MyCharacterGO);
		} else {
			//load old Id car of first time: select 0 car
			int iCar = PlayerPrefs.GetInt("car-id", 0);
			iCar = Mathf.Clamp(iCar, 0, 9);
			//use car spawn position
			spawn = allCars[iCar].Spawn.position;
			yaw = allCars[iCar].Spawn.eulerAngles.y;
		}
		//Load sdavedCharacter
		int iChar = PlayerPrefs.GetInt("char-id", 0);
		iChar = Mathf.Clamp(iChar, 0, 4);
		GameObject obj = Instantiate (Resources.Load ("character/Character"+iChar), spawn, Quaternion.identity) as GameObject;
		obj.name = "Character";
		obj.transform.eulerAngles = new Vector3(0, yaw, 0);
	}

	private void Update() {
		if (countToast > 0) {
			countToast -= Time.deltaTime;
			if (countToast <= 0) {
				countToast = 0;
				//hide toast
				textToast.transform.parent.gameObject.SetActive (false);
			}
		}
		//enable leaderboard button
		if (!btLeaderboard.interactable && !Config.MyGPSController.GPS_IsLoging) {
			btLeaderboard.interactable = true;
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (StepLoading != 0) {
				//Abort loading
				OnClickPlayAbort ();
			} else if (buyActive) {
				//Back IAP
				OnClickBuyHide ();
			} else if (Step == "Customize") {
				//Back to menu customize
				OnClickBack ();
			} else if(Step == "Character") {
				//Back to menu character
				OnClickBackCharacter ();
			} else {
				//Back to main menu
				OnClickMenu();
			}
		}

		if (Step == "Customize" && StepCustom == "Paint") {
			//Rotate position customize view
			if (Input.GetMouseButtonDown(0) && !EventSystem.current.currentSelectedGameObject) {
				previousX = Input.mousePosition.x;
				previousY = Input.mousePosition.y;
				leftClick = true;
			}
			else if(Input.GetMouseButtonUp(0)) {
				leftClick = false;
			}		
			
			if (leftClick && !myPainter.myTexturePainter.isPainting) {
				float x = Input.mousePosition.x - previousX;
				float y = Input.mousePosition.y - previousY;			
				if(previousY != 0f) {
					RotateView(-y * TOUCH_SCALE_FACTOR * 0.5f, x * TOUCH_SCALE_FACTOR);
				}
				previousX = Input.mousePosition.x;
				previousY = Input.mousePosition.y;
			}
		}

		//refesh loader
		if (StepLoading == 1) {
			//do chow admover now
			if (showAdmobNow) {
				if(admobController != null) {
					admobController.showAd();
				}
				showAdmobNow = false;
			}

			//wait 2 sec
			countWait2Sec += Time.deltaTime;

			//update loading text
			countLoadingLabel += Time.deltaTime;
			if (countLoadingLabel > 0.2f) {
				countLoadingLabel = 0;
				if (StepLoadingLabel == 0) {
					txtLoading.text = "LOADING";
				} else if (StepLoadingLabel == 1) {
					txtLoading.text = "LOADING.";
				} else if (StepLoadingLabel == 2) {
					txtLoading.text = "LOADING..";
				} else if (StepLoadingLabel == 3) {
					txtLoading.text = "LOADING...";
				} else if (StepLoadingLabel == 4) {
					txtLoading.text = "LOADING..";
				} else if (StepLoadingLabel == 5) {
					txtLoading.text = "LOADING.";
				}
				StepLoadingLabel ++;
				if (StepLoadingLabel > 5) {
					StepLoadingLabel = 0;
				}
			}
			
			//do not activate scene now : step empty
			if (countWait2Sec > 3.8f || Config.NOADS) {
				if (loadingLevel != null && loadingLevel.progress > 0.8f) {
					//finished loading
					StepLoading = 2;
					//canvas level
					BtGo.SetActive (true);
					BtLoading.SetActive (false);
					countWait2Sec = 0;
				}
			}
		}

		//calcul time when we can unlock a car extra
		if (CalculUnlockTime) {
			tmpCountSec += Time.deltaTime;
			if (tmpCountSec >= 1) {
				tmpCountSec -= 1;
				TimeLeft --;
			}
			if (TimeLeft <= 0) {
				//time is over : the car is ready
				CalculUnlockTime = false;
				CanvasCarLockedTime.SetActive (false);
				CanvasCarReady.SetActive (true);
			}
			TimeSpan timeLeft = TimeSpan.FromSeconds(TimeLeft);
			txtTimeUnlock.text = string.Format("{0}h {1:D2}m {2:D2}s", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
		}
	}

	public void OnClickLoading() {
		//show choose screen
		SelectUI("Loading");
	}

	public void OnClickPlay() {
		//save music time
		Config.AudioTime = GetComponent<AudioSource> ().time;
		//go play !
		loadingLevel.allowSceneActivation = true;
		loadingLevel = null;
		//hide ad
		if(admobController != null) {
			admobController.hideAd();
		}
		BtGo.SetActive (false);
		BtHome.SetActive (false);
		BtPleasewait.SetActive (true);
	}

	public void OnClickPlayAbort() {
		//hide ad
		if(admobController != null) {
			admobController.hideAd();
		}
		//abort play and return to menu (after Go the level is already let go)
		if (loadingLevel != null) {
			loadingLevel.allowSceneActivation = true;
			loadingLevel = null;
		}
		SceneManager.LoadScene ("Garage");
	}

	private bool ShowInterstitial() {
		bool res = false;
		if (admobController != null) {
			//show admob Interstitial in certain frequency
			if (Config.nbMissionMenu % Config.PubHz == 1 ) {
				res = admobController.showInterstitial ();
				if(res) {
					Config.nbMissionMenu ++;
				}
			} else {
				Config.nbMissionMenu ++;
			}
		}
		return res;
	}

	public void OnClickMenu() {
		//save music time
		Config.AudioTime = GetComponent<AudioSource> ().time;
		//get back to menu
		SceneManager.LoadScene ("Menu");
	}

	public void OnClickLeaderboard() {
		//play audio
		Config.MyGarage.audioClic.Play ();
		//show leaderboard
		Config.MyGPSController.GPS_ShowLD ();
		//desactivate button
		btLeaderboard.interactable = false;
	}

	public void OnClickAchivement() {
		Config.MyGarage.audioClic.Play ();
		Config.MyGPSController.GPS_ShowAchivement ();
	}

	public void OnClickCharacter() {
		SelectUI ("Character");
	}

	public void InterractWithCar(CarInfoSmash item) {
		if (StepLoading != 0) {
			return;
		}
		//same car as before avec click again
		if (currentCar == item) {
			//still nul ? dont go to None state
			if (currentCar == null || Step != "None") {
				return;
			}
		}
		//update current car
		currentCar = item;
		if (currentCar) {
			//refresh custom Armature position
			CustomArmature.position = currentCar.transform.position;
			CustomArmature.rotation = currentCar.transform.rotation;
			//refresh car
			SelectUI ("Interract");
		} else {
			SelectUI ("None");
		}
	}

	private void SelectUI(string step) {
		if (step == Step) {
			return;
		}
		Step = step;
		//disable all canvas
		CanvasInterract.SetActive(false);
		CanvasCustomize.SetActive(false);
		CanvasLoading.SetActive(false);
		CanvasCharacter.SetActive(false);
		CanvasMenu.SetActive(false);

		if (Step == "None") {                   
			//activate all
			CanvasMenu.SetActive(true);   
			//init player controller it self
			transform.GetComponent <CameraMove> ().ChangeControlFocus (Config.PlayerControlEnum.Character, false);
			//enable control
			Config.AllControl.SetActive(true);
		} else if (Step == "Interract") {
			CanvasMenu.SetActive(true);
			//activate good canvas
			CanvasInterract.SetActive(true);
			//refesh car info
			UpdateInfoCar ();
		} else if (Step == "Customize") {
			//save current view
			viewCharPos = thisTransform.position;
			viewCharRot = thisTransform.rotation;
			//restore paint and texturte
			SelectCustomUI("Paint", false);
			//disable control
			Config.AllControl.SetActive(false);
			Config.MyCharacter.InputReset();
		} else if (Step == "Character") {
			//save current view
			viewCharPos = thisTransform.position;
			viewCharRot = thisTransform.rotation;
			//restore paint and texturte
			SelectCharacterUI ("Chooser");
			//disable control
			Config.AllControl.SetActive(false);
			Config.MyCharacter.InputReset();
		} else if (Step == "Loading") {
			//active loading canvas
			CanvasLoading.SetActive(true);
			//disable control
			Config.AllControl.SetActive(false);
			Config.MyCharacter.InputReset();
			//save car Tnow
			int id;
			if (currentCar) {
				id = currentCar.ID;
			} else {
				id = 0;
			}
			PlayerPrefs.SetInt ("car-id", id);
			PlayerPrefs.Save();
			//start loading world
			showAdmobNow = true;
			StepLoading = 1;
			StepLoadingLabel = 0;
			countWait2Sec = 0;
			countLoadingLabel = 0;
			//stop music
			if (GetComponent<AudioSource> ().isPlaying) {
				Config.AudioTime = GetComponent<AudioSource> ().time;
			}
			GetComponent<AudioSource> ().Stop ();
			//canvas level
			BtGo.SetActive (false);
			BtLoading.SetActive (true);
			BtHome.SetActive (true);
			BtPleasewait.SetActive (false);
			loadingLevel = SceneManager.LoadSceneAsync ("FreeFlight");
			loadingLevel.allowSceneActivation = false;
			SetLoadingScreen ();
		}
	}

	private void SelectCustomUI(string step, bool forceCanvasActivateNow) {
		if (step == StepCustom) {
			return;
		}
		//check if onRestore customize is porteant
		if (StepCustom == "Tire") {
			//back tire
			currentCar.RestoreTire ();
		} else if(StepCustom == "Plate") {
			//back to my plate
			ChangePlate(PlayerPrefs.GetInt ("plate", 0));
		} else if (StepCustom == "Music") {
			//changing music : resume
			PlayMusicBackground(true);
		} else if (StepCustom == "Paint") {
			//save texture on disk & back texture on my car
			myPainter.BackAndSaveTexture();
			currentCar.SetMainTexture();
		}
		//save this choice
		StepCustom = step;
		//disable sub Menu
		CanvasCustomPlate.SetActive(false);
		CanvasCustomPaint.SetActive(false);
		CanvasCustomTire.SetActive(false);
		CanvasCustomMusic.SetActive(false);
		//save start position
		viewStartPos = thisTransform.position;
		viewStartRot = thisTransform.rotation;
		countViewMove = 0;
		CustomMenuDisableBT (false);
		if (StepCustom != "None") {
			audioViewMove.Play();
			//desactivate controll
			transform.GetComponent <CameraMove> ().ChangeControlFocus (Config.PlayerControlEnum.None, true);
		}

		if (StepCustom == "Paint") {            
			//refresh custom armatute position
			rotateView = new Vector3(CustumView_Paint.x, CustumView_Paint.y + CustomArmature.eulerAngles.y, CustumView_Paint.z);
			//custom paint at the end of the move camera
			if (forceCanvasActivateNow) {
				CanvasCustomPaint.SetActive(true);
			}
			//begin paint
			myPainter.BeginPaint();
		} else if (StepCustom == "Tire") {
			//click sound
			audioClic.Play();
			//active sub menu
			CanvasCustomTire.SetActive(true);
		} else if (StepCustom == "Plate") {
			//click sound
			audioClic.Play();
			//change to plate custome
			CanvasCustomPlate.SetActive(true);
		} else if (StepCustom == "Music") {
			///click sound
			audioClic.Play();
			//pause music
			PlayMusicBackground(false);
			//show music list
			CanvasCustomMusic.SetActive(true);
		} else if (StepCustom == "Back") {
			//back to customize UI
			CanvasCustomize.SetActive(false);
		} 
	}

	private void SelectCharacterUI(string step) {
		if (step == StepCharacter) {
			return;
		}
		//save this choice
		StepCharacter = step;
		//save start position
		viewStartPos = thisTransform.position;
		viewStartRot = thisTransform.rotation;
		countViewMove = 0;
		if (StepCharacter != "None") {
			audioViewMove.Play();
			//desactivate controll
			transform.GetComponent <CameraMove> ().ChangeControlFocus (Config.PlayerControlEnum.None, true);
		}

		if (StepCharacter == "Chooser") {
			CanvasCharacter.GetComponent<CharacterMenu> ().animDoor.SetTrigger ("OpenDoor");
			Instantiate(Resources.Load("Fade"));
		} else if (StepCharacter == "Back") {
			Instantiate(Resources.Load("Fade"));
			CanvasCharacter.SetActive(false);
			CanvasCharacter.GetComponent<CharacterMenu> ().animDoor.SetTrigger ("CloseDoor");
		} 
	}

	public void OnClickPaint() {
		//activate canvas paint
		SelectUI("Customize");
	}

	//BUY	

	public void OnClickBuyShow() {
		buyActive = true;
		//play audio effect
		audioClic.Play();
		//activate iap canvas
		CanvasBuy.SetActive(true);
		//active iap process
		CanvasBuy.GetComponent<BuyGui>().showBuy();
		//in case of
		textToast.transform.parent.gameObject.SetActive (false);
		//disbale keys
		Config.AllControl.SetActive(false);
		Config.MyCharacter.InputReset();
	}

	public void OnClickBuyHide() {
		buyActive = false;
		//play audio effect
		audioClic.Play();
		//desactivate iap canvas
		CanvasBuy.SetActive(false);
		//refresh user money
		RefreshCoins();
		//enable keys
		Config.AllControl.SetActive(true);
	}

	public void OnClickUnlock() {
		if (Config.COINS >= currentCar.PriceToUnlock) {
			//minus price
			Config.COINS -= currentCar.PriceToUnlock;
			//refresh coins text
			RefreshCoins();
			//unlock car
			PlayerPrefs.SetInt("car-"+currentCar.ID, 1);
			//save new amount of coins
			PlayerPrefs.SetInt ("coins", Config.COINS);
			PlayerPrefs.Save ();
			//display toast
			showToast("Car unlocked !");
			//play sound
			audioIAP.Play ();
			//refresh ui
			UpdateInfoCar ();
		} else {
			//play sound
			audioClic.Play ();
			//display toast
			showToast("You have not enough Coins");
		}
	}


	public void OnClickTire() {
		SelectCustomUI("Tire", true);
	}

	public void OnClickPlate() {
		SelectCustomUI("Plate", true);
	}

	public void OnClickMusic() {
		SelectCustomUI("Music", true);
	}

	public void OnClickPainter() {
		SelectCustomUI("Paint", true);
	}

	public void OnClickBack() {
		SelectCustomUI("Back", true);
	}

	public void OnClickBackCharacter() {
		//refresh previous Character
		CanvasCharacter.GetComponent<CharacterMenu> ().SetNewCharacter ();
		InstanceCharacter ();
		//exit choosing character Step
		SelectCharacterUI("Back");
	}

	private void CustomMenuDisableBT(bool yes) {
		//disable all move custom BT  during changing view
		viewMoveTireBT.interactable = yes;
		viewMovePlateBT.interactable = yes;
		viewMovePaintBT.interactable = yes;
		viewMoveMusicBT.interactable = yes;
	}

	void LateUpdate() {
		if (Step == "Character") {
			if (StepCharacter == "Chooser") {
				if (countViewMove < Mathf.PI) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI) {
						countViewMove = Mathf.PI;
						CanvasCharacter.SetActive(true);
					}
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Character.position, (-Mathf.Cos(countViewMove)+1f)/2);                        			
					//calcu rotation to see correctly roll bar and down window
					Quaternion goodRotate = Quaternion.LookRotation(CustumView_CharacterLook.position - CustumView_Character.position);
					//smooth Camera Rotation
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, goodRotate, (-Mathf.Cos(countViewMove)+1f)/2);
				}
			} else if (StepCharacter == "Back") {
				if (countViewMove < Mathf.PI) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI) {
						countViewMove = Mathf.PI;
					}
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, viewCharPos, (-Mathf.Cos(countViewMove)+1f)/2);                        			
					//smooth Camera Rotation
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, viewCharRot, (-Mathf.Cos(countViewMove)+1f)/2);
				} else {
					SelectUI("None");
				}
			} 
		}


		if (Step == "Customize") {
			if (StepCustom == "Tire") {
				if (countViewMove < Mathf.PI) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI) {
						countViewMove = Mathf.PI;
						//Enable button while view move is finished
						CustomMenuDisableBT(true);
					}
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Tire.position, (-Mathf.Cos(countViewMove)+1f)/2);                        			
					//calcu rotation to see correctly roll bar and down window
					Quaternion goodRotate = Quaternion.LookRotation(CustumView_TireLook.position - CustumView_Tire.position);
					//smooth Camera Rotation
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, goodRotate, (-Mathf.Cos(countViewMove)+1f)/2);
				}
			} else if (StepCustom == "Plate") {
				if (countViewMove < Mathf.PI) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI) {
						countViewMove = Mathf.PI;
						//Enable button while view move is finished
						CustomMenuDisableBT(true);
					}
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Plate.position, (-Mathf.Cos(countViewMove)+1f)/2);                        			
					//calcu rotation to see correctly roll bar and down window
					Quaternion goodRotate = Quaternion.LookRotation(CustumView_PlateLook.position - CustumView_Plate.position);
					//smooth Camera Rotation
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, goodRotate, (-Mathf.Cos(countViewMove)+1f)/2);
				}
			} else if (StepCustom == "Music") {
				if (countViewMove < Mathf.PI) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI) {
						countViewMove = Mathf.PI;
						//Enable button while view move is finished
						CustomMenuDisableBT(true);
					}
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, CustumView_Music.position, (-Mathf.Cos(countViewMove)+1f)/2);                        			
					//calcu rotation to see correctly roll bar and down window
					Quaternion goodRotate = Quaternion.LookRotation(CustumView_MusicLook.position - CustumView_Music.position);
					//smooth Camera Rotation
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, goodRotate, (-Mathf.Cos(countViewMove)+1f)/2);
				}
			} else if (StepCustom == "Paint") {
				if (countViewMove < Mathf.PI *19/20 ) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI *19/20 ) {
						countViewMove = Mathf.PI;
						//Enable button while view move is finished
						CustomMenuDisableBT(true);
						//restore canvas
						CanvasCustomize.SetActive(true);
						CanvasCustomPaint.SetActive(true);
					}
					//calcu camera rotation
					currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
					//calcul new camera pos
					normalCam = CustomArmature.position + currentRotation * backwardUp * distanceCustomCar;
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, normalCam, (-Mathf.Cos(countViewMove)+1f)/2);
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, Quaternion.LookRotation(CustomArmature.position - thisTransform.position), (-Mathf.Cos(countViewMove)+1f)/2);
				} else {
					//calcu camera rotation
					currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
					//calcul new camera pos
					normalCam = CustomArmature.position + currentRotation * backwardUp * distanceCustomCar;
					//refresh camera position
					thisTransform.position = normalCam;
					//smooth Camera Rotation
					thisTransform.LookAt(CustomArmature.position);
				}
			} else if (StepCustom == "Back") {
				if (countViewMove < Mathf.PI) {
					//smooth camera position
					countViewMove += Time.deltaTime * SpeedCamMove;
					if(countViewMove >= Mathf.PI) {
						countViewMove = Mathf.PI;
						//Enable button while view move is finished
						CustomMenuDisableBT(true);
					}
					//smooth position
					thisTransform.position = Vector3.Slerp(viewStartPos, viewCharPos, (-Mathf.Cos(countViewMove)+1f)/2);                        			
					//smooth Camera Rotation
					thisTransform.rotation = Quaternion.Lerp(viewStartRot, viewCharRot, (-Mathf.Cos(countViewMove)+1f)/2);
				} else {
					SelectUI("None");
				}
			} 
		}
	}

	void RotateView(float x, float y)
	{
		//Rotate wanted angle with a clammp
		rotateView += new Vector3 (x, y, 0);
		//Clamp - cam
		rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x, minAngle.y);
	}

	void UpdateInfoCar() {
		//hide all infos
		CanvasCarReady.SetActive (false);
		CanvasCarLockedPrice.SetActive (false);
		CanvasCarLockedTime.SetActive (false);
		CanvasCarLockedRun.SetActive (false);
		CalculUnlockTime = false;
		//was unlocked before ?
		int isUnlocked = PlayerPrefs.GetInt ("car-"+currentCar.ID, 0);
		//special way to unlock : wait
		if (currentCar.TimeToUnlockDay > 0 && !Config.UNLOCKALL) {
			TimeSpan t = DateTime.UtcNow - new DateTime (2015, 1, 1);
			TimeNow = t.TotalSeconds;
			//how much second pass ?
			TimeLeft = (TimeNow - TimeFirstLaunch);
			if (TimeLeft > (currentCar.TimeToUnlockDay * 86400)) {
				CanvasCarReady.SetActive(true);
			} else {
				//init time left to calcul remaining seconds
				TimeLeft = (currentCar.TimeToUnlockDay * 86400) - TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0;
				//print 00h 00m 00s
				CanvasCarLockedTime.SetActive(true);
			}
		} else if (currentCar.FinishedRunUnlock > 0 && !Config.UNLOCKALL) {
			int countFinished = PlayerPrefs.GetInt ("finishedrun", 0);
			if(countFinished >= currentCar.FinishedRunUnlock) {
				CanvasCarReady.SetActive(true);
			} else {
				txtCarLockedRun.text = currentCar.FinishedRunUnlock+" TIME";
				//show runs needed
				CanvasCarLockedRun.SetActive(true);
			}
		} else if (currentCar.PriceToUnlock == 0 || isUnlocked == 1 || Config.UNLOCKALL) {
			CanvasCarReady.SetActive(true);
		} else {
			CanvasCarLockedPrice.SetActive (true);
			txtCarLockedPrice.text = currentCar.PriceToUnlock.ToString();
		}
	}

	private void SetLoadingScreen() {
		//hide line text
		txtLDInOneGO.gameObject.SetActive (false);
		txtLDWorldRank.gameObject.SetActive (false);

		//display finished if ok
		if (PlayerPrefs.GetInt ("finished_inonego", 0) == 1) {
			txtTips.text = "<color=lime>CONGRATULATION !</color> <color=white>You have finished the course <color=orange>WITHOUT FALLING</color></color>";
		}		
		//take data from data
		int bestcp = PlayerPrefs.GetInt ("bestcp", 0);
		//take best time
		if (bestcp == 0) {
			textLDBestTime.text = "--:--.<size=35>--</size>";
			textLDBestCP.text = "0/13";
		} else if (bestcp == 13) {
			if (PlayerPrefs.GetInt ("finished_inonego", 0) == 1) {
				txtLDInOneGO.gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("gps_rank", 0) > 0) {
				txtLDWorldRank.gameObject.SetActive (true);
				txtLDWorldRank.text = "RANK #"+PlayerPrefs.GetInt ("gps_rank", 0);
			}
			//take checkpoint time / GPS online time
			float highscore = PlayerPrefs.GetFloat ("gps_highscore", 0f);
			float cpTime = PlayerPrefs.GetFloat ("cp" + bestcp + "-time", 0f);
			float bestime;
			//GPS high score time is 25 or 30 sec for ordi high speed disk: use CPTime because it's badly saved
			if (highscore < 30) {
				bestime = cpTime;
			} else {
				bestime = Mathf.Min (highscore, cpTime);
			}
			textLDBestTime.text = Utils.FormatSeconds (bestime, 35);
			textLDBestCP.text = bestcp + "/13";
		} else {
			float cpTime = PlayerPrefs.GetFloat ("cp" + bestcp + "-time", 0f);
			textLDBestTime.text = Utils.FormatSeconds (cpTime, 35);
			textLDBestCP.text = bestcp + "/13";
		}
		//user coins
		textLDCoins.text = Utils.FormatSpaceNumber (Config.COINS);
		if (Config.UNLIMITEDRESPAWN) {
			textLDRespawn.text = "INFINITY";
		} else {
			textLDRespawn.text = Utils.FormatSpaceNumber (Config.STARS);
		}
		textLDLeaderboard.text = "Only <color=orange>"+Utils.FormatSpaceNumber(Config.MyFinishedLD.finishedLD_Finished)+" / "+Utils.FormatSpaceNumber(Config.MyFinishedLD.finishedLD_Player)+"</color> players\n<size=20>have finished the game without falling!</size>";
	}

	public void OnClickResetPlayerPref() {
		PlayerPrefs.DeleteAll ();
		//game state and coins follow the cleared prefs
		Config.Load ();
		RefreshCoins ();
	}
}
