// The start plays the engine's part: it builds each scene's objects in code, as Unity would load
// them from the scene files, with only the objects and links that the scripts look up or are handed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scenes builds each scene as objects in code. Build, set as the SceneManager builder, first
/// registers the shared assets, then the Garage or FreeFlight objects. FillEmpty gives every
/// still-empty public field of a script a blank object named after the field, with the panels in
/// screenOf created first. Wire then adds persistent listeners from buttons, sliders and toggles to
/// script methods, which are what Game.Click searches.
/// </summary>
public static class Scenes {
	//fields whose placeholder stands inside a given screen rather than under the script's object
	static readonly Dictionary<string, string> screenOf = new Dictionary<string, string> {
		["textCoins"] = "CanvasMenu", ["textRespawn"] = "CanvasMenu", ["btLeaderboard"] = "CanvasMenu",
		["CanvasCarReady"] = "CanvasInterract", ["CanvasCarLockedPrice"] = "CanvasInterract",
		["CanvasCarLockedTime"] = "CanvasInterract", ["CanvasCarLockedRun"] = "CanvasInterract",
		["txtTimeUnlock"] = "CanvasCarLockedTime", ["txtCarLockedPrice"] = "CanvasCarLockedPrice", ["txtCarLockedRun"] = "CanvasCarLockedRun",
		["viewMoveTireBT"] = "CanvasCustomize", ["viewMovePlateBT"] = "CanvasCustomize", ["viewMovePaintBT"] = "CanvasCustomize", ["viewMoveMusicBT"] = "CanvasCustomize",
		["BtGo"] = "CanvasLoading", ["BtLoading"] = "CanvasLoading", ["BtHome"] = "CanvasLoading", ["BtPleasewait"] = "CanvasLoading",
		["txtLoading"] = "CanvasLoading", ["textLDBestTime"] = "CanvasLoading", ["textLDBestCP"] = "CanvasLoading", ["textLDCoins"] = "CanvasLoading",
		["textLDRespawn"] = "CanvasLoading", ["textLDLeaderboard"] = "CanvasLoading", ["txtLDInOneGO"] = "CanvasLoading", ["txtLDWorldRank"] = "CanvasLoading", ["txtTips"] = "CanvasLoading",
		["goSpecialCar"] = "goSpecialReward", ["goSpecialTexture"] = "goSpecialReward", ["specialTextNext"] = "goSpecialReward",
		["btRespawn"] = "goLost", ["goBuy"] = "goLost", ["textRespawnCP"] = "goLost", ["textNBRespawn"] = "goLost", ["textNBRespawnWatch"] = "goBuy",
		["goImageAdd"] = "goLeaderboardHighScore", ["imgLeaderboardHighscore"] = "goLeaderboardHighScore",
		["btLeaderboardHighscore"] = "goLeaderboardHighScore", ["textLeaderboardMsg"] = "goLeaderboardHighScore",
		["btYes"] = "goBox", ["btNo"] = "goBox",
		["textQuality"] = "PauseUI", ["textControl"] = "PauseUI", ["btRetryingMission"] = "PauseUI", ["imgCtrlButton"] = "PauseUI",
		["imgCtrlWheel"] = "PauseUI", ["imgCtrlGyro"] = "PauseUI", ["optLefthand"] = "PauseUI", ["sliderQuality"] = "PauseUI",
		["mainTexture1"] = "toolTexture", ["mainTexture2"] = "toolTexture", ["mainTexture3"] = "toolTexture", ["mainTexture4"] = "toolTexture",
		["mainTexture5"] = "toolTexture", ["mainTextureBT3"] = "toolTexture", ["mainTextureBT4"] = "toolTexture", ["mainTextureBT5"] = "toolTexture",
		["BrushSize"] = "toolPaint", ["DecalSize"] = "toolDecal", ["DecalRotation"] = "toolDecal", ["ScrollContent"] = "toolDecal",
	};

