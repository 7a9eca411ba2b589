/*
 * Runs the pause menu, keyed on Config.Step. askForPause either pauses (freezing time, muting
 * audio, hiding controls, filling the menu from Config) or resumes. The control, hand and quality
 * options write both Config and PlayerPrefs and switch which ManageGUI pad textures are active.
 * Awake looks up ManageQuality on the object named Fps and ManageGUI on ControlManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PauseGui : MonoBehaviour {

	ManageGUI myGui;
	ManageQuality myQuality;

	public Text textQuality;
	public Text textControl;
	public GameObject btRetryingMission;

	public Image imgCtrlButton;
	public Image imgCtrlWheel;
	public Image imgCtrlGyro;

	public Sprite ctrlButton1;
	public Sprite ctrlButton2;
	public Sprite ctrlWheel1;
	public Sprite ctrlWheel2;
	public Sprite ctrlGyro1;
	public Sprite ctrlGyro2;

	public Toggle optLefthand;
	public Slider sliderQuality;

	void Awake(){
		myQuality = (ManageQuality)GameObject.Find ("Fps").GetComponent (typeof(ManageQuality));
		myGui = (ManageGUI)GameObject.Find ("ControlManager").GetComponent (typeof(ManageGUI));
	}

    void InitPauseDiag()
    {
		// Calls the same click handlers the buttons use, so sprites and pads match Config.PadMode;
		// this also re-saves the pad setting.
		if (Config.PadMode == 0)
        {
			onClick_ControlGyro();
        }
        if (Config.PadMode == 1)
        {
			onClick_ControlButton();
        }
        if (Config.PadMode == 2)
        {
			onClick_ControlWheel();
        }

		// Quality -1, 0 and 1 map to slider 0, 0.5 and 1; other values leave the slider untouched.
		if (Config.Quality == -1) {
			sliderQuality.value = 0;
			textQuality.text = "Quality : Low";
		}
		if (Config.Quality == 0) {
			sliderQuality.value = 0.5f;
			textQuality.text = "Quality : Normal";
		}
		if (Config.Quality == 1) {
			sliderQuality.value = 1f;
			textQuality.text = "Quality : High";
		}
		optLefthand.isOn = Config.leftHand;
    }
	public void onClick_ControlButton(){
		imgCtrlButton.sprite = ctrlButton1;
		imgCtrlWheel.sprite = ctrlWheel2;
		imgCtrlGyro.sprite = ctrlGyro2;
		textControl.text = "Control : Buttons";
		Config.PadMode = 1;
		// Button mode uses the horizontal right pad instead of the wheel; gyro mode hides both.
		myGui.guiSteerPad.gameObject.SetActive (false);
		myGui.guiRightPad.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("pad", Config.PadMode);
		PlayerPrefs.Save ();
	}

	public void onClick_ControlWheel(){

		imgCtrlButton.sprite = ctrlButton2;
		imgCtrlWheel.sprite = ctrlWheel1;
		imgCtrlGyro.sprite = ctrlGyro2;

		textControl.text = "Control : Wheel";
		Config.PadMode = 2;
		myGui.guiSteerPad.gameObject.SetActive (true);
		myGui.guiRightPad.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("pad", Config.PadMode);
		PlayerPrefs.Save ();
	}

	public void onClick_ControlGyro(){
		imgCtrlButton.sprite = ctrlButton2;
		imgCtrlWheel.sprite = ctrlWheel2;
		imgCtrlGyro.sprite = ctrlGyro1;

		textControl.text = "Control : Gyro";
		Config.PadMode = 0;
		myGui.guiSteerPad.gameObject.SetActive (false);
		myGui.guiRightPad.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("pad", Config.PadMode);
		PlayerPrefs.Save ();
	}

	public void onClickOptionLefthand(){
		
		// Stored without PlayerPrefs.Save; ManageGUI then recomputes the pad rectangles for the
		// new side.
		Config.leftHand = optLefthand.isOn;
		if (Config.leftHand) {
			PlayerPrefs.SetInt ("lefthand", 1);
		} else {
			PlayerPrefs.SetInt ("lefthand", 0);
		}
		myGui.UpdateLeftMode ();
	}

	public void onClick_Resume(){
		askForPause ();
	}

	public void onClick_Retry() {
	    
		// Resumes first, then sets LostDirectShow so the lost dialog opens without the 3 second
		// wait.
		askForPause ();
		Config.LostDirectShow = true;
		Config.myMissionManager.LostMission ();
	}

	public void onClick_Garage() {
		// Time scale and audio pause are global, so they are restored before loading, or they
		// would stay paused in the next scene.
		AudioListener.pause = false;
		Time.timeScale = 1;
		SceneManager.LoadScene("Garage");
	}

	public void onClick_Home(){
		AudioListener.pause = false;
		Time.timeScale = 1;
		SceneManager.LoadScene("Menu");
	}

	public void onClick_Quality(){
		float quality = sliderQuality.value;
		// The slider is split in thirds: 0.2 is Low, 0.5 Normal, 0.8 High; exactly 1/3 or 2/3
		// counts as Normal.
		if (quality < 1f / 3f) {
			Config.Quality = -1;
			myQuality.SetQuality (0f);
			PlayerPrefs.SetInt ("quality", Config.Quality);
			PlayerPrefs.Save ();
			textQuality.text = "Quality : Low";
		} else if (quality > 2f / 3f) {
			Config.Quality = 1;
			myQuality.SetQuality (1f);
			PlayerPrefs.SetInt ("quality", Config.Quality);
			PlayerPrefs.Save ();
			textQuality.text = "Quality : High";
		} else {
			Config.Quality = 0;
			myQuality.SetQuality (0.5f);
			PlayerPrefs.SetInt ("quality", Config.Quality);
			PlayerPrefs.Save ();
			textQuality.text = "Quality : Normal";
		}
	}


	public void askForPause() {

		// Steps 2 and 6 only mute audio; steps 8, 9 and 10 ignore the request.
		if(Config.Step == 2 || Config.Step == 6){
			AudioListener.pause = true;
			return;
		}

		if (Config.Step == 8 || Config.Step == 9 || Config.Step == 10) {
			return;
		}
		// Step 3 is the paused state; LastStep keeps the step to return to.
		if (Config.Step != 3) {
            
			Config.LastStep = Config.Step;
			Config.Step = 3;
			Config.AllControl.SetActive (false);
			Time.timeScale = 0;
			AudioListener.pause = true;
			InitPauseDiag();
			GetComponentInParent<ManageDialog> ().showPause (true);
		} else {
            
			Config.AllControl.SetActive (true);
			Time.timeScale = 1;

			// Audio stays paused on resume when everything is muted.
			if(!Config.muteAll)
				AudioListener.pause = false;
			Config.Step = Config.LastStep;
			// A saved step of 7 resumes as step 0.
			if (Config.Step == 7) {
				Config.Step = 0;
			}
			GetComponentInParent<ManageDialog> ().showPause (false);
			// Banners are refreshed once play resumes.
			IAS_Manager.RefreshBanners ();
		}
	}
}
