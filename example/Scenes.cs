using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes, built in code the way Unity's loader builds them from scene files: objects, their
/// scripts and the inspector's values. Each object a script field holds is named after that field; art is
/// blank named placeholders.
/// </summary>
public static class Scenes {
	public static void register () {
		Engine.scenes.Add (("MainMenu", mainMenu));
		Engine.scenes.Add (("Track1", track));
		Engine.scenes.Add (("Track2", track));
	}

	static GameObject make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		g.transform.SetParent (parent?.transform);
		g.SetActive (active);
		return g;
	}

	static T add<T> (string name, GameObject parent = null) where T : Component, new () { return make (name, parent).AddComponent<T> (); }
	static T[] many<T> (string name, int count, GameObject parent = null) where T : Component, new () {
		return Enumerable.Range (0, count).Select (i => add<T> (name + i, parent)).ToArray ();
	}
	static Sprite[] sprites (string name, int count) { return Enumerable.Range (0, count).Select (i => new Sprite { name = name + i }).ToArray (); }
	static float[] levels (float first, float step) { return new[] { first, first + step, first + 2 * step, first + 3 * step }; }

	// A private [SerializeField] field, as the loader sets it.
	static void serialized (object script, string field, object value) {
		script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (script, value);
	}

	// Four upgrade levels a car, within the menu bars' maxima (13000, 320, 1, 22).
	static void upgrades (GameObject car, int index) {
		CarUpgradeData data = car.AddComponent<CarUpgradeData> ();
		data.carIndex = index;
		data.AcclerationUpgrades = levels (8000 + 200 * index, 1000);
		data.TopSpeedUpgrades = levels (200 + 4 * index, 30);
		data.HandlingUpgrades = levels (0.5f + 0.02f * index, 0.1f);
		data.NitroUpgrades = levels (8 + index, 3);
	}

	// A car model: its body first, then a second child holding four wheels.
	static GameObject carModel (string name, float z, Material body = null) {
		GameObject car = make (name, null, false);
		car.transform.position = new Vector3 (0, 0, z);
		make ("Body", car).AddComponent<Renderer> ().material = body ?? new Material { name = name + "Body" };
		GameObject wheels = make ("Wheels", car);
		for (int i = 0; i < 4; i++) make ("Wheel" + i, wheels);
		return car;
	}

	static void mainMenu () {
		MainMenus menus = add<MainMenus> ("MainMenus");
		menus.GarageDetailsSliders = many<Image> ("GarageDetailsSliders", 4);
		menus.UpgradeDetailsSliders = many<Image> ("UpgradeDetailsSliders", 4);
		menus.AcclerationUpgradeButtons = many<Button> ("AcclerationUpgradeButtons", 4);
		menus.TopSpeedUpgradeButtons = many<Button> ("TopSpeedUpgradeButtons", 4);
		menus.HandelingUpgradeButtons = many<Button> ("HandelingUpgradeButtons", 4);
		menus.NitroUpgradeButtons = many<Button> ("NitroUpgradeButtons", 4);
		menus.LoadingScreens = make ("LoadingScreens", null, false);
		menus.AvailableCash = add<Text> ("AvailableCash");
		menus.PlayerStars = add<Text> ("PlayerStars");
		menus.popup = make ("popup", null, false);
		menus.popupMessageText = add<Text> ("popupMessageText", menus.popup);
		menus.playerIconImage = many<Image> ("playerIconImage", 2);
		menus.playerIconSprites = sprites ("playerIconSprites", 6);
		menus.StagesScrollbar = add<Scrollbar> ("StagesScrollbar");
		menus.StagesScrollbar.onValueChanged.AddListener (value => menus.onScrollValueChange ());
		menus.SeasonText = add<Text> ("SeasonText");
		menus.scrollbarDots = many<Image> ("scrollbarDots", 4);
		menus.controlButtons = many<Image> ("controlButtons", 2);
		menus.controlButtonsSprites = sprites ("controlButtonsSprites", 4);
		menus.SelectBuyButtons = new[] { make ("SelectBuyButtons0", null, false), make ("SelectBuyButtons1") };
		add<Text> ("Price", menus.SelectBuyButtons[0]);
		menus.upgradeButton = add<Button> ("upgradeButton");
		menus.playerNameTextInStatus = add<Text> ("playerNameTextInStatus");
		menus.CarBodyMaterials = Enumerable.Range (0, 6).Select (i => new Material { name = "CarBodyMaterials" + i }).ToArray ();
		menus.carModels = Enumerable.Range (0, 6).Select (i => carModel ("carModels" + i, -55, menus.CarBodyMaterials[i])).ToArray ();
		for (int i = 0; i < 6; i++) upgrades (menus.carModels[i], i);
		menus.animatedCamera = add<Camera> ("animatedCamera");
		menus.dragableCamera = add<Camera> ("dragableCamera");
		menus.carPaintColors = new[] { new Color (1, 0, 0), new Color (0, 0, 1), new Color (1, 1, 0), new Color (0, 1, 0), new Color (0, 0, 0), new Color (1, 1, 1) };
		menus.numberOfLevels = 9;
		menus.Screens = new[] { make ("Screens0"), make ("Screens1", null, false) };
		menus.playerStatus = many<Text> ("playerStatus", 7);
		menus.MusicAudioSource = add<AudioSource> ("MusicAudioSource");

		GameObject adsPrefab = make ("AdsPrefab");
		adsPrefab.tag = "Ads";
		Ads ads = adsPrefab.AddComponent<Ads> ();
		ads.InterstitialAdID = "interstitial-ad-unit";
		ads.NativeAdUnitID = "native-ad-unit";
		menus.AdsPrefab = Engine.prefab (adsPrefab);

		// What the profile and settings controls hand to MainMenus.
		add<Text> ("PlayerNameInput");
		add<Slider> ("VolumeSlider");
		add<Slider> ("SFXVolumeSlider");
		add<Slider> ("MusicVolumeSlider");

		// The garage's scenery.
		add<GaradgeMover> ("GarageBackdrop");
		add<TextureScroll> ("Road").gameObject.AddComponent<Renderer> ().material.name = "RoadMaterial";
		add<CameraTestRotation> ("GarageCamera").gameObject.AddComponent<Camera> ();
		CarMover showroom = add<CarMover> ("Showroom");
		showroom.cars = Enumerable.Range (0, 3).Select (i => carModel ("cars" + i, -8.09f)).ToArray ();
		showroom.cars[0].SetActive (true);
		ExplodePart part = add<ExplodePart> ("CarPart");
		part.InitialTransform = new ExplodePart.TransformParams { Position = new Vector3 (0, 0, 0), Rotation = Quaternion.identity, Scale = new Vector3 (1, 1, 1) };
		part.FinalTransform = new ExplodePart.TransformParams { Position = new Vector3 (0, 2, 4), Rotation = Quaternion.Euler (0, 90, 0), Scale = new Vector3 (2, 2, 2) };
		add<SoundManager> ("SoundManager");
	}

	static GameObject raceCar (string name, string tag) {
		GameObject car = make (name);
		car.tag = tag;
		car.AddComponent<Rigidbody> ().mass = 1000;
		car.AddComponent<Collider> ();
		car.AddComponent<RCCCarControllerV2> ();
		return car;
	}

	static readonly string[] names = { "Alex", "Sam", "Max", "Kim", "Lee", "Ray" };

	// Tracks 0-8 share one layout: a grid of five (the player's last), ten waypoints along z, the finish line past them.
	static void track () {
		GamePlayManager game = add<GamePlayManager> ("GamePlayManager");
		game.MainCamera = add<Camera> ("MainCamera");
		GameObject camera = game.MainCamera.gameObject;
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 5, -20);
		camera.AddComponent<RCCCamManager> ();
		camera.AddComponent<RCCCarCamera> ();
		CameraFocus focus = camera.AddComponent<CameraFocus> ();
		serialized (focus, "m_camera", game.MainCamera);
		serialized (focus, "m_depthOfField", camera.AddComponent<DepthOfField> ());
		serialized (focus, "m_focusDelay", 2f);
		MapFollowCamera minimap = add<MapFollowCamera> ("MinimapCamera");
		minimap.thisCamera = minimap.gameObject.AddComponent<Camera> ();

		game.goText = make ("goText");
		game.carsPrefabs = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			GameObject car = raceCar ("carsPrefabs" + i, "Player");
			upgrades (car, i);
			car.AddComponent<playerSetupControlls> ();
			car.AddComponent<CarCrashAnim> ();
			game.carsPrefabs[i] = Engine.prefab (car);
		}
		game.AICarsPrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject car = raceCar ("AICarsPrefabs" + i, "AIPlayer");
			car.AddComponent<AIControll> ();
			game.AICarsPrefabs[i] = Engine.prefab (car);
		}
		game.InitialPositions = new GameObject[9];
		game.WayPoints = new GameObject[9];
		game.BreakPoints = new GameObject[9];
		for (int t = 0; t < 9; t++) {
			game.InitialPositions[t] = make ("InitialPositions" + t);
			for (int i = 0; i < 5; i++) make ("Grid" + i, game.InitialPositions[t]).transform.position = new Vector3 (3 * i - 6, 0, 0);
			game.WayPoints[t] = make ("WayPoints" + t, null, false);
			for (int i = 0; i < 10; i++) make ("WayPoint" + i, game.WayPoints[t]).transform.position = new Vector3 (0, 0, 20 * (i + 1));
			game.BreakPoints[t] = make ("BreakPoints" + t, null, false);
		}
		game.nitroPrefab = make ("nitroPrefab");
		game.nitroPrefab.AddComponent<Nitro> ();
		game.nitroPrefab.AddComponent<Collider> ();
		Engine.prefab (game.nitroPrefab);

		game.PlayerControlsUI = make ("PlayerControlsUI");
		game.gameTimeText = add<Text> ("gameTimeText", game.PlayerControlsUI);
		game.gamePlayPlayerPositionText = add<Text> ("gamePlayPlayerPositionText", game.PlayerControlsUI);
		game.gameOverScreen = make ("gameOverScreen", null, false);
		game.playerIconImage = add<Image> ("playerIconImage", game.gameOverScreen);
		game.playerNameText = add<Text> ("playerNameText", game.gameOverScreen);
		game.playerTimeText = add<Text> ("playerTimeText", game.gameOverScreen);
		game.playerPositionImage = add<Image> ("playerPositionImage", game.gameOverScreen);
		game.playerStars = many<Image> ("playerStars", 5, game.gameOverScreen);
		foreach (Image star in game.playerStars) star.color = new Color (1, 1, 1, 0.2f);
		game.CashAward = add<Text> ("CashAward", game.gameOverScreen);
		game.AIPlayerIconImages = many<Image> ("AIPlayerIconImages", 5, game.gameOverScreen);
		game.AIPlayerNameTexts = many<Text> ("AIPlayerNameTexts", 5, game.gameOverScreen);
		game.AIPlayerTimeTexts = many<Text> ("AIPlayerTimeTexts", 5, game.gameOverScreen);
		game.pauseScreen = make ("pauseScreen", null, false);
		game.loadingScreen = make ("loadingScreen", null, false);
		game.playerIconSprites = sprites ("playerIconSprites", names.Length);
		game.positionSprites = sprites ("positionSprites", 5);
		game.playerNames = names;
		game.MusicAudioSource = add<AudioSource> ("MusicAudioSource");
		game.wrongwayObject = make ("wrongwayObject", null, false);

		RCCUIDashboardDisplay dashboard = add<RCCUIDashboardDisplay> ("Dashboard");
		dashboard.nitroBar = add<Image> ("nitroBar", dashboard.gameObject);
		dashboard.nitroBar.fillAmount = 0;
		add<AudioSource> ("CrashSound");
		add<ParticleSystem> ("Explo");
		GameObject finish = make ("FinishLine");
		finish.AddComponent<FinishRace> ();
		finish.AddComponent<Collider> ();
		finish.transform.position = new Vector3 (0, 0, 220);
		finish.transform.localScale = new Vector3 (20, 4, 1);
		GameObject wall = make ("Wall");
		wall.AddComponent<Collider> ();
		wall.transform.position = new Vector3 (0, 5, 250);
		wall.transform.localScale = new Vector3 (40, 10, 1);
	}
}
