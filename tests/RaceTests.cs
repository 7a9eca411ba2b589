/*
 * Plays the FreeFlight race through GameTest's typed commands. Race starts the scene, waits 2.1
 * seconds until the driver is in the car, passes the start gate, waits out the countdown and then
 * runs the test's own lines. Gates, LoseAt and Win build the command lists for passing CP1 to
 * CP13, for losing by pause and retry, and for finishing. Checks read the printed state, the saved
 * PlayerPrefs and the race objects through Config, and some tests set fields such as Nos or
 * Config.Step directly before playing on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

//the race scene "FreeFlight" as the example builds it, played by typed commands
public class RaceTests : GameTest {
	/// <summary>
	/// These are read through Config on each use because pressing R reloads the scene and replaces
	/// MissionSmash, as M11 checks.
	/// </summary>
	static MissionSmash Smash => Config.MySmash;
	static LostGui Lost => Config.MyManageDialog.myLostGui;
	static RCC_CarControllerV3 Car => Config.MyPlayer.RCCController;

	//in the car, through the start gate, the clock at 0
	string Race(bool android, params string[] lines) {
		Start("FreeFlight", android);
		// M2 shows the clock at -1.05 2.9 seconds after the gate, so it reaches 0 at 3.95; waiting
		// 4 leaves it just past zero.
		return Play(new[] { "wait 2.1", "meet Car StartGate", "wait 4" }.Concat(lines).ToArray());
	}

	string Race(params string[] lines) => Race(false, lines);

	/// <summary>
	/// Range takes a count, so Gates(2, 4) gives CP2, CP3 and CP4, and Gates(1, 0) is empty.
	/// </summary>
	static string[] Gates(int from, int to) => Enumerable.Range(from, to - from + 1).Select(i => "meet Car CP" + i).ToArray();

	//pause > retry at the gate reached
	string LoseAt(int cp, params string[] lines) {
		// Passes gates 1 to cp - 1, then pause and retry bring up the lost dialog, which offers a
		// respawn at CP cp; LoseAt(3) shows CP 3.
		return Race(Gates(1, cp - 1).Concat(new[] { "click Dialogs.OnCickPauseBT", "click PauseGui.onClick_Retry", "wait 0.1" }).Concat(lines).ToArray());
	}

	/// <summary>
	/// All 13 gates, then 3.1 seconds for the win screen to show.
	/// </summary>
	string Win() => Race(Gates(1, 13).Append("wait 3.1").ToArray());

	[Fact]
	public void M1_SpawnAtCheckpointOneAndGetIn() {
		Saved("musiccar", 3);
		Start("FreeFlight");
		// Until 2.1 seconds the character stands beside the car at x -1.5. After that the game is
		// at step 1 with the car under control at z 10, and the saved car track 3 plays once
		// driving starts.
		Assert.Contains("step 7, control Character, coins 0, character at (-1.5, 0.0, 10.0)", Play());
		Assert.Contains("step 1, control Car, coins 0, character at (0.0, 0.0, 10.0)", Play("wait 2.1"));
		string s = Play("meet Car StartGate", "hold W 1");
		Assert.Contains("text SpeedText: 35 / <size=24>km/h</size>", s);
		Assert.Contains("playing music3", s);
	}

	[Fact]
	public void M2_StartGateCountsDownAndOpensBarrier() {
		Start("FreeFlight");
		Play("wait 2.1", "meet Car StartGate", "wait 2.9");
		Assert.True(GameObject.Find("CountDown(Clone)"));
		// Late in the countdown the barrier is still shut. 0.2 seconds later the clock has passed
		// zero, shown as 00:00.00, the barrier is open and the start collider is off.
		Assert.Equal(-1.05f, Smash.currentTime, 0.01f);
		Assert.False(Smash.animBarrier.GetBool("Open"));
		Assert.Contains("text textTime: 00:00.<size=35>00</size>", Play("wait 0.2"));
		Assert.True(Smash.animBarrier.GetBool("Open"));
		Assert.False(Smash.colisionStart.activeSelf);
	}

	[Fact]
	public void M3_CheckpointAddsCoinsAndKeepsBest() {
		// Each checkpoint adds 10 coins, and the board shows the next one, 2/13 after CP1. With no
		// earlier time saved, the delta is +0.00 and about 2.05 seconds is saved as cp1-time.
		string s = Race("wait 2", "meet Car CP1");
		Assert.Contains("coins 10", s);
		Assert.Contains("text textCP: 2/13", s);
		Assert.Contains("text textCPTime: 00:02.<size=35>0", s);
		Assert.Contains("text textCPDelta: +0.00", s);
		Assert.Equal(1, PlayerPrefs.GetInt("bestcp"));
		Assert.InRange(PlayerPrefs.GetFloat("cp1-time"), 2f, 2.1f);
		// CP4 shows the speed-change notice, and 5 seconds of W then reach 120 km/h. CP5 and CP6
		// show the no-nitro notice.
		Assert.Contains("goChangeSpeed", Play(Gates(2, 4)));
		Assert.Contains("text SpeedText: 120 /", Play("hold W 5"));
		Assert.Contains("goCPNoNos", Play(Gates(5, 6)));
	}

	[Fact]
	public void M4_NosDrainsRefillsAndBonuses() {
		// On Android the finger at (148, 200) holds the gas and the one at (640, 400) the nitro.
		// Half a second drains Nos to between 0.3 and 0.6 and lifts maxspeed to 280.
		Race(true, "touch 0 148 200 began", "touch 1 640 400 began", "wait 0.5");
		Assert.InRange(Smash.Nos, 0.3f, 0.6f);
		Assert.Equal(280, Car.maxspeed);
		// Once released, the nitro gauge is full again within a second.
		Play("touch 1 640 400 ended", "wait 1");
		Assert.Equal(1f, Smash.smashUI.nosFill.fillAmount);
		float t = Smash.currentTime;
		// The time bonus shows -5sec and leaves the clock 4.95 seconds lower, within 0.01.
		Assert.Contains("text textPenalityTime: BONUS / -5sec", Play("meet Car BonusTime"));
		Assert.Equal(t - 4.95f, Smash.currentTime, 0.01f);
		// BonusNos fills the gauge back above 0.9 after nitro was spent.
		Play("touch 1 640 400 began", "wait 0.5", "meet Car CP1");
		Assert.Contains("goBonusNos", Play("meet Car BonusNos"));
		Assert.True(Smash.Nos > 0.9f);
	}

	[Fact]
	public void M5_LostDialogThenRespawnOrRetry() {
		Saved("stars", 2);
		// With 2 stars saved, the lost dialog at CP 3 shows 2 respawns.
		string s = LoseAt(3);
		Assert.Contains("shown: Canvas, DialogCanvas, LostUI", s);
		Assert.Contains("goLost", s);
		Assert.Contains("text textRespawnCP: CP 3", s);
		Assert.Contains("text textNBRespawn: 2", s);
		// A respawn puts the car at CP2, z 210, with 20 coins from two gates. It adds 3 seconds
		// and leaves 1 respawn.
		s = Play("click LostGui.onClick_UseRespawn", "wait 3");
		Assert.Contains("step 1, control Car, coins 20, character at (0.0, 0.0, 210.0)", s);
		Assert.Contains("text textPenalityTime: RESPAWN / +3sec", s);
		Assert.Contains("RS: 1", s);
		// Retrying from the lost dialog opens the loading screen with best CP 2/13 stored. Hiding
		// it restarts at CP 1/13 with MissionStep 0.
		s = Play("click Dialogs.OnCickPauseBT", "click PauseGui.onClick_Retry", "wait 0.1", "click LostGui.onClick_Retry");
		Assert.Contains("LoadingMission, BtLoading", s);
		Assert.Contains("text textBestCP: 2/13", s);
		Assert.Contains("BtGo", Play("wait 4"));
		s = Play("click LoadingMissionGui.showLoadingMission false");
		Assert.Contains("shown: Canvas, CanvasUI", s);
		Assert.Contains("text textCP: 1/13", s);
		Assert.Equal(0, Config.MissionStep);
	}

	[Fact]
	public void M6_WinShowsRewardRecordsAndRefusedScore() {
		string s = Win();
		// A first clean run sets records for time and CP and shows the in-one-go badge, and
		// finishedrun and finished_inonego are saved as 1. The refused score submission shows
		// Authentication Failed, which turns back into the submit prompt after 2 seconds.
		Assert.Contains("goNewRecordTime, goNewRecordCP, goWin, goWinReward, goTitleWin, goInOneGo", s);
		Assert.Contains("text textLeaderboardMsg: Authentication Failed", s);
		Assert.Contains("text textLeaderboard: Only <color=orange>1 / 1</color>", s);
		Assert.True(Lost.btLeaderboardHighscore.interactable);
		Assert.Equal(1, PlayerPrefs.GetInt("finishedrun"));
		Assert.Equal(1, PlayerPrefs.GetInt("finished_inonego"));
		Assert.Contains("text textLeaderboardMsg: Click here to submit score", Play("wait 2"));
		Assert.Contains("Authentication Failed", Play("click LostGui.onClick_HisgscoreBT"));
	}

	[Fact]
	public void M7_PauseStopsClockAndSavesOptions() {
		Race("wait 1", "click Dialogs.OnCickPauseBT");
		float t = Smash.currentTime;
		// While paused the clock stands still. The wheel control saves pad 2, a quality of 0.1
		// saves -1 and the left-hand option saves 1, and the car music shows as paused.
		string s = Play("wait 1", "click PauseGui.onClick_ControlWheel", "set sliderQuality 0.1", "set optLefthand true");
		Assert.Equal(t, Smash.currentTime);
		Assert.Contains("text textControl: Control : Wheel", s);
		Assert.Contains("text textQuality: Quality : Low", s);
		Assert.Contains("playing music0 (paused)", s);
		Assert.Equal(new[] { 2, -1, 1 }, new[] { PlayerPrefs.GetInt("pad"), PlayerPrefs.GetInt("quality"), PlayerPrefs.GetInt("lefthand") });
		// Resume restarts the clock; pausing and choosing Garage leaves the race for the garage
		// scene.
		Assert.Contains("step 1", Play("click PauseGui.onClick_Resume", "wait 1"));
		Assert.True(Smash.currentTime > t + 0.9f);
		Assert.Contains("scene Garage", Play("click Dialogs.OnCickPauseBT", "click PauseGui.onClick_Garage"));
	}

	[Fact]
	public void M8_ShopFromLostDialogEnablesRespawn() {
		// With no respawns left the button is off and the shop opens. A paid pack of 10 shows once
		// the shop is hidden and turns the button back on.
		LoseAt(2, "click LostGui.onClick_UseRespawn", "click LostGui.OnClickBuy");
		Assert.False(Lost.btRespawn.interactable);
		UnityPurchasing.AnswerPaid = true;
		string s = Play("click BuyGui.OnClickBuy respawn10", "click ManageDialog.OnClickShowBuy false");
		Assert.DoesNotContain("goBuy", s);
		Assert.Contains("text textNBRespawn: 10", s);
		Assert.True(Lost.btRespawn.interactable);
	}

	[Fact]
	public void M9_GetOutAndBackIn() {
		Start("FreeFlight");
		// Getting out stands the character at x -1.5 at step 5 and swaps the button to GetInCar.
		// Getting back in returns to step 1, and one second of W gives 35 km/h.
		string s = Play("wait 2.1", "click ManageDialog.OnClickGetOutCar", "wait 0.6");
		Assert.Contains("step 5, control Character, coins 0, character at (-1.5, 0.0, 10.0)", s);
		Assert.Contains("GetInCar", s);
		s = Play("click ManageDialog.OnClickGetInCar", "wait 0.6", "hold W 1");
		Assert.Contains("step 1, control Car", s);
		Assert.Contains("GetOutCar", s);
		Assert.Contains("SpeedText: 35", s);
	}

	[Fact]
	public void M10_TouchPadsWalkAndDriveLeftHanded() {
		Saved("lefthand", 1);
		Start("FreeFlight", true);
		// The walk pad at x 1149 carries the character past z 12 in one second.
		Play("wait 2.1", "click ManageDialog.OnClickGetOutCar", "wait 0.6", "touch 0 1149 200 began", "wait 1", "touch 0 1149 200 ended");
		Assert.True(Config.MyCharacterGO.transform.position.z > 12);
		// Left-handed, the gas pad answers at x 1100 and the steering pad at x 140. A second of
		// both gives over 30 km/h and moves the car left of x -1.
		Play("click ManageDialog.OnClickGetInCar", "wait 0.6", "touch 0 1100 200 began", "touch 1 140 80 began", "wait 1");
		Assert.True(Car.speed > 30 && Config.MyPlayer.transform.position.x < -1);
		//a second finger on the gas pad takes it over: its lower half brakes
		Play("touch 2 1100 100 began");
		Assert.Equal(1, Car._brakeInput);
	}

	[Fact]
	public void M11_DoorOnceSignBlinksAndRReloads() {
		Start("FreeFlight");
		// The door and sign are found while the scene still holds them as active; after it fires,
		// the door is no longer found as active.
		OpenDoor door = GameObject.Find("Door").GetComponent<OpenDoor>();
		Material sign = GameObject.Find("SignNosWarn").GetComponent<SignNosWarn>().mat;
		// The first meet fires the door's Active trigger and the second finds no active Door, so
		// the trigger list holds one entry.
		Assert.Contains("no active object Door", Play("wait 2.1", "meet Car Door", "meet Car Door"));
		Assert.Equal(new[] { "Active" }, door.animDoor.triggers);
		Color c = sign.color;
		// The warning sign's material colour changes within 0.3 seconds.
		Play("wait 0.3");
		Assert.NotEqual(c, sign.color);
		MissionSmash before = Smash;
		// R reloads the race: a new MissionSmash, and the board back at CP 1/13.
		Assert.Contains("text textCP: 1/13", Play("meet Car StartGate", "meet Car CP1", "key R", "wait 0.1"));
		Assert.NotSame(before, Smash);
	}

	[Fact]
	public void M12_VideoRewardGivesRespawns() {
		LoseAt(2);
		//the ad service's call once a video is watched
		Lost.CallbackRewardFinish();
		// An empty Play lets the reward show: 3 respawns, also saved as stars.
		string s = Play();
		Assert.Contains("text textToast: You have got <color=orange>3 Respawns </color>!", s);
		Assert.Contains("text textNBRespawn: 3", s);
		Assert.Equal(3, PlayerPrefs.GetInt("stars"));
	}

	[Fact]
	public void M13_HomeAfterWinOpensGarageWithCoinsWon() {
		// A won race shows no respawn checkpoint. Home opens the garage at step 7 with 130 coins,
		// 10 for each of the 13 gates.
		Assert.DoesNotContain("textRespawnCP", Win());
		string s = Play("click LostGui.onClick_Home", "wait 0.5");
		Assert.Contains("scene Garage, step 7", s);
		Assert.Contains("text textCoins: 130", s);
	}

	[Fact]
	public void TouchPadLetsGoWhenControlsHide() {
		// The gas finger lifts while the pause hides the pads, and after resume the gas must not
		// stay held.
		Race(true, "touch 0 148 200 began", "wait 0.5", "click Dialogs.OnCickPauseBT", "touch 0 148 200 ended", "click PauseGui.onClick_Resume", "wait 0.5");
		Assert.Equal(0, Car._gasInput);
	}

	[Fact]
	public void LostGui_ScoreLineOnlyForNewBestTime() {
		// A saved CP13 time of 0.01 cannot be beaten, so no submit line appears.
		Saved("cp13-time", 0.01f);
		Assert.DoesNotContain("textLeaderboardMsg", Win());
	}

	[Fact]
	public void GetCheckpoint_KeepsBestCheckpointAndOnlyFasterTimes() {
		// With bestcp 5 saved, reaching CP1 is no new best CP. About 1.05 seconds beats the saved
		// 2 by about 0.95, shown as -0.9, and is saved. CP2 misses the saved 0.5, so that time
		// stays.
		Saved("bestcp", 5);
		Saved("cp1-time", 2f);
		Saved("cp2-time", 0.5f);
		string s = Race("wait 1", "meet Car CP1");
		Assert.True(Smash.bestTime && !Smash.bestCp);
		Assert.Contains("text textCPDelta: -0.9", s);
		Play("meet Car CP2");
		Assert.False(Smash.bestTime);
		Assert.Equal(new[] { 5f, 0.5f }, new[] { PlayerPrefs.GetInt("bestcp"), PlayerPrefs.GetFloat("cp2-time") });
		Assert.InRange(PlayerPrefs.GetFloat("cp1-time"), 1f, 1.1f);
	}

	[Fact]
	public void GetCheckpoint_LastOneWinsWithThreeRespawns() {
		Saved("stars", 2);
		// Winning adds 3 respawns to the 2 saved, making 5 both in memory and saved. It also gives
		// step 9 and stops the car music.
		string s = Win();
		Assert.Contains("step 9", s);
		Assert.DoesNotContain("playing music", s);
		Assert.Equal(new[] { 5, 5, 130 }, new[] { Config.STARS, PlayerPrefs.GetInt("stars"), Config.COINS });
		Assert.Equal(13, Smash.CurrentCheck.CP);
	}

	[Fact]
	public void ResetRace_RespawnAddsPenaltyStartDoesNot() {
		Race("wait 1", "meet Car CP1", "meet Car CP2");
		float t = Smash.currentTime;
		// The test names ResetRace(3) the respawn case. It puts the car at the last gate, CP2 at z
		// 210, adds 3 penalty seconds and ends the in-one-go run. ResetRace(1), the start case,
		// returns the car to z 10 with no last gate, MissionStep 0, no penalty and the start
		// collider back.
		Smash.ResetRace(3);
		Assert.Contains("text textPenalityTime: RESPAWN / +3sec", Play());
		Assert.Equal(t + 3, Smash.currentTime);
		Assert.Equal(new object[] { false, 1, 2, 200f }, new object[] { Smash.InOneGO, Config.MissionStep, Smash.LastCheck.CP, Config.MyPlayer.transform.position.z - 10 });
		Smash.ResetRace(1);
		Assert.Equal(t + 3, Smash.currentTime);
		Assert.Equal(new object[] { true, 0, null, 10f }, new object[] { Smash.InOneGO, Config.MissionStep, Smash.LastCheck, Config.MyPlayer.transform.position.z });
		Assert.True(Smash.colisionStart.activeSelf);
	}

	[Theory]
	[InlineData(0.9f, true)]
	[InlineData(0.8f, false)]
	public void Nos_DrainsOnlyWhenHeldWithGasAbove08(float gas, bool drains) {
		Race();
		// The controls are hidden so that pads and keys do not override SetInput's values. Only
		// gas above 0.8 with nitro held drains Nos.
		Config.AllControl.SetActive(false);
		Config.MyPlayer.SetInput(gas, 0, 0, true);
		Play("wait 0.5");
		Assert.Equal(drains, Smash.Nos < 1);
	}

	[Fact]
	public void Nos_RefillsOnGroundAndNoneAtNoNosGates() {
		Race();
		Smash.Nos = 0.5f;
		// In the air Nos stays at 0.5. On the ground 0.2 seconds refill it to 0.8, a rate of 1.5
		// per second.
		Car.isGrounded = false;
		Play("wait 0.2");
		Assert.Equal(0.5f, Smash.Nos);
		Car.isGrounded = true;
		Play("wait 0.2");
		Assert.Equal(0.8f, Smash.Nos, 0.01f);
		// Past CP6 the no-nitro stretch empties the gauge, and CP7 fills Nos again.
		Assert.Contains("goCPNoNos", Play(Gates(1, 6).Append("wait 1").ToArray()));
		Assert.Equal(0f, Smash.smashUI.nosFill.fillAmount);
		Play("meet Car CP7");
		Assert.Equal(1f, Smash.Nos);
	}

	[Fact]
	public void Pause_IgnoredOnLoadingLostWonSteps() {
		Race();
		// On these steps the pause click opens no menu and keeps the step. Audio is paused on
		// steps 2 and 6 but not on 8, 9 and 10. The flag is cleared before each click, so each
		// result comes from that click alone.
		foreach (int step in new[] { 2, 6, 8, 9, 10 }) {
			Config.Step = step;
			AudioListener.pause = false;
			Assert.DoesNotContain("PauseUI", Play("click Dialogs.OnCickPauseBT"));
			Assert.Equal(step, Config.Step);
			Assert.Equal(step < 8, AudioListener.pause);
		}
	}

	[Theory]
	[InlineData(0.3f, -1, "Low", 0f)]
	[InlineData(0.5f, 0, "Normal", 0.5f)]
	[InlineData(0.7f, 1, "High", 1f)]
	public void Pause_QualityThresholds(float slider, int quality, string text, float applied) {
		// A slider at 0.3 gives Low, saved as -1 and applied as 0; 0.5 gives Normal, 0 and 0.5;
		// 0.7 gives High, 1 and 1.
		Assert.Contains("text textQuality: Quality : " + text, Race("click Dialogs.OnCickPauseBT", "set sliderQuality " + slider));
		Assert.Equal(quality, PlayerPrefs.GetInt("quality"));
		Assert.Equal(applied, GameObject.Find("Fps").GetComponent<ManageQuality>().CurrentQuality);
	}

	[Theory]
	[InlineData(1, "goSpecialCar", "Next reward : Texture")]
	[InlineData(2, "goSpecialTexture", "Next reward : Car")]
	[InlineData(3, "goSpecialCar", "Next reward : Texture")]
	[InlineData(4, "goSpecialTexture", null)]
	[InlineData(5, null, null)]
	public void LostGui_RewardByFinishedRuns(int run, string reward, string next) {
		// finishedrun is saved one lower, so the win makes it equal to run. Runs 1 and 3 give a
		// car and runs 2 and 4 a texture. The next reward is named up to run 3, and run 5 gives
		// none.
		Saved("finishedrun", run - 1);
		string s = Win();
		Assert.Equal(reward != null, s.Contains("goSpecialReward"));
		Assert.True(reward == null || s.Contains(reward));
		Assert.Equal(next != null, s.Contains("text specialTextNext: " + next));
		Assert.Equal(run, PlayerPrefs.GetInt("finishedrun"));
	}

	[Theory]
	[InlineData(2, false, 1)]
	[InlineData(2, true, 2)]
	[InlineData(0, false, 0)]
	public void RetryMission_SpendsRespawns(int stars, bool unlimited, int left) {
		// With unlimited respawns none are spent, otherwise one is. With none left, the shop opens
		// and no penalty shows.
		Saved("stars", stars);
		Saved("unlimitedrespawn", unlimited ? 1 : 0);
		string s = LoseAt(2, "click LostGui.onClick_UseRespawn");
		Assert.Equal(left, Config.STARS);
		Assert.Equal(stars == 0, s.Contains("goBuy"));
		Assert.Equal(stars != 0, s.Contains("RESPAWN / +3sec"));
		Assert.Equal(stars != 0, Lost.btRespawn.interactable);
	}

	[Theory]
	[InlineData(true, "INFINITY")]
	[InlineData(false, "0")]
	public void LostGui_HideBuyEnablesRespawnWhenAny(bool paid, string shown) {
		// After the only respawn is spent, the shop opens from the lost dialog. A paid unlimited
		// pack shows INFINITY, closes the shop and enables the button, while a declined one leaves
		// 0.
		LoseAt(2, "click LostGui.onClick_UseRespawn", "click LostGui.OnClickBuy");
		UnityPurchasing.AnswerPaid = paid;
		string s = Play("click BuyGui.OnClickBuy unlimitedrespawn", "click ManageDialog.OnClickShowBuy false");
		Assert.Contains("text textNBRespawn: " + shown, s);
		Assert.Equal(!paid, s.Contains("goBuy"));
		Assert.Equal(paid, Lost.btRespawn.interactable);
	}
}
