/*
 * Switches the in-game canvases between the HUD and exclusive dialogs (pause, lost, loading,
 * low-fps pause, buy) and shows the get-in and get-out car prompts. Each show method turns on
 * Canvas and its own panel and turns off the other panels. It also shows the HUD canvas only while
 * the dialog is hidden. Awake registers the instance in Config, where other scripts reach it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class ManageDialog : MonoBehaviour {

    //UI
    public GameObject Canvas;
    public GameObject CanvasUI;

	public GameObject PauseUI;
	public GameObject LostUI;
	public GameObject LoadingMission;
    public GameObject PauseLowFpsUI;
    public GameObject BuyUI;

    public BuyGui myBuyGui;
    public LostGui myLostGui;
    public LoadingMissionGui myLoadingGui;

    public bool activeAchievement;
    public Text SpeedText;
	public PauseGui pauseMenu;
    public bool isBuyDialogDisplayed = false;

	public GameObject GetInCar;
	public GameObject GetOutCar;

	private int currentStatusInterrractCar = -1;//-1  unkonwn  0-> off  1->in  2->out

    //
    // UNITY
    //
    void Awake(){
        Config.MyManageDialog = this;
        CanvasUI.SetActive (true);

		// Starts with both car prompts hidden; because the cached status starts at -1, the guard
		// in GetInOutCarUI does not skip this first call.
		GetInOutCarUI (0);
    }

	//
	// RUN
	//

	void Update () {
		// Refreshed every frame from the player speed times SpeedAdjust, rounded to whole units.
		SpeedText.text = (Config.MyPlayer.Speed * Config.SpeedAdjust).ToString ("F0") + "\n<size=24>km/h</size>";
	}

    //
    // DIALOGS
    //

	public void showPause(bool yes) {
		if (yes) {
			Canvas.SetActive(true);
			PauseUI.SetActive(true);
		} else {
			Canvas.SetActive(false);
			PauseUI.SetActive(false);
		}
		LostUI.SetActive(false);
		LoadingMission.SetActive(false);
        PauseLowFpsUI.SetActive(false); 
        BuyUI.SetActive(false);

        // The HUD canvas is the inverse of the dialog: hidden while paused, shown on resume.
        CanvasUI.SetActive(!yes);
	}

    public void showLoadingMission(bool yes)
    {
        if (yes)
        {
            Canvas.SetActive(true);
            LoadingMission.SetActive(true);
        }
        else
        {
            Canvas.SetActive(false);
            LoadingMission.SetActive(false);
        }
        LostUI.SetActive(false);
        PauseUI.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        BuyUI.SetActive(false);

        CanvasUI.SetActive(!yes);
    }

	public void showLost(bool yes) {
		if (yes) {
			Canvas.SetActive(true);
			LostUI.SetActive(true);
		} else {
			Canvas.SetActive(false);
			LostUI.SetActive(false);
		}
		LoadingMission.SetActive(false);
		PauseUI.SetActive(false);
        PauseLowFpsUI.SetActive(false);
        BuyUI.SetActive(false);

        CanvasUI.SetActive(!yes);
	}

    public void showPauseLowFps(bool yes)
    {
        if (yes)
        {
            Canvas.SetActive(true);
            PauseLowFpsUI.SetActive(true);
        }
        else
        {
            Canvas.SetActive(false);
            PauseLowFpsUI.SetActive(false);
        }
        LoadingMission.SetActive(false);
        PauseUI.SetActive(false);
        LostUI.SetActive(false);

        CanvasUI.SetActive(!yes);
    }

    /// <summary>
    /// Opening calls BuyGui.showBuy; closing hands back to LostGui.onHideBuy, which refreshes the
    /// respawn panel if stars are available. isBuyDialogDisplayed mirrors the panel state.
    /// </summary>
    public void OnClickShowBuy(bool yes){
		Config.MyAudioClic.Play ();
        BuyUI.SetActive(yes);
        isBuyDialogDisplayed = yes;
        if (yes) {
            myBuyGui.showBuy();
        } else {
            myLostGui.onHideBuy();
        }
    }
		
	/// <summary>
	/// Waits 3 seconds, then loads and instantiates the Achievement prefab from Resources;
	/// activeAchievement stays true until hideAchievment.
	/// </summary>
	public void showAchievement(){
		Invoke ("ShowAchievmentNow", 3f);
	}

	void ShowAchievmentNow(){
		activeAchievement = true;
		Instantiate(Resources.Load("Achievement"));
	}

	public void hideAchievment(){
		activeAchievement = false;
	}

    //
    // BUTTONS
    //
	
	public void OnCickPauseBT(){
		pauseMenu.askForPause ();
        
	}

	public void OnCickGarageBT(){
		SceneManager.LoadScene("Garage");
	}

	/// <summary>
	/// Caches the last status, so repeated calls with the same value skip the SetActive calls; 1
	/// shows only get-in, 2 only get-out, and any other value hides both.
	/// </summary>
	public void GetInOutCarUI(int status){
		if (currentStatusInterrractCar == status) {
			return;
		}
		currentStatusInterrractCar = status;
		if (status == 1) {
			GetInCar.SetActive (true);
		} else {
			GetInCar.SetActive (false);
		}
        
        if (status == 2)
        {
            GetOutCar.SetActive(true);
        }
        else
        {
            GetOutCar.SetActive(false);
        }
	}

    /// <summary>
    /// After asking the character to interact, hides every on-screen control.
    /// </summary>
    public void OnClickGetInCar()
    {
        Config.MyCharacter.InputInteraction(true);
        GetInOutCarUI(0);
        
		Config.AllControl.SetActive (false);

	}


	public void OnClickGetOutCar()
	{
		// After leaving, on-screen controls come back only when control is not the car.
		if (Config.PlayerControl == Config.PlayerControlEnum.Car) {
			Config.AllControl.SetActive (false);
		} else {
			Config.AllControl.SetActive (true);
		}
			
        Config.MyCharacter.InputInteraction(false);
        GetInOutCarUI(0);
    }

	/// <summary>
	/// Forces the next GetInOutCarUI call to apply even if its status matches the cached one.
	/// </summary>
	public void ResetStatusInterractCar(){
		currentStatusInterrractCar = -1;
	}
}
