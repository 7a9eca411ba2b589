/*
 * Drives the garage scene through GameTest's typed commands and checks the printed state, the
 * saved PlayerPrefs and the objects reached through Config. Most tests save progress first with
 * StartWith, wait 1.2 seconds until the character is under control at step 5, then walk it into a
 * car with meet. A click names a method and an optional argument, and it reaches only buttons that
 * are shown and interactable. Each test gets its own data folder, and Dispose turns paid purchases
 * back off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GarageTests : GameTest {
	/// <summary>
	/// The UTC date in the yyyy-MM-dd form the tests save under dailybonus. Saved as today, it
	/// marks the bonus as already taken, so the saved coins stay exact. DailyBonusOnceADay saves
	/// yesterday's date instead to get a new bonus.
	/// </summary>
	static string Today => DateTime.UtcNow.ToString("yyyy-MM-dd");
	static GarageSmash Garage => Config.MyGarage;

	//saved progress in the data folder, then the garage opens
	Game StartWith(params object[] prefs) {
		Saved(prefs);
		return Start();
	}

	/// <summary>
	/// Reads one pixel of the body texture of car number car; the cast needs the material's texture
	/// to be a Texture2D.
	/// </summary>
	static Color Pixel(int car, int x, int y) => ((Texture2D)Garage.allCars[car].BodyTexture.mainTexture).GetPixel(x, y);

	[Fact]
	public void G1_OpenGarageWithSavedProgress() {
		// secfirstlaunch is saved as a string and must come through the start unchanged, which the
		// last assertion checks.
		StartWith("car-id", 1, "plate", 2, "car1-tire", 3, "car1-texture", 2, "unlimitedrespawn", 1, "secfirstlaunch", "1000");
		// During step 7, half a second of W leaves the character where it stands.
		string s = Play("hold W 0.5");
		Assert.Contains("step 7", s);
		Assert.Contains("character at (6.0, 0.0, 6.0)", s);
		// 0.7 more seconds make 1.2 in all, and the game is at step 5. One second of W then moves
		// the character 3 units in z, from 6 to 9. The daily bonus has given 100 coins.
		s = Play("wait 0.7", "hold W 1");
		Assert.Contains("step 5, control Character, coins 100, character at (6.0, 0.0, 9.0)", s);
		Assert.Contains("text textRespawn: INFINITY", s);
		Assert.Contains("text textBonus: DAILY BONUS / +100 Coins", s);
		// The saved plate, tyre and texture choices are already on the models when the garage
		// opens.
		Assert.Equal("plate2", Garage.materialPlate.mainTexture.name);
		Assert.Equal("body7", Garage.allCars[1].BodyTexture.mainTexture.name);
		Assert.True(Garage.allCars[1].allTires[3].activeSelf && !Garage.allCars[1].allTires[0].activeSelf);
		Assert.Equal("1000", PlayerPrefs.GetString("secfirstlaunch"));
	}

	[Fact]
	public void G2_WalkWithTouchPadToCarShowsTimeLeft() {
		Start(android: true);
		// On Android the walk pad answers touches: a drag from y 131 to 220, held for a second,
		// carries the character past z 8.
		Play("wait 1.2", "touch 0 1149 131 began", "touch 0 1149 220 moved", "wait 1", "touch 0 1149 220 ended");
		Assert.True(Config.MyCharacterGO.transform.position.z > 8f);
		string s = Play("meet Character Car2");
		// A car still locked by time shows its countdown, just under 48 hours on a first run.
		Assert.Contains("CanvasCarLockedTime", s);
		Assert.Contains("text txtTimeUnlock: 47h 59m ", s);
		// The seconds follow the eight characters "47h 59m ". For a text such as "47h 59m 58",
		// Substring(8, 2) gives 58, so 56 is expected two seconds later.
		int before = int.Parse(Garage.txtTimeUnlock.text.Substring(8, 2));
		Play("wait 2");
		Assert.Equal(before - 2, int.Parse(Garage.txtTimeUnlock.text.Substring(8, 2)));
	}

	[Fact]
	public void G3_UnlockCarWithCoins() {
		Start();
		// The daily bonus gives 100 coins and Car1 costs 50, so 50 are left and car-1 is saved as
		// 1.
		string s = Play("wait 1.2", "meet Character Car1", "click GarageSmash.OnClickUnlock");
		Assert.Contains("coins 50", s);
		Assert.Contains("CanvasCarReady", s);
		Assert.Contains("text textToast: Car unlocked !", s);
		Assert.Equal(1, PlayerPrefs.GetInt("car-1"));
	}

	[Fact]
	public void G4_PlayShowsBestAndLoadsRaceWithCar() {
		// A cp5-time of 30.5 shows as 00:30.<size=35>50</size>, with the hundredths in a smaller
		// size. The 12 saved stars appear as the respawn count.
		StartWith("bestcp", 5, "cp5-time", 30.5f, "stars", 12);
		string s = Play("wait 1.2", "meet Character Car1", "click GarageSmash.OnClickUnlock", "click GarageSmash.OnClickLoading");
		Assert.Contains("text textLDBestTime: 00:30.<size=35>50</size>\ntext textLDBestCP: 5/13\ntext textLDCoins: 50\ntext textLDRespawn: 12", s);
		Assert.Contains("text textLDLeaderboard: Only <color=orange>0 / 1</color> players", s);
		// Escape on the loading screen goes back to the garage scene. The second loading run waits
		// 4 seconds until the go button shows.
		Assert.Contains("scene Garage", Play("key Escape"));
		Assert.Contains("BtGo", Play("wait 1.2", "meet Character Car1", "click GarageSmash.OnClickLoading", "wait 4"));
		// Play loads the race scene and saves the chosen car under car-id.
		Assert.Contains("scene FreeFlight", Play("click GarageSmash.OnClickPlay"));
		Assert.Equal(1, PlayerPrefs.GetInt("car-id"));
	}

	[Fact]
	public void G5_PaintCarWithSliderColourSavesJpg() {
		Start();
		Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1");
		Vector3 car = Garage.allCars[0].transform.position, cam = Garage.transform.position;
		// Dragging with the mouse held orbits the camera around the car: the camera moves, yet
		// stays 4.8 units from the car.
		Play("mouse 100 100", "mousedown", "mouse 200 100", "mouseup");
		Assert.Equal(4.8f, Vector3.Distance(Garage.transform.position, car), 2);
		Assert.NotEqual(cam, Garage.transform.position);
		// Tool 1, with brush size 1 and the red slider at 1, paints the texel under the screen
		// centre, (32, 32), red.
		Play("click PaintMenu.OnClickSelectTool 1", "set BrushSize 1", "set redSlider 1",
			"mouse 640 360", "mousedown", "mouse 650 360", "mouseup");
		Assert.Equal(Color.red, Pixel(0, 32, 32));
		Assert.Contains("CanvasMenu", Play("click GarageSmash.OnClickBack", "wait 1"));
		// Back saves the body as car0.jpg. JPEG is lossy, so the pixels read after that are
		// compared against thresholds, not exact colours.
		Assert.True(File.Exists(Path.Combine(data, "car0.jpg")));
		Assert.True(Pixel(0, 32, 32).r > 0.9f && Pixel(0, 1, 1).r < 0.1f);
	}

	[Fact]
	public void G6_FitPreviewAndUnlockTyres() {
		Start();
		// An unlocked tyre is saved under car0-tire as soon as it is chosen.
		Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click GarageSmash.OnClickTire", "click TireMenu.OnClickTire 1");
		Assert.Equal(1, PlayerPrefs.GetInt("car0-tire"));
		// A locked tyre is fitted for preview and offers unlock and buy buttons, but it is not
		// saved.
		Assert.Contains("UnlockBT, BuyBT", Play("click TireMenu.OnClickTire 3"));
		Assert.True(Garage.allCars[0].allTires[3].activeSelf);
		Play("click GarageSmash.OnClickBack", "wait 1");
		// Leaving the menu puts the saved tyre 1 back in place of the previewed tyre 3.
		Assert.True(Garage.allCars[0].allTires[1].activeSelf && !Garage.allCars[0].allTires[3].activeSelf);
		string s = Play("meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click GarageSmash.OnClickTire", "click TireMenu.OnClickTire 3", "click TireMenu.OnClickUnlockBT");
		// Coins go from 100 to 40, so tyre 3 costs 60.
		Assert.Contains("coins 40", s);
		Assert.Contains("text textToast: Tire unlocked !", s);
		Assert.Equal(3, PlayerPrefs.GetInt("car0-tire"));
	}

	[Fact]
	public void G7_PickAndUnlockPlates() {
		Start();
		// A free plate is saved under plate at once.
		Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click GarageSmash.OnClickPlate", "click PlateMenu.OnClickPlate 1");
		Assert.Equal(1, PlayerPrefs.GetInt("plate"));
		// Plate 3 takes 100 coins down to 20, so it costs 80. Plate 2 then cannot be paid: it
		// stays a preview and shows the not-enough-coins toast.
		string s = Play("click PlateMenu.OnClickPlate 3", "click PlateMenu.OnClickUnlockBT");
		Assert.Contains("coins 20", s);
		Assert.Contains("License plate unlocked !", s);
		s = Play("click PlateMenu.OnClickPlate 2", "click PlateMenu.OnClickUnlockBT");
		Assert.Contains("UnlockBT, BuyBT", s);
		Assert.Contains("You have not enough Coins", s);
		Assert.Equal("plate2", Garage.materialPlate.mainTexture.name);
		Play("click GarageSmash.OnClickBack", "wait 1");
		// Back restores the saved plate, 3, in place of the previewed plate 2.
		Assert.Equal("plate3", Garage.materialPlate.mainTexture.name);
	}

	[Fact]
	public void G8_CarMusicPausesBackgroundMusic() {
		Start();
		// Picking a car track plays it instead of the garage music, and track 2 is saved under
		// musiccar.
		string s = Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click GarageSmash.OnClickMusic", "click MusicMenu.OnClickPlate 2");
		Assert.Contains("playing music2", s);
		Assert.DoesNotContain("garage-music", s);
		Assert.Equal(2, PlayerPrefs.GetInt("musiccar"));
		Assert.DoesNotContain("playing music", Play("click MusicMenu.OnClickPlate 1"));
		// A locked track is still played as a preview even though unlocking it fails. Leaving the
		// menu brings the garage music back.
		s = Play("click MusicMenu.OnClickPlate 5", "click MusicMenu.OnClickUnlockBT");
		Assert.Contains("You have not enough Coins", s);
		Assert.Contains("playing music5", s);
		Assert.Contains("playing garage-music", Play("click GarageSmash.OnClickBack", "wait 1"));
	}

	[Fact]
	public void G9_ChooseCharacter() {
		// char-id 2 is saved. Escape 0.3 seconds after the click, before the chooser shows, must
		// leave it unchanged.
		StartWith("char-id", 2);
		//left before the chooser shows: the saved character stays
		Play("wait 1.2", "click GarageSmash.OnClickCharacter", "wait 0.3", "key Escape", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("char-id"));
		Play("hold W 0.5", "click GarageSmash.OnClickCharacter", "wait 1");
		// The old character is kept to check that it gets destroyed; a destroyed Unity object
		// converts to false, which Assert.False relies on.
		GameObject old = Config.MyCharacterGO;
		Assert.Equal("OpenDoor", Garage.CanvasCharacter.GetComponent<CharacterMenu>().animDoor.triggers.Last());
		Assert.Contains("CanvasCharacter", Play("click CharacterMenu.OnClickCharacter 3"));
		// Back saves character 3 and puts the new character under control at (0, 0, 7.5).
		string s = Play("click GarageSmash.OnClickBackCharacter", "wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("char-id"));
		Assert.False(old);
		Assert.Contains("control Character, coins 100, character at (0.0, 0.0, 7.5)", s);
	}

	[Fact]
	public void G10_ShopAnswersUnpaid() {
		Start();
		// AnswerPaid is false here, the value Dispose restores, so the store declines the respawn
		// pack and no stars are granted.
		string s = Play("wait 1.2", "click GarageSmash.OnClickBuyShow", "click BuyGui.OnClickBuy respawn10");
		Assert.Contains("CanvasBuy", s);
		Assert.Contains("text textMessage: Purchase failed : PaymentDeclined", s);
		s = Play("click GarageSmash.OnClickBuyHide");
		Assert.DoesNotContain("CanvasBuy", s);
		Assert.Contains("text textCoins: 100\ntext textRespawn: 0", s);
		Assert.Equal(0, PlayerPrefs.GetInt("stars"));
	}

	[Fact]
	public void G11_LeaderboardAndAchievementsMeetRefusedSignIn() {
		Start();
		// With sign-in refused, the GPS controller keeps the failure message and the leaderboard
		// button stays usable. The message is then cleared, so the achievements click must set it
		// again.
		Play("wait 1.2", "click GarageSmash.OnClickLeaderboard");
		Assert.Equal("Authentication Failed", Config.MyGPSController.GPS_Msg);
		Assert.True(Garage.btLeaderboard.interactable);
		Config.MyGPSController.GPS_Msg = "";
		Play("click GarageSmash.OnClickAchivement");
		Assert.Equal("Authentication Failed", Config.MyGPSController.GPS_Msg);
	}

	[Fact]
	public void G12_EscapeGoesBackOneScreen() {
		Start();
		// Each Escape closes one layer. It closes the shop, then goes from painting back to
		// walking, then from the character chooser back to the menu canvas, and finally leaves the
		// garage for the Menu scene.
		Assert.DoesNotContain("CanvasBuy", Play("wait 1.2", "click GarageSmash.OnClickBuyShow", "key Escape"));
		Assert.Contains("control Character", Play("meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "key Escape", "wait 1"));
		Assert.Contains("shown: Canvas, CanvasMenu", Play("click GarageSmash.OnClickCharacter", "wait 1", "key Escape", "wait 1"));
		Assert.Contains("scene Menu", Play("key Escape"));
	}

	[Fact]
	public void G13_ResetSavedProgress() {
		Start();
		// Yes on the confirm box deletes every PlayerPrefs key, and the coins in memory drop to 0
		// as well.
		string s = Play("wait 1.2", "click DailyBonus.OnClickClose", "meet Character Car1", "click GarageSmash.OnClickUnlock", "click ConfirmClickButton.OnClick", "click ConfirmClickButton.OnYes");
		Assert.Empty(PlayerPrefs.All);
		Assert.Contains("coins 0,", s);
		Assert.Contains("text textCoins: 0", s);
		//back from the loading screen: the cleared progress and a new daily bonus, nothing kept in memory
		s = Play("click GarageSmash.OnClickLoading", "key Escape", "wait 1.2", "meet Character Car1");
		// Car1 is locked by price again, and the new daily bonus has saved 100 coins.
		Assert.Contains("CanvasCarLockedPrice", s);
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void G14_ToastHidesAfter4Seconds() {
		StartWith("dailybonus", Today);
		// The toast is still up 3.8 seconds after the click and gone by 4.0.
		Assert.Contains("text textToast: You have not enough Coins", Play("meet Character Car1", "click GarageSmash.OnClickUnlock", "wait 3.8"));
		Assert.DoesNotContain("Toast", Play("wait 0.2"));
		Start("FreeFlight");
		//the ad service's reward
		Config.MyManageDialog.myLostGui.CallbackRewardFinish();
		Assert.Contains("text textToast: You have got", Play("wait 3.8"));
		Assert.DoesNotContain("Toast", Play("wait 0.25"));
	}

	[Fact]
	public void G15_ConfirmBox() {
		Start();
		// The confirm box shows its yes and no buttons. No closes it, and so does a mouse press
		// and release elsewhere.
		Assert.Contains("goBox, btYes, btNo", Play("wait 1.2", "click ConfirmClickButton.OnClick"));
		Assert.DoesNotContain("goBox", Play("click ConfirmClickButton.OnNo"));
		Assert.DoesNotContain("goBox", Play("click ConfirmClickButton.OnClick", "mousedown", "mouseup"));
		Play("click ConfirmClickButton.OnClick", "click ConfirmClickButton.OnYes");
		Assert.Empty(PlayerPrefs.All);
	}

	[Theory]
	[InlineData("Car0", "coins", 0, "CanvasCarReady")]
	[InlineData("Car1", "coins", 0, "txtCarLockedPrice: 50")]
	[InlineData("Car1", "car-1", 1, "CanvasCarReady")]
	[InlineData("Car2", "coins", 0, "CanvasCarLockedTime")]
	[InlineData("Car2", "secfirstlaunch", 3, "CanvasCarReady")]
	[InlineData("Car3", "finishedrun", 1, "txtCarLockedRun: 2 TIME")]
	[InlineData("Car3", "finishedrun", 2, "CanvasCarReady")]
	[InlineData("Car1", "unlockall", 1, "CanvasCarReady")]
	[InlineData("Car2", "unlockall", 1, "CanvasCarReady")]
	[InlineData("Car3", "unlockall", 1, "CanvasCarReady")]
	public void CarLockBranches(string car, string key, int value, string shows) {
		// daysAgo is the seconds since 2015-01-01 UTC minus value days. A value of 3 takes 259200
		// seconds off, so the saved secfirstlaunch lies three days before now, past the time lock
		// that a first run shows as just under 48 hours.
		double daysAgo = (DateTime.UtcNow - new DateTime(2015, 1, 1)).TotalSeconds - value * 86400;
		// secfirstlaunch is saved as a string in the current culture's number format; every other
		// key is saved as the int value.
		StartWith(key, key == "secfirstlaunch" ? daysAgo.ToString() : value);
		Assert.Contains(shows, Play("meet Character " + car));
	}

	[Fact]
	public void StartPressesOnlyShownInteractableButtons() {
		Start();
		// Car2 is locked by time, so its panel has no unlock button and the click reaches nothing:
		// no coins are spent and car-2 is never saved.
		string s = Play("wait 1.2", "click DailyBonus.OnClickClose", "meet Character Car2", "click GarageSmash.OnClickUnlock");
		Assert.Contains("no shown button calls GarageSmash.OnClickUnlock", s);
		Assert.Contains("coins 100,", s);
		Assert.False(PlayerPrefs.HasKey("car-2"));
		// With no finished runs, texture button 2 is not interactable, so the click is refused.
		s = Play("part Character Car2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click PaintMenu.OnClickMainTexture 2");
		Assert.Contains("no shown button calls PaintMenu.OnClickMainTexture 2", s);
		Assert.False(PlayerPrefs.HasKey("car0-texture"));
	}

	[Theory]
	[InlineData(50, 0, "CanvasCarReady", "Car unlocked !")]
	[InlineData(49, 49, "CanvasCarLockedPrice", "You have not enough Coins")]
	public void UnlockNeedsEnoughCoins(int coins, int left, string panel, string toast) {
		// The bonus is marked as taken today, so the saved coins stay exact. 50 coins pay the
		// price of 50 and leave 0, while 49 fall short and stay 49.
		StartWith("coins", coins, "dailybonus", Today);
		string s = Play("wait 1.2", "meet Character Car1", "click GarageSmash.OnClickUnlock");
		Assert.Contains(panel, s);
		Assert.Contains("textToast: " + toast, s);
		Assert.Contains("coins " + left + ",", s);
	}

	[Theory]
	[InlineData(1, false, false)]
	[InlineData(2, true, false)]
	[InlineData(4, true, true)]
	public void TextureLocksByFinishedRuns(int runs, bool third, bool fifth) {
		// These cases show texture buttons 3 and 4 opening at two finished runs and button 5 by
		// four.
		StartWith("finishedrun", runs);
		string s = Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1");
		Assert.Contains("FINISHED RUN : <color=orange>" + runs + "x</color>", s);
		PaintMenu paint = Garage.myPainter;
		Assert.Equal(new[] { third, third, fifth }, new[] { paint.mainTextureBT3.interactable, paint.mainTextureBT4.interactable, paint.mainTextureBT5.interactable });
	}

	[Fact]
	public void PaintToolStaysWithinBounds() {
		Start();
		// The tool list does not wrap. -1 from the first tool, Texture, stays there; six steps
		// forward stop at the last, Repaint; one step back then gives Effect.
		Assert.Contains("txtSelectTool: Texture", Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click PaintMenu.OnClickSelectTool -1"));
		Assert.Contains("txtSelectTool: Repaint", Play(Enumerable.Repeat("click PaintMenu.OnClickSelectTool 1", 6).ToArray()));
		Assert.Contains("txtSelectTool: Effect", Play("click PaintMenu.OnClickSelectTool -1"));
	}

	[Fact]
	public void PaintAndTurnByFingerOnAndroid() {
		Start(android: true);
		Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1");
		Vector3 cam = Garage.transform.position;
		// A one-finger drag turns the camera on Android as the mouse does. The touch at the screen
		// centre, though, leaves texel (32, 32) white, where the mouse in G5 paints it.
		Play("touch 0 100 100 began", "touch 0 200 100 moved", "touch 0 200 100 ended");
		Assert.NotEqual(cam, Garage.transform.position);
		Play("click PaintMenu.OnClickSelectTool 1", "touch 0 640 360 began", "touch 0 650 360 moved", "touch 0 650 360 ended");
		Assert.Equal(Color.white, Pixel(0, 32, 32));
	}

	[Fact]
	public void ColourWheelClampsToItsEdge() {
		Start();
		Play("wait 1.2", "meet Character Car0", "click GarageSmash.OnClickPaint", "wait 1", "click PaintMenu.OnClickSelectTool 1");
		// Pick moves the mouse, clicks the colour wheel and returns the brush colour.
		Color Pick(int x, int y) {
			Play("mouse " + x + " " + y, "click ColorPicker.OnClickDown");
			return Garage.myPainter.BrushColor.color;
		}
		// Points outside the wheel clamp to its rim. (317, 340) and (180, 203) both lie 137 pixels
		// from (180, 340), and the points beyond them on the same lines give the same colours.
		Assert.Equal(Pick(317, 340), Pick(600, 340));
		Assert.Equal(Pick(180, 203), Pick(180, 0));
		Assert.NotEqual(Pick(180, 203), Pick(317, 340));
	}

	[Fact]
	public void DailyBonusOnceADay() {
		Start();
		// The first start grants 100 coins, and a second start on the same day shows no bonus
		// panel. Dating the saved day back to yesterday then gives another 100, making 200.
		Assert.Contains("coins 100", Play("wait 1.2"));
		Start();
		Assert.DoesNotContain("CanvasDailyBonus", Play("wait 1.2"));
		PlayerPrefs.SetString("dailybonus", DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd"));
		Start();
		string s = Play("wait 1.2");
		Assert.Contains("coins 200", s);
		Assert.Contains("CanvasDailyBonus", s);
	}

	[Theory]
	[InlineData("respawn10", "stars", 10)]
	[InlineData("unlimitedrespawn", "unlimitedrespawn", 1)]
	[InlineData("noads", "noads", 1)]
	[InlineData("unlockall", "unlockall", 1)]
	public void ShopGrantsOnlyWhenPaid(string product, string key, int value) {
		Start();
		// The first purchase is declined, so nothing is granted. With AnswerPaid on, the same
		// product grants its key; respawn10 gives 10 stars.
		Play("wait 1.2", "click GarageSmash.OnClickBuyShow", "click BuyGui.OnClickBuy " + product);
		Assert.False(PlayerPrefs.HasKey(key));
		UnityPurchasing.AnswerPaid = true;
		Assert.Contains("Thank you for your purchase !", Play("click BuyGui.OnClickBuy " + product));
		Assert.Equal(value, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void UtilsFormats() {
		// Thousands are split by spaces, with any minus sign in front. FormatSeconds turns 65.432
		// into 01:05 and 43 hundredths, the hundredths wrapped in the given size, 35.
		Assert.Equal("999", Utils.FormatSpaceNumber(999));
		Assert.Equal("1 234 567", Utils.FormatSpaceNumber(1234567));
		Assert.Equal("123 456 789", Utils.FormatSpaceNumber(123456789));
		Assert.Equal("-12 345", Utils.FormatSpaceNumber(-12345));
		Assert.Equal("01:05.<size=35>43</size>", Utils.FormatSeconds(65.432f, 35));
	}
}