	/// <summary>
	/// Assets are cleared first, so building a scene again does not keep the previous scene's
	/// prefabs; an unknown scene only gets these shared assets and a printed message.
	/// </summary>
	public static void Build(string scene) {
		Resources.assets.Clear();
		for (int i = 0; i < 5; i++) {
			// Characters use layer 12, and each links its PlayerCharacter to the
			// CharacterInteraction on the same object.
			GameObject character = Go("Character" + i, null, true, 12);
			character.AddComponent<Collider>();
			character.AddComponent<PlayerCharacter>().interaction = character.AddComponent<CharacterInteraction>();
			Resources.assets["character/Character" + i] = Prefab(character);
		}
		Resources.assets["Fade"] = Prefab(Go("Fade"));
		Resources.assets["Achievement"] = Prefab(Go("Achievement"));
		for (int i = 0; i < 6; i++) {
			Resources.assets["music/music" + i] = new AudioClip { name = "music" + i };
		}
		if (scene == "Garage") {
			Garage();
		} else if (scene == "FreeFlight") {
			FreeFlight();
		} else {
			Console.WriteLine("scene " + scene + " holds no script of this game");
		}
	}

	static void Garage() {
		Common();
		Transform canvas = Go("Canvas").AddComponent<Canvas>().transform;
		GameObject cam = Go("Main Camera", null, true, 0, new Vector3(0, 3, -6));
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().clip = new AudioClip { name = "garage-music" };
		GarageSmash garage = cam.AddComponent<GarageSmash>();
		cam.AddComponent<CameraMove>();
		// Fps is the object that Common has just made.
		garage.FPS = GameObject.Find("Fps");
		garage.CanvasMenu = Screen("CanvasMenu", canvas);
		foreach (string name in new[] { "CanvasInterract", "CanvasCustomize", "CanvasCustomTire", "CanvasCustomPaint", "CanvasCustomPlate", "CanvasCustomMusic", "CanvasLoading" }) {
			// Each name must be a public field of GarageSmash; each of these screens starts
			// hidden.
			typeof(GarageSmash).GetField(name).SetValue(garage, Screen(name, canvas, false));
		}
		garage.CanvasCharacter = Screen("CanvasCharacter", canvas, false);
		garage.CanvasCharacter.AddComponent<CharacterMenu>();
		garage.CanvasDailyBonus = Screen("CanvasDailyBonus", canvas, false).AddComponent<DailyBonus>();
		garage.CanvasBuy = Screen("CanvasBuy", canvas, false);
		garage.CanvasBuy.AddComponent<BuyGui>();
		garage.textToast = Toast(canvas).GetComponentInChildren<Text>();
		//reset of the saved progress behind a confirm box
		ConfirmClickButton reset = Go("ResetProgress", garage.CanvasMenu.transform).AddComponent<ConfirmClickButton>();
		reset.onLongClick = new UnityEngine.Events.UnityEvent();
		reset.onLongClick.AddListener(garage.OnClickResetPlayerPref);
		Wire(reset.gameObject, reset, "OnClick");

		//cars: free, priced, days to wait, finished runs
		int[][] rules = { new[] { 0, 0, 0 }, new[] { 50, 0, 0 }, new[] { 0, 2, 0 }, new[] { 0, 0, 2 } };
		garage.allCars = new CarInfoSmash[rules.Length];
		for (int i = 0; i < rules.Length; i++) {
			// Cars are on layer 9, six units apart along x at z 10, each with its spawn at z 6 and
			// four tire children named like "Car0Tire0".
			GameObject car = Go("Car" + i, null, true, 9, new Vector3(i * 6, 0, 10));
			car.AddComponent<Collider>();
			CarInfoSmash info = car.AddComponent<CarInfoSmash>();
			info.ID = i;
			info.PriceToUnlock = rules[i][0];
			info.TimeToUnlockDay = rules[i][1];
			info.FinishedRunUnlock = rules[i][2];
			info.Spawn = Go("Spawn" + i, car.transform, true, 0, new Vector3(i * 6, 0, 6)).transform;
			info.allTires = Enumerable.Range(0, 4).Select(t => Go("Car" + i + "Tire" + t, car.transform)).ToArray();
			garage.allCars[i] = info;
		}
		garage.texturePlates = Textures("plate", 8);
		garage.textureEffects = Textures("effect", 3);
		// Five body textures per car, so 20 for four cars.
		garage.allBodyTextures = Textures("body", rules.Length * 5);

		//paint: the menu, its painter, the colour wheel and decals
		garage.myPainter = Go("PAINT", garage.CanvasCustomPaint.transform).AddComponent<PaintMenu>();
		garage.myPainter.myTexturePainter = Go("TexturePainter").AddComponent<TexturePainter>();
		// The wheel sits at (40, 200) and is sized 280 by 280, while its sprite comes from the 281
		// by 281 texture of ColorWheel.
		GameObject wheel = Go("ColorPicker", garage.myPainter.transform, true, 0, new Vector3(40, 200, 0));
		((RectTransform)wheel.transform).sizeDelta = new Vector2(280, 280);
		wheel.AddComponent<Image>().sprite = Sprite.Create(ColorWheel(), new Rect(0, 0, 281, 281), new Vector2(0.5f, 0.5f), 100);
		wheel.AddComponent<ColorPicker>().myPaintMenu = garage.myPainter;
		Wire(wheel, wheel.GetComponent<ColorPicker>(), "OnClickDown");
		garage.myPainter.ColorPicker = wheel;
		Go("ColorSliders", garage.myPainter.transform).AddComponent<ColorPickerBySliders>();
		garage.myPainter.allDecals = Textures("decal", 3).Select(t => Sprite.Create((Texture2D)t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100)).ToArray();
		GameObject decal = Go("Decal");
		decal.AddComponent<OneDecal>().imgDecal = decal.AddComponent<Image>();
		Wire(decal, decal.GetComponent<OneDecal>(), "OnClickDecal");
		// The decal is wired before it becomes the prefab.
		garage.myPainter.DecalPrefab = Prefab(decal);

		//tires, plates and music: free and priced items
		TireMenu tires = Go("TireMenu", garage.CanvasCustomTire.transform).AddComponent<TireMenu>();
		// A price's index is the item's ID: tires 0 and 1 are free, 2 costs 30 and 3 costs 60.
		// Music items go in allPlates and call OnClickPlate like plates.
		tires.allTires = Items<TireOne>("Tire", tires, "OnClickTire", new[] { 0, 0, 30, 60 }, (o, id, price) => { o.ID = id; o.CoinNeeded = price; });
		PlateMenu plates = Go("PlateMenu", garage.CanvasCustomPlate.transform).AddComponent<PlateMenu>();
		plates.allPlates = Items<PlateOne>("Plate", plates, "OnClickPlate", new[] { 0, 0, 40, 80 }, (o, id, price) => { o.ID = id; o.CoinNeeded = price; });
		MusicMenu music = Go("MusicMenu", garage.CanvasCustomMusic.transform).AddComponent<MusicMenu>();
		music.allPlates = Items<MusicOne>("Music", music, "OnClickPlate", new[] { 0, 0, 0, 50, 100, 150 }, (o, id, price) => { o.ID = id; o.CoinNeeded = price; });

		//the buttons of each screen and panel, and what they call
		FillEmpty(EngineLoop.Objects);
		Wire(Go("BtClose", garage.CanvasDailyBonus.transform), garage.CanvasDailyBonus, "OnClickClose");
		Wire(Go("BtMenu", garage.CanvasMenu.transform), garage, "OnClickMenu");
		Wire(Go("BtCharacter", garage.CanvasMenu.transform), garage, "OnClickCharacter");
		Wire(Go("BtShop", garage.CanvasMenu.transform), garage, "OnClickBuyShow");
		Wire(garage.btLeaderboard.gameObject, garage, "OnClickLeaderboard");
		Wire(Go("BtAchievement", garage.CanvasMenu.transform), garage, "OnClickAchivement");
		Wire(Go("BtPlay", garage.CanvasCarReady.transform), garage, "OnClickLoading");
		Wire(Go("BtCustomize", garage.CanvasCarReady.transform), garage, "OnClickPaint");
		Wire(Go("BtUnlock", garage.CanvasCarLockedPrice.transform), garage, "OnClickUnlock");
		Wire(garage.BtGo, garage, "OnClickPlay");
		Wire(garage.BtHome, garage, "OnClickPlayAbort");
		Wire(garage.viewMoveTireBT.gameObject, garage, "OnClickTire");
		Wire(garage.viewMovePlateBT.gameObject, garage, "OnClickPlate");
		Wire(garage.viewMovePaintBT.gameObject, garage, "OnClickPainter");
		Wire(garage.viewMoveMusicBT.gameObject, garage, "OnClickMusic");
		Wire(Go("BtBack", garage.CanvasCustomize.transform), garage, "OnClickBack");
		Wire(Go("BtBack", garage.CanvasCharacter.transform), garage, "OnClickBackCharacter");
		// Buttons pass "0" to "4", one for each of the five characters Build registers.
		for (int i = 0; i < 5; i++) {
			Wire(Go("BtCharacter" + i, garage.CanvasCharacter.transform), garage.CanvasCharacter.GetComponent<CharacterMenu>(), "OnClickCharacter", i.ToString());
		}
		Wire(Go("BtClose", garage.CanvasBuy.transform), garage, "OnClickBuyHide");
		Products(garage.CanvasBuy.GetComponent<BuyGui>());
		Wire(reset.btYes, reset, "OnYes");
		Wire(reset.btNo, reset, "OnNo");
		PaintMenu paint = garage.myPainter;
		// The arrows pass "-1" and "1" to step the tool left or right.
		Wire(paint.flecheLeft, paint, "OnClickSelectTool", "-1");
		Wire(paint.flecheRight, paint, "OnClickSelectTool", "1");
		Wire(Go("BtUndo", paint.transform), paint, "OnUndo");
		Wire(Go("BtReset", paint.transform), paint, "ResetTexture");
		// Slots 0 and 1 use mainTexture1 and mainTexture2, and slots 2 to 4 the BT objects; the
		// slot's index is the argument.
		Component[] textures = { paint.mainTexture1, paint.mainTexture2, paint.mainTextureBT3, paint.mainTextureBT4, paint.mainTextureBT5 };
		for (int i = 0; i < textures.Length; i++) {
			Wire(textures[i].gameObject, paint, "OnClickMainTexture", i.ToString());
		}
		for (int i = 0; i < garage.textureEffects.Length; i++) {
			Wire(Go("BtEffect" + i, paint.toolRender.transform), paint, "OnCickRenderMaterial", i.ToString());
		}
		// Wire uses a slider's or toggle's change event when the object has one, and adds a Button
		// otherwise.
		Wire(paint.BrushSize.gameObject, paint, "OnBrushSizeChanged");
		Wire(paint.DecalSize.gameObject, paint, "OnDecalSizeChanged");
		Wire(paint.DecalRotation.gameObject, paint, "OnDecalRotationChanged");
		Wire(tires.UnlockBT, tires, "OnClickUnlockBT");
		Wire(plates.UnlockBT, plates, "OnClickUnlockBT");
		Wire(music.UnlockBT, music, "OnClickUnlockBT");
	}

