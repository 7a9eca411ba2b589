/*
 * Static state the scripts share: saved player values, game-state flags, screen ratios, and links
 * to scene scripts, several of which set their own link from Awake. The static constructor runs
 * Load on first use of Config, so the saved fields are read from PlayerPrefs only there or on a
 * later Load call.
 */
using UnityEngine;

public static class Config {

	public enum PlayerControlEnum { None, Character, Car }

	//SAVED
	public static int COINS;
	public static int STARS;
	public static int PadMode;
	public static int Quality;
	public static bool leftHand;
	public static bool NOADS;
	public static bool UNLIMITEDRESPAWN;
	public static bool UNLOCKALL;

	//GAME STATE
	public static bool DEBUG = false;
	public static PlayerControlEnum PlayerControl = PlayerControlEnum.None;
	//1 driving, 2 loading mission, 3 pause, 5 controls shown, 7 controls hidden, 8 lost, 9 won
	public static int Step;
	public static int LastStep;
	public static int MissionStep;
	public static GameObject AllControl;
	public static int PubHz = 3;
	public static int nbMissionJouer;
	public static int nbMissionMenu;
	public static bool LostDirectShow;
	public static float AudioTime;
	public static bool muteAll;
	public static bool muteMusic;

	//SCREEN
	public static float screenDPI = Screen.dpi;
	/// <summary>
	/// These are ratios against a 1280x720 layout, fixed when Config is first used: a 1920x1080
	/// screen gives 1.5 for both.
	/// </summary>
	public static float WidthRatio = Screen.width / 1280f;
	public static float HeightRatio = Screen.height / 720f;
	public static bool Tablette;
	public static bool MiniTablette;
	public static bool Mini;
	public static float SpeedAdjust = 1f;

	//LINKS
	public static GarageSmash MyGarage;
	public static MissionSmash MySmash;
	public static PlayerCar MyPlayer;
	public static PlayerCharacter MyCharacter;
	public static GameObject MyCharacterGO;
	public static MissionManager myMissionManager;
	public static GPSController MyGPSController;
	public static FinishedLD MyFinishedLD;
	public static AdmobController MyAdmob;
	public static AudioSource MyAudioClic;
	public static ManageDialog MyManageDialog;
	public static ManageGUI MyGUI;
	public static Toast myToast;

	static Config() {
		Load();
	}

	//read the saved state of the player
	public static void Load() {
		COINS = PlayerPrefs.GetInt("coins", 0);
		STARS = PlayerPrefs.GetInt("stars", 0);
		PadMode = PlayerPrefs.GetInt("pad", 1);
		Quality = PlayerPrefs.GetInt("quality", 0);
		// Booleans are saved as ints, and only 1 reads as true.
		leftHand = PlayerPrefs.GetInt("lefthand", 0) == 1;
		NOADS = PlayerPrefs.GetInt("noads", 0) == 1;
		UNLIMITEDRESPAWN = PlayerPrefs.GetInt("unlimitedrespawn", 0) == 1;
		UNLOCKALL = PlayerPrefs.GetInt("unlockall", 0) == 1;
	}
}
