/*
 * Drives the main menu through the host and checks what its scripts leave behind: texts, images,
 * materials, positions, saved values and printed lines. PlayerPrefs values are set before
 * Host.start so that the menu finds them when its scripts start. Commands go through run as
 * "Class.method argument", "wait seconds" or "set name value". Several tests then open a race with
 * "MainMenus.loadLevel 0" and "wait 0" to check that menu choices reach the race.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {
	/// <summary>
	/// The argument is a blend factor between the rest pose and the exploded pose. 0.5 gives half
	/// of the full offset (0, 2, 4), so the result is (0, 1, 2). 3 is held at 1, giving (0, 2, 4),
	/// and -2 is held at 0, giving the rest position.
	/// </summary>
	[Fact]
	public void ExplodePartBlendsItsTwoPosesClamped () {
		Host.start ();
		run ("ExplodePart.ApplyExplodeOffset 0");
		Assert.Equal (new Vector3 (0, 0, 0), find ("CarPart").transform.localPosition);
		run ("ExplodePart.ApplyExplodeOffset 0.5");
		// Compared as ToString text, which rounds each axis to one decimal, so float error from
		// the blend cannot fail the check.
		Assert.Equal ("(0.0, 1.0, 2.0)", find ("CarPart").transform.localPosition.ToString ());
		Assert.Equal (45, find ("CarPart").transform.rotation.eulerAngles.y, 3);
		run ("ExplodePart.ApplyExplodeOffset 1");
		Assert.Equal ("(2.0, 2.0, 2.0)", find ("CarPart").transform.localScale.ToString ());
		run ("ExplodePart.ApplyExplodeOffset 3");
		Assert.Equal ("(0.0, 2.0, 4.0)", find ("CarPart").transform.localPosition.ToString ());
		run ("ExplodePart.ApplyExplodeOffset -2");
		Assert.Equal ("(0.0, 0.0, 0.0)", find ("CarPart").transform.localPosition.ToString ());
	}

	[Fact]
	public void MenuStartShowsTheSavedGame () {
		PlayerPrefs.SetInt ("cash", 1234);
		PlayerPrefs.SetInt ("Level0Stars", 3);
		PlayerPrefs.SetInt ("Level8Stars", 2);
		PlayerPrefs.SetInt ("Level9Stars", 5);
		PlayerPrefs.SetInt ("racesWon", 4);
		PlayerPrefs.SetString ("playerName", "Ann");
		PlayerPrefs.SetInt ("playerIconID", 2);
		PlayerPrefs.SetInt ("selectedCar", 1);
		PlayerPrefs.SetInt ("car1paint", 3);
		PlayerPrefs.SetInt ("Car1SpeedUpgradeLevel", 1);
		Host.start ();
		run ("wait 3");
		// The arrays are compared element by element, so each expected text must sit at the same
		// place as the element it names.
		Assert.Equal (new[] { "1234", "5", "4", "5", "Ann" }, new[] { text ("AvailableCash"), text ("PlayerStars"), text ("playerStatus3"), text ("playerStatus4"), text ("playerNameTextInStatus") });
		Assert.Equal ("playerIconSprites2", part<Image> ("playerIconImage1").sprite.name);
		Assert.Equal (new Color (0, 1, 0), part<MainMenus> ("MainMenus").CarBodyMaterials[1].color);
		Assert.Equal (0, z ("carModels1"), 2);
		// 234 / 320f is about 0.7313. Car 1 at speed upgrade level 1 is expected to fill its bar
		// to that fraction, checked to four decimals.
		Assert.Equal (234 / 320f, part<Image> ("GarageDetailsSliders1").fillAmount, 4);
		Assert.Single (Engine.objects, g => g.tag == "Ads");
		Assert.Contains ("Native ad shown", printed.ToString ());
		Assert.True (part<Ads> ("Ads").videoAdLoaded);

		// With ContinueToLevelSelection set, reloading the menu scene is expected to open Screens1
		// and still leave a single Ads object. The next load shows Screens0 again, so the flag
		// acts on one load only.
		PlayerPrefs.SetInt ("ContinueToLevelSelection", 1);
		Engine.load (0);
		Assert.Single (Engine.objects, g => g.tag == "Ads");
		Assert.True (find ("Screens1").activeSelf);
		Engine.load (0);
		Assert.True (find ("Screens0").activeSelf);
		Assert.False (find ("Screens1").activeSelf);
	}

	/// <summary>
	/// Two forward steps end with car 1 at z 0 and car 0 hidden at z 20, and stepping back returns
	/// car 0 to z 0. While car 1 shows, its buy buttons and a price of 2000 appear, and its upgrade
	/// button cannot be pressed.
	/// </summary>
	[Fact]
	public void GarageBrowsesCarsWithTheirPricesAndBars () {
		Host.start ();
		run ("MainMenus.gurageNextBackCar true", "wait 1", "MainMenus.gurageNextBackCar true", "wait 2.5");
		Assert.Equal (0, z ("carModels1"), 2);
		Assert.False (find ("carModels0").activeSelf);
		Assert.Equal (20, z ("carModels0"), 2);
		// A grandchild of the shown model has a nonzero x angle after the waits, so it has been
		// turned.
		Assert.NotEqual (0, find ("carModels1").transform.GetChild (1).GetChild (0).transform.rotation.eulerAngles.x);
		Assert.True (find ("SelectBuyButtons0").activeSelf);
		Assert.Equal ("2000", text ("Price"));
		Assert.False (part<Button> ("upgradeButton").interactable);
		Assert.Equal (204 / 320f, part<Image> ("UpgradeDetailsSliders1").fillAmount, 4);
		run ("MainMenus.gurageNextBackCar false", "wait 3");
		Assert.Equal (0, z ("carModels0"), 2);
		Assert.True (find ("SelectBuyButtons1").activeSelf);
		Assert.True (part<Button> ("upgradeButton").interactable);
	}

	/// <summary>
	/// 2500 cash minus the price of 2000 leaves 500. Browsing away, coming back and buying again
	/// must not charge a second time, so the saved cash stays at 500.
	/// </summary>
	[Fact]
	public void BuyCarUnlocksItForItsPrice () {
		PlayerPrefs.SetInt ("cash", 2500);
		Host.start ();
		run ("MainMenus.gurageNextBackCar true", "MainMenus.buyCar 0");
		Assert.Equal ("500", text ("AvailableCash"));
		Assert.Equal ("Vehicle has been unlocked, Enjoy racing.", text ("popupMessageText"));
		Assert.True (find ("SelectBuyButtons1").activeSelf);
		run ("wait 2", "MainMenus.gurageNextBackCar true", "wait 2", "MainMenus.gurageNextBackCar false", "MainMenus.buyCar 0");
		Assert.True (find ("SelectBuyButtons1").activeSelf);
		Assert.Equal (500, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void SelectedCarRacesNext () {
		Host.start ();
		run ("MainMenus.gurageNextBackCar true", "MainMenus.selectCar", "MainMenus.loadLevel 0", "wait 0");
		Assert.Equal ("carsPrefabs1(Clone)", find ("Player").name);
	}

	/// <summary>
	/// Speed upgrade level 2 takes the cash from 6000 down to 1000. The bar's 260 of 320 is the
	/// same 260 the race car is expected to get as maxspeed, along with a torque of 8000 and a
	/// nitroUpgrade of 8.
	/// </summary>
	[Fact]
	public void UpgradeIsBoughtForTheShownCarAndRaced () {
		PlayerPrefs.SetInt ("cash", 6000);
		Host.start ();
		run ("MainMenus.SetUpgradeMode SpeedUpgradeLevel", "MainMenus.buyCarUpdate 2");
		Assert.Equal ("1000", text ("AvailableCash"));
		Assert.Equal (260 / 320f, part<Image> ("UpgradeDetailsSliders1").fillAmount, 4);
		Assert.True (find ("TopSpeedUpgradeButtons2").activeSelf);
		Assert.False (find ("TopSpeedUpgradeButtons0").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("upgradePurchased"));
		run ("MainMenus.loadLevel 0", "wait 0");
		Assert.Equal (260, part<RCCCarControllerV2> ("Player").maxspeed);
		Assert.Equal (8000, part<RCCCarControllerV2> ("Player").engineTorque);
		Assert.Equal (8, part<playerSetupControlls> ("Player").nitroUpgrade);
	}

	/// <summary>
	/// Paint 2 is expected to be yellow (1, 1, 0) on the shown body and, after Engine.load reloads
	/// the menu, on car 0's body material.
	/// </summary>
	[Fact]
	public void PaintIsKeptForTheNextStart () {
		Host.start ();
		run ("MainMenus.ChangeCarPaint 2");
		Assert.Equal (new Color (1, 1, 0), part<Renderer> ("Body").material.color);
		Engine.load (0);
		Assert.Equal (new Color (1, 1, 0), part<MainMenus> ("MainMenus").CarBodyMaterials[0].color);
	}

	[Fact]
	public void StageScrollbarShowsItsSeason () {
		Host.start ();
		run ("MainMenus.scrollStages true");
		Assert.Equal (0.31f, part<Scrollbar> ("StagesScrollbar").value);
		Assert.Equal ("Season 2 - Skyline", text ("SeasonText"));
		Assert.Equal (new Color (0, 0.5f, 1), part<Image> ("scrollbarDots1").color);
		run ("MainMenus.scrollStagesNew true");
		Assert.Equal ("Mountain Hills", text ("SeasonText"));
		Assert.Equal (new Color (1, 1, 1), part<Image> ("scrollbarDots1").color);
	}

	[Fact]
	public void LoadLevelOpensItsTrack () {
		Host.start ();
		run ("MainMenus.loadLevel 5");
		Assert.Equal ("Track2", SceneManager.GetActiveScene ().name);
		Assert.Equal (5, PlayerPrefs.GetInt ("selectedTrack"));
		// Trim drops the final newline so that [^1], the last element, is the last printed line
		// rather than an empty string.
		Assert.EndsWith ("Native ad hidden: native-ad-unit", printed.ToString ().Trim ().Split ('\n')[^1]);
	}

	[Fact]
	public void ProfileKeepsIconNameAndTimePlayed () {
		Host.start ();
		run ("MainMenus.playerIcon 3", "set PlayerNameInput Ann", "MainMenus.savePlayerName PlayerNameInput", "wait 60");
		Assert.Equal ("playerIconSprites3", part<Image> ("playerIconImage0").sprite.name);
		Assert.Equal ("playerIconSprites3", part<Image> ("playerIconImage1").sprite.name);
		Assert.Equal ("Ann", PlayerPrefs.GetString ("playerName"));
		Assert.Equal ("0   Hours     1   Mins", text ("playerStatus0"));
	}

	[Fact]
	public void SettingsReachTheRace () {
		Host.start ();
		run ("set VolumeSlider 0.3", "MainMenus.VolumeSliderValue VolumeSlider", "set SFXVolumeSlider 0.6", "MainMenus.SFXVolumeValue SFXVolumeSlider",
			"set MusicVolumeSlider 0.4", "MainMenus.MusicVolumeValue MusicVolumeSlider", "MainMenus.changeControls 1");
		Assert.Equal (0.6f, AudioListener.volume);
		Assert.Equal (0.4f, part<AudioSource> ("MusicAudioSource").volume);
		Assert.Equal ("controlButtonsSprites3", part<Image> ("controlButtons1").sprite.name);
		run ("MainMenus.loadLevel 0", "wait 0");
		Assert.Equal (0.3f, AudioListener.volume);
		Assert.Equal (0.4f, part<AudioSource> ("MusicAudioSource").volume);
		Assert.False (part<RCCCarControllerV2> ("Player").useAccelerometerForSteer);
	}

	[Fact]
	public void RewardVideosPayCash () {
		Host.start ();
		// Each reward pays 300: 300 and then 600 after the two menu videos, and 1200 after the two
		// Ads calls.
		run ("skip", "MainMenus.showRewardVideo");
		Assert.Equal ("300", text ("AvailableCash"));
		run ("MainMenus.showRewardVideo");
		Assert.Equal ("600", text ("AvailableCash"));
		Assert.Equal ("You have been rewarded 300 cash.", text ("popupMessageText"));
		run ("Ads.showSimpleVideoAd", "Ads.showVideoAd");
		Assert.Equal ("1200", text ("AvailableCash"));
		Assert.Equal (900, PlayerPrefs.GetInt ("totalCashEarned"));
	}

	[Fact]
	public void LinksOpenAndQuitEnds () {
		Host.start ();
		run ("MainMenus.RateUs", "MainMenus.MoreGames");
		Assert.Contains ("Opening https://play.google.com/store/apps/details?id=com.example.speedgame", printed.ToString ());
		Assert.Contains ("Opening https://play.google.com/store/apps/developer?id=Example+Studio", printed.ToString ());
		run ("MainMenus.quitGame");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void GarageSceneryMoves () {
		Host.start ();
		// The expected text is Time.time * 0.5 in two decimals, the same precision as the stub's
		// Vector2.ToString.
		run ("CarMover.nextCar true", "wait 7.48");
		Assert.InRange (z ("GarageBackdrop"), -81, -79);
		Assert.Equal (10, z ("cars1"), 2);
		Assert.Contains ("_MainTex offset (" + (Time.time * 0.5f).ToString ("F2"), part<Renderer> ("Road").material.ToString ());
		run ("wait 10.4");
		// A forward y of -1 means the camera looks straight down 17.88 s after the command. At
		// 35.88 s it faces along -z.
		Assert.Equal (-1, find ("GarageCamera").transform.forward.y, 2);
		run ("wait 18");
		Assert.Equal (-1, find ("GarageCamera").transform.forward.z, 2);
	}
}