	/// <summary>
	/// FreeFlight follows Garage's order: named objects, then FillEmpty, then wiring that reads
	/// fields FillEmpty has set.
	/// </summary>
	static void FreeFlight() {
		Common();
		Transform canvas = Go("Canvas").AddComponent<Canvas>().transform;
		Toast(canvas).AddComponent<Toast>();
		//the car and where the character gets in
		GameObject car = Go("Car", null, true, 8);
		PlayerCar player = car.AddComponent<PlayerCar>();
		player.RCCController = car.AddComponent<RCC_CarControllerV3>();
		player.interactionCar = car.AddComponent<InteractionCar>();
		// The door collider sits 1.5 units left of the car.
		player.interactionCar.interactionStartCollider = Go("CarDoor", car.transform, true, 0, new Vector3(-1.5f, 0, 0)).AddComponent<Collider>();

		//dialogs
		GameObject dialogs = Go("Dialogs", canvas);
		ManageDialog manage = dialogs.AddComponent<ManageDialog>();
		// CanvasUI starts shown; DialogCanvas and the five dialogs under it start hidden.
		manage.CanvasUI = Screen("CanvasUI", dialogs.transform);
		manage.Canvas = Screen("DialogCanvas", dialogs.transform, false);
		manage.PauseUI = Screen("PauseUI", manage.Canvas.transform, false);
		manage.LostUI = Screen("LostUI", manage.Canvas.transform, false);
		manage.LoadingMission = Screen("LoadingMission", manage.Canvas.transform, false);
		manage.PauseLowFpsUI = Screen("PauseLowFpsUI", manage.Canvas.transform, false);
		manage.BuyUI = Screen("BuyUI", manage.Canvas.transform, false);
		manage.myLostGui = manage.LostUI.AddComponent<LostGui>();
		manage.myLostGui.animCoins = Prefab(Go("AnimCoins"));
		manage.myLostGui.animRespawnCoins = Prefab(Go("AnimRespawnCoins"));
		manage.myLoadingGui = manage.LoadingMission.AddComponent<LoadingMissionGui>();
		manage.myBuyGui = manage.BuyUI.AddComponent<BuyGui>();
		manage.pauseMenu = Go("PauseButton", manage.CanvasUI.transform).AddComponent<PauseGui>();
		manage.GetInCar = Screen("GetInCar", manage.CanvasUI.transform);
		manage.GetOutCar = Screen("GetOutCar", manage.CanvasUI.transform);
		GameObject ui = Go("SmashUI", manage.CanvasUI.transform);
		ui.AddComponent<AudioSource>();
		SmashUI smashUI = ui.AddComponent<SmashUI>();
		smashUI.goCountDown = Prefab(Go("CountDown"));
		smashUI.goAddCoins = Prefab(Go("AddCoins"));
		GameObject cpTime = Go("CheckpointTime");
		CheckpointTime check = cpTime.AddComponent<CheckpointTime>();
		check.textTime = Go("textCPTime", cpTime.transform).AddComponent<Text>();
		check.textDelta = Go("textCPDelta", cpTime.transform).AddComponent<Text>();
		// The checkpoint-time display is built with its two texts before becoming a prefab.
		smashUI.goCheckpointTime = Prefab(cpTime);

		//the mission: 13 checkpoints, some with a speed limit, some without nos
		GameObject mission = Go("Mission");
		MissionSmash smash = mission.AddComponent<MissionSmash>();
		mission.AddComponent<MissionManager>();
		smash.smashUI = smashUI;
		// Checkpoint i is numbered from 1 but stored at index i - 1, placed at z = 100 i, with its
		// spawn 90 units before it, e.g. CP3 at z 300 spawns at z 210.
		smash.TotalNumberCP = 13;
		smash.allCheckpoint = new CheckpointSmash[13];
		smash.allAddCP = new GameObject[13];
		for (int i = 1; i <= 13; i++) {
			GameObject go = Go("CP" + i, null, true, 0, new Vector3(0, 0, i * 100));
			CheckpointSmash cp = go.AddComponent<CheckpointSmash>();
			cp.CP = i;
			cp.Coins = 10;
			// Only CP5 (120) and CP9 (250) get a speed limit, 0 elsewhere; CP7 and CP11 are the
			// checkpoints without nos.
			cp.MaxSpeed = i == 5 ? 120 : i == 9 ? 250 : 0;
			cp.NoNos = i == 7 || i == 11;
			cp.Spawn = Go("CP" + i + "Spawn", go.transform, true, 0, new Vector3(0, 0, i * 100 - 90)).transform;
			cp.hideObjects = new[] { Go("CP" + i + "Gate", go.transform) };
			cp.hideObjectsPersistOneMoreCP = new[] { Go("CP" + i + "Arrow", go.transform) };
			smash.allCheckpoint[i - 1] = cp;
			smash.allAddCP[i - 1] = Go("addCP" + i);
		}
		//one bonus of each kind, in the part of the course after checkpoints 1 and 2
		Go("BonusTime", smash.allAddCP[0].transform).AddComponent<BonusSmash>();
		Go("BonusNos", smash.allAddCP[1].transform).AddComponent<BonusSmash>().Nos = true;
		smash.allAddCP = smash.allAddCP.Select(Prefab).ToArray();
		smash.animBarrier = Go("Barrier").AddComponent<Animator>();
		smash.colisionStart = Go("StartCollision");
		// The start trigger stands at z 20, before CP1 at z 100.
		Go("StartGate", null, true, 0, new Vector3(0, 0, 20)).AddComponent<StartRaceTrigger>();
		Go("Door").AddComponent<OpenDoor>();
		Go("SignNosWarn").AddComponent<SignNosWarn>();
		Go("ResetScene").AddComponent<RCC_ResetScene>();
		GameObject cam = Go("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraMove>();

		//the buttons of each screen and panel, and what they call
		FillEmpty(EngineLoop.Objects);
		PauseGui pause = manage.pauseMenu;
		LostGui lost = manage.myLostGui;
		Wire(pause.gameObject, manage, "OnCickPauseBT");
		Wire(Go("BtGarage", manage.CanvasUI.transform), manage, "OnCickGarageBT");
		Wire(manage.GetInCar, manage, "OnClickGetInCar");
		Wire(manage.GetOutCar, manage, "OnClickGetOutCar");
		Wire(Go("BtResume", manage.PauseUI.transform), pause, "onClick_Resume");
		Wire(pause.btRetryingMission, pause, "onClick_Retry");
		Wire(Go("BtGarage", manage.PauseUI.transform), pause, "onClick_Garage");
		Wire(Go("BtHome", manage.PauseUI.transform), pause, "onClick_Home");
		Wire(pause.imgCtrlButton.gameObject, pause, "onClick_ControlButton");
		Wire(pause.imgCtrlWheel.gameObject, pause, "onClick_ControlWheel");
		Wire(pause.imgCtrlGyro.gameObject, pause, "onClick_ControlGyro");
		Wire(pause.sliderQuality.gameObject, pause, "onClick_Quality");
		Wire(pause.optLefthand.gameObject, pause, "onClickOptionLefthand");
		Wire(Go("BtRetry", manage.LostUI.transform), lost, "onClick_Retry");
		Wire(Go("BtHome", manage.LostUI.transform), lost, "onClick_Home");
		Wire(lost.btRespawn.gameObject, lost, "onClick_UseRespawn");
		Wire(Go("BtBuy", lost.goBuy.transform), lost, "OnClickBuy");
		Wire(Go("BtWatchVideo", lost.goBuy.transform), lost, "onClick_WatchVideo");
		Wire(lost.btLeaderboardHighscore.gameObject, lost, "onClick_HisgscoreBT");
		Wire(lost.btLeaderboardShow.gameObject, lost, "onClick_Leaderboard");
		Wire(lost.btAchivementShow.gameObject, lost, "onClick_Achivement");
		// Closing the shop passes "false", as does the loading screen's go button below.
		Wire(Go("BtClose", manage.BuyUI.transform), manage, "OnClickShowBuy", "false");
		Products(manage.myBuyGui);
		Wire(manage.myLoadingGui.BtGo, manage.myLoadingGui, "showLoadingMission", "false");
	}

	//services, click sound, event system, quality and controls of both scenes
	static void Common() {
		// Both scenes share services, the click sound, the event system, quality handling and the
		// control objects.
		GameObject services = Go("Services");
		services.AddComponent<GPSController>();
		services.AddComponent<AdmobController>();
		services.AddComponent<FinishedLD>();
		// AudioClic takes the AudioSource of its own object in Awake, so the source is added
		// first.
		Go("AudioClic").AddComponent<AudioSource>().gameObject.AddComponent<AudioClic>();
		Go("EventSystem").AddComponent<EventSystem>();
		Go("Fps").AddComponent<ManageQuality>();
		GameObject control = Go("ControlManager");
		ManageGUI gui = control.AddComponent<ManageGUI>();
		control.AddComponent<GarageInput>();
		control.AddComponent<PlayerMove>();
		control.AddComponent<InputClavier>();
		control.AddComponent<InputTactil>();
		// Car pads go under CAR_Control and the character pad under CHAR_Control, both under
		// ALL_Control.
		gui.ALL_Control = Go("ALL_Control", control.transform);
		gui.CAR_Control = Go("CAR_Control", gui.ALL_Control.transform);
		gui.CHAR_Control = Go("CHAR_Control", gui.ALL_Control.transform);
		gui.padLeftPad = Pad<GuiPadVertical>("LeftPad", gui.CAR_Control, out gui.guiLeftPad);
		gui.padRightPad = Pad<GuiPadHorizontale>("RightPad", gui.CAR_Control, out gui.guiRightPad);
		gui.padSteerPad = Pad<GuiSteerWheel>("SteerPad", gui.CAR_Control, out gui.guiSteerPad);
		gui.padCenterPad = Pad<GuiPad>("CenterPad", gui.CAR_Control, out gui.guiCenterPad);
		gui.padCharPad = Pad<GuiPadXY>("CharPad", gui.CHAR_Control, out gui.guiCharPad);
	}

	/// <summary>
	/// Pad returns the pad script and hands back the GUITexture on the same object through the out
	/// parameter.
	/// </summary>
	static T Pad<T>(string name, GameObject parent, out GUITexture texture) where T : Component {
		GameObject go = Go(name, parent.transform);
		texture = go.AddComponent<GUITexture>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Garage keeps the toast's Text, while FreeFlight adds a Toast script to it.
	/// </summary>
	static GameObject Toast(Transform canvas) {
		GameObject toast = Screen("Toast", canvas);
		Go("textToast", toast.transform).AddComponent<Text>();
		return toast;
	}

	//the items of a menu, each a button calling the menu's method with its index
	static T[] Items<T>(string name, MonoBehaviour menu, string method, int[] prices, Action<T, int, int> set) where T : Component {
		// Items are named by name and index, e.g. "Tire2"; set receives the item, its index and
		// its price, and the button passes the index as a string.
		return prices.Select((price, i) => {
			T item = Go(name + i, menu.transform).AddComponent<T>();
			set(item, i, price);
			Wire(item.gameObject, menu, method, i.ToString());
			return item;
		}).ToArray();
	}

	//the shop's products, one button each
	static void Products(BuyGui shop) {
		// Ids match those BuyGui.ProcessPurchase handles; buttons are named like "Btrespawn10".
		foreach (string product in new[] { "respawn10", "unlimitedrespawn", "noads", "unlockall" }) {
			Wire(Go("Bt" + product, shop.transform), shop, "OnClickBuy", product);
		}
	}

	//as the inspector wires it: a button's click, or a slider's or toggle's change, calls the script's method with the argument
	static void Wire(GameObject go, MonoBehaviour script, string method, string argument = null) {
		// A slider's change event is tried first, then a toggle's, then an existing or new
		// Button's click. A null argument wires no argument, which Game.Click matches only with no
		// argument given.
		UnityEvent changed = go.GetComponent<Slider>()?.onValueChanged ?? go.GetComponent<Toggle>()?.onValueChanged;
		(changed ?? (go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick).AddPersistentListener(script, method, argument);
	}

	/// <summary>
	/// SetParent with false keeps local values, then position is set in world space whatever the
	/// parent; activity is set last.
	/// </summary>
	public static GameObject Go(string name, Transform parent = null, bool active = true, int layer = 0, Vector3 position = default) {
		var go = new GameObject(name) { layer = layer };
		go.transform.SetParent(parent, false);
		go.transform.position = position;
		go.SetActive(active);
		return go;
	}

	//a screen or panel that the scripts show and hide
	static GameObject Screen(string name, Transform parent, bool active = true) {
		// The Canvas is what marks the object as a screen in Game.Show.
		GameObject go = Go(name, parent, active);
		go.AddComponent<Canvas>();
		return go;
	}

	/// <summary>
	/// Empty fields of the object and all its descendants are filled before it becomes a prefab.
	/// </summary>
	static GameObject Prefab(GameObject go) {
		FillEmpty(Tree(go));
		return EngineLoop.MakePrefab(go);
	}

	static IEnumerable<GameObject> Tree(GameObject go) {
		// The object first, then its children's trees in child order.
		return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));
	}

	static GameObject Root(GameObject go) {
		return go.transform.parent ? Root(go.transform.parent.gameObject) : go;
	}

	//blank art: plain textures of distinct colours
	static Texture[] Textures(string name, int count) {
		// Each channel is a base-3 digit of i halved, so 0, 0.5 or 1, e.g. i = 5 gives (1, 0.5,
		// 0); colours repeat only after 27 textures.
		return Enumerable.Range(0, count).Select(i => {
			var tex = new Texture2D(64, 64) { name = name + i };
			Color c = new Color((i % 3) / 2f, (i / 3 % 3) / 2f, (i / 9 % 3) / 2f);
			tex.SetPixels(Enumerable.Repeat(c, 64 * 64).ToArray());
			return (Texture)tex;
		}).ToArray();
	}

	//placeholder art for the wheel: hue by angle, white at the centre
	static Texture2D ColorWheel() {
		// The centre is pixel 140, so dx and dy run from -1 to 1.
		var tex = new Texture2D(281, 281) { name = "colorwheel" };
		for (int y = 0; y < 281; y++) {
			for (int x = 0; x < 281; x++) {
				float dx = (x - 140) / 140f, dy = (y - 140) / 140f;
				// Atan2 gives -π to π; dividing by 2π, adding 1 and taking the remainder maps it
				// to 0 to 1 turn, times 6 for six hue sectors.
				float hue = (float)((Math.Atan2(dy, dx) / (2 * Math.PI) + 1) % 1) * 6;
				// Distance from the centre clamped to 1, so the corners beyond the circle are
				// fully saturated.
				float sat = Mathf.Clamp01(Mathf.Sqrt(dx * dx + dy * dy));
				// Channels are piecewise-linear in hue: hue 0 gives red (1, 0, 0), hue 2 gives
				// green, hue 4 gives blue.
				Color full = new Color(Mathf.Clamp01(Math.Abs(hue - 3) - 1), Mathf.Clamp01(2 - Math.Abs(hue - 2)), Mathf.Clamp01(2 - Math.Abs(hue - 4)));
				// Colour fades to white towards the centre.
				tex.SetPixel(x, y, Color.Lerp(Color.white, full, sat));
			}
		}
		return tex;
	}

	//how many panels a field's placeholder stands in
	static int Depth(string field) {
		// Depth counts the chain through screenOf, e.g. txtTimeUnlock to CanvasCarLockedTime to
		// CanvasInterract gives 2.
		return screenOf.TryGetValue(field, out string screen) ? 1 + Depth(screen) : 0;
	}

	//one rule for every empty reference of a script: a blank placeholder named after the field
	static void FillEmpty(IEnumerable<GameObject> objects) {
		// New objects are queued, so scripts added as field values get their own empty fields
		// filled as well.
		var queue = new Queue<GameObject>(objects);
		while (queue.Count > 0) {
			GameObject owner = queue.Dequeue();
			// Only scripts of types without a namespace are filled.
			foreach (MonoBehaviour script in owner.GetComponents<MonoBehaviour>().Where(m => m.GetType().Namespace == null)) {
				//a panel before what stands in it, whatever the order of the fields
				foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).OrderBy(f => Depth(f.Name))) {
					Type t = f.FieldType;
					// A set field is kept; a Unity object that tests false counts as empty.
					if (f.GetValue(script) != null && !(f.GetValue(script) is UnityEngine.Object o && !o)) {
						continue;
					}
					if (t.IsArray) {
						// Arrays get zero length and lists a new empty list, so scripts can loop
						// over them.
						f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0));
					} else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
						f.SetValue(script, Activator.CreateInstance(t));
					} else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
						screenOf.TryGetValue(f.Name, out string screen);
						// The screen is looked up by name among all objects, then in the owner's
						// whole tree; no screen or no match puts the object under the owner.
						Transform parent = EngineLoop.Objects.Concat(Tree(Root(owner))).FirstOrDefault(g => g.name == screen)?.transform ?? owner.transform;
						//a point of the world stands on its own, not under the object that moves to it
						GameObject go = Go(f.Name, t == typeof(Transform) && screen == null ? null : parent);
						if (t == typeof(GameObject)) {
							// A GameObject field gets a Canvas, so Game.Show lists it as a screen
							// when it is active.
							go.AddComponent<Canvas>();
						}
						// The value is the object itself, its transform for Transform types, or a
						// new component of the field's type.
						f.SetValue(script, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t));
						queue.Enqueue(go);
					} else if (t == typeof(Material)) {
						// Assets are named after the field, except the sprite, which is an 8 by 8
						// texture with its pivot at zero.
						f.SetValue(script, new Material { name = f.Name });
					} else if (t == typeof(Texture) || t == typeof(Texture2D)) {
						f.SetValue(script, new Texture2D(8, 8) { name = f.Name });
					} else if (t == typeof(Sprite)) {
						f.SetValue(script, Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero, 100));
					} else if (t == typeof(AudioClip)) {
						f.SetValue(script, new AudioClip { name = f.Name });
					}
				}
			}
		}
	}
}
