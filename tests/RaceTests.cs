/*
 * Starts a race on track 0 through the race helper, acts on it with host commands such as "wait",
 * "move", "enter" and "hit", then checks the race scripts' results in the scene, Time and
 * PlayerPrefs. Values saved before race () are read when the race starts, and a few tests go on to
 * reload scenes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : Game {
	[Fact]
	public void RaceStartsWithRivalsPickupsAndTheUpgradedCar () {
		PlayerPrefs.SetInt ("Car0AccUpgradeLevel", 3);
		race ();
		Assert.Equal (1, PlayerPrefs.GetInt ("racesStarted"));
		// Four rivals stand 3 apart, from x -6 to 3, with the player next at 6. The positions are
		// compared exactly.
		Assert.Equal (new[] { -6f, -3, 0, 3 }, Enumerable.Range (0, 4).Select (i => find ("AICar" + i).transform.position.x));
		Assert.Equal (6, find ("Player").transform.position.x);
		// Acceleration level 3, saved for car 0, is expected to give a torque of 11000.
		Assert.Equal (11000, part<RCCCarControllerV2> ("Player").engineTorque);
		Assert.All (Enumerable.Range (0, 4).Select (i => part<RCCCarControllerV2> ("AICar" + i)), ai => Assert.InRange (ai.engineTorque, 10000, 12000));
		Assert.True (part<RCCCarControllerV2> ("AICar3").engineRunning && part<RCCCarControllerV2> ("Player").engineRunning);
		Assert.Equal (find ("Player").transform, part<RCCCamManager> ("MainCamera").target);
		Assert.True (find ("WayPoints0").activeSelf && find ("BreakPoints0").activeSelf);
		Assert.True (part<AIControll> ("AICar0").gotWayPoint);
		GameObject[] pickups = Engine.objects.Where (g => g.name == "nitroPrefab(Clone)").ToArray ();
		Assert.InRange (pickups.Length, 1, 4);
		Assert.All (pickups, p => Assert.Equal (1.24f, p.transform.position.y, 3));
		run ("wait 2");
		Assert.False (find ("goText").activeSelf);
	}

	[Fact]
	public void HudShowsTimeAndPlace () {
		race ();
		run ("wait 1.5", "move Player 0 0 10");
		Assert.StartsWith ("0:1:", text ("gameTimeText"));
		Assert.Equal ("POS: 1/5", text ("gamePlayPlayerPositionText"));
		// After the player moves to z 10 it leads, and the rivals are expected in reverse order of
		// their numbers, with AICar3 second.
		Assert.Equal (new[] { 4, 3, 2, 1 }, Enumerable.Range (0, 4).Select (i => part<AIControll> ("AICar" + i).racePosition));
	}

	[Fact]
	public void NitroPickupRefillsAndComesBack () {
		race ();
		GameObject pickup = find ("nitroPrefab(Clone)");
		Vector3 place = pickup.transform.position;
		run ("enter nitroPrefab(Clone) Player");
		// Goes through Object's implicit bool, so it checks that the pickup was destroyed, not
		// that the variable is null.
		Assert.False (pickup);
		Assert.Equal (1, part<Image> ("nitroBar").fillAmount);
		run ("wait 3");
		// The respawned pickup is matched by its position text, rounded to one decimal.
		Assert.Contains (Engine.objects, g => g.name == "nitroPrefab(Clone)" && g.transform.position.ToString () == place.ToString ());
		run ("playerSetupControlls.useNitro true", "wait 1");
		// Nitro raises maxspeed from 200 to 208 and drains the bar from 1 to about 0.9 in one
		// second. Releasing it restores 200.
		Assert.Equal (208, part<RCCCarControllerV2> ("Player").maxspeed);
		Assert.Equal (0.9f, part<Image> ("nitroBar").fillAmount, 1);
		run ("playerSetupControlls.useNitro false");
		Assert.Equal (200, part<RCCCarControllerV2> ("Player").maxspeed);
	}

	[Fact]
	public void CrashThrowsTheRivalAndSlowsTime () {
		race ();
		// A hit of 30 after 1.1 s disables the rival's controller, drops its mass to 20 and slows
		// time to 0.1. After 3.1 s more, the time scale, the controller and a mass of 1000 all
		// come back.
		run ("wait 1.1", "hit Player AICar0 30");
		Assert.False (part<RCCCarControllerV2> ("AICar0").enabled);
		Assert.Equal (20, part<Rigidbody> ("AICar0").mass);
		Assert.NotEqual (0, part<Rigidbody> ("AICar0").velocity.magnitude);
		Assert.Equal (0.1f, Time.timeScale);
		Assert.Equal (0.3f, part<Image> ("nitroBar").fillAmount, 4);
		Assert.True (part<AudioSource> ("CrashSound").isPlaying && find ("Explo").activeSelf);
		run ("wait 3.1");
		Assert.Equal (1, Time.timeScale);
		Assert.True (part<RCCCarControllerV2> ("AICar0").enabled);
		Assert.Equal (1000, part<Rigidbody> ("AICar0").mass);
	}

	[Fact]
	public void FinishPlacesCarsAndRewardsThePlayer () {
		PlayerPrefs.SetString ("playerName", "Ann");
		race ();
		// Only each car's first crossing counts: AICar1 wins and the player is second. The
		// player's repeat and the Wall are expected to change nothing.
		run ("enter FinishLine AICar1", "enter FinishLine Player", "enter FinishLine Player", "enter FinishLine Wall");
		Assert.True (find ("gameOverScreen").activeSelf);
		Assert.False (find ("PlayerControlsUI").activeSelf);
		Assert.Equal (new[] { "Ann", "400" }, new[] { text ("playerNameText"), text ("CashAward") });
		// The first finisher's name is looked up in playerNames, and its index must be the number
		// in its icon sprite's name.
		int first = System.Array.IndexOf (part<GamePlayManager> ("GamePlayManager").playerNames, text ("AIPlayerNameTexts0"));
		Assert.Equal ("playerIconSprites" + first, part<Image> ("AIPlayerIconImages0").sprite.name);
		Assert.Equal ("positionSprites1", part<Image> ("playerPositionImage").sprite.name);
		// Four full stars and a fifth at alpha 0.2 match the 4 saved in Level0Stars. racesWon
		// stays 0 because a rival won.
		Assert.Equal (new[] { 1f, 1, 1, 1, 0.2f }, part<GamePlayManager> ("GamePlayManager").playerStars.Select (s => s.color.a));
		Assert.Equal (new[] { 700, 4, 1, 0 }, new[] { PlayerPrefs.GetInt ("cash"), PlayerPrefs.GetInt ("Level0Stars"), PlayerPrefs.GetInt ("racesFinished"), PlayerPrefs.GetInt ("racesWon") });
		run ("wait 1", "enter FinishLine AICar2");
		Assert.Equal ("", text ("AIPlayerNameTexts1"));
		Assert.NotEqual ("", text ("AIPlayerNameTexts2"));
		Assert.StartsWith ("0:1:", text ("AIPlayerTimeTexts2"));
	}

	[Fact]
	public void PauseStopsTheRace () {
		race ();
		run ("wait 1", "GamePlayManager.pauseGame");
		string time = text ("gameTimeText");
		run ("wait 2");
		// The time text must not change while the game is paused. One more second after resuming
		// brings it to "0:2:".
		Assert.Equal (time, text ("gameTimeText"));
		Assert.True (find ("pauseScreen").activeSelf);
		run ("GamePlayManager.resumeGame", "wait 1");
		Assert.False (find ("pauseScreen").activeSelf);
		Assert.StartsWith ("0:2:", text ("gameTimeText"));
	}

	[Fact]
	public void LeavingTheRace () {
		race ();
		run ("wait 1", "GamePlayManager.restartGame", "wait 0");
		Assert.Equal ("Track1", SceneManager.GetActiveScene ().name);
		Assert.Equal (2, PlayerPrefs.GetInt ("racesStarted"));
		Assert.Contains ("Interstitial ad shown", printed.ToString ());
		run ("GamePlayManager.backToMenu");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Assert.True (find ("Screens0").activeSelf);
		run ("MainMenus.loadLevel 0", "wait 0", "GamePlayManager.continueToLevelSelection");
		Assert.True (find ("Screens1").activeSelf);
		Assert.False (find ("Screens0").activeSelf);
	}

	[Fact]
	public void CamerasFollowThePlayerAndFocus () {
		race ();
		run ("move Player 5 0 40", "wait 0");
		// The rotation is set directly rather than by a command, and the next two seconds let the
		// cameras follow.
		find ("Player").transform.rotation = Quaternion.Euler (0, 30, 0);
		run ("wait 2");
		// The camera is expected 622 above the player at (5, 0, 40) and turned with it to 30
		// degrees.
		Assert.Equal ("(5.0, 622.0, 40.0)", find ("MinimapCamera").transform.position.ToString ());
		Assert.Equal (30, find ("MinimapCamera").transform.rotation.eulerAngles.y, 3);
		Assert.InRange (part<UnityStandardAssets.ImageEffects.DepthOfField> ("MainCamera").focalLength, 200, 269.5f);
	}
}
